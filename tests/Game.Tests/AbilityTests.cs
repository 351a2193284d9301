using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Job 12: the abilities cards use when summoned, when fighting and when dying.</summary>
public class AbilityTests : PlayTest
{
    static _11_FightCube Cube(int cell) { return _15_FightCubeController.instance.fightCubes[cell].GetComponent<_11_FightCube>(); }

    [Fact]
    public void BattlecryA003HitsAdjacentEnemiesOnly()
    {
        StartGame(new[] { Card(2), Card(11), Card(3), Card(5) }, new[] { Card(2), Card(21), Card(11), Card(5) }, Card(5), Card(5));
        Hero1Front();
        Hero2Front();
        Do("drag EnemyCard/Card(Clone)[0] " + Cell(41), "wait 0.5");
        EndTurn();
        _08_Card own = CardOn(31), near = CardOn(32), nearer = CardOn(41);
        Crystals(10, 10);
        Do("drag MyCard/Card(Clone)[0] " + Cell(40), "wait 1.5");
        PlaceOutposts();
        Assert.Equal(3, near.health);
        Assert.Equal(0, nearer.health);
        Assert.Equal(3, own.health);
        Assert.Equal(25, CardOn(35).health);
        Do("wait 2.5");
        Assert.True(nearer == null);
        NoExceptions();
    }

    [Fact]
    public void BattlecryA014RaisesEnemyMoveCostUntilTheirTurnEnds()
    {
        FrontLine(Card(11), Card(21), null, Card(14));
        _08_Card enemy = CardOn(32);
        Crystals(10, 10);
        Do("drag MyCard/Card(Clone)[0] " + Cell(30), "wait 1.5");
        Assert.Equal(5, enemy.crystal);
        Assert.Equal(0, CardOn(31).crystal);
        EndTurn();
        Do("drag " + PathOf(enemy) + " " + Cell(33), "wait 0.5");
        Assert.Same(enemy, CardOn(33));
        Assert.Equal("5/10", TextAt("Hero2Crystal"));
        EndTurn();
        Assert.Equal(0, enemy.crystal);
        NoExceptions();
    }

    [Fact]
    public void StealthIsLostWhenItAttacks()
    {
        FrontLine(Card(11), Card(4));
        _08_Card stealth = CardOn(32), own = CardOn(31);
        EndTurn();
        Do("click " + PathOf(stealth), "wait 0.3", "click " + PathOf(own), "wait 1.5");
        Assert.False(stealth.isStealth);
        Assert.False(stealth.stealthEffect.activeSelf);
        Assert.Equal(1, own.health);
        NoExceptions();
    }

    [Fact]
    public void AimA013WaitsForAValidTargetAndItsGainFallsBack()
    {
        FrontLine(Card(11), Card(21), null, Card(13));
        _08_Card own = CardOn(31);
        Crystals(10, 10);
        Do("drag MyCard/Card(Clone)[0] " + Cell(30), "wait 0.5");
        Assert.True(_04_GameController.instance.isAimming);
        Assert.Equal("指定一個目標。", TextAt("GameInformation/Text"));
        Do("click " + PathOf(CardOn(35)));
        Assert.Equal("不是有效的目標。", TextAt("GameInformation/Text"));
        Do("wait 2.6");
        Assert.Equal("指定一個目標。", TextAt("GameInformation/Text"));
        Do("click " + PathOf(own), "wait 0.5");
        Assert.False(_04_GameController.instance.isAimming);
        Assert.Equal(5, own.attack);
        Assert.Equal(Color.green, own.attackText.color);
        EndTurn();
        Assert.Equal(3, own.attack);
        NoExceptions();
    }

    [Fact]
    public void AimA016DealsTwoDamageToTheChosenCard()
    {
        FrontLine(Card(11), Card(21), null, Card(16));
        _08_Card enemy = CardOn(32);
        Crystals(10, 10);
        Do("drag MyCard/Card(Clone)[0] " + Cell(30), "wait 0.5", "click " + PathOf(enemy), "wait 1.5");
        Assert.Equal(4, enemy.health);
        Assert.False(_04_GameController.instance.isAimming);
        NoExceptions();
    }

    [Fact]
    public void ConvertOnOwnOutpostGainsAttackOrReach()
    {
        StartGame(new[] { Card(2), Card(19), Card(18), Card(5) }, new[] { Card(2), Card(21), Card(11), Card(5) }, Card(5), Card(5));
        Hero1Front(30);
        _08_Card taunt = CardOn(30);
        Assert.Equal(4, taunt.attack);
        Assert.True(taunt.tauntEffect.activeSelf);
        Hero2Front(33);
        EndTurn();
        Crystals(10, 10);
        Do("drag MyCard/Card(Clone)[0] " + Cell(29), "wait 0.5");
        _08_Card reach = CardOn(29);
        Assert.True(reach.isBlast);
        Assert.True(reach.convertEffect.activeSelf);
        Do("drag " + PathOf(taunt) + " " + Cell(31), "wait 0.5");
        Assert.Equal(2, taunt.attack);
        NoExceptions();
    }
}
