/*
 * Deals 20 damage to the PlayerHealth on any collider that collides with this object and has one.
 */
using UnityEngine;

public class AoeDetect : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.collider && other.collider.GetComponent<PlayerHealth>())
        {
            other.collider.GetComponent<PlayerHealth>().TakingDamage(20);
        }
    }
}
