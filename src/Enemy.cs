/*
 * Keeps an enemy's health and barrier in battle and rewrites its label on each change. On each
 * Attack call it either damages the player through the BattleManager it finds at Start or, from
 * the attack set by runTurn on, runs away. Clicking it while a card is raised targets it and plays
 * that card.
 */
using UnityEngine;
using TMPro;

public class Enemy : MonoBehaviour
{
    [SerializeField] private float health;
    [SerializeField] private int barrier;
    [SerializeField] private int damage;
    [SerializeField] private GameObject attackAnim;
    // The enemy runs away at this attack instead of attacking; 0 never runs
    [SerializeField] private int runTurn;
    [SerializeField] private TextMeshProUGUI label;
    private BattleManager battleManager;
    private int turn;

    void Start()
    {
        battleManager = GameObject.Find("BattleManager").GetComponent<BattleManager>();
        UpdateLabel();
    }

    public float GetHealth()
    {
        return health;
    }

    public void SetHealth(float newHealth)
    {
        health = newHealth;
        UpdateLabel();
    }

    public int GetBarrier()
    {
        return barrier;
    }

    public void SetBarrier(int newBarrier)
    {
        barrier = newBarrier;
        UpdateLabel();
    }

    public void Attack()
    {
        // Counted before the check, so runTurn 3 deals damage on attacks 1 and 2 and runs on
        // attack 3 and on any later call.
        turn++;
        if (runTurn > 0 && turn >= runTurn)
        {
            battleManager.EnemyRun(gameObject);
        }
        else
        {
            battleManager.DamagePlayer(damage, attackAnim, gameObject);
        }
    }

    // Clicking the enemy while a card is raised makes it the target and plays the card
    public void TargetEnemy()
    {
        if (battleManager.GetActivateStatus() == 1)
        {
            battleManager.SetTarget(gameObject);
            battleManager.ActivateCard();
        }
    }

    private void UpdateLabel()
    {
        label.text = "Health " + health + " Barrier " + barrier;
    }
}
