/*
 * Runs one turn-based card battle. Start picks an enemy pool from the player's chosen battle and
 * SetupBattle spawns the enemies; play then alternates between PlayerTurn and the EnemyTurn
 * coroutine, with EndTurn handing control over. A card is played in steps: Card.UseCard raises it
 * and calls SetCard and then SetActivateStatus, SetTarget supplies a target, and ActivateCard
 * applies the effect by card number and moves the card to the discard pile. Player stats live in
 * PlayerManager and enemy stats on each Enemy component. CheckForEnd, or the player's health
 * reaching zero, loads the result scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// State gates input: EndTurn acts only in PlayerTurn, EnemyTurn stops on Lost, and Card.UseCard
/// raises a card only in PlayerTurn.
/// </summary>
public enum BattleState { Start, PlayerTurn, EnemyTurn, Won, Lost }

public class BattleManager : MonoBehaviour
{
    public BattleState state;
    [SerializeField] private Health healthText;
    [SerializeField] private Mana manaText;
    /// <summary>
    /// Live enemies; entries are removed as enemies die or run, and CheckForEnd ends the battle
    /// when the list is empty.
    /// </summary>
    [SerializeField] private List<GameObject> enemies;
    [SerializeField] private HandManager handManager;
    [SerializeField] private PlayerManager playerManager;
    [SerializeField] private MusicManager musicManager;

    public Canvas canvas;
    [SerializeField] private GameObject reticle;
    /// <summary>
    /// Pool of enemy prefabs to spawn from; Start appends the loaded folder to whatever the
    /// inspector already holds.
    /// </summary>
    [SerializeField] private List<GameObject> enemyTypes;
    private GameObject[] loadedTypes;
    /// <summary>
    /// Charge indicators; element i is shown while charge is above i, so charge 3 shows elements 0
    /// to 2.
    /// </summary>
    [SerializeField] private List<GameObject> chargeBar;
    [SerializeField] private GameObject barrierBar;
    [SerializeField] private int cardType;
    [SerializeField] private GameObject playerTurnText;
    [SerializeField] private GameObject enemyTurnText;
    [SerializeField] private GameObject noDrawText;

    private GameObject[] enemyCheck;
    private GameObject target;
    private int cardNum;
    private int cardPos;
    private GameObject usedCard;
    /// <summary>
    /// 1 while a card is raised and awaiting activation, 0 otherwise; Update, SetCard and
    /// DiscardButton all read it.
    /// </summary>
    private int activating;
    /// <summary>
    /// Kept equal to enemies.Count: it is set before spawning and decremented at each removal, and
    /// DamageAllEnemies sizes its copy from it.
    /// </summary>
    [SerializeField] private int numEnemies;
    /// <summary>
    /// Draws bought this turn; each paid draw costs 1 + drawCount mana, and PlayerTurn resets it.
    /// </summary>
    private int drawCount;
    /// <summary>
    /// Set to 1 during a bonus repeat hit so that the repeat cannot roll another one.
    /// </summary>
    private int doubled;
    /// <summary>
    /// Counts only enemies killed by damage; enemies removed by EnemyRun are not counted, and
    /// CheckForEnd scales XP by this value.
    /// </summary>
    private int kills;
    private int turn;
    private int gainedXP;
    private GameObject attackAnim;

    // Start is called before the first frame update
    void Start()
    {
        musicManager = MusicManager.Instance; 
        playerManager = PlayerManager.Instance;
        musicManager.PlayBattleMusic();
        state = BattleState.Start;
        // The int overload of Random.Range excludes its upper bound, so this gives 1 to 4 enemies;
        // the single-enemy battles below overwrite it with 1.
        numEnemies = Random.Range(1, 5);

        // Load enemy types
        int battle = playerManager.GetBattle();
        // Battle ids 0 to 2 load the three area folders with a random enemy count; ids 3 to 7 load
        // the rare, training and boss folders and fight exactly one enemy.
        switch (battle)
        {
            case 0:
                loadedTypes = Resources.LoadAll<GameObject>("Prefabs/Enemies/Area1");
                break;
            case 1:
                loadedTypes = Resources.LoadAll<GameObject>("Prefabs/Enemies/Area2");
                break;
            case 2:
                loadedTypes = Resources.LoadAll<GameObject>("Prefabs/Enemies/Area3");
                break;
            case 3:
                loadedTypes = Resources.LoadAll<GameObject>("Prefabs/Enemies/Rare");
                numEnemies = 1;
                break;
            case 4:
                loadedTypes = Resources.LoadAll<GameObject>("Prefabs/Enemies/Training");
                numEnemies = 1;
                break;
            case 5:
                loadedTypes = Resources.LoadAll<GameObject>("Prefabs/Enemies/Area1Boss");
                numEnemies = 1;
                break;
            case 6:
                loadedTypes = Resources.LoadAll<GameObject>("Prefabs/Enemies/Area2Boss");
                numEnemies = 1;
                break;
            case 7:
                loadedTypes = Resources.LoadAll<GameObject>("Prefabs/Enemies/Area3Boss");
                numEnemies = 1;
                break;
        }
        foreach (GameObject enemyType in loadedTypes)
        {
            enemyTypes.Add(enemyType);
        }

        // Setup runs as a coroutine so it can wait a second before the first player turn.
        StartCoroutine(SetupBattle());
        
    }

    // Update is called once per frame
    void Update()
    {
        // Right mouse cancels a raised card: the card drops back the 50 units Card.UseCard lifted
        // it, and activating returns to 0, so the drop happens once even while the button is held.
        if (activating == 1)
        {
            if (Input.GetKey(KeyCode.Mouse1))
            {
                activating = 0;
                usedCard.transform.localPosition = new Vector3(usedCard.transform.localPosition.x, usedCard.transform.localPosition.y - 50, usedCard.transform.localPosition.z);
            }
        }
        
        
    }
     /// <summary>
     /// Every card needs a target from SetTarget, even cards that only affect the player, plus
     /// enough mana. Otherwise the card is lowered 50 units and stays in hand. The activation flag
     /// is cleared in both cases.
     /// </summary>
     public void ActivateCard()
    {
        activating = 0;
        if (target != null && usedCard.GetComponent<Card>().GetManaCost() <= playerManager.GetPlayerMana())
        {
            UseMana(usedCard.GetComponent<Card>().GetManaCost());
            // Cached before the effect runs so DamageEnemy and DamageAllEnemies play this card's
            // animation.
            attackAnim = usedCard.GetComponent<Card>().GetAttackAnim();
            // Values here are base amounts before the damage buff; for example, case 5 hits the
            // target twice for 2, and each hit gets the buff and its own double roll.
            switch(cardNum)
            {
                case 0:
                    DamageEnemy(3);
                    break;
                case 1:
                    DamageAllEnemies(2);
                    break;
                case 2:
                    HealPlayer(5);
                    break;
                case 3:
                    DefendPlayer(6);
                    break;
                case 4:
                    playerManager.SetSpeed(playerManager.GetSpeed() + 1);
                    break;
                case 5:
                    DamageEnemy(2);
                    DamageEnemy(2);
                    break;
                case 6:
                    playerManager.SetNegate(1);
                    break;
                case 7:
                    playerManager.SetClone(1);
                    break;
                case 8:
                    DamageEnemy(2);
                    playerManager.SetSpeed(playerManager.GetSpeed() + 1);
                    break;
                case 9:
                    playerManager.SetPermaSpeed(playerManager.GetPermaSpeed() + 1);
                    playerManager.SetDesolate(playerManager.GetDesolate() + 1);
                    break;


            }
            // Moves the hand entry to discard and frees the slot so Card.Update slides later cards
            // left, keeping cardsInHand in step with the hand list; cardPos is the value cached in
            // SetCard.
            handManager.discard.Add(handManager.hand[cardPos]);
            handManager.hand.RemoveAt(cardPos);
            handManager.slots[cardPos] = 0;
            handManager.cardsInHand -= 1;
            Destroy(usedCard);
            target = null;
        }
        else
        {
            Debug.Log("Unable to use card!");
            usedCard.transform.localPosition = new Vector3(usedCard.transform.localPosition.x, usedCard.transform.localPosition.y - 50, usedCard.transform.localPosition.z);
        }
        // Runs after success or failure; only an empty enemy list ends the battle.
        CheckForEnd();
    }

    public int GetUsedCardType()
    {
        return usedCard.GetComponent<Card>().GetCardType();
    }

    /// <summary>
    /// Damage comes off the barrier first and only the excess reaches health. Example: base 3 with
    /// damage buff 1 makes 4; against barrier 2 the barrier drops to 0 and health loses 2, while
    /// against barrier 6 the barrier drops to 2 and health is untouched.
    /// </summary>
    private void DamageEnemy(int damage)
    {
        // Repeats and clone hits pass on the base damage, so each hit gains the buff once.
        damage += playerManager.GetDamageUp(); // apply flat damage buff
        StartCoroutine(PlayAnimation(attackAnim));
        if (target.GetComponent<Enemy>().GetBarrier() == 0)
        {
            float newHealth = target.GetComponent<Enemy>().GetHealth() - damage;
            target.GetComponent<Enemy>().SetHealth(newHealth);
        }
        else if (damage > target.GetComponent<Enemy>().GetBarrier())
        {
            int overflow = damage - target.GetComponent<Enemy>().GetBarrier();
            target.GetComponent<Enemy>().SetBarrier(0);
            float newHealth = target.GetComponent<Enemy>().GetHealth() - overflow;
            target.GetComponent<Enemy>().SetHealth(newHealth);
        }
        else
        {
            int newBarr = target.GetComponent<Enemy>().GetBarrier() - damage;
            target.GetComponent<Enemy>().SetBarrier(newBarr);
        }

        // After Destroy, Unity's overloaded null check makes target compare equal to null from the
        // next frame on, so a later hit in the same click finds it dead and out of the list already:
        // a kill counts once.
        if (target.GetComponent<Enemy>().GetHealth() <= 0 && enemies.Remove(target))
        {
            Destroy(target);
            numEnemies -= 1;
            kills += 1;
        }
        

        // Double chance is 5 percent per GetHumaDouble point, rolled on 1 to 100, so 2 points
        // means a roll of 10 or less. Setting doubled before the repeat stops the repeat from
        // rolling again.
        if(target != null && Random.Range(1, 101) <= (playerManager.GetHumaDouble() * 5) && doubled == 0)
        {
            doubled = 1;
            DamageEnemy(damage - playerManager.GetDamageUp());
        }
        doubled = 0;

        // The clone flag is cleared before its repeat hit, so one clone gives exactly one extra
        // hit.
        if (playerManager.GetClone() == 1)
        {
            playerManager.SetClone(0);
            DamageEnemy(damage - playerManager.GetDamageUp());
        }
    }

    /// <summary>
    /// Applies the same barrier-then-health rule as DamageEnemy to every live enemy.
    /// </summary>
    public void DamageAllEnemies(int damage)
    {
        damage += playerManager.GetDamageUp();
        StartCoroutine(PlayAnimation(attackAnim));
        // Iterates a copy because removing from enemies while a foreach enumerates that list would
        // throw; the copy relies on numEnemies matching enemies.Count.
        enemyCheck = new GameObject[numEnemies];
        for(int i = 0; i < numEnemies; i++)
        {
            enemyCheck[i] = enemies[i];
        }
        foreach(GameObject enemy in enemyCheck)
        {
            if (enemy.GetComponent<Enemy>().GetBarrier() == 0)
            {
                float newHealth = enemy.GetComponent<Enemy>().GetHealth() - damage;
                enemy.GetComponent<Enemy>().SetHealth(newHealth);
            }
            else if (damage > enemy.GetComponent<Enemy>().GetBarrier())
            {
                int overflow = damage - enemy.GetComponent<Enemy>().GetBarrier();
                enemy.GetComponent<Enemy>().SetBarrier(0);
                float newHealth = enemy.GetComponent<Enemy>().GetHealth() - overflow;
                enemy.GetComponent<Enemy>().SetHealth(newHealth);
            }
            else
            {
                int newBarr = enemy.GetComponent<Enemy>().GetBarrier() - damage;
                enemy.GetComponent<Enemy>().SetBarrier(newBarr);
            }

            if (enemy.GetComponent<Enemy>().GetHealth() <= 0 && enemies.Remove(enemy))
            {
                Destroy(enemy);
                numEnemies -= 1;
                kills += 1;
            }
        }

        if (target != null && Random.Range(1, 101) <= (playerManager.GetHumaDouble() * 5) && doubled == 0)
        {
            doubled = 1;
            DamageAllEnemies(damage - playerManager.GetDamageUp());
        }
        doubled = 0;
    }

    /// <summary>
    /// Clamps to max health: health 18 of 20 healed by 5 becomes 20.
    /// </summary>
    private void HealPlayer(int heal)
    {
        int health = playerManager.GetPlayerHealth() + heal;

        if (health < playerManager.GetPlayerMaxHealth())
        {
            playerManager.SetPlayerHealth(health);
        }
        else{
            playerManager.SetPlayerHealth(playerManager.GetPlayerMaxHealth());
        }
        healthText.UpdateHealth();
    }

    /// <summary>
    /// Barrier stacks on any barrier already held, and the bar is shown with the new total.
    /// </summary>
    private void DefendPlayer(int barr)
    {
        int newBarr = playerManager.GetBarrier() + barr;
        playerManager.SetBarrier(newBarr);
        barrierBar.SetActive(true);
        barrierBar.GetComponent<Barrier>().UpdateBarrierText(newBarr);
    }

    /// <summary>
    /// Does not check the balance; callers compare mana to the cost first.
    /// </summary>
    private void UseMana(int cardMana)
    {
        int mana = playerManager.GetPlayerMana() - cardMana;
        playerManager.SetPlayerMana(mana);
        manaText.UpdateMana();
    }

    public void SetTarget(GameObject newTarget)
    {
        target = newTarget;
    }

    public int GetActivateStatus() { return activating; }

    /// <summary>
    /// Called by Card.UseCard right after SetCard to mark the card as raised.
    /// </summary>
    public void SetActivateStatus() { activating = 1; }

    /// <summary>
    /// If a card is already raised, it is lowered its 50 units before the new card replaces it, so
    /// the earlier card does not stay lifted.
    /// </summary>
    public void SetCard(GameObject card)
    {
        
        if (activating == 1)
        {
            usedCard.transform.localPosition = new Vector3(usedCard.transform.localPosition.x, usedCard.transform.localPosition.y - 50, usedCard.transform.localPosition.z);
        }
        usedCard = card;
        // Number and hand position are cached here; ActivateCard and DiscardButton use them later.
        cardNum = card.GetComponent<Card>().GetCardNum();
        cardPos = card.GetComponent<Card>().GetCardPos();
    }

    /// <summary>
    /// The enemy animation plays even when the hit is dodged or negated. Dodge chance is 5 percent
    /// per GetHumaDodge point; after that, a set negate absorbs the whole hit and clears itself.
    /// </summary>
    public void DamagePlayer(int damage, GameObject anim, GameObject enemy)
    {
        StartCoroutine(PlayEnemyAnimation(anim, enemy));

        if (Random.Range(1, 101) <= (playerManager.GetHumaDodge() * 5))
        {
            
            return;
        }

        if (playerManager.GetNegate() == 1)
        {
            playerManager.SetNegate(0);
            
            return;
        }

        // Barrier takes the hit first. Example: barrier 4 and damage 6 clears the barrier, hides
        // its bar and costs 2 health; damage equal to the barrier leaves 0 and hides the bar
        // without touching health.
        if (playerManager.GetBarrier() >= damage)
        {
            int newBarr = playerManager.GetBarrier() - damage;
            playerManager.SetBarrier(newBarr);
            barrierBar.GetComponent<Barrier>().UpdateBarrierText(newBarr);
            if (newBarr == 0)
            {
                barrierBar.SetActive(false);
            }
        }
        else
        {
            damage -= playerManager.GetBarrier();
            playerManager.SetBarrier(0);
            barrierBar.SetActive(false);
            int newHealth = playerManager.GetPlayerHealth() - damage;
            playerManager.SetPlayerHealth(newHealth);
            healthText.UpdateHealth();
            // Health at or below zero loses the battle and loads the Lose scene.
            if (newHealth <= 0)
            {
                state = BattleState.Lost;
                musicManager.PlayIdleMusic();
                SceneManager.LoadScene("Lose");
            }
        }
    }

    /// <summary>
    /// Removes a fleeing enemy without adding to kills, so it adds nothing to the kill-scaled XP.
    /// </summary>
    public void EnemyRun(GameObject enemy)
    {
        enemies.Remove(enemy);
        Destroy(enemy);
        numEnemies -= 1;
        CheckForEnd();
    }

    /// <summary>
    /// Charge is zeroed and then set to the initial charge, and bars 0 to charge-1 are shown. The
    /// initial barrier goes through DefendPlayer so the barrier bar appears.
    /// </summary>
    IEnumerator SetupBattle()
    {
        healthText.UpdateHealth();
        manaText.UpdateMana();
        playerManager.SetCharge(0);
        if (playerManager.GetInitialBarrier() > 0)
        {
            DefendPlayer(playerManager.GetInitialBarrier());
        }
        playerManager.SetCharge(playerManager.GetInitialCharge());
        if (playerManager.GetCharge() > 0)
        {
            for (int i = 0; i < playerManager.GetCharge(); i++)
            {
                chargeBar[i].SetActive(true);
            }
        }

        // With more than one enemy they are laid out 216 apart at y 108, so four enemies sit at x
        // -216, 0, 216 and 432; a lone enemy keeps its prefab position.
        for (int i = 0; i < numEnemies; i++)
        {
             enemies.Add(Instantiate(enemyTypes[Random.Range(0, enemyTypes.Count)], canvas.transform));
            
            if (numEnemies > 1)
            {
                enemies[i].transform.localPosition = new Vector3(-216 + (i*216), 108, 0);
            }
        }

        yield return new WaitForSeconds(1f);
        state = BattleState.PlayerTurn;
        PlayerTurn();
    }

    /// <summary>
    /// Starts each player turn: shows the banner, counts the turn, refills mana and applies speed
    /// and desolate effects.
    /// </summary>
    void PlayerTurn()
    {
        StartCoroutine(PlayerNotification());

        turn++;
        // The training battle (id 4) is won on reaching turn 3, after two enemy turns. XP is (area
        // + 1) times (10 + exp bonus), so area 1 with bonus 2 gives 24.
        if(playerManager.GetBattle() == 4 && turn == 3)
        {
            state = BattleState.Won;
            handManager.ResetDeck();
            int gainedXP = (playerManager.GetCurrentArea() + 1) * (10 + playerManager.GetExpUp());
            int playerXP = playerManager.GetPlayerXP() + gainedXP;
            playerManager.SetGainedXP(gainedXP);
            playerManager.SetPlayerXP(playerXP);
            SceneManager.LoadScene("Loot");
            return;
        }
        drawCount = 0;
        handManager.DrawCard(1); // player draws one card
        // Speed is read here before it decays, so a speed of 1 gives one extra mana this turn and
        // then falls to 0.
        playerManager.SetPlayerMana(playerManager.GetPlayerMaxMana() + playerManager.GetSpeed() + playerManager.GetPermaSpeed()); // player regains mana
        manaText.UpdateMana();
        if (playerManager.GetSpeed() > 0) // player loses speed bonus
        {
            playerManager.SetSpeed(playerManager.GetSpeed() - 1);
        }
        if (playerManager.GetDesolate() > 0)
        {
            // Each desolate stack costs 2 health per turn, and at 0 health the battle is lost.
            playerManager.SetPlayerHealth(playerManager.GetPlayerHealth() - (2 * playerManager.GetDesolate()));
            healthText.UpdateHealth();
            if (playerManager.GetPlayerHealth() <= 0)
            {
                state = BattleState.Lost;
                musicManager.PlayIdleMusic();
                SceneManager.LoadScene("Lose");
            }
        }
    }

    IEnumerator PlayerNotification()
    {
        playerTurnText.SetActive(true);
        yield return new WaitForSeconds(1f);
        playerTurnText.SetActive(false);

    }

    /// <summary>
    /// Each enemy in the list attacks with 1.5 seconds between attacks; a loss stops the loop,
    /// otherwise control returns to PlayerTurn.
    /// </summary>
    IEnumerator EnemyTurn()
    {
        enemyTurnText.SetActive(true);
        yield return new WaitForSeconds(1f);
        enemyTurnText.SetActive(false);
        foreach (GameObject enemy in enemies)
        {
            enemy.GetComponent<Enemy>().Attack();
            yield return new WaitForSeconds(1.5f);
            if(state == BattleState.Lost)
            {
                yield break;
            }
        }
        state = BattleState.PlayerTurn;
        PlayerTurn();
    }

    /// <summary>
    /// Ignored outside the player turn, so extra clicks cannot start overlapping enemy turns.
    /// </summary>
    public void EndTurn()
    {
        if (state != BattleState.PlayerTurn)
        {
            return;
        }
        state = BattleState.EnemyTurn;

        StartCoroutine(EnemyTurn());
    }

    /// <summary>
    /// Rare battles (id 3) give a flat (area + 1) × (25 + bonus); others give (area + 1) × (2 +
    /// bonus) × kills, so area 0, bonus 0 and 3 kills gives 6. Battle 7 leads to Win and the rest
    /// to Loot.
    /// </summary>
    void CheckForEnd()
    {
        if(enemies.Count == 0)
        {
            state = BattleState.Won;
            handManager.ResetDeck();
            if(playerManager.GetBattle() == 3)
            {
                gainedXP = (playerManager.GetCurrentArea() + 1) * (25 + playerManager.GetExpUp());
            }
            else
            {
                gainedXP = (playerManager.GetCurrentArea() + 1) * (2 + playerManager.GetExpUp()) * kills;
            }
            int playerXP = playerManager.GetPlayerXP() + gainedXP;
            playerManager.SetGainedXP(gainedXP);
            playerManager.SetPlayerXP(playerXP);
            if (playerManager.GetBattle() == 7)
            {
                musicManager.PlayIdleMusic();
                SceneManager.LoadScene("Win");
            }
            else
            {
                SceneManager.LoadScene("Loot");
            }
        }
    }

    /// <summary>
    /// Each draw this turn costs one more mana than the last, 1 then 2 then 3, so three draws cost
    /// 6; a hand of 7 or too little mana shows the no-draw message instead.
    /// </summary>
    public void DrawButton()
    {
        if (playerManager.GetPlayerMana() >= 1 + drawCount && handManager.cardsInHand < 7)
        {
            UseMana(1 + drawCount);
            handManager.DrawCard(1);
            drawCount += 1;
        }
        else
        {
            StartCoroutine(NoDrawRoutine());
        }
    }

    IEnumerator NoDrawRoutine()
    {
        noDrawText.SetActive(true);
        yield return new WaitForSeconds(1f);
        noDrawText.SetActive(false);
    }

    // Follows much the same logic as ActivateCard(), excepting the actual card usage stage
    public void DiscardButton()
    {
        if (activating == 1)
        {
            activating = 0;
            handManager.discard.Add(handManager.hand[cardPos]);
            handManager.hand.RemoveAt(cardPos);
            handManager.slots[cardPos] = 0;
            handManager.cardsInHand -= 1;
            Destroy(usedCard);
            target = null;
            int newCharge = playerManager.GetCharge() + 1;
            playerManager.SetCharge(newCharge);
            // The charge bar index is the kept charge minus 1; SetCharge caps the charge at 7.
            chargeBar[playerManager.GetCharge() - 1].SetActive(true);
        }
    }

    /// <summary>
    /// Charge is read before ActivateCharge, and the bars between the old and new counts are
    /// hidden: going from 5 to 2 hides elements 4, 3 and 2.
    /// </summary>
    public void BoostButton()
    {
        int charge = playerManager.GetCharge();
        playerManager.ActivateCharge();
        for (int i = charge; i > playerManager.GetCharge(); i--)
        {
            chargeBar[i - 1].SetActive(false);
        }
    }

    /// <summary>
    /// Placed on the current target and removed after 0.24 seconds; it reads target, so a target
    /// must be set when a damaging card is played.
    /// </summary>
    IEnumerator PlayAnimation(GameObject anim)
    {
        GameObject playedAnim = Instantiate(anim, canvas.transform);
        playedAnim.GetComponent<AudioSource>().Play();
        playedAnim.transform.localPosition = target.transform.localPosition;
        yield return new WaitForSeconds(0.24f);
        Destroy(playedAnim);
    }

    /// <summary>
    /// Placed 110 units left of and 120 below the attacking enemy, then removed after 0.24 seconds.
    /// </summary>
    IEnumerator PlayEnemyAnimation(GameObject anim, GameObject enemy)
    {
        GameObject playedAnim = Instantiate(anim, canvas.transform);
        playedAnim.GetComponent<AudioSource>().Play();
        playedAnim.transform.localPosition = new Vector3(enemy.transform.localPosition.x - 110, enemy.transform.localPosition.y - 120, enemy.transform.localPosition.z);
        yield return new WaitForSeconds(0.24f);
        Destroy(playedAnim);
    }
}
