/*
 * Runs the boss's ranged phase. Each frame it counts down separate AoE and summon cooldowns, faces
 * the player, and checks whether the player's layer is within BossAoeRange of the boss. When the
 * player is in range, it casts an AoE that appears at the player's position after a delay. When
 * the player is out of range, it shows SummonThing and spawns a MonsterAlly, so the two actions
 * never start on the same frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossPhaseTwo : MonoBehaviour
{
    //Things Related with Physics
    private Rigidbody2D boss_body;
    private SpriteRenderer boss_sprite;

    //New AoE
    public float BossAoeRange;
    
    private bool BossSightAoe; //Aoe Condition
    public LayerMask Player; //Define it is Player Target

    //Summon
    public GameObject SummonThing;
    public Animator animator;
    public GameObject MonsterAlly;
    public Transform SummonPoint;

    //Aoe and Summon
    public Transform AoePosition;
    public GameObject AoeDamage;
    public GameObject Attacked_Player;
    /// <summary>
    /// Cooldown lengths in seconds; each timer holds the time left and is refilled to full as soon
    /// as its cooldown ends.
    /// </summary>
    public float AoeCD = 3;
    public float AoeTimer;
    public bool IsAoeCD;
    public float SummonCD = 5;
    public float SummonTimer;
    public bool IsSummonCD;

    // Start is called before the first frame update
    void Start()
    {
        boss_body = GetComponent<Rigidbody2D>();
        boss_sprite = GetComponent<SpriteRenderer>();

        SummonThing.SetActive(false);
        AoeDamage.SetActive(false);

        IsAoeCD = false;
        // The timers start full and the flags clear, so the first AoE or summon can happen on the
        // very first frame.
        AoeTimer = AoeCD;
        IsSummonCD = false;
        SummonTimer = SummonCD;

    }

    // Update is called once per frame
    void Update()
    {
        // Example: with AoeCD 3, a cast at time 0 sets IsAoeCD, the timer runs from 3 to 0, and
        // the next cast can happen about three seconds later.
        if (IsAoeCD == true)
        {
            AoeTimer -= Time.deltaTime;

            if(AoeTimer <= 0)
            {
                IsAoeCD = false;
                AoeTimer = AoeCD;
            }
        }

        if (IsSummonCD == true)
        {
            SummonTimer -= Time.deltaTime;

            if (SummonTimer <= 0)
            {
                IsSummonCD = false;
                SummonTimer = SummonCD;
            }
        }

        if(transform.position.x - Attacked_Player.transform.position.x <= 0)
        {
            boss_sprite.flipX = true;
            // SummonPoint moves to the side facing the player, so allies spawn in front of the
            // boss.
            SummonPoint.localPosition = new Vector2(0.503f, -0.388f);
        }
        else
        {
            boss_sprite.flipX = false;
            SummonPoint.localPosition = new Vector2(-0.450f, -0.388f);
        }

        //while the player out of Boss Aoe Range then boss can do the summon
        //and vise versa.

        BossSightAoe = Physics2D.OverlapCircle(transform.position, BossAoeRange, Player);
        if (BossSightAoe == true)
        {
            if (IsAoeCD == false)
            {
                CastAoe();
                IsAoeCD = true;
            }
            
        }
        else
        {
            
            if (IsSummonCD == false)
            {
                // SummonThing shows at once and is hidden by TurningOffSummon after two seconds;
                // the ally appears after one second, in between.
                SummonThing.SetActive(true);
                SummonAlly();
                IsSummonCD = true;
            }
        }
    }

    void SummonAlly()
    {
        animator.SetTrigger("BossSummon");
        StartCoroutine(AllyShowUp());
        StartCoroutine(TurningOffSummon());
    }

    IEnumerator AllyShowUp()
    {
        yield return new WaitForSeconds(1);
        Instantiate(MonsterAlly, SummonPoint.position, Quaternion.identity);   
        
    }
    IEnumerator TurningOffSummon()
    {
        yield return new WaitForSeconds(2);
        
        SummonThing.SetActive(false);
    }

    void CastAoe()
    {
        animator.SetTrigger("BossAoe");
        StartCoroutine(CreateAoe());
        
        
    }

    IEnumerator CreateAoe()
    {
        yield return new WaitForSeconds(1);
        // AoePosition takes the player's position after the one-second delay, not at cast start;
        // AoeDamage then stays active for one second.
        AoePosition.position = Attacked_Player.transform.position;
        AoeDamage.SetActive(true);
        yield return new WaitForSeconds(1);
        AoeDamage.SetActive(false);
    }

    private void OnDrawGizmosSelected() //This is draw the gizmos for seeing the boss aoe attack range
    {
        

        Gizmos.color = Color.blue;
        Gizmos.DrawWireSphere(transform.position, BossAoeRange);

    }
}
