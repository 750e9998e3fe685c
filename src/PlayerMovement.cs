/*
 * Reads input in Update and moves the Rigidbody2D in FixedUpdate. It keeps a facing direction that
 * drives the animator. When the right mouse button is released, it fires the Ammo prefab toward
 * the cursor. Each shot blocks further shots until AttackOneCoolDown runs out. When E is released,
 * it casts a short ray along the facing direction against the "Npc" layer. An NPC that is hit with
 * a DIalogueTrigger starts its dialogue.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public float player_speed = 5;
    private Rigidbody2D player_body;
    private float horizontal;
    private float vertical;
    public GameObject Ammo;
    private int player_health;
    public float AttackOneCoolDown;
    private float CDTimer;
    public bool CoolDownOver = true;  //defult setting
    private bool dialogueKeyReleased;

    private Vector2 lookDirection = new Vector2(1, 0);

    Animator player_animator;

    public Camera cvCam;
    private Vector2 MousePos_onPlayer;
    private Vector2 AimAngle;

    private AudioSource audiosource;
    public AudioClip shootClip; 

    GameObject player_gameObject;
    PlayerHealth player;

    // Start is called before the first frame update
    void Start()
    {
        player_body = GetComponent<Rigidbody2D>();
        player_animator = GetComponent<Animator>();
        player_gameObject = GameObject.Find("Player");
        player = player_gameObject.GetComponent<PlayerHealth>();
        audiosource = gameObject.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (CoolDownOver == false)  {  //just a flag sign.  don't fire when it's flase
            CDTimer -= Time.deltaTime;
            if (CDTimer < 0)  {
                CoolDownOver = true;
            }
         }

        // This is the vector from the body to the cursor's world point. It is normalized only when
        // a shot is fired.
        MousePos_onPlayer = cvCam.ScreenToWorldPoint(Input.mousePosition);
        AimAngle = MousePos_onPlayer - player_body.position;

        horizontal = Input.GetAxis("Horizontal");
        vertical = Input.GetAxis("Vertical");

        Vector2 move = new Vector2(horizontal, vertical);
        // Facing changes only while there is input, so the last direction stays when idle. It also
        // serves as the dialogue ray direction.
        if (!Mathf.Approximately(move.x, 0.0f) || !Mathf.Approximately(move.y, 0.0f))
        {
            lookDirection.Set(move.x, move.y);
            lookDirection.Normalize();
        }

        player_animator.SetFloat("Move_X", lookDirection.x);
        player_animator.SetFloat("Move_Y", lookDirection.y);
        // GetAxis values are smoothed. With both axes held, the magnitude goes up to about 1.41.
        player_animator.SetFloat("Speed", move.magnitude);

        // The shot fires on release, not on press.
        if (Input.GetMouseButtonUp(1))  //RightClick
        {
            Attack_1(AimAngle.normalized);
        }

        // Key-up is read once per frame here and kept until the next physics step uses it.
        if (Input.GetKeyUp(KeyCode.E))
        {
            dialogueKeyReleased = true;
        }
    }

     private void FixedUpdate()
    {
        Vector2 position = player_body.position;
        // Time.deltaTime in FixedUpdate is the fixed step. For example, a speed of 5, full input
        // and a 0.02 step move the player 0.1 units per step.
        position.x = position.x + player_speed * horizontal * Time.deltaTime;
        position.y = position.y + player_speed * vertical * Time.deltaTime;

        player_body.MovePosition(position);

        if (dialogueKeyReleased)
        {
            dialogueKeyReleased = false;
            // The ray starts from the position just computed, 1.5 units long, along lookDirection.
            RaycastHit2D hit = Physics2D.Raycast(position, lookDirection, 1.5f, LayerMask.GetMask("Npc"));  //Press E to start dialogue triggered by raycast2D.
            if (hit.collider != null)
            {
              
                DIalogueTrigger triggerdialogue = hit.collider.GetComponent<DIalogueTrigger>();
                triggerdialogue.TriggerDialogue();
            
            }

        }

    }

    /// <summary>
    /// The shot is ignored while cooling down. Cooldown ends in Update once CDTimer goes strictly
    /// below 0.
    /// </summary>
    private void Attack_1(Vector2 AimPoint) {
        if (CoolDownOver)
        {
            GameObject TmpBullet = Instantiate(Ammo, player_body.position, Quaternion.identity);
            Bullet bullet = TmpBullet.GetComponent<Bullet>();
            // The prefab's Bullet component is given the normalized aim direction.
            bullet.Normal_Shot(AimPoint);
            player_animator.SetTrigger("Attack");
            CoolDownOver = false;  //Trigger the Coolown
            CDTimer = AttackOneCoolDown;
            Playsound(shootClip);

        }

    }

    public void Playsound(AudioClip clip) {
        audiosource.PlayOneShot(clip);
    }

}
