/*
 * Drives each screen of the game through the shared helpers and checks what a player would see:
 * scene names, texts, object counts and values read back from the player. Each test relies on the
 * fresh start from the base constructor. Many battle tests use battle 5, whose single enemy comes
 * from the Area1Boss folder and starts at 30 health. The expected numbers follow from the starting
 * values: 5 mana, 40 health and the eight-card starting deck.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

// One test for each part of the game a player uses, through the scenes it loads.
public class PlayTests : GameTest
{
    [Fact]
    public void StartKeepsOnePlayerAndMusicManager()
    {
        PlayerManager player = Player;
        MusicManager music = MusicManager.Instance;
        // Reloading the menu removes every root not kept by DontDestroyOnLoad. Same and Single
        // together show that the kept managers were neither replaced nor duplicated.
        Load("MainMenu");
        Assert.Equal("MainMenu", Scene);
        Assert.Same(player, Player);
        Assert.Same(music, MusicManager.Instance);
        Assert.Single(Object.FindObjectsOfType<PlayerManager>());
        Assert.Single(Object.FindObjectsOfType<MusicManager>());
    }

    [Fact]
    public void NewRunGoesToTheMap()
    {
        Click("NewRun Continue");
        Assert.Equal("Navigation", Scene);
    }

    [Fact]
    public void DestinationsShowTheirTypeAndLoadItsScene()
    {
        Load("Navigation");
        string[] types = Relay.Named("Destination").Select(d => d.GetComponent<Image>().overrideSprite.name).ToArray();
        Assert.Equal(3, types.Length);
        Assert.All(types, type => Assert.Contains(type, new[] { "Battle", "Event", "Shop" }));
        // Loads the third destination, so the scene that follows must carry the same name as that
        // destination's override sprite.
        Click("Destination#2 Progging");
        Assert.Equal(types[2], Scene);
    }

    [Fact]
    public void BattleSetsUpEnemiesBarrierChargeAndTheFirstTurn()
    {
        // Set before the battle loads, so the barrier text and the two Charge objects checked
        // below show what the battle starts with.
        Player.SetInitialBarrier(5);
        Player.SetInitialCharge(2);
        Battle(0);
        Assert.InRange(Enemies.Length, 1, 4);
        // With two or more enemies, they stand 216 apart starting from -216. Three enemies, for
        // example, sit at -216, 0 and 216.
        if (Enemies.Length > 1) Assert.Equal(new float[] { -216, 0, 216, 432 }.Take(Enemies.Length), Enemies.Select(e => e.transform.localPosition.x));
        Assert.Equal("5", Text("BarrierText"));
        Assert.Equal(2, Relay.Named("Charge").Length);
        // A single card in hand means the first turn has drawn exactly once.
        Assert.Single(Cards);
        Assert.Equal("5/5", Text("Mana"));
        Assert.Equal("40/40", Text("Health"));
        Assert.Equal("BattleMusic", GameObject.Find("MusicManager").GetComponent<AudioSource>().clip.name);
        string[] folders = { "Area1", "Area2", "Area3", "Rare", "Training", "Area1Boss", "Area2Boss", "Area3Boss" };
        // Battle 0 was checked above. Each other ID must spawn only enemies named after its
        // folder, and IDs 3 to 7 must spawn just one.
        for (int id = 1; id < 8; id++)
        {
            Battle(id);
            Assert.All(Enemies, e => Assert.Equal(folders[id] + "Enemy(Clone)", e.gameObject.name));
            if (id >= 3) Assert.Single(Enemies);
        }
    }

    [Fact]
    public void PlayingACardSpendsManaHitsAndTheHandClosesUp()
    {
        BattleManager battle = Battle(5, 0, 3);
        battle.DrawButton();
        Engine.Frame();
        HandManager hand = GameObject.Find("HandManager").GetComponent<HandManager>();
        // Cards are told apart by their hand position rather than by the order FindObjectsOfType
        // returns.
        Card first = Cards.First(c => c.GetCardPos() == 0), second = Cards.First(c => c.GetCardPos() == 1);
        first.UseCard();
        // A selected card is raised to -330. An unselected card sits at -380, as the next test
        // shows.
        Assert.Equal(-330, first.transform.localPosition.y);
        Enemies[0].TargetEnemy();
        Engine.Frame();
        // Card 0 deals 3 damage and card 3 deals none, so the expected health depends on which
        // card landed in position 0.
        Assert.Equal(30 - (first.GetCardNum() == 0 ? 3 : 0), Enemies[0].GetHealth());
        // The 5 mana, less 1 for the draw and 1 for the card, leaves 3.
        Assert.Equal("3/5", Text("Mana"));
        Assert.Equal(new[] { first.GetCardNum() }, hand.discard.Select(c => c.GetComponent<Card>().GetCardNum()));
        Assert.Equal(new[] { second.GetCardNum() }, hand.hand.Select(c => c.GetComponent<Card>().GetCardNum()));
        // The remaining card moves into the first slot at x -540 once the played card leaves the
        // hand.
        Assert.Equal(-540, second.transform.localPosition.x);
    }

    [Fact]
    public void AFailedPlayOrARightClickLowersTheCard()
    {
        BattleManager battle = Battle(5, 5);
        Player.SetPlayerMana(1);
        // With only one mana left, the play of card 5 is refused. The card stays down at -380 and
        // the enemy keeps its 30 health.
        Cards[0].UseCard();
        Enemies[0].TargetEnemy();
        Assert.Equal(-380, Cards[0].transform.localPosition.y);
        Assert.Equal(30, Enemies[0].GetHealth());
        Cards[0].UseCard();
        // A right click while a card is selected puts the card back down and returns the
        // activation status to 0.
        Click("rightclick");
        Assert.Equal(-380, Cards[0].transform.localPosition.y);
        Assert.Equal(0, battle.GetActivateStatus());
    }

    [Theory]
    [InlineData(0, "3 30 0 0 0 0 0 0")]
    [InlineData(1, "2 30 0 0 0 0 0 0")]
    [InlineData(2, "0 35 0 0 0 0 0 0")]
    [InlineData(3, "0 30 6 0 0 0 0 0")]
    [InlineData(4, "0 30 0 1 0 0 0 0")]
    [InlineData(5, "4 30 0 0 0 0 0 0")]
    [InlineData(6, "0 30 0 0 1 0 0 0")]
    [InlineData(7, "0 30 0 0 0 1 0 0")]
    [InlineData(8, "2 30 0 1 0 0 0 0")]
    [InlineData(9, "0 30 0 0 0 0 1 1")]
    public void EachCardHasItsEffect(int cardNum, string expected)
    {
        // Starting at 30 of 40 health leaves room for a heal to show, as card 2's expected 35
        // does.
        Player.SetPlayerHealth(30);
        Battle(5, cardNum);
        PlayFirstCard();
        // The fields are damage dealt, player health, barrier, speed, negate, clone, perma speed
        // and desolate. Card 8, for example, deals 2 damage and gives 1 speed.
        Assert.Equal(expected, $"{30 - Enemies[0].GetHealth()} {Player.GetPlayerHealth()} {Player.GetBarrier()} {Player.GetSpeed()} {Player.GetNegate()} {Player.GetClone()} {Player.GetPermaSpeed()} {Player.GetDesolate()}");
    }

    [Fact]
    public void DrawingCostsOneMoreManaEachTimeUpToSevenCards()
    {
        BattleManager battle = Battle(5);
        // The first draw costs 1 and the second costs 2, so 5 mana falls to 2.
        battle.DrawButton();
        battle.DrawButton();
        Assert.Equal("2/5", Text("Mana"));
        // The third draw would cost 3 with only 2 mana, so the hand stays at 3 cards and the
        // NoDraw notice appears.
        battle.DrawButton();
        Assert.Equal(3, GameObject.Find("HandManager").GetComponent<HandManager>().cardsInHand);
        Assert.NotNull(GameObject.Find("NoDraw"));
        Player.SetPlayerMana(100);
        // Draws costing 3, 4, 5 and 6 bring the hand to 7 cards. The fifth call is refused at that
        // limit, leaving 100 - 18 = 82 mana.
        for (int i = 0; i < 5; i++) battle.DrawButton();
        Engine.Frame();
        Assert.Equal(7, Cards.Length);
        Assert.Equal(100 - 3 - 4 - 5 - 6, Player.GetPlayerMana());
    }

    [Fact]
    public void DiscardChargesAndBoostSpendsAChargeForSpeed()
    {
        Player.SetHumaAccel(1);
        BattleManager battle = Battle(5);
        Cards[0].UseCard();
        // Discarding the selected and only card gives one charge and one Charge object, and
        // empties the hand.
        battle.DiscardButton();
        Engine.Frame();
        Assert.Equal(1, Player.GetCharge());
        Assert.Single(Relay.Named("Charge"));
        Assert.Empty(Cards);
        // Spending that charge is expected to raise speed to 2 while HumaAccel is 1.
        battle.BoostButton();
        Assert.Equal(0, Player.GetCharge());
        Assert.Empty(Relay.Named("Charge"));
        Assert.Equal(2, Player.GetSpeed());
    }

    [Fact]
    public void EndTurnLetsEnemiesAttackAndRefillsManaUntilTheLoss()
    {
        Battle(5);
        Player.SetSpeed(2);
        Player.SetPlayerMana(0);
        // The enemy hits for 5. Mana comes back at 7, which equals the maximum of 5 plus the speed
        // of 2, and speed then drops to 1.
        EndTurn();
        Assert.Equal("35/40", Text("Health"));
        Assert.Equal("7/5", Text("Mana"));
        Assert.Equal(1, Player.GetSpeed());
        Player.SetPlayerHealth(5);
        // At 5 health, the next 5-point hit ends the battle in the Lose scene.
        EndTurn();
        Assert.Equal("Lose", Scene);
    }

    [Fact]
    public void WinningGivesXpPerKillAndLootOrTheWinScene()
    {
        Battle(5, 0, 0);
        // Three health is exactly card 0's damage, so a single play kills the only enemy.
        Enemies[0].SetHealth(3);
        PlayFirstCard();
        Assert.Equal("Loot", Scene);
        Assert.Equal(2, Player.GetGainedXP());
        // The deck still holds both cards after the battle.
        Assert.Equal(2, Player.GetDeck().Count);
        // Battle 4, from the Training folder, keeps the current deck. After two turn ends the test
        // expects the Loot scene, with gained XP reading 10.
        Battle(4);
        EndTurn();
        EndTurn();
        Assert.Equal("Loot", Scene);
        Assert.Equal(10, Player.GetGainedXP());
        Assert.Equal(2, Player.GetDeck().Count);
        Battle(7);
        // The last boss's barrier is cleared so that card 0's 3 damage reaches health. Beating
        // battle 7 leads to Win instead of Loot.
        Enemies[0].SetBarrier(0);
        Enemies[0].SetHealth(3);
        PlayFirstCard();
        Assert.Equal("Win", Scene);
    }

    [Fact]
    public void TheRareEnemyRunsAndTheBattleEndsWithFlatXp()
    {
        Battle(3);
        // The rare enemy stays through two turn ends and is gone after the third, which ends the
        // battle with a flat 25 XP.
        EndTurn();
        EndTurn();
        Assert.Single(Enemies);
        EndTurn();
        Assert.Equal("Loot", Scene);
        Assert.Equal(25, Player.GetGainedXP());
    }

    [Fact]
    public void LootLevelsUpOnceAndOffersACardAndAPerk()
    {
        // 12 XP against the 5 needed gives a single level. XP resets to 0 instead of carrying over
        // 7, and the XP needed goes from 5 to 10.
        Player.SetPlayerXP(12);
        Player.SetGainedXP(12);
        Load("Loot");
        Assert.Equal("Exp gained:12", Text("Exp"));
        Assert.Equal("12/5", Text("ExpToNext"));
        Assert.Equal(new[] { 2, 0, 10 }, new[] { Player.GetLevel(), Player.GetPlayerXP(), Player.GetNeededXP() });
        string[] offers = Relay.Named("CardSlot").Select(s => s.GetComponentsInChildren<TextMeshProUGUI>()[0].text).ToArray();
        // Three different card names are offered. The chosen slot's name must match the card added
        // to the end of the deck.
        Assert.Equal(3, offers.Distinct().Count());
        Click("CardSlot#1 AddThisCard");
        Assert.Equal(offers[1], Player.GetDeck().Last().name);
        Assert.Null(GameObject.Find("GetCard"));
        // Perk 0 is expected to raise maximum health from 40 to 60. Each panel closes once its
        // choice is made.
        Click("PerkPanel AddPerk 0");
        Assert.Equal(60, Player.GetPlayerMaxHealth());
        Assert.Null(GameObject.Find("GetPerk"));
        Click("Continue Continue");
        Assert.Equal("Navigation", Scene);
    }

    [Fact]
    public void TheShopSellsCardsAt100AndRemovalAt50()
    {
        Player.SetMoney(150);
        Load("Shop");
        string[] offers = Relay.Named("CardSlot").Select(s => s.GetComponentsInChildren<TextMeshProUGUI>()[0].text).ToArray();
        Assert.Equal(3, offers.Distinct().Count());
        // A card costs 100. The 150 leaves 50, too little for a second card, so that purchase
        // shows NoMoney and leaves the deck at 9: the eight starting cards plus one.
        Click("CardSlot#0 BuyThisCard");
        Assert.Equal(offers[0], Player.GetDeck().Last().name);
        Assert.Equal("Money: 50", Text("Money"));
        Click("CardSlot#0 BuyThisCard");
        Assert.Equal(9, Player.GetDeck().Count);
        Assert.NotNull(GameObject.Find("NoMoney"));
        // Removal costs 50, and its panel lists one slot per deck card. Removing the last slot
        // brings the deck back to 8.
        Click("ShopDiscard BuyRemove");
        Assert.Equal(0, Player.GetMoney());
        CardSlot[] slots = GameObject.Find("DiscardPanel(Clone)").GetComponentsInChildren<CardSlot>();
        Assert.Equal(9, slots.Length);
        slots[8].RemoveThisCard();
        Assert.Equal(8, Player.GetDeck().Count);
    }

    [Fact]
    public void TheDojoRemovesTheChosenCard()
    {
        Load("Event");
        Click("DiscardButton RemoveCardButton");
        Engine.Frame();
        CardSlot[] slots = GameObject.Find("DiscardPanel(Clone)").GetComponentsInChildren<CardSlot>();
        Assert.Equal(8, slots.Length);
        // Slot 5 of the starting deck 0,0,0,0,1,2,3,3 is card 2, named Mend, so removing it leaves
        // the list checked below.
        Assert.Equal("Mend", slots[5].GetComponentsInChildren<TextMeshProUGUI>()[0].text);
        slots[5].RemoveThisCard();
        Engine.Frame();
        Assert.Equal(new[] { 0, 0, 0, 0, 1, 3, 3 }, Player.GetDeck().Select(c => c.GetComponent<Card>().GetCardNum()));
        Assert.Null(GameObject.Find("DiscardPanel(Clone)"));
    }

    [Fact]
    public void TheBattleButtonSetsItsBattleAndStartsIt()
    {
        Load("Event");
        // A second button for another battle: only the clicked one sets the battle.
        Scenes.Set(new GameObject("RareButton").AddComponent<BattleButton>(), "battleID", 3);
        Engine.Frame();
        // Adding the button sets nothing. Only the click on the scene's own button sets battle 4
        // and loads Battle.
        Assert.Equal(0, Player.GetBattle());
        Click("BattleButton StartBattle");
        Assert.Equal(4, Player.GetBattle());
        Assert.Equal("Battle", Scene);
    }

    [Fact]
    public void SaveAndLoadKeepTheRunAndTheDeckByCardNumber()
    {
        // Deleting the save file first keeps an earlier run's save from being loaded.
        System.IO.File.Delete(NDSaveLoad.path);
        Player.SetMoney(70);
        Player.AddPerkNum(8);
        Deck(9, 4, 4);
        Load("Navigation");
        Click("SaveButton SaveGameButton");
        Player.SetMoney(0);
        // HumaDouble is zeroed before the load, so the 1 expected after it must come from the
        // save, which also holds perk 8.
        Player.SetHumaDouble(0);
        Deck(0);
        Load("MainMenu");
        // Loading from the menu goes straight to Navigation and restores the money and the deck as
        // card numbers 9, 4, 4.
        Click("PlayerManager LoadGame");
        Assert.Equal("Navigation", Scene);
        Assert.Equal(new[] { 70, 1, 40 }, new[] { Player.GetMoney(), Player.GetHumaDouble(), Player.GetPlayerMaxHealth() });
        Assert.Equal(new[] { 9, 4, 4 }, Player.GetDeck().Select(c => c.GetComponent<Card>().GetCardNum()));
    }

    [Fact]
    public void ReturnToMenuResetsTheRun()
    {
        Player.SetMoney(70);
        Player.SetSpeed(3);
        Player.LevelUp();
        Deck(9);
        Load("Lose");
        // Returning to the menu is expected to clear money and speed, drop the level to 1, and
        // restore 40 maximum health and the starting deck.
        Click("ReturnButton ReturnToMenu");
        Assert.Equal("MainMenu", Scene);
        Assert.Equal(new[] { 0, 0, 1, 40 }, new[] { Player.GetMoney(), Player.GetSpeed(), Player.GetLevel(), Player.GetPlayerMaxHealth() });
        Assert.Equal(new[] { 0, 0, 0, 0, 1, 2, 3, 3 }, Player.GetDeck().Select(c => c.GetComponent<Card>().GetCardNum()));
    }

    [Fact]
    public void SettingsListTheResolutionsAndApplyThem()
    {
        TMP_Dropdown dropdown = GameObject.Find("Resolution").GetComponent<TMP_Dropdown>();
        // The dropdown lists three resolutions as width x height, with index 1 preselected.
        Assert.Equal(new[] { "1280x720", "1920x1080", "2560x1440" }, dropdown.options.Select(o => o.text));
        Assert.Equal(1, dropdown.value);
        // Choosing index 0 applies a width of 1280 in fullscreen. The fullscreen toggle and the
        // mixer's volume parameter are then set the same way, by click.
        Click("SettingsManager SetResolution 0");
        Assert.Equal(1280, Screen.currentResolution.width);
        Assert.True(Screen.fullScreen);
        Click("SettingsManager SetFullscreen false");
        Assert.False(Screen.fullScreen);
        Click("SettingsManager SetVolume -20");
        GameObject.Find("SettingsManager").GetComponent<SettingsManager>().audioMixer.GetFloat("volume", out float volume);
        Assert.Equal(-20, volume);
    }

    [Fact]
    public void TheDropdownSampleShowsBothSelectionsOrAsksForOne()
    {
        // With no choice made, the sample shows an error. After option 2 is picked, it lists the
        // values of both dropdowns.
        Click("DropdownSample OnButtonClick");
        Assert.Equal("Error: Please make a selection", Text("Selection"));
        Click("DropdownWithPlaceholder pick 2");
        Click("DropdownSample OnButtonClick");
        Assert.Equal("Selected values:\n0 - 2", Text("Selection"));
    }

    [Fact]
    public void BattleMusicPlaysInBattleAndIdleMusicAfter()
    {
        // The same AudioSource on the kept MusicManager switches clips from scene to scene.
        AudioSource music = GameObject.Find("MusicManager").GetComponent<AudioSource>();
        Battle(5);
        Assert.Equal("BattleMusic", music.clip.name);
        Load("Loot");
        Assert.Equal("IdleMusic", music.clip.name);
    }

    [Fact]
    public void TheDeckCounterShowsTheCardsLeftAndTheDiscardPileComesBack()
    {
        BattleManager battle = Battle(5, 0, 3);
        // A deck of two cards, with one drawn on the first turn, leaves 1 in the deck.
        Assert.Equal("Cards\nin\ndeck:1", Text("DeckCounter"));
        PlayFirstCard();
        // The first draw takes the last deck card. The second finds the deck empty, and since the
        // test expects two cards in hand, it draws from the returned discard pile.
        battle.DrawButton();
        battle.DrawButton();
        Assert.Equal("Cards\nin\ndeck:0", Text("DeckCounter"));
        Assert.Equal(2, GameObject.Find("HandManager").GetComponent<HandManager>().hand.Count);
    }
}
