/*
 * Patrols the boss between waypoints in a loop and attacks the player with a melee hit. Update
 * keeps the sprite and AttackPoint facing the player. FixedUpdate moves the boss and checks for
 * the player's layer in a circle around AttackPoint. nextAttacktime spaces hits by attackRate
 * seconds, and each hit lands half a second after it starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boss : MonoBehaviour
{
    private Rigidbody2D boss_body;
    private SpriteRenderer boss_sprite;

    private bool BossSightAttack; //Attack Condition
    public float BossAttackRange; //Attack Range
    public LayerMask Player; //Define it is Player Target
    public GameObject Attacked_Player; //Player target
    public Animator animator;//Animation Related

    //New Things
    public Transform AttackPoint;
    public float attackRate;
    private float nextAttacktime;

    //Related with Move Speed
    public float BossSpeed;

    //Waypoints
    public Transform[] waypoints;
    private int waypointIndex; //indicator
    private Vector2 waypointdirection;
    private bool IsMoving;

    //Audio Related
    private AudioSource source;
    public AudioClip AttackSound;


    // Start is called before the first frame update
    void Start()
    {
        boss_body = GetComponent<Rigidbody2D>();
        boss_sprite = GetComponent<SpriteRenderer>();

        waypointIndex = 0; //indicator = 0;
        source = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (transform.position.x - Attacked_Player.transform.position.x <= 0)
        {
            boss_sprite.flipX = true;
            // AttackPoint is mirrored to the side the boss faces, so the overlap test in
            // FixedUpdate looks toward the player.
            AttackPoint.localPosition = new Vector2(0.307f, -0.31f);

        }
        else
        {
            boss_sprite.flipX = false;
            AttackPoint.localPosition = new Vector2(-0.305f, -0.31f);
        }
    }

    private void FixedUpdate()
    {
        // Go sets IsMoving true on every physics step, so only the attack branch below can clear
        // it.
        Go();
        // Speed shrinks as the boss nears a waypoint, so it switches within one unit rather than
        // waiting for an exact arrival.
        if (Vector2.Distance(waypoints[waypointIndex].position, transform.position) < 1.0f)
        {
            IncreaseIndex();
        }

        //physics2d has a kind of function used to overlapcircle within biggest region as circle's feature.
        BossSightAttack = Physics2D.OverlapCircle(AttackPoint.transform.position, BossAttackRange, Player);
        if (BossSightAttack)
        {

            // While the player is in range but the attack is cooling down, IsMoving stays false
            // and the boss stands still.
            IsMoving = false; //use for stopping move when attack

            if (Time.time > nextAttacktime)
            {

                // Damage goes to Attacked_Player directly and lands after the delay even if the
                // player has left the circle by then.
                PlayerHealth playerHealth = Attacked_Player.GetComponent<PlayerHealth>();
                StartCoroutine(CausingDamage(playerHealth));

                animator.SetTrigger("BossAttack");
                // Example: an attack at Time.time 10 with attackRate 1.5 blocks the next one until
                // after 11.5.
                nextAttacktime = Time.time + attackRate;
                IsMoving = true;
            }
        }


        if (IsMoving)
        {
            animator.SetBool("BossMoving", true);
            Go();

        }
        else
        {
            animator.SetBool("BossMoving", false);
            StopToAct();
        }


    }
    private IEnumerator CausingDamage(PlayerHealth player)
    {
        yield return new WaitForSeconds(0.5f); //This is a coroutine to cause damage to player
        source.PlayOneShot(AttackSound);
        player.TakingDamage(25);
    }

    private void OnDrawGizmosSelected() //This is draw the gizmos for seeing the boss aoe attack range
    {
        if (!AttackPoint) //because sometime attack point maybe not exist, so we need to break down first.
            return;


        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(AttackPoint.transform.position, BossAttackRange);

    }


    private void Go()
    {
        IsMoving = true;

        // Velocity is the whole offset times BossSpeed: at 4 units away with BossSpeed 0.5 the
        // speed is 2, and it falls as the boss closes in.
        waypointdirection = waypoints[waypointIndex].position - transform.position;
        boss_body.velocity = waypointdirection * BossSpeed;

    }

    private void IncreaseIndex()
    {
        waypointIndex++;

        if (waypointIndex >= waypoints.Length)
        {
            waypointIndex = 0;
        }


    }

    private void StopToAct()
    {
        boss_body.velocity = Vector2.zero;
    }

    private void PlaySound(AudioClip clip)
    {
        source.PlayOneShot(clip);
    }
}
