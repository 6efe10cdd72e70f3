using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's health: each strike lowers it, and at 0 the player dies.
/// </summary>
public class BHDamage : MonoBehaviour
{
    public static BHDamage Instance;

    public float maxHealth = 100;
    public float health = 100;
    public Image healthBar;

    void Awake()
    {
        Instance = this;
    }

    public void TakeDamage(float amount)
    {
        if (health <= 0)
            return;
        health = Mathf.Max(0, health - amount);
        if (healthBar)
            healthBar.fillAmount = health / maxHealth;
        if (health <= 0)
        {
            BHDeathControll.instance.OnDeath();
            BHWeaponEventAggregator.SwichState(BHWeaponEventAggregator.State.death);
        }
    }
}
