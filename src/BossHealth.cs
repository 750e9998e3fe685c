/*
 * Tracks the boss's hit points and mirrors them on a HealthBar. Boss starts disabled; at or below
 * half health, Boss is enabled and BossPhaseTwo is disabled. Lethal damage plays the death
 * animation and destroys the boss two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossHealth : MonoBehaviour
{
    public int MaxHealth;
    private int CurrentHealth;
    public Animator boss_animator;


    //Leverage HealthBar
    public HealthBar healthbar;

    // Start is called before the first frame update
    void Start()
    {
        CurrentHealth = MaxHealth;
        healthbar.SetMaxHealth(MaxHealth);
        GetComponent<Boss>().enabled = false; //use for boss phase two to do its job
    }

    // Update is called once per frame
    void Update()
    {
        // Example: MaxHealth 100 switches at 50 or less; the check repeats every frame afterwards.
        if(CurrentHealth <= MaxHealth * 0.5f)
        {
            //when the health below the 50% of total
            GetComponent<Boss>().enabled = true; //give boss to do boss's job
            GetComponent<BossPhaseTwo>().enabled = false;//boss phase two get closed
        }
    }

    public void AttackedBy(int damageAmount)
    {
        //Take the boss Health Points --> Damage Amount
        if(CurrentHealth <= 0)
        {
            return;
        }
        if(damageAmount >= CurrentHealth)
        {
            CurrentHealth = 0;
            healthbar.SetHealth(0);
            BossEliminated();
        }
        else
        {
            CurrentHealth -= damageAmount;
            healthbar.SetHealth(CurrentHealth);
        }
        
    }

    void BossEliminated()
    {
        boss_animator.SetTrigger("BossDie");
        StartCoroutine(BossFadeAway());
    }

    IEnumerator BossFadeAway()
    {
        yield return new WaitForSeconds(2);
        Destroy(gameObject);
    }
}
