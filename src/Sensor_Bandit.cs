/*
 * Reports whether any collider overlaps this trigger by counting enter and exit events; Disable
 * forces State to return false until Update has counted the given seconds down.
 */
using UnityEngine;

public class Sensor_Bandit : MonoBehaviour
{
    private int m_ColCount;

    private float m_DisableTimer;

    private void OnEnable()
    {
        m_ColCount = 0;
    }

    public bool State()
    {
        if (m_DisableTimer > 0f)
            return false;
        return m_ColCount > 0;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        m_ColCount += 1;
    }

    void OnTriggerExit2D(Collider2D other)
    {
        m_ColCount -= 1;
    }

    void Update()
    {
        m_DisableTimer -= Time.deltaTime;
    }

    public void Disable(float duration)
    {
        m_DisableTimer = duration;
    }

}
