/*
 * Tracks an integer HP value and raises events on damage, on regain and on reaching zero.
 * GameManager subscribes to these events and raises them again as its own.
 */
using System;

public class HealthSystem
{
    private int health;
    public HealthSystem(int startingHP)
    {
        this.health = startingHP;
    }

    public event Action HealthDepleted;
    public event Action TookDamage;
    public event Action HealthRegained;

    public int GetHP()
    {
        return health;
    }

    public void TakeDamage(int amount)
    {
        // Damage is ignored once HP is 0 and while GameManager's invincibility flag is set, so
        // HealthDepleted fires at most once until HP is added back.
        if (health == 0) return;
        if(GameManager.Instance.invicibilityFrame) return;

        health -= amount;


        TookDamage?.Invoke();

        // Overkill is clamped: 1 HP taking 3 damage leaves 0, not -2. TookDamage fires before
        // HealthDepleted.
        if (health <= 0)
        {
            health = 0;
            HealthDepleted?.Invoke();
        }
    }

    public void AddHP(int amount)
    {
        // No upper limit is applied to the HP total.
        health += amount;
        HealthRegained?.Invoke();
    }
}
