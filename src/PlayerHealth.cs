/*
 * Tracks the player's health and its health bar. After a hit, it gives a short window of
 * invincibility. Holding Space turns on a shield while ShieldEnergy lasts, and it shows that
 * energy on a second bar. Pickups call the public methods to restore health or energy and play a
 * sound. Lethal damage loads scene 4.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerHealth : MonoBehaviour
{
    public int MaxHealth;
    private int CurrentHealth;

    private GameObject playerObject;  
    private PlayerMovement player;

    public float InvincibleTime;
    private float InvinciTimer;
    public bool IsInvincible;

    public Animator player_animator;

    public HealthBar healthBar;
    private AudioSource source;
    public AudioClip Collectsound;

    public float ShieldEnergy;
    public HealthBar energybar;
    public AudioClip EnergyCollectsound;

    // Start is called before the first frame update
    void Start()
    {
        IsInvincible = false;
        InvinciTimer = InvincibleTime;
        CurrentHealth = MaxHealth;
        playerObject = GameObject.Find("Player");
        player = playerObject.GetComponent<PlayerMovement>();

        healthBar.SetMaxHealth(MaxHealth);
        source = gameObject.GetComponent<AudioSource>();
        energybar.MaxEnergy();
    }

    // Update is called once per frame
    void Update()
    {
        // This single timer serves both the post-hit window and the shield.
        if (IsInvincible)
        {
            InvinciTimer -= Time.deltaTime;
            if (InvinciTimer <= 0)
            {
                IsInvincible = false;
            }
        }

        // Shield only starts while not already invincible; it lasts while the key is held, each
        // frame costing that frame's deltaTime from ShieldEnergy.
        if (Input.GetKey(KeyCode.Space)) {
            // Returning here also skips the energy bar refresh below for this frame.
            if (IsInvincible) { return; }

            if (!IsInvincible && ShieldEnergy > 0)
            {
                // Shield reuses the invincibility timer, run down to end with the next frame.
                IsInvincible = true;
                InvinciTimer = 0;
                ShieldEnergy -= Time.deltaTime;
            }  
        }

        energybar.EnergyUsing(ShieldEnergy);
    }

    /// <summary>
    /// Invincibility blocks all damage. Each hit that gets through starts a new window of
    /// InvincibleTime.
    /// </summary>
    public void TakingDamage(int damageAmount) {
        if (IsInvincible)
        {
            Debug.Log("Invincible啦");
            return;
        }

        player_animator.SetTrigger("Hit");

        // A hit that equals or exceeds health counts as lethal. For example, 3 damage against 3
        // health calls PlayerDie.
        if (damageAmount>= CurrentHealth)
        {
            healthBar.SetHealth(CurrentHealth);
            PlayerDie();
        }

        // With 5 health, 2 damage leaves 3 on the bar.
        CurrentHealth -= damageAmount;
        healthBar.SetHealth(CurrentHealth);
        Debug.Log("Damaged : " + damageAmount);

        IsInvincible = true;
        InvinciTimer = InvincibleTime;
    }

    public void ShieldEnergySaving() {

        // The cap is checked before adding. So 1.8 becomes 2.3, and energy can go up to 0.5 over
        // 2.
        if (ShieldEnergy >= 2f)
        {
            return;
        }

        playsound(EnergyCollectsound);
        ShieldEnergy += 0.5f;
        energybar.EnergyAbsorb(ShieldEnergy);
        
    }

    /// <summary>
    /// The sound plays even at full health. Healing is clamped to MaxHealth. For example, 4 + 3
    /// with a max of 5 gives 5.
    /// </summary>
    public void PatchingUp(int healAmount) {
        playsound(Collectsound);
        if (CurrentHealth + healAmount <= MaxHealth) {
            CurrentHealth += healAmount;
            healthBar.SetHealth(CurrentHealth);
            return;
        }
        CurrentHealth = MaxHealth;
        healthBar.SetHealth(CurrentHealth);
    }

    void PlayerDie() {
        Debug.Log("You Died at " + Time.time);
        SceneManager.LoadScene(4);
    }

    void playsound(AudioClip clip) {
        source.PlayOneShot(clip);
    }

}
