/*
 * Checks how damage, defence, healing and buffs resolve in battle. Stats that gate random rolls
 * are set to 20, which is a certain outcome at five percent a level, or the generator is seeded,
 * so each result is fixed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The battle rules that play rests on; random rolls are steered by the stats that gate them.
public class RuleTests : GameTest
{
    [Fact]
    public void EnemyBarrierTakesTheHitFirstAndTheRestSpillsIntoHealth()
    {
        Battle(6, 0, 0).DrawButton();
        PlayFirstCard();
        // Card 0's 3 damage goes into the battle 6 enemy's barrier of 5, leaving 2. The next 3
        // take those 2 and spill 1 into its 40 health.
        Assert.Equal((40f, 2), (Enemies[0].GetHealth(), Enemies[0].GetBarrier()));
        PlayFirstCard();
        Assert.Equal((39f, 0), (Enemies[0].GetHealth(), Enemies[0].GetBarrier()));
    }

    [Fact]
    public void APlayerDodgesBeforeNegatingAndBarrierBeforeHealthAndHealingStopsAtTheMaximum()
    {
        Player.SetInitialBarrier(6);
        Battle(5, 2);
        Player.SetHumaDodge(20);
        Player.SetNegate(1);
        EndTurn();
        // HumaDodge 20 makes the hit miss, so the negate charge and the barrier of 6 are
        // untouched.
        Assert.Equal((40, 1, 6), (Player.GetPlayerHealth(), Player.GetNegate(), Player.GetBarrier()));
        Player.SetHumaDodge(0);
        EndTurn();
        // Without dodge, the negate charge absorbs the whole hit.
        Assert.Equal((40, 0, 6), (Player.GetPlayerHealth(), Player.GetNegate(), Player.GetBarrier()));
        EndTurn();
        Assert.Equal((40, "1"), (Player.GetPlayerHealth(), Text("BarrierText")));
        EndTurn();
        // The barrier takes 5 of one hit, leaving 1. The next hit takes that 1 and sends 4 into
        // health, 40 down to 36, and the Barrier object goes.
        Assert.Equal((36, 0), (Player.GetPlayerHealth(), Player.GetBarrier()));
        Assert.Null(GameObject.Find("Barrier"));
        PlayFirstCard();
        // Card 2 heals 5, but 36 + 5 stops at the maximum of 40.
        Assert.Equal(40, Player.GetPlayerHealth());
    }

    [Fact]
    public void TheDamageBuffCountsOnceOnACloneHit()
    {
        Player.SetDamageUp(1);
        Player.SetClone(1);
        Battle(5, 0);
        PlayFirstCard();
        // The hit and its clone each deal 3 plus 1.
        Assert.Equal(30 - 4 - 4, Enemies[0].GetHealth());
    }

    [Fact]
    public void TheRepeatChanceIsFivePercentALevel()
    {
        Player.SetHumaDouble(20);
        Battle(5, 0);
        // The next roll is 100, which a 100 percent chance repeats on.
        Random.InitState(Enumerable.Range(0, 1000).First(seed => new System.Random(seed).Next(1, 101) == 100));
        PlayFirstCard();
        // HumaDouble 20 gives a 100 percent chance, so card 0 hits twice.
        Assert.Equal(30 - 3 - 3, Enemies[0].GetHealth());
    }

    [Fact]
    public void DesolationAtZeroHealthLosesTheBattle()
    {
        Battle(5);
        Player.SetHumaDodge(20);
        Player.SetDesolate(1);
        Player.SetPlayerHealth(2);
        EndTurn();
        // Dodge rules out the enemy's hit, so the fall from 2 health to a loss comes from
        // desolation.
        Assert.Equal("Lose", Scene);
    }

    [Fact]
    public void ChargeStaysAtSevenAndBoostNeedsACharge()
    {
        Player.SetInitialCharge(7);
        BattleManager battle = Battle(5);
        Cards[0].UseCard();
        battle.DiscardButton();
        Assert.Equal(7, Player.GetCharge());
        Assert.Equal(7, Relay.Named("Charge").Length);
        for (int i = 0; i < 8; i++) battle.BoostButton();
        // Discarding cannot raise the charge past 7. Seven boosts spend every charge for 7 speed,
        // and the eighth finds none and adds nothing.
        Assert.Equal((0, 7), (Player.GetCharge(), Player.GetSpeed()));
        Assert.Empty(Relay.Named("Charge"));
    }

    [Fact]
    public void AKillCountsOnceWhenAnotherHitFollowsIt()
    {
        Player.SetClone(1);
        Battle(5, 0);
        Enemies[0].SetHealth(3);
        PlayFirstCard();
        Assert.Equal("Loot", Scene);
        // The clone hit after the kill does not count a second kill: XP is 2, the same as for one
        // kill.
        Assert.Equal(2, Player.GetGainedXP());
    }
}
