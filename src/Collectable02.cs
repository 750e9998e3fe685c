/*
 * A sliding shield pickup that moves left or right at one unit per second. It gives shield energy
 * and score to the object named Player and removes itself on touching an object named Wall.
 */
using UnityEngine;

public class Collectable02 : MonoBehaviour
{
    private Rigidbody2D collectable_body;
    public bool GoingRight;
    private Vector2 where;

    // Start is called before the first frame update
    void Start()
    {
        collectable_body = GetComponent<Rigidbody2D>();
    }

    

    // Update is called once per frame
    void Update()
    {
        if (GoingRight == true)
        {
            where = Vector2.right;
        }
        else
        {
            where = Vector2.left;
        }

        collectable_body.velocity = where;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
       // Matching is by object name, so renaming the player or wall objects in the scene breaks
       // these checks.
       if(collision.transform.name == "Player")
        {
            collision.gameObject.GetComponent<PlayerHealth>().ShieldEnergySaving();
            ScoreSystem.instance.CollectItem();
            Destroy(gameObject);
        }

        if (collision.transform.name == "Wall")
        {
            Destroy(gameObject);
        }
    }
}
