/*
 * Counts colliders inside this trigger as enters minus exits; State is true while the count is
 * positive, unless a Disable countdown is still above zero.
 */
using UnityEngine;

public class Sensor_Prototype : MonoBehaviour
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
