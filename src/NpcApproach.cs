/*
 * Moves an NPC toward a target, but only while some collider on the Player layers is inside its
 * sight circle. When no such collider is found, the NPC stops. The NPC moves along one axis at a
 * time, at a fixed ChasingSpeed. It chooses the axis with the larger gap to Target. A red wire
 * circle shows the sight radius in the editor.
 */
using UnityEngine;


public class NpcApproach : MonoBehaviour
{
    public Rigidbody2D Npc_body;
    bool InMySight;
    public float SightRadius;
    public LayerMask Player;
    public GameObject Target;
    public float ChasingSpeed;

    
    // Start is called before the first frame update
    void Start()
    {
        Npc_body = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void FixedUpdate()
    {
        // The check finds any collider on the Player layers within SightRadius, not Target itself.
        // The returned Collider2D turns into true when one is found.
        InMySight = Physics2D.OverlapCircle(Npc_body.transform.position, SightRadius, Player);
        
        if (InMySight)
        {
            // Ties go to the horizontal axis. For example, an offset of (3, -5) has |3| < |5|, so
            // the NPC moves down.
            if (Mathf.Abs(Target.transform.position.x - transform.position.x) >= Mathf.Abs(Target.transform.position.y - transform.position.y))
            {
                // If the target is exactly level on the chosen axis, neither branch runs. The
                // velocity from the previous step is kept.
                if (Target.transform.position.x > transform.position.x)
                {
                    Npc_body.velocity = Vector2.right * ChasingSpeed;
                }
                if (Target.transform.position.x < transform.position.x)
                {
                    Npc_body.velocity = Vector2.left * ChasingSpeed;
                }
            }
            else {
                if (Target.transform.position.y > transform.position.y)
                {
                    Npc_body.velocity = Vector2.up * ChasingSpeed;
                }
                if (Target.transform.position.y < transform.position.y)
                {
                    Npc_body.velocity = Vector2.down * ChasingSpeed;
                }
            }
 
        }
        else
        {
            Npc_body.velocity = Vector2.zero;
        }
      
    }

    /// <summary>
    /// This is drawn only when the object is selected in the editor. It uses the same centre and
    /// radius as the sight check.
    /// </summary>
    void OnDrawGizmosSelected()  //show the sight of NPC
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(Npc_body.transform.position, SightRadius);
    }
  
}
