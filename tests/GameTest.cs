/*
 * Base for both test classes. The constructor restarts the game through Scenes.Start, and the
 * static helpers read the active scene, enemies, cards and named texts, or act as a player would.
 * All helpers work on static game state, which is why the assembly turns off parallel test runs.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts anew at MainMenu with the example's scenes, and clicks as a player does.
public abstract class GameTest
{
    protected GameTest() { Scenes.Start(); }

    protected static PlayerManager Player => PlayerManager.Instance;
    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static Enemy[] Enemies => Object.FindObjectsOfType<Enemy>();
    protected static Card[] Cards => Object.FindObjectsOfType<Card>();
    protected static string Text(string name) => GameObject.Find(name).GetComponent<TextMeshProUGUI>().text;

    protected static void Click(string line)
    {
        Relay.Click(line);
        Engine.Frame();
    }

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        // LoadScene only records the scene as pending, so the engine has to run before the next
        // frame builds the new scene and wakes its objects.
        Engine.Run(1.5f);
    }

    protected static void Deck(params int[] cardNums)
    {
        GameObject[] cards = Resources.LoadAll<GameObject>("Prefabs/Cards/HumaCards");
        Player.GetDeck().Clear();
        // Indexes the prefab array in the order the prefabs were added under that path. A number
        // past its end throws.
        Player.GetDeck().AddRange(cardNums.Select(num => cards[num]));
    }

    // Battle with this ID and deck, past the first turn's draw.
    protected static BattleManager Battle(int id, params int[] cardNums)
    {
        Player.SetBattle(id);
        if (cardNums.Length > 0) Deck(cardNums);
        Load("Battle");
        return GameObject.Find("BattleManager").GetComponent<BattleManager>();
    }

    protected static void PlayFirstCard()
    {
        Cards[0].UseCard();
        Enemies[0].TargetEnemy();
        Engine.Frame();
    }

    protected static void EndTurn()
    {
        GameObject.Find("BattleManager").GetComponent<BattleManager>().EndTurn();
        Engine.Run(3);
    }
}
