/*
 * Shows the Words object while a Target-layer collider is within EyeSight, keeping it up for
 * YellTime seconds after the target leaves.
 */
using UnityEngine;

public class Npc02 : MonoBehaviour
{
    private bool InMySight;
    public float EyeSight;
    public LayerMask Target;
    public GameObject theOne;
    public float YellTime;
    public GameObject Words;

    private float YellingTime;

    // Start is called before the first frame update
    void Start()
    {
        Words.SetActive(false);
        // A negative YellingTime means no countdown is running, so Update leaves Words alone.
        YellingTime = -1;
    }

    // Update is called once per frame
    void Update()
    {
        if (YellingTime >= 0)
        {
            YellingTime -= Time.deltaTime;

            if (YellingTime < 0)
            {
                Words.SetActive(false);
            }
        }
    }
    private void FixedUpdate()
    {
        InMySight = Physics2D.OverlapCircle(transform.position, EyeSight, Target);
        if (InMySight)      
        {
            Words.SetActive(true);    
            // Refilled on every physics step while in sight; with YellTime 2, Words hides about
            // two seconds after the last detection.
            YellingTime = YellTime;
        }
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, EyeSight);
    }
}
