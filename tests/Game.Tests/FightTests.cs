/*
 * Checks movement, attacks with their strike back, the stealth and taunt rules, the spell card and
 * both game-over screens, on a board set up through the PlayTest helpers. Tests compare card
 * fields, crystal text and message text after each command, with waits long enough for the attack
 * and death animations to finish.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Moving, attacking (stealth and taunt included), the spell card and game over.</summary>
public class FightTests : PlayTest
{
    [Fact]
    public void MoveOneStepFlyAnywhereAndDropBackRefunds()
    {
        // Card(12) goes to 28 and Card(7) to 18; the two EndTurns wake both and bring the turn
        // back to hero1 with the 10 crystals set by Crystals.
        StartGame(new[] { Card(12), Card(7), Card(4), Card(5) }, new[] { Card(2), Card(4), Card(8), Card(5) });
        Crystals(10, 10);
        Do("drag MyCard/Card(Clone)[0] " + Cell(28), "wait 0.5");
        Do("drag MyCard/Card(Clone)[0] " + Cell(18), "wait 0.5", "click " + Cell(9), "wait 0.5");
        _08_Card walker = CardOn(28), flyer = CardOn(18);
        EndTurn();
        EndTurn();
        Assert.Equal("10/10", TextAt("Hero1Crystal"));

        // Dropping a card back on its own cell is not a move: no crystals are spent and isMove
        // stays false.
        Do("drag " + PathOf(walker) + " " + Cell(28), "wait 0.5");
        Assert.Equal("10/10", TextAt("Hero1Crystal"));
        Assert.Same(walker, CardOn(28));
        Assert.False(walker.isMove);

        Do("drag " + PathOf(walker) + " " + Cell(9), "wait 0.5");
        Assert.Same(walker, CardOn(28));
        Assert.Equal(Find(Cell(28)).transform.position, walker.transform.position);

        // The step to 36 costs 4 crystals here: 10/10 becomes 6/10.
        Do("drag " + PathOf(walker) + " " + Cell(36), "wait 0.5");
        Assert.Same(walker, CardOn(36));
        Assert.Equal("6/10", TextAt("Hero1Crystal"));
        Assert.Equal(Find(Cell(36)).transform.position, walker.transform.position);

        Do("drag " + PathOf(flyer) + " " + Cell(45), "wait 0.5");
        Assert.Same(flyer, CardOn(45));
        NoExceptions();
    }

    [Fact]
    public void AttackHitsOnceStrikesBackAndKills()
    {
        FrontLine(Card(8), Card(21));
        _08_Card attacker = CardOn(31), target = CardOn(32);
        Assert.Equal(Card(8), attacker.cardName);
        Assert.Equal(Card(21), target.cardName);

        Do("click " + PathOf(attacker), "click " + Cell(40));
        Assert.False(_04_GameController.instance.isAttacker);
        Assert.False(attacker.attackerImage.activeSelf);

        Do("click " + PathOf(attacker), "wait 0.3");
        Assert.True(target.attackImageHero1.activeSelf);
        Do("click " + PathOf(target), "wait 0.2");
        Assert.Contains("AttackArrow(Clone)", Do("show GameController"));
        Do("wait 1");
        // The hurt text shows 4 damage and the target ends at 2, so it had 6 health before.
        Assert.Equal(2, target.health);
        Assert.Contains("HurtText \"-4\"", Do("show " + PathOf(target)));
        Assert.True(attacker.isAttack);

        // Strike back comes later: after a further 2.5 seconds the attacker is at -3, so health
        // can go below zero, and 3 seconds more remove it from the board.
        Do("wait 2.5");
        Assert.Equal(-3, attacker.health);
        Do("wait 3");
        Assert.True(attacker == null);
        Assert.Null(CardOn(31));
        Assert.Equal(2, target.health);
        Assert.Equal(4, _10_FightCardController.instance.fightCardHero1List.Count);
        NoExceptions();
    }

    [Fact]
    public void StealthedTargetIsNotHit()
    {
        FrontLine(Card(11), Card(4));
        _08_Card attacker = CardOn(31), target = CardOn(32);
        Assert.True(target.stealthEffect.activeSelf);
        // A stealthed target is refused with a message; neither card changes and the attacker
        // selection is dropped without using up the attack.
        Do("click " + PathOf(attacker), "wait 0.3", "click " + PathOf(target), "wait 1.5");
        Assert.Equal("潛行的戰棋不是有效的攻擊目標。", TextAt("GameInformation/Text"));
        Assert.Equal(3, target.health);
        Assert.False(attacker.isAttack);
        Assert.False(_04_GameController.instance.isAttacker);
        NoExceptions();
    }

    [Fact]
    public void TauntTrapsMustBeHitFirstAndEachCardAttacksOnce()
    {
        FrontLine(Card(11), Card(10), Card(11));
        _08_Card attacker = CardOn(31), taunt = CardOn(32), other = CardOn(41);
        Assert.True(attacker.isTauntTrapped);
        Assert.True(attacker.tauntTrappedImage.activeSelf);

        Do("drag " + PathOf(attacker) + " " + Cell(30), "wait 0.5");
        Assert.Same(attacker, CardOn(31));
        Assert.Equal("必須先攻擊有嘲諷的戰棋。", TextAt("GameInformation/Text"));

        // Attacking the spare on 41 instead of the taunt card is ignored.
        Do("click " + PathOf(attacker), "wait 0.3", "click " + PathOf(other), "wait 1.5");
        Assert.Equal(3, other.health);
        Assert.False(attacker.isAttack);

        Do("click " + PathOf(attacker), "wait 0.3", "click " + PathOf(taunt), "wait 1.5");
        Assert.Equal(2, taunt.health);
        Assert.True(attacker.isAttack);
        // After the attack has played out, clicking the same card does not select it again, so
        // each card attacks once per turn.
        Do("wait 3", "click " + PathOf(attacker), "wait 0.3");
        Assert.False(_04_GameController.instance.isAttacker);
        NoExceptions();
    }

    [Fact]
    public void SpellCardDealsThreeDamageToAnEnemyOnHero1sTurnOnce()
    {
        FrontLine(Card(11), Card(21));
        _08_Card enemy = CardOn(32);
        // The spell dragged onto hero1's own card has no effect and stays in the scene; on the
        // enemy it deals 3 damage, taking it from 6 to 3, and is removed 1.5 seconds later.
        Do("drag B000-02 " + PathOf(CardOn(31)), "wait 2");
        Assert.Equal(3, CardOn(31).health);
        Assert.NotNull(Player.Find("B000-02"));
        Do("drag B000-02 " + PathOf(enemy), "wait 1");
        Assert.Equal(3, enemy.health);
        Do("wait 1.5");
        Assert.Null(Player.Find("B000-02"));
        NoExceptions();
    }

    [Fact]
    public void Hero2sDeathIsVictoryAndContinueOpensMainMenu()
    {
        FrontLine(Card(11), Card(21));
        _08_Card hero2 = CardOn(_31_PlaySceneBuilder.hero2FightCube);
        // Hero2's health is set to 3 so the spell's 3 damage ends the game.
        hero2.health = 3;
        Do("drag B000-02 " + PathOf(hero2), "wait 3.5");
        Assert.True(Find("GameController/Victory").activeSelf);
        Assert.False(Find("Music").GetComponent<AudioSource>().isPlaying);
        Assert.Equal("victory_Sound", Find("GameSound").GetComponent<AudioSource>().clip.name);
        // The continue button is disabled at first and is enabled 1.6 seconds later, with the end
        // mask shown.
        Assert.False(Find("GameController/Victory/ContinueButton").GetComponent<Button>().enabled);
        Do("wait 1.6");
        Assert.True(Find("GameController/Victory/ContinueButton").GetComponent<Button>().enabled);
        Assert.Equal("Show", Find("GameController/Victory/EndBlackMask").GetComponent<Animator>().currentState);
        Do("click GameController/Victory/ContinueButton");
        Assert.Equal("02-MainMenu", Engine.loadedScene);
        NoExceptions();
    }

    [Fact]
    public void Hero1sDeathIsDefeat()
    {
        StartGame(new[] { Card(2), Card(11), Card(5), Card(5) }, new[] { Card(2), Card(21), Card(16), Card(5) }, Card(5), Card(5));
        Hero1Front();
        Hero2Front();
        // Hero1's health is set to 2, and hero2, still on its turn, summons Card(16) on 33 and
        // aims it at hero1.
        CardOn(_31_PlaySceneBuilder.hero1FightCube).health = 2;
        Crystals(10, 10);
        Do("drag EnemyCard/Card(Clone)[0] " + Cell(33), "wait 0.5", "click " + PathOf(CardOn(_31_PlaySceneBuilder.hero1FightCube)), "wait 3.5");
        Assert.True(Find("GameController/Defeat").activeSelf);
        Assert.False(Find("GameController/Victory").activeSelf);
        Assert.Equal("defeat_Sound", Find("GameSound").GetComponent<AudioSource>().clip.name);
        NoExceptions();
    }
}
