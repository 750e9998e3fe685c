/*
 * A pickup that, when touched by something with PlayerHealth, restores 10 health through
 * PatchingUp, adds to the score through ScoreSystem and destroys itself.
 */
using UnityEngine;

public class Collectable01 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.collider.GetComponent<PlayerHealth>())
        {
            other.gameObject.GetComponent<PlayerHealth>().PatchingUp(10);
            ScoreSystem.instance.CollectItem();
            Destroy(gameObject);
        }
    }
}
