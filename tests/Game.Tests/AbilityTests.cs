/*
 * Checks card abilities that fire on summon, on attack, on destroying an outpost and on death, by
 * building a board through the PlayTest helpers and then issuing drag, click and wait commands.
 * Most tests start from FrontLine, or from StartGame with Hero1Front and Hero2Front, which leave
 * hero1's card on cell 31 facing hero2's card on 32. They then call Crystals(10, 10) before
 * playing the card under test from hand. The waits give animations and delayed effects time to
 * finish before fields and UI text are asserted, and every test ends with NoExceptions.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The abilities cards use when summoned, when fighting and when dying.</summary>
public class AbilityTests : PlayTest
{
    /// <summary>
    /// Reaches the cell's _11_FightCube so a test can read fightCube_Board, the outpost on that
    /// cell, which CardOn does not return because it reads fightCube_Card.
    /// </summary>
    static _11_FightCube Cube(int cell) { return _15_FightCubeController.instance.fightCubes[cell].GetComponent<_11_FightCube>(); }

    [Fact]
    public void BattlecryA003HitsAdjacentEnemiesOnly()
    {
        // Hero2Front plays A002 to 34 and Card(21) to 32, leaving hero2's third card, Card(11), in
        // hand; it is then dragged to 41. Hero2 ends with cards on 32 and 41, while hero1 has
        // Card(11) on 31 and Card(3) still in hand.
        StartGame(new[] { Card(2), Card(11), Card(3), Card(5) }, new[] { Card(2), Card(21), Card(11), Card(5) }, Card(5), Card(5));
        Hero1Front();
        Hero2Front();
        Do("drag EnemyCard/Card(Clone)[0] " + Cell(41), "wait 0.5");
        EndTurn();
        // References are taken before the battlecry so the destroyed card on 41 can still be
        // checked; the later null test relies on Unity's overloaded equality, under which a
        // destroyed object equals null.
        _08_Card own = CardOn(31), near = CardOn(32), nearer = CardOn(41);
        Crystals(10, 10);
        Do("drag MyCard/Card(Clone)[0] " + Cell(40), "wait 1.5");
        PlaceOutposts();
        Assert.Equal(3, near.health);
        Assert.Equal(0, nearer.health);
        Assert.Equal(3, own.health);
        // Hero2's card and hero1's own card on 31 keep their health, so only the two enemy cards
        // near cell 40 are hit.
        Assert.Equal(25, CardOn(_31_PlaySceneBuilder.hero2FightCube).health);
        Do("wait 2.5");
        Assert.True(nearer == null);
        NoExceptions();
    }

    [Fact]
    public void BattlecryA014RaisesEnemyMoveCostUntilTheirTurnEnds()
    {
        // Card(14) is passed as hero1's spare, so it stays in hand as MyCard/Card(Clone)[0] once
        // Hero1Front has played the first two cards.
        FrontLine(Card(11), Card(21), null, Card(14));
        _08_Card enemy = CardOn(32);
        Crystals(10, 10);
        Do("drag MyCard/Card(Clone)[0] " + Cell(30), "wait 1.5");
        Assert.Equal(5, enemy.crystal);
        Assert.Equal(0, CardOn(31).crystal);
        EndTurn();
        Do("drag " + PathOf(enemy) + " " + Cell(33), "wait 0.5");
        Assert.Same(enemy, CardOn(33));
        // Moving the affected card during hero2's turn spends 5 of hero2's 10 crystals, the raised
        // cost.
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
        // EndTurn hands the turn to hero2, so here the stealthed card on 32 attacks hero1's card
        // on 31.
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
        // Clicking hero2's card is not accepted: the message changes and aiming stays on, and
        // after 2.6 seconds the first message comes back so the player can pick again.
        Do("click " + PathOf(CardOn(_31_PlaySceneBuilder.hero2FightCube)));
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
        // Hero1Front(30) and Hero2Front(33) put each side's second card on one of its own
        // outposts; Card(19) then shows 4 attack, dropping to 2 once it moves off to 31.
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

    /// <summary>Hero1's card on 31 faces an outpost on 32 left bare (hero2's card stands on 33).</summary>
    _08_Card AttackBareOutpost(string destroyer)
    {
        StartGame(new[] { Card(2), destroyer, Card(5), Card(5) }, new[] { Card(2), Card(11), Card(5), Card(5) }, Card(5), Card(5));
        Hero1Front();
        Hero2Front(33);
        EndTurn();
        _08_Card card = CardOn(31);
        GameObject outpost = Cube(32).fightCube_Board;
        Do("click " + PathOf(card), "wait 0.3", "click " + Player.PathOf(outpost), "wait 3.5");
        Assert.True(outpost == null);
        return card;
    }

    [Fact]
    public void DestroyA020GrowsWhenItDestroysAnOutpost()
    {
        _08_Card card = AttackBareOutpost(Card(20));
        Assert.Equal(4, card.attack);
        Assert.Equal(3, card.health);
        NoExceptions();
    }

    [Fact]
    public void DestroyA022SummonsATokenOnTheOutpostsCell()
    {
        AttackBareOutpost(Card(22));
        Assert.Equal(Card(23), CardOn(32).cardName);
        Assert.Equal("FightCardHero1", CardOn(32).tag);
        NoExceptions();
    }

    [Fact]
    public void DestroyA021HealsFullyWhenItDestroysAnOutpost()
    {
        FrontLine(Card(21), Card(11));
        _08_Card card = CardOn(31);
        Do("click " + PathOf(card), "wait 0.3", "click " + PathOf(CardOn(32)), "wait 6");
        Assert.Equal(3, card.health);
        EndTurn();
        EndTurn();
        GameObject outpost = Cube(32).fightCube_Board;
        Do("click " + PathOf(card), "wait 0.3", "click " + Player.PathOf(outpost), "wait 2.5");
        Assert.Equal(6, card.health);
        NoExceptions();
    }

    [Fact]
    public void DeathrattleA006DrawsItsOwnerACard()
    {
        FrontLine(Card(6), Card(21));
        EndTurn();
        int hand = _06_MyCard.instance.cardList.Count;
        Do("click " + PathOf(CardOn(32)), "wait 0.3", "click " + PathOf(CardOn(31)), "wait 5");
        Assert.Null(CardOn(31));
        Assert.Equal(hand + 1, _06_MyCard.instance.cardList.Count);
        NoExceptions();
    }

    [Fact]
    public void BlastA015ReachesThreeCellsOut()
    {
        FrontLine(Card(15), Card(21));
        _08_Card far = CardOn(34);
        Do("click " + PathOf(CardOn(31)), "wait 0.3");
        Assert.True(far.attackImageHero1.activeSelf);
        Do("click " + PathOf(far), "wait 1.5");
        Assert.Equal(-2, far.health);
        NoExceptions();
    }
}
