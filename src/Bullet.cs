/*
 * Launches a projectile with one impulse and removes it on hitting an Npc01 or a boss; boss hits
 * pass Damage to BossHealth.AttackedBy.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    private Rigidbody2D bullet_body;
    public GameObject ExplosiveEffect;
    public int Damage;
    public float Normal_speed = 5f;

    // Start is called before the first frame update
    void Awake()
    {
        bullet_body = GetComponent<Rigidbody2D>();
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // The first call already schedules removal two seconds after the bullet's first frame, so
        // missed shots disappear.
        Destroy(gameObject, 2);
    }

    public void Normal_Shot(Vector2 AimPoint)
    {
        
        // AimPoint's length scales the launch speed along with Normal_speed.
        bullet_body.AddForce(AimPoint * Normal_speed, ForceMode2D.Impulse);
        
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.collider.GetComponent<Npc01>())
        {
            Destroy(Instantiate(ExplosiveEffect, bullet_body.position, Quaternion.identity), 4f);
            Destroy(gameObject);
        }
        BossHealth boss = other.collider.GetComponent<BossHealth>();
        if(boss)
        {
            boss.AttackedBy(Damage);
            Destroy(gameObject);
        }
    }
}
