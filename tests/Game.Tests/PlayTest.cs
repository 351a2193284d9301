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

    protected void NoExceptions() { Assert.Empty(Engine.loggedExceptions); }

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
}
