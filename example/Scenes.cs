// Plays Unity's part: puts the prefabs under their Resources paths and builds each scene's objects with the
// serialized values and references that the editor would hold. Art and sound are blank placeholders.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds everything once per Start. Card, enemy and panel prefabs go into Resources or are marked
/// as assets, and each scene name is tied to a builder that creates that scene's objects, with
/// fields set through Set as the editor would have serialized them.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The four card tables run in parallel: index i gives a card's name, rules text and mana cost,
    /// and also becomes its cardNum. A new card therefore needs an entry at the same index in each
    /// table.
    /// </summary>
    static readonly string[] cardNames = { "Strike", "Sweep", "Mend", "Guard", "Haste", "TwinStrike", "Negate", "Clone", "Rush", "Desolation" };
    static readonly string[] cardTexts = { "Deal 3", "Deal 2 to all", "Heal 5", "Barrier 6", "Speed +1", "Deal 2 twice", "Negate the next hit",
        "The next hit strikes twice", "Deal 2, speed +1", "Speed +1 each turn, lose 2 health each turn" };
    static readonly int[] cardMana = { 1, 2, 1, 1, 0, 2, 1, 1, 1, 2 };
    /// <summary>
    /// Indexes into cardNames for the starting deck: four Strike, one Sweep, one Mend and two
    /// Guard, eight cards in all.
    /// </summary>
    static readonly int[] defaultDeck = { 0, 0, 0, 0, 1, 2, 3, 3 };
    // Enemy prefabs: folder, health, barrier, damage and the attack at which it runs instead (0: never)
    static readonly (string folder, float health, int barrier, int damage, int runTurn)[] enemies =
    {
        ("Area1", 10, 0, 3, 0), ("Area2", 14, 2, 4, 0), ("Area3", 18, 4, 5, 0), ("Rare", 12, 0, 2, 3),
        ("Training", 20, 0, 1, 0), ("Area1Boss", 30, 0, 5, 0), ("Area2Boss", 40, 5, 6, 0), ("Area3Boss", 50, 8, 8, 0),
    };

    // Clears every object, registers the prefabs and the scenes, and loads MainMenu.
    public static void Start()
    {
        // Clearing first drops the objects, coroutines, scenes, Resources paths and held keys of
        // any earlier run, so Start can be called again for a fresh game.
        Engine.Clear();
        Register();
        SceneManager.LoadScene("MainMenu");
        // The load stays pending until a frame runs. This frame builds MainMenu and gives its
        // scripts Awake and Start before Relay prints the first texts.
        Engine.Frame();
    }

    static void Register()
    {
        Screen.resolutions = new[] { new Resolution { width = 1280, height = 720 }, new Resolution { width = 1920, height = 1080 }, new Resolution { width = 2560, height = 1440 } };
        Screen.SetResolution(1920, 1080, true);
        List<GameObject> cards = new List<GameObject>();
        for (int i = 0; i < cardNames.Length; i++)
        {
            GameObject card = Slot(cardNames[i], null, cardNames[i], cardTexts[i]);
            card.GetComponent<Image>().sprite = new Sprite { name = cardNames[i] };
            // Cost is made after Slot's Name and Text children. A depth-first search for texts
            // therefore finds a card's name first, its rules text second and its cost third, and
            // DiscardPanel copies entries 0 and 1 by that order. Each card gets its own Anim
            // prefab.
            Add<Card>(card, "attackAnim", Anim(), "manaText", Make("Cost", card.transform, "" + cardMana[i]), "cardNum", i, "mana", cardMana[i]);
            // All ten cards share one Resources path and are added in cardNames order.
            Resources.Add("Prefabs/Cards/HumaCards", card);
            cards.Add(card);
        }
        GameObject enemyAnim = Anim();
        foreach (var e in enemies)
        {
            GameObject enemy = Make(e.folder + "Enemy", null);
            enemy.transform.localPosition = new Vector3(0, 108, 0);
            // runTurn comes from the table: the Rare enemy, with 3, attacks twice and runs on its
            // third attack, while the others, with 0, never run.
            Add<Enemy>(enemy, "health", e.health, "barrier", e.barrier, "damage", e.damage, "attackAnim", enemyAnim, "runTurn", e.runTurn, "label", Text("Label", enemy.transform, ""));
            Resources.Add("Prefabs/Enemies/" + e.folder, enemy);
        }
        GameObject discardPanel = Make("DiscardPanel", null);
        // Marked as an asset, the panel stays out of every scene, so neither it nor its children
        // get Awake or Start until a copy is instantiated.
        Engine.Prefab(discardPanel);
        GameObject template = Slot("CardSlot", discardPanel.transform, "", "");
        // The template's discardPanel field points at the prefab's DiscardPanel. On Instantiate,
        // Clone maps references inside the copied hierarchy to their copies, so a cloned slot
        // points at its own cloned panel, not at the prefab.
        Add<CardSlot>(template, "discardPanel", Add<DiscardPanel>(discardPanel, "cardSlot", template));
        // Inactive so the template itself shows nothing; DiscardPanel.Start activates each copy it
        // makes.
        template.SetActive(false);
        // The order must match NavManager's types: 0 battle, 1 event, 2 shop.
        Sprite[] destinations = { new Sprite { name = "Battle" }, new Sprite { name = "Event" }, new Sprite { name = "Shop" } };
        AudioClip battleMusic = new AudioClip { name = "BattleMusic" }, idleMusic = new AudioClip { name = "IdleMusic" };

        SceneManager.Register("MainMenu", () =>
        {
            // Each Select builds its own list, so removing a card from deck leaves defaultDeck as
            // it was, though both lists hold the same card prefabs.
            Add<PlayerManager>(Make("PlayerManager", null), "maxHealth", 40, "health", 40, "maxMana", 5, "neededXp", 5,
                "deck", defaultDeck.Select(i => cards[i]).ToList(), "defaultDeck", defaultDeck.Select(i => cards[i]).ToList());
            GameObject music = Make("MusicManager", null);
            Add<MusicManager>(music, "audioSource", music.AddComponent<AudioSource>(), "battleMusic", battleMusic, "idleMusic", idleMusic);
            Make("NewRun", null, "New run").AddComponent<ContinueButton>();
            Add<SettingsManager>(Make("SettingsManager", null), "dropdown", Dropdown("Resolution", 0), "audioMixer", new AudioMixer());
            // The dropdown with a placeholder starts at value -1, which matches no option, so
            // Relay prints it as "-" until an option is picked.
            Add<DropdownSample>(Make("DropdownSample", null), "text", Text("Selection", null, ""),
                "dropdownWithoutPlaceholder", Dropdown("DropdownWithoutPlaceholder", 0), "dropdownWithPlaceholder", Dropdown("DropdownWithPlaceholder", -1));
        });
        SceneManager.Register("Navigation", () =>
        {
            NavManager nav = Add<NavManager>(Make("NavManager", null), "images", destinations);
            for (int i = 0; i < 3; i++)
            {
                GameObject destination = Make("Destination", null);
                destination.AddComponent<Image>();
                // The three destinations sit at x = -300, 0 and 300, each with an Image that has
                // no sprite yet.
                destination.transform.localPosition = new Vector3(-300 + 300 * i, 0, 0);
                Add<Destination>(destination, "navManager", nav);
            }
            Make("SaveButton", null, "Save").AddComponent<SaveButton>();
        });
        SceneManager.Register("Battle", () =>
        {
            Canvas canvas = Make("Canvas", null).AddComponent<Canvas>();
            Transform ui = canvas.transform;
            // Health and Mana are added on these text objects themselves and rewrite them in
            // UpdateHealth and UpdateMana.
            TextMeshProUGUI deckCount = Text("DeckCounter", ui, ""), health = Text("Health", ui, ""), mana = Text("Mana", ui, "");
            HandManager hand = Add<HandManager>(Make("HandManager", ui), "canvas", canvas, "deckCounter", Add<DeckCounter>(deckCount.gameObject, "deckCount", deckCount));
            GameObject barrier = Make("Barrier", ui);
            Add<Barrier>(barrier, "barrierText", Text("BarrierText", barrier.transform, ""));
            // chargeBar holds seven hidden texts labelled 1 to 7. The turn and no-draw notices are
            // hidden too, so none of them prints until a script activates it.
            Add<BattleManager>(Make("BattleManager", ui), "healthText", Add<Health>(health.gameObject, "healthText", health), "manaText", Add<Mana>(mana.gameObject, "manaText", mana),
                "handManager", hand, "canvas", canvas, "chargeBar", Enumerable.Range(1, 7).Select(i => Hidden("Charge", ui, "" + i)).ToList(), "barrierBar", barrier,
                "playerTurnText", Hidden("PlayerTurn", ui, "Your turn"), "enemyTurnText", Hidden("EnemyTurn", ui, "Enemy turn"), "noDrawText", Hidden("NoDraw", ui, "Cannot draw"));
        });
        SceneManager.Register("Loot", () =>
        {
            GameObject getCard = Make("GetCard", null), getPerk = Make("GetPerk", null);
            // CardPanel sits under GetCard and PerkPanel under GetPerk, so deactivating either
            // button object also hides its panel.
            CardPanel cardPanel = Make("CardPanel", getCard.transform).AddComponent<CardPanel>();
            GameObject[] slots = Slots(cardPanel, "cardPanel");
            Set(cardPanel, "cardSlot1", slots[0], "cardSlot2", slots[1], "cardSlot3", slots[2]);
            Make("PerkPanel", getPerk.transform, "Perk 0 health, 1 damage, 2 mana, 3 exp, 4 barrier, 5 charge, 6 dodge, 7 accel, 8 double").AddComponent<PerkPanel>();
            Add<RewardManager>(Make("RewardManager", null), "expToNext", Text("ExpToNext", null, ""), "expText", Text("Exp", null, ""),
                "levelUptext", Make("LevelUp", null, "Level up!"), "getCardButton", getCard, "getPerkButton", getPerk);
            Make("Continue", null, "Continue").AddComponent<ContinueButton>();
        });
        SceneManager.Register("Shop", () =>
        {
            Make("Canvas", null).AddComponent<Canvas>();
            ShopManager shop = Make("ShopManager", null).AddComponent<ShopManager>();
            GameObject[] slots = Slots(shop, "shopManager");
            // ShopManager and ShopDiscard both get this one Money text as moneyText.
            TextMeshProUGUI money = Text("Money", null, "Cards 100, removal 50");
            Set(shop, "cardSlot1", slots[0], "cardSlot2", slots[1], "cardSlot3", slots[2], "moneyText", money, "noMoneyText", Hidden("NoMoney", null, "Not enough money"));
            // ShopDiscard here, like DiscardButton in Event, gets the asset panel built in
            // Register, not a copy.
            Add<ShopDiscard>(Make("ShopDiscard", null, "Remove a card"), "discardPanel", discardPanel, "moneyText", money, "shopManager", shop);
            Make("Continue", null, "Continue").AddComponent<ContinueButton>();
        });
        SceneManager.Register("Event", () =>
        {
            Make("Canvas", null).AddComponent<Canvas>();
            Add<DiscardButton>(Make("DiscardButton", null, "Dojo: remove a card"), "discardPanel", discardPanel);
            // 4 is the position of Training (20 health, 1 damage) in the enemies table.
            Add<BattleButton>(Make("BattleButton", null, "Training battle"), "battleID", 4);
            Make("Continue", null, "Continue").AddComponent<ContinueButton>();
        });
        SceneManager.Register("Win", () => Make("ReturnButton", null, "You win! Return to menu").AddComponent<ReturnButton>());
        SceneManager.Register("Lose", () => Make("ReturnButton", null, "You lose. Return to menu").AddComponent<ReturnButton>());
    }

    static GameObject Make(string name, Transform parent, string text = null)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        // An empty string still adds a text component, whereas null adds none. Relay skips empty
        // texts, so "" gives a label that stays unprinted until something sets it.
        if (text != null) go.AddComponent<TextMeshProUGUI>().text = text;
        return go;
    }

    static TextMeshProUGUI Text(string name, Transform parent, string text) => Make(name, parent, text).GetComponent<TextMeshProUGUI>();

    static GameObject Hidden(string name, Transform parent, string text)
    {
        GameObject go = Make(name, parent, text);
        go.SetActive(false);
        return go;
    }

    // A card or card slot: an image with a name and a text label, in that order.
    static GameObject Slot(string name, Transform parent, string title, string text)
    {
        GameObject go = Make(name, parent);
        go.AddComponent<Image>();
        // Name before Text: callers read a slot's texts by position, so this order is relied on.
        Make("Name", go.transform, title);
        Make("Text", go.transform, text);
        return go;
    }

    // The three slots of a card panel or the shop, numbered 1 to 3.
    static GameObject[] Slots(Component owner, string field) =>
        Enumerable.Range(1, 3).Select(i => Add<CardSlot>(Slot("CardSlot", owner.transform, "", ""), field, owner, "cardNum", i).gameObject).ToArray();

    static GameObject Anim()
    {
        GameObject anim = Make("Anim", null);
        anim.AddComponent<AudioSource>();
        Engine.Prefab(anim);
        return anim;
    }

    static TMP_Dropdown Dropdown(string name, int value)
    {
        TMP_Dropdown dropdown = Make(name, null).AddComponent<TMP_Dropdown>();
        dropdown.AddOptions(new List<string> { "First", "Second", "Third" });
        // Options go in before the value, so a value of 0 names "First" rather than pointing into
        // an empty list.
        dropdown.value = value;
        return dropdown;
    }

    static T Add<T>(GameObject go, params object[] fields) where T : Component, new() => Set(go.AddComponent<T>(), fields);

    // Sets serialized fields by name, as Unity's serializer does.
    public static T Set<T>(T component, params object[] fields)
    {
        // fields alternates names and values, so ("health", 10f, "barrier", 0) sets two fields.
        // Lookup is on T, so a private field of a base class is not found. A missing name leaves
        // GetField null and throws, and an odd count throws on the missing value.
        for (int i = 0; i < fields.Length; i += 2)
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, fields[i + 1]);
        return component;
    }
}
