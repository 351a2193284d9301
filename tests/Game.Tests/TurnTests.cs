/*
 * Checks the opening-hand screen, turn switching, crystal growth, drawing limits, the deck swap,
 * hover notes and the settings window. Hand cards and banners are identified by sprite name, since
 * SpriteName returns the name of an object's Image sprite and a card's sprite carries its card
 * name. Timed waits follow the game's turn sequence: the turn banner, the draw, and the end turn
 * button becoming usable again.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Opening hands, turns, crystals, the deck swap, notes, and the settings window with its way back to the main menu.</summary>
public class TurnTests : PlayTest
{
    static string SpriteName(string path) { return Player.Find(path).GetComponent<Image>().sprite.name; }

    [Fact]
    public void OpeningHandsPreviewRedrawAndDeal()
    {
        Load("03-PlaySceneNew");
        Do("wait 0.5");
        Assert.Equal("36/40", TextAt("Hero1DeckCount/Count"));
        Assert.Equal("36/40", TextAt("Hero2DeckCount/Count"));
        string first = SpriteName("StartingHands/Hero1Slot[0]/CardImage");
        // The cost text in a slot matches two characters of the card's sprite name starting at
        // index 5, with a leading zero dropped.
        Assert.Equal(first.Substring(5, 2).TrimStart('0'), TextAt("StartingHands/Hero1Slot[0]/Crystal"));

        Do("enter StartingHands/Hero1Slot[0]");
        Assert.Contains("ShowCard <" + first + ">", Do("show ShowCard"));
        Do("exit StartingHands/Hero1Slot[0]");
        Assert.Equal("", Do("show ShowCard"));

        string kept = SpriteName("StartingHands/Hero1Slot[0]/CardImage");
        // Clicking slot 1 marks it for redraw. After confirming, its image is hidden for a moment
        // and then shows a replacement, and the deck count is unchanged because the old card goes
        // back in.
        Do("click StartingHands/Hero1Slot[1]", "click StartingHands/ConfirmButton", "wait 0.5");
        Assert.False(Find("StartingHands/Hero1Slot[1]/CardImage").activeSelf);
        Do("wait 1");
        Assert.True(Find("StartingHands/Hero1Slot[1]/CardImage").activeSelf);
        Assert.Equal("36/40", TextAt("Hero1DeckCount/Count"));

        // By 6.7 seconds after confirming, the turn banner shows, the kept card leads a four-card
        // hand and hero2's hand is shown face down; two seconds later hero1 draws its fifth card
        // from the deck.
        Do("wait 5.2");
        Assert.Equal("YourTurn", SpriteName("TurnShow"));
        Assert.Equal(kept, SpriteName("MyCard/Card(Clone)[0]"));
        Assert.Equal(4, _06_MyCard.instance.cardList.Count);
        Assert.All(_07_EnemyCard.instance.cardList, c => Assert.Equal("CardBack", c.GetComponent<Image>().sprite.name));
        Do("wait 2");
        Assert.Equal(5, _06_MyCard.instance.cardList.Count);
        Assert.Equal("35/40", TextAt("Hero1DeckCount/Count"));
        Assert.False(Find("StartingHands").activeSelf);
        NoExceptions();
    }

    [Fact]
    public void EndTurnSwitchesSideShowsBannerAndDraws()
    {
        StartGame(new[] { Card(2), Card(4), Card(8), Card(5) }, new[] { Card(2), Card(4), Card(8), Card(5) });
        // Hand slot 2 holds Card(8), so its crystal slot shows that card's cost, 3.
        Assert.Equal("3", TextAt("MyCard/CrystalSlot[2]/Text"));

        Do("click EndTurnButton");
        Assert.Equal("敵人回合", TextAt("EndTurnButton/Text"));
        Assert.False(Find("EndTurnButton").GetComponent<Button>().interactable);
        Assert.Equal("hero2", _04_GameController.instance.currentHeroName);
        Assert.Equal("EnemyTurn", SpriteName("TurnShow"));
        Do("click EndTurnButton");
        Assert.Equal("hero2", _04_GameController.instance.currentHeroName);
        Do("wait 2.2");
        Assert.Equal(5, _07_EnemyCard.instance.cardList.Count);
        // On hero2's turn, hero1's hand turns face down and hero2's cards and costs show instead;
        // hero2's crystals grow to 2/2.
        Assert.All(_06_MyCard.instance.cardList, c => Assert.Equal("CardBack", c.GetComponent<Image>().sprite.name));
        Assert.Equal(Card(8), SpriteName("EnemyCard/Card(Clone)[2]"));
        Assert.Equal("", TextAt("MyCard/CrystalSlot[0]/Text"));
        Assert.Equal("3", TextAt("EnemyCard/CrystalSlot[2]/Text"));
        Assert.Equal("2/2", TextAt("Hero2Crystal"));
        Do("wait 1");
        Assert.True(Find("EndTurnButton").GetComponent<Button>().interactable);

        Do("click EndTurnButton", "wait 3.5");
        Assert.Equal("結束回合", TextAt("EndTurnButton/Text"));
        Assert.Equal("hero1", _04_GameController.instance.currentHeroName);
        Assert.Equal("3/3", TextAt("Hero1Crystal"));
        Assert.Equal(Card(2), SpriteName("MyCard/Card(Clone)[0]"));
        NoExceptions();
    }

    [Fact]
    public void CrystalsGrowToTenAndRefillOnEachSidesTurn()
    {
        StartGame(new[] { Card(2), Card(4), Card(8), Card(5) }, new[] { Card(2), Card(4), Card(8), Card(5) });
        Do("drag MyCard/Card(Clone)[0] " + Cell(28));
        Assert.Equal("0/2", TextAt("Hero1Crystal"));
        Assert.True(CardOn(28).sleepText.activeSelf);
        EndTurn();
        Assert.False(CardOn(28).sleepText.activeSelf);
        Assert.Equal("2/2", TextAt("Hero2Crystal"));
        EndTurn();
        Assert.Equal("3/3", TextAt("Hero1Crystal"));
        // With hero2's total at 10, the next refill gives 10/10 rather than 11, so growth stops at
        // ten.
        _02_Hero2Crystal.instance.totalCrystal = 10;
        EndTurn();
        Assert.Equal("10/10", TextAt("Hero2Crystal"));
        NoExceptions();
    }

    [Fact]
    public void NoDrawPastSixCardsOrFromAnEmptyDeck()
    {
        StartGame(new[] { Card(2), Card(4), Card(8), Card(5) }, new[] { Card(2), Card(4), Card(8), Card(5) });
        EndTurn();
        EndTurn();
        // Two EndTurns give hero1 six cards. The deck is emptied during hero2's turn, and on
        // hero1's next turn the hand stays at six.
        Assert.Equal(6, _06_MyCard.instance.cardList.Count);
        EndTurn();
        _05_CardGenerator.instance.myCardList.Clear();
        EndTurn();
        Assert.Equal(6, _06_MyCard.instance.cardList.Count);
        // After one card is played, hero1's next turn still leaves five cards because the deck,
        // shown as 0/40, is empty.
        Do("drag MyCard/Card(Clone)[0] " + Cell(28));
        EndTurn();
        EndTurn();
        Assert.Equal(5, _06_MyCard.instance.cardList.Count);
        Assert.Equal("0/40", TextAt("Hero1DeckCount/Count"));
        NoExceptions();
    }

    [Fact]
    public void DeckSwapByDragOrClickOnceATurn()
    {
        StartGame(new[] { Card(2), Card(4), Card(8), Card(5) }, new[] { Card(2), Card(4), Card(8), Card(5) }, Card(6), Card(7));
        Assert.Equal("35/40", TextAt("Hero1DeckCount/Count"));
        // Dragging a hand card onto the deck count returns it to the deck and draws a replacement.
        // Every draw is Card(6) here, so the hand becomes Card(4), Card(8), Card(5) plus two
        // Card(6), from the opening draw and the swap, and the count stays 35/40.
        Do("drag MyCard/Card(Clone)[0] Hero1DeckCount", "wait 1");
        Assert.Equal("35/40", TextAt("Hero1DeckCount/Count"));
        Assert.Contains(Card(2), _05_CardGenerator.instance.myCardList);
        Assert.Equal(new[] { Card(4), Card(8), Card(5), Card(6), Card(6) }, _06_MyCard.instance.cardList.Select(c => c.GetComponent<_08_Card>().cardName));
        // Grey replace text marks the swap as used; a second drag this turn changes nothing.
        Assert.Equal(Color.gray, Find("Hero1DeckCount/ReplaceText").GetComponent<Text>().color);

        Do("drag MyCard/Card(Clone)[0] Hero1DeckCount", "wait 1");
        Assert.Equal(5, _06_MyCard.instance.cardList.Count);
        Assert.Equal(Card(4), _06_MyCard.instance.cardList[0].GetComponent<_08_Card>().cardName);

        EndTurn();
        // Hero2 swaps by clicking a hand card and then its deck count, getting a Card(7) in place
        // of its Card(4).
        Do("click EnemyCard/Card(Clone)[1]", "click Hero2DeckCount", "wait 1");
        Assert.Equal(new[] { Card(2), Card(8), Card(5), Card(7), Card(7) }, _07_EnemyCard.instance.cardList.Select(c => c.GetComponent<_08_Card>().cardName));
        Assert.Equal("35/40", TextAt("Hero2DeckCount/Count"));
        NoExceptions();
    }

    [Fact]
    public void NotesShowOnHoverAndHideOnLeave()
    {
        StartGame(new[] { Card(2), Card(4), Card(8), Card(5) }, new[] { Card(2), Card(4), Card(8), Card(5) });
        Do("enter Hero1Crystal");
        Assert.Contains("GameNote/Title \"水晶\"", Do("show GameNote"));
        Do("exit Hero1Crystal");
        Assert.Equal("", Do("show GameNote"));
        Do("enter Hero2DeckCount");
        Assert.Contains("GameNote/Title \"牌庫\"", Do("show GameNote"));
        Do("exit Hero2DeckCount");
        Assert.Equal("", Do("show GameNote"));
        NoExceptions();
    }

    [Fact]
    public void SettingsOpenCloseNotWhileSummoningAndReturnToGame()
    {
        StartGame(new[] { Card(2), Card(4), Card(8), Card(5) }, new[] { Card(2), Card(4), Card(8), Card(5) });
        Do("click SettingButton");
        Assert.Contains("SettingWindow <SettingWindow> {Show}", Do("show SettingWindow"));
        Do("click SettingButton");
        Assert.Equal("", Do("show SettingWindow"));
        // The settings window does not open while a hand card is selected for summoning, and opens
        // once that selection is cancelled.
        Do("click MyCard/Card(Clone)[0]", "click SettingButton");
        Assert.Equal("", Do("show SettingWindow"));
        Do("click MyCard/Card(Clone)[0]/AttackerImage", "click SettingButton");
        Assert.Contains("{Show}", Do("show SettingWindow"));
        Do("click SettingWindow/ReturnGameButton");
        Assert.Equal("", Do("show SettingWindow"));
        NoExceptions();
    }

    [Fact]
    public void ReturnToMainMenuGoesThroughPreLoad()
    {
        StartGame(new[] { Card(2), Card(4), Card(8), Card(5) }, new[] { Card(2), Card(4), Card(8), Card(5) });
        Do("click SettingButton", "click SettingWindow/ReturnMainMenuButton");
        // Leaving through the settings window sets LoadScene to the main menu, which is loaded 0.1
        // seconds later.
        Assert.Equal("02-MainMenu", PlayerPrefs.GetString("LoadScene"));
        Do("wait 0.1");
        Assert.Equal("02-MainMenu", Engine.loadedScene);
        NoExceptions();
    }
}
