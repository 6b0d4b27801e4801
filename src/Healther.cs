/*
 * A passenger's health: 100 points, shown on its bar. OnDeath is raised once, when the health
 * reaches 0.
 */
using UnityEngine;
using UnityEngine.Events;

public class Healther : MonoBehaviour
{
    private const int maxHealth = 100;

    public ImageSlider bar;

    public event UnityAction OnDeath;

    private int mHealth;

    public void SetDefault()
    {
        mHealth = maxHealth;
        bar.SetDefaultValue(maxHealth);
    }

    public void TakeDamage(int damage)
    {
        if (!IsAlive())
        {
            return;
        }
        mHealth = Mathf.Max(mHealth - damage, 0);
        bar.SetValue(mHealth);
        if (!IsAlive() && OnDeath != null)
        {
            OnDeath();
        }
    }

    public bool IsAlive()
    {
        return mHealth > 0;
    }

    public void HideHP()
    {
        bar.gameObject.SetActive(false);
    }
}
