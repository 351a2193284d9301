/*
 * Checks summoning from hand by drag and by click, the outpost placement that follows some
 * summons, and an outpost granted by a crystal item, starting each test from StartGame. Assertions
 * read the crystal text and the card tags, which swap from MyCardHero1 to FightCardHero1 once a
 * card is on the board. They also read card and cell positions and the summon flags on
 * _04_GameController.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Summoning by drag and by click, outposts and crystal items.</summary>
public class SummonTests : PlayTest
{
    [Fact]
    public void DragSummonCostsCrystalsAndTakesTheCell()
    {
        // Hero1 opens with 2 crystals; Card(2) costs both, leaving 0/2.
        StartGame(new[] { Card(2), Card(15), Card(8), Card(5) }, new[] { Card(2), Card(4), Card(8), Card(5) });
        GameObject card = _06_MyCard.instance.cardList[0];
        Do("drag MyCard/Card(Clone)[0] " + Cell(28), "wait 0.5");
        Assert.Equal("0/2", TextAt("Hero1Crystal"));
        Assert.Equal(Find(Cell(28)).transform.position, card.transform.position);
        Assert.Equal("FightCardHero1", card.tag);
        // The cell is tinted and the new card shows its sleep text, which stays until hero1's turn
        // ends.
        Assert.Equal(new Color(0.3f, 0.5f, 1f, 1f), Find(Cell(28)).GetComponent<Image>().color);
        Assert.True(card.GetComponent<_08_Card>().sleepText.activeSelf);
        // The hand is laid out again, so the next card now sits at the first hand position,
        // fromCard.
        Assert.Equal(_06_MyCard.instance.fromCard.position, _06_MyCard.instance.cardList[0].transform.position);
        NoExceptions();
    }

    [Fact]
    public void DragSummonFailsWithoutCrystalsOrOutsideTerritory()
    {
        // Card(15) is first here, so the drag tries a card that costs more than the 2 crystals
        // hero1 has; it goes back to hand and nothing is spent.
        StartGame(new[] { Card(15), Card(2), Card(8), Card(5) }, new[] { Card(2), Card(4), Card(8), Card(5) });
        GameObject costly = _06_MyCard.instance.cardList[0];
        Do("drag MyCard/Card(Clone)[0] " + Cell(28), "wait 0.5");
        Assert.Equal("2/2", TextAt("Hero1Crystal"));
        Assert.Equal("MyCardHero1", costly.tag);
        Assert.Equal(_06_MyCard.instance.fromCard.position, costly.transform.position);

        GameObject cheap = _06_MyCard.instance.cardList[1];
        // Card(2) is affordable, but cell 30 is outside hero1's territory before any outpost
        // exists, so this drag fails too.
        Do("drag MyCard/Card(Clone)[1] " + Cell(30), "wait 0.5");
        Assert.Equal("2/2", TextAt("Hero1Crystal"));
        Assert.Equal("MyCardHero1", cheap.tag);
        Assert.Null(CardOn(30));
        NoExceptions();
    }

    [Fact]
    public void ChargeCardIsAwakeAtOnce()
    {
        StartGame(new[] { Card(8), Card(2), Card(4), Card(5) }, new[] { Card(2), Card(4), Card(8), Card(5) });
        // Two EndTurns bring hero1 to 3 crystals, enough for Card(8), which shows cost 3 in hand.
        EndTurn();
        EndTurn();
        Do("drag MyCard/Card(Clone)[0] " + Cell(36), "wait 0.5");
        Assert.Equal(Card(8), CardOn(36).cardName);
        Assert.False(CardOn(36).sleepText.activeSelf);
        NoExceptions();
    }

    [Fact]
    public void ClickSummonSelectsPreviewsSwitchesCancelsAndPlaces()
    {
        StartGame(new[] { Card(2), Card(4), Card(8), Card(5) }, new[] { Card(2), Card(4), Card(8), Card(5) });
        _08_Card first = _06_MyCard.instance.cardList[0].GetComponent<_08_Card>();
        _08_Card second = _06_MyCard.instance.cardList[1].GetComponent<_08_Card>();

        Do("click MyCard/Card(Clone)[0]");
        Assert.True(first.summonerImage.activeSelf);
        Assert.Contains("ShowCard <" + Card(2) + ">", Do("show ShowCard"));
        Do("click MyCard/Card(Clone)[0]/AttackerImage");
        Assert.False(_04_GameController.instance.isSumming);
        Assert.False(first.summonerImage.activeSelf);

        // Cell 34 is not a legal summon cell for hero1, so the card stays in hand and the
        // selection ends.
        Do("click MyCard/Card(Clone)[0]", "click " + Cell(34), "wait 1");
        Assert.False(_04_GameController.instance.isSumming);
        Assert.Equal("MyCardHero1", first.tag);

        // Clicking another hand card moves the selection to it instead of summoning.
        Do("click MyCard/Card(Clone)[0]", "click MyCard/Card(Clone)[1]");
        Assert.False(first.summonerImage.activeSelf);
        Assert.True(second.summonerImage.activeSelf);
        Assert.Same(second.gameObject, _04_GameController.instance.summingCard);

        Do("click " + Cell(36), "wait 1");
        Assert.Same(second, CardOn(36));
        Assert.Equal("FightCardHero1", second.tag);
        Assert.Equal("0/2", TextAt("Hero1Crystal"));
        Assert.Equal(Find(Cell(36)).transform.position, second.transform.position);

        PlaceOutposts();
        EndTurn();
        EndTurn();
        Crystals(10, 10);
        // Clicking the cell twice summons only once: the card is in hero1's list a single time,
        // and 2 of 10 crystals are spent.
        Do("click MyCard/Card(Clone)[0]", "click " + Cell(28), "click " + Cell(28), "wait 1");
        Assert.Same(first, CardOn(28));
        Assert.Single(_10_FightCardController.instance.fightCardHero1List, card => card == first.gameObject);
        Assert.Equal("8/10", TextAt("Hero1Crystal"));
        NoExceptions();
    }

    [Fact]
    public void OutpostsGrowTerritoryUntilResourceIsSpent()
    {
        StartGame(new[] { Card(2), Card(4), Card(8), Card(5) }, new[] { Card(2), Card(4), Card(8), Card(5) });
        Color yellow = new Color(1f, 0.92f, 0.016f, 1f);
        Do("drag MyCard/Card(Clone)[0] " + Cell(28), "wait 0.3");
        Assert.True(_04_GameController.instance.isSummonFightCard_Boarding);
        // Yellow marks cells where the next outpost may go; 30 becomes yellow only after the
        // outpost on 29 extends the territory.
        Assert.Equal(yellow, Find(Cell(29)).GetComponent<Image>().color);
        Assert.NotEqual(yellow, Find(Cell(30)).GetComponent<Image>().color);

        Do("click " + Cell(29), "wait 0.2");
        Assert.Equal(Card(1), _15_FightCubeController.instance.fightCubes[29].GetComponent<_11_FightCube>().fightCube_Board.GetComponent<_08_Card>().cardName);
        Assert.Equal(yellow, Find(Cell(30)).GetComponent<Image>().color);
        Do("click " + Cell(30), "wait 0.2");
        Assert.False(_04_GameController.instance.isSummonFightCard_Boarding);
        // The second outpost spends the A002's board resource and ends placement; 31 is not
        // highlighted but is now a legal summon cell for hero1.
        Assert.Equal(0, CardOn(28).boardResource);
        Assert.NotEqual(yellow, Find(Cell(31)).GetComponent<Image>().color);
        Assert.True(_15_FightCubeController.instance.fightCubes[31].GetComponent<_11_FightCube>().isCanSummonHero1);
        NoExceptions();
    }

    [Fact]
    public void CrystalItemGivesOneOutpost()
    {
        StartGame(new[] { Card(2), Card(8), Card(11), Card(5) }, new[] { Card(2), Card(4), Card(8), Card(5) });
        _01_Hero1Crystal.instance.usableCrystal = 10;
        Do("drag MyCard/Card(Clone)[0] " + Cell(28), "wait 0.3", "click " + Cell(29), "wait 0.2", "click " + Cell(30), "wait 0.2");
        Do("drag MyCard/Card(Clone)[0] " + Cell(31), "wait 0.5");
        Assert.False(_04_GameController.instance.isSummonFightCard_Boarding);
        // Card(8) on 31 starts no outpost placement, but Card(11) on 22 does, allowing one
        // outpost, here on 13, after which CrystalItems holds one child.
        Do("drag MyCard/Card(Clone)[0] " + Cell(22), "wait 0.5");
        Assert.Equal(Card(11), CardOn(22).cardName);
        Assert.True(_04_GameController.instance.isSummonFightCard_Boarding);
        Do("click " + Cell(13), "wait 1");
        Assert.NotNull(_15_FightCubeController.instance.fightCubes[13].GetComponent<_11_FightCube>().fightCube_Board);
        Assert.False(_04_GameController.instance.isSummonFightCard_Boarding);
        Assert.Equal(1, Find("CrystalItems").transform.childCount);
        NoExceptions();
    }
}
