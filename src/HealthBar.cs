/*
 * Drives a UI Slider as either a health bar or an energy bar; the energy methods fix the maximum
 * at 2, start empty, then add to or set the value.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
    public Slider slider;

    public void SetMaxHealth(int maxHealth)
    {
       
        slider.maxValue = maxHealth;
        slider.value = maxHealth;
    }
    public void SetHealth(int health)
    {
       
        slider.value = health;
    }
    public void EnergyAbsorb(float energy)
    {
        slider.value += energy;
    }
    public void MaxEnergy()
    {
        slider.maxValue = 2;
        slider.value = 0;
    }
    public void EnergyUsing(float amount)
    {
        slider.value = amount;
    }
}
