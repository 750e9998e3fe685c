/*
 * An enemy that dies on contact with anything tagged Bullet, updating the score through
 * ScoreSystem, and deals Damege to anything tagged Player that collides with it.
 */
using UnityEngine;

public class Npc01 : MonoBehaviour
{
    private Rigidbody2D Npc01Body;
    public int Damege;

    void Start()
    {
        Npc01Body = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Bullet")
        {
            Destroy(this.gameObject);
            ScoreSystem.instance.CountKill();
        }
        if (collision.gameObject.tag == "Player")
        {
            collision.gameObject.GetComponent<PlayerHealth>().TakingDamage(Damege);
        }
    }

}
