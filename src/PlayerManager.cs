/*
 * Holds the player's run state in one object that persists across scene loads and is reached
 * through the static Instance. Other components read and change it through get/set pairs, for
 * example shop and reward scripts that change money, XP and the deck. ResetBattleStats clears
 * per-battle values, while ResetRun restores starting stats. SaveGame writes the run stats and the
 * deck's card numbers under fixed keys through NDSaveLoad. LoadGame reads them back under the same
 * keys, rebuilds the deck from prefabs, flags the load and opens the Navigation scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake. Any later copy destroys itself, so scripts that cache
    /// this in Start all share one object.
    /// </summary>
    public static PlayerManager Instance;
    [SerializeField] private int charID;
    [SerializeField] private int maxHealth;
    [SerializeField] private int health;
    [SerializeField] private int maxMana;
    [SerializeField] private int mana;
    [SerializeField] private int barrier;
    /// <summary>
    /// Capped at 7 by SetCharge. ActivateCharge spends it one point at a time, and ResetBattleStats
    /// sets it to 0.
    /// </summary>
    [SerializeField] private int charge;
    [SerializeField] private int level;
    [SerializeField] private int currentXp;
    /// <summary>
    /// Set to 5 by ResetRun and doubled by each LevelUp, so the thresholds run 5, 10, 20.
    /// </summary>
    [SerializeField] private int neededXp;
    [SerializeField] private int currentArea;
    [SerializeField] private int currentBattle;
    [SerializeField] private int money;
    [SerializeField] private int progress;
    [SerializeField] private int numCards;
    /// <summary>
    /// Not serialized and not written by SaveGame. It only carries the last gain from the setter to
    /// whoever reads it, such as the reward screen.
    /// </summary>
    private int gainedXP;


    [Header("Huma Stats")]
    [SerializeField] private int speed;
    [SerializeField] private int negate;
    [SerializeField] private int clone;
    [SerializeField] private int permaSpeed;
    [SerializeField] private int desolation;

    [Header("Generic Perks")]
    [SerializeField] private int damageUp;
    [SerializeField] private int initialBarrier;
    [SerializeField] private int initialCharge;
    [SerializeField] private int expUp;

    [Header("Huma Perks")]
    [SerializeField] private int humaDodge;
    [SerializeField] private int humaAccel;
    [SerializeField] private int humaDouble;

    [Header("Statuses")]
    [SerializeField] private int taunt;

    /// <summary>
    /// GetDeck hands out this same list, so callers that add to the returned list change the deck
    /// directly.
    /// </summary>
    [SerializeField] private List<GameObject> deck;
    [SerializeField] private List<GameObject> defaultDeck;
    /// <summary>
    /// Filled by LoadGame with every card prefab, which is then used to turn saved card numbers
    /// back into prefabs.
    /// </summary>
    [SerializeField] private GameObject[] loadedCards;

    /// <summary>
    /// Set to 1 by LoadGame and back to 0 by ResetLoadCheck, so other code can tell that a scene
    /// was entered from a load.
    /// </summary>
    [SerializeField] private int loadCheck;

    private void Awake()
    {
        // A second object arriving with a newly loaded scene removes itself before it can replace
        // Instance. This keeps the state gathered so far.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }
    void Start()
    {
        currentArea = 0;
        level = 1;
    }

    // Update is called once per frame
    void Update()
    {

    }
    // get methods
    public int GetPlayerHealth()
    {
        return this.health;
    }

    public void SetPlayerHealth(int newHealth)
    {
        this.health = newHealth;
    }

    public int GetPlayerMana()
    {
        return this.mana;
    }

    public void SetPlayerMana(int newMana)
    {
        this.mana = newMana;
    }

    public int GetPlayerMaxHealth()
    {
        return this.maxHealth;
    }

    public void SetPlayerMaxHealth(int newMax)
    {
        this.maxHealth = newMax;
    }

    public int GetPlayerMaxMana()
    {
        return this.maxMana;
    }

    public void SetPlayerMaxMana(int newMax)
    {
        this.maxMana = newMax;
    }

    public int GetBarrier()
    {
        return this.barrier;
    }

    public void SetBarrier(int newBarrier)
    {
        this.barrier = newBarrier;
    }

    public List<GameObject> GetDeck()
    {
        return this.deck;
    }

    /// <summary>
    /// List.Remove drops only the first entry that holds this same reference. A card that is not in
    /// the deck leaves the deck unchanged.
    /// </summary>
    public void RemoveFromDeck(GameObject card)
    {
        this.deck.Remove(card);
    }

    public int GetPlayerXP()
    {
        return this.currentXp;
    }

    public void SetPlayerXP(int newXP)
    {
        this.currentXp = newXP;
    }

    
    public int GetGainedXP()
    {
        return this.gainedXP;
    }

    public void SetGainedXP(int newExp)
    {
        this.gainedXP = newExp;
    }

    public int GetNeededXP()
    {
        return this.neededXp;
    }

    public void SetNeededXP(int newMaxXP)
    {
        this.neededXp = newMaxXP;
    }

    public int GetMoney()
    {
        return this.money;
    }

    public void SetMoney(int newMoney)
    {
        this.money = newMoney;
    }

    public int GetBattle()
    {
        return this.currentBattle;
    }

    public void SetBattle(int newBattle)
    {
        this.currentBattle = newBattle;
    }

    public int GetCurrentArea()
    {
        return this.currentArea;
    }

    public void SetCurrentArea(int newArea)
    {
        this.currentArea = newArea;
    }

    public int GetProgress()
    {
        return this.progress;
    }

    public void SetProgress(int newProg)
    {
        this.progress = newProg;
    }

    /// <summary>
    /// currentXp goes to 0, so XP above the threshold does not carry into the next level. For
    /// example, with 7 of 5 XP, level goes up by one, neededXp becomes 10 and currentXp becomes 0.
    /// </summary>
    public void LevelUp()
    {
        this.level++;
        this.maxHealth += 10;
        this.neededXp *= 2;
        this.currentXp = 0;
    }

    public int GetCharge()
    {
        return this.charge;
    }

    public void SetCharge(int newCharge)
    {
        // Values above 7 are clamped to 7, so 9 stores 7. Values of 7 or less, including
        // negatives, are stored as given.
        if (newCharge <= 7)
        {
            this.charge = newCharge;
        }
        else
        {
            this.charge = 7;
        }
    }

    public void SetDamageUp(int dmg)
    {
        this.damageUp = dmg;
    }

    public int GetDamageUp()
    {
        return this.damageUp;
    }

    public void SetInitialBarrier(int newInitial)
    {
        this.initialBarrier = newInitial;
    }

    public int GetInitialBarrier()
    {
        return this.initialBarrier;
    }

    /// <summary>
    /// Uses the same cap as SetCharge, so perk case 5 in AddPerkNum cannot raise it past 7 through
    /// this setter.
    /// </summary>
    public void SetInitialCharge(int newInitial)
    {
        if (newInitial <= 7)
        {
            this.initialCharge = newInitial;
        }
        else
        {
            this.initialCharge = 7;
        }
    }

    public int GetInitialCharge()
    {
        return this.initialCharge;
    }

    public void SetExpUp(int xp)
    {
        this.expUp = xp;
    }

    public int GetExpUp()
    {
        return this.expUp;
    }

    public void SetHumaDodge(int value)
    {
        this.humaDodge = value;
    }

    public int GetHumaDodge()
    {
        return this.humaDodge;
    }

    public void SetHumaAccel(int value)
    {
        this.humaAccel = value;
    }

    public int GetHumaAccel()
    {
        return this.humaAccel;
    }

    public void SetHumaDouble(int value)
    {
        this.humaDouble = value;
    }

    public int GetHumaDouble()
    {
        return this.humaDouble;
    }

    public void SetSpeed(int newSpeed)
    {
        this.speed = newSpeed;
    }

    public int GetSpeed()
    {
        return this.speed;
    }

    public void SetPermaSpeed(int newSpeed)
    {
        this.permaSpeed = newSpeed;
    }

    public int GetPermaSpeed()
    {
        return this.permaSpeed;
    }

    public void SetNegate(int set)
    {
        this.negate = set;
    }

    public int GetNegate()
    {
        return this.negate;
    }

    public void SetClone(int set)
    {
        this.clone = set;
    }

    public int GetClone()
    {
        return this.clone;
    }

    public void SetDesolate(int set)
    {
        this.desolation = set;
    }

    public int GetDesolate()
    {
        return this.desolation;
    }

    public void SetTaunt(int status)
    {
        this.taunt = status;
    }

    public int GetTaunt()
    {
        return this.taunt;
    }

    public int GetLevel()
    {
        return this.level;
    }

    /// <summary>
    /// Mana is refilled to maxMana, and speed, barrier, charge and the other battle counters go
    /// back to 0. Health is left as it is between battles.
    /// </summary>
    public void ResetBattleStats()
    {
        this.mana = maxMana;
        this.speed = 0;
        this.permaSpeed = 0;
        this.barrier = 0;
        this.charge = 0;
        this.negate = 0;
        this.clone = 0;
        this.desolation = 0;
    }

    /// <summary>
    /// Restores the starting values: 40/40 health, 5 max mana, level 1 with 5 XP needed, and every
    /// perk at 0. The deck is not touched here, so SetDefaultDeck must be called separately.
    /// </summary>
    public void ResetRun()
    {
        this.maxHealth = 40;
        this.health = 40;
        this.maxMana = 5;
        this.progress = 0;
        this.currentArea = 0;
        this.money = 0;
        this.level = 1;
        this.currentXp = 0;
        this.neededXp = 5;
        this.damageUp = 0;
        this.initialBarrier = 0;
        this.initialCharge = 0;
        this.expUp = 0;
        this.humaDodge = 0;
        this.humaAccel = 0;
        this.humaDouble = 0;
    }

    /// <summary>
    /// Each number from 0 to 8 raises one stat. For example, 0 adds 10 max health and 4 adds 5
    /// initial barrier. Any other number changes nothing.
    /// </summary>
    public void AddPerkNum(int perkNum)
    {
        switch (perkNum)
        {
            case 0:
                maxHealth += 10;
                break;
            case 1:
                damageUp += 1;
                break;
            case 2:
                maxMana += 1;
                break;
            case 3:
                expUp += 1;
                break;
            case 4:
                initialBarrier += 5;
                break;
            case 5:
                initialCharge += 1;
                break;
            case 6:
                humaDodge += 1;
                break;
            case 7:
                humaAccel += 1;
                break;
            case 8:
                humaDouble += 1;
                break;

            default: break;
        }
    }    

    /// <summary>
    /// Only charID 0 reacts, and only with a charge to spend. One charge gives 1 + humaAccel speed,
    /// so humaAccel 2 gives 3.
    /// </summary>
    public void ActivateCharge()
    {
        if(this.charID == 0 && this.charge > 0)
        {
            this.charge--;
            this.speed += 1 + this.humaAccel;
        }
    }
    
    public void SetDefaultDeck()
    {
        // Empties the list in place instead of replacing it, so references returned earlier by
        // GetDeck stay valid. It then copies the defaultDeck entries in order.
        this.deck.RemoveRange(0,this.deck.Count);

        foreach (GameObject card in defaultDeck)
        {
            this.deck.Add(card);
        }
    }

    //save stuff
    public void SaveGame()
    {
        // Only run-level values are written. Mana, barrier, charge, speed and currentBattle are
        // not saved.
        NDSaveLoad.SaveInt("MaxHealth", maxHealth);
        NDSaveLoad.SaveInt("Health", health);
        NDSaveLoad.SaveInt("MaxMana", maxMana);
        NDSaveLoad.SaveInt("Level", level);
        NDSaveLoad.SaveInt("CurrentXP", currentXp);
        NDSaveLoad.SaveInt("NeededXP", neededXp);
        NDSaveLoad.SaveInt("CurrentArea", currentArea);
        NDSaveLoad.SaveInt("Money", money);
        NDSaveLoad.SaveInt("Progress", progress);
        NDSaveLoad.SaveInt("DamageUp", damageUp);
        NDSaveLoad.SaveInt("InitialBarrier", initialBarrier);
        NDSaveLoad.SaveInt("InitialCharge", initialCharge);
        NDSaveLoad.SaveInt("ExpUp", expUp);
        NDSaveLoad.SaveInt("HumaDodge", humaDodge);
        NDSaveLoad.SaveInt("HumaAccel", humaAccel);
        NDSaveLoad.SaveInt("HumaDouble", humaDouble);

        // The count is stored first, so LoadGame knows how many Deck keys to read.
        this.numCards = deck.Count;
        NDSaveLoad.SaveInt("NumCards", numCards);
        //logic to save the deck
        for (int i = 0; i < deck.Count; i++)
        {
            // Each card is saved as the number from its Card component under Deck0, Deck1 and so
            // on. Every deck entry needs a Card component.
            NDSaveLoad.SaveInt("Deck"+i, deck[i].GetComponent<Card>().GetCardNum());
        }
        
        // Called after every SaveInt, so all keys of this save are written together.
        NDSaveLoad.Flush();
    }

    public void LoadGame()
    {
        // Must come before the LoadInt calls, so they read the stored values.
        NDSaveLoad.LoadFromFile();
        // A key that is missing from the file yields 0. That includes maxHealth, which then loads
        // as 0.
        maxHealth = NDSaveLoad.LoadInt("MaxHealth",0);
        health = NDSaveLoad.LoadInt("Health", 0);
        maxMana = NDSaveLoad.LoadInt("MaxMana", 0);
        level = NDSaveLoad.LoadInt("Level", 0);
        currentXp = NDSaveLoad.LoadInt("CurrentXP", 0);
        neededXp = NDSaveLoad.LoadInt("NeededXP", 0);
        currentArea = NDSaveLoad.LoadInt("CurrentArea", 0);
        money = NDSaveLoad.LoadInt("Money", 0);
        progress = NDSaveLoad.LoadInt("Progress", 0);
        damageUp = NDSaveLoad.LoadInt("DamageUp", 0);
        initialBarrier = NDSaveLoad.LoadInt("InitialBarrier", 0);
        initialCharge = NDSaveLoad.LoadInt("InitialCharge", 0);
        expUp = NDSaveLoad.LoadInt("ExpUp", 0);
        humaDodge = NDSaveLoad.LoadInt("HumaDodge", 0);
        humaAccel = NDSaveLoad.LoadInt("HumaAccel", 0);
        humaDouble = NDSaveLoad.LoadInt("HumaDouble", 0);

        numCards = NDSaveLoad.LoadInt("NumCards", 0);

        // The deck is rebuilt from these prefabs, so only cards in this Resources folder can come
        // back from a save.
        loadedCards = Resources.LoadAll<GameObject>("Prefabs/Cards/HumaCards");
        this.deck.RemoveRange(0,this.deck.Count);
        for (int i = 0; i < numCards; i++)
        {
            int num = NDSaveLoad.LoadInt("Deck"+i, 0);

            // Every prefab whose card number matches is appended. A saved number that matches no
            // prefab adds nothing, so the loaded deck can be shorter than NumCards.
            foreach (GameObject card in loadedCards)
            {
                if(num == card.GetComponent<Card>().GetCardNum())
                {
                    this.deck.Add(card);
                }
            }
        }

        // The flag is raised before the scene change, so Navigation can see during its setup that
        // the state came from a load.
        this.loadCheck = 1;
        SceneManager.LoadScene("Navigation");
    }

    public int GetLoadCheck()
    {
        return this.loadCheck;
    }

    public void ResetLoadCheck()
    {
        this.loadCheck = 0;
    }
    


}
