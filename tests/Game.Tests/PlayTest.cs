using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts keep static instance fields, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads a scene through the start and drives it with the player's own commands.
/// </summary>
public abstract class PlayTest
{
    protected readonly List<string> printed = new List<string>();

    protected void Load(string scene, int seed = 1)
    {
        Engine.log = printed.Add;
        Player.output = printed.Add;
        Random.InitState(seed);
        Player.Start(_00_Main.scenes, scene);
    }

    protected string Do(params string[] commands)
    {
        string result = "";
        foreach (string command in commands) result += Player.Execute(command);
        return result;
    }

    protected GameObject Find(string path)
    {
        GameObject go = Player.Find(path);
        Assert.True(go != null, "no object at " + path);
        return go;
    }

    protected string TextAt(string path) { return Find(path).GetComponent<Text>().text; }

    protected void NoExceptions()
    {
        Assert.Empty(Engine.loggedExceptions);
        Assert.DoesNotContain(printed, line => line.StartsWith("Error"));
    }

    /// <summary>
    /// Opens the game with chosen opening hands and every draw of a side being one card, confirms the
    /// opening hands and waits until hero1 has drawn.
    /// </summary>
    protected void StartGame(string[] hand1, string[] hand2, string draw1 = null, string draw2 = null)
    {
        Load("03-PlaySceneNew");
        Engine.Frame();
        _24_StartingHands.instance.hero1CardList.AddRange(hand1);
        _24_StartingHands.instance.hero2CardList.AddRange(hand2);
        if (draw1 != null) Fill(_05_CardGenerator.instance.myCardList, draw1);
        if (draw2 != null) Fill(_05_CardGenerator.instance.enemyCardList, draw2);
        Do("click StartingHands/ConfirmButton", "wait 8");
    }

    static void Fill(List<string> deck, string card)
    {
        int count = deck.Count;
        deck.Clear();
        deck.AddRange(Enumerable.Repeat(card, count));
    }

    protected static string Card(int index) { return _31_PlaySceneBuilder.cardNames[index]; }

    protected static string Cell(int index) { return "Board/FightCube[" + index + "]"; }

    protected static _08_Card CardOn(int cell)
    {
        GameObject card = _15_FightCubeController.instance.fightCubes[cell].GetComponent<_11_FightCube>().fightCube_Card;
        return card == null ? null : card.GetComponent<_08_Card>();
    }

    protected static string PathOf(Component c) { return Player.PathOf(c.gameObject); }

    /// <summary>Ends the turn and waits until the other side has drawn.</summary>
    protected void EndTurn() { Do("click EndTurnButton", "wait 3.5"); }

    /// <summary>Skips the turns it takes to have that many crystals.</summary>
    protected static void Crystals(int hero1, int hero2)
    {
        _01_Hero1Crystal.instance.usableCrystal = _01_Hero1Crystal.instance.totalCrystal = hero1;
        _02_Hero2Crystal.instance.usableCrystal = _02_Hero2Crystal.instance.totalCrystal = hero2;
    }

    /// <summary>Hero1's first turn: A002 on 28 with outposts on 29 and 30, then its next card on the cell.</summary>
    protected void Hero1Front(int cell = 31)
    {
        Crystals(10, 10);
        Do("drag MyCard/Card(Clone)[0] " + Cell(28), "wait 0.3", "click " + Cell(29), "wait 0.2", "click " + Cell(30), "wait 0.2");
        Do("drag MyCard/Card(Clone)[0] " + Cell(cell), "wait 0.5");
        PlaceOutposts();
        EndTurn();
    }

    /// <summary>Hero2's first turn: A002 on 34 with outposts on 33 and 32, then its next card on the cell.</summary>
    protected void Hero2Front(int cell = 32)
    {
        Crystals(10, 10);
        Do("drag EnemyCard/Card(Clone)[0] " + Cell(34), "wait 0.3", "click " + Cell(33), "wait 0.2", "click " + Cell(32), "wait 0.2");
        Do("drag EnemyCard/Card(Clone)[0] " + Cell(cell), "wait 0.5");
        PlaceOutposts();
    }

    /// <summary>Hero1's card on 31 faces hero2's card on 32 (and a spare on 41); back to hero1's turn, its spare in hand.</summary>
    protected void FrontLine(string hero1Card, string hero2Card, string hero2Spare = null, string hero1Spare = null)
    {
        StartGame(new[] { Card(2), hero1Card, hero1Spare ?? Card(5), Card(5) }, new[] { Card(2), hero2Card, hero2Spare ?? Card(5), Card(5) }, Card(5), Card(5));
        Hero1Front();
        Hero2Front();
        if (hero2Spare != null)
        {
            Do("drag EnemyCard/Card(Clone)[0] " + Cell(41), "wait 0.5");
            PlaceOutposts();
        }
        EndTurn();
        Assert.Equal("hero1", _04_GameController.instance.currentHeroName);
    }

    /// <summary>Places outposts on the free cells farthest back until the resource is spent.</summary>
    protected void PlaceOutposts()
    {
        Do("wait 0.2");
        while (_04_GameController.instance.isSummonFightCard_Boarding)
        {
            bool hero1 = _04_GameController.instance.currentHeroName == "hero1";
            IEnumerable<int> cells = Enumerable.Range(0, 63).Where(i =>
            {
                _11_FightCube cube = _15_FightCubeController.instance.fightCubes[i].GetComponent<_11_FightCube>();
                return cube.tag == "FightCube" && cube.isCanSummonBoard && (hero1 ? cube.isCanSummonHero1 : cube.isCanSummonHero2);
            });
            Do("click " + Cell(hero1 ? cells.First() : cells.Last()), "wait 0.2");
        }
    }
}
