/*
 * Checks the logo and main menu scenes by loading each one directly and asserting animator states,
 * sound clips and which scene Engine reports as loaded after timed waits.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The logo and the main menu's start, rules and quit.</summary>
public class MenuTests : PlayTest
{
    [Fact]
    public void LogoWaitsFadesAndOpensMainMenu()
    {
        // At 1.5 seconds the logo's mask is in its Show state but the scene has not changed; 0.6
        // seconds later the main menu is loaded.
        Load("01-Logo");
        Do("wait 1.5");
        Assert.Equal("Show", Find("LogoScene/BlackMask").GetComponent<Animator>().currentState);
        Assert.Equal("01-Logo", Engine.loadedScene);
        Do("wait 0.6");
        Assert.Equal("02-MainMenu", Engine.loadedScene);
        NoExceptions();
    }

    [Fact]
    public void StartButtonGoesThroughPreLoadToTheGame()
    {
        Load("02-MainMenu");
        // The start button sets LoadScene in PlayerPrefs a second after the click, and the game
        // scene is loaded 0.1 seconds after that.
        Do("wait 1", "click MainMenu/StartGameButton");
        Assert.Equal("button_Sound", Find("MainMenu").GetComponent<AudioSource>().clip.name);
        Assert.Equal("Show", Find("MainMenu/BlackMask").GetComponent<Animator>().currentState);
        Do("wait 1");
        Assert.Equal("03-PlaySceneNew", PlayerPrefs.GetString("LoadScene"));
        Do("wait 0.1");
        Assert.Equal("03-PlaySceneNew", Engine.loadedScene);
        NoExceptions();
    }

    [Fact]
    public void RulesWindowShowsColoursTabsAndCloses()
    {
        Load("02-MainMenu");
        Do("click MainMenu/RuleButton");
        Assert.Contains("MainMenu/RuleWindow <RuleWindow> {Show}", Do("show MainMenu/RuleWindow"));
        // Selecting tab 2 colours its text with SelectedColor and leaves tabs 0 and 1 black.
        Do("click MainMenu/RuleWindow/Tabs/Tab[2]");
        Assert.Equal("tab_Sound", Find("MainMenu").GetComponent<AudioSource>().clip.name);
        _02_MainMenu menu = Find("MainMenu").GetComponent<_02_MainMenu>();
        Assert.Equal(Color.black, menu.Tab_Texts[0].color);
        Assert.Equal(Color.black, menu.Tab_Texts[1].color);
        Assert.Equal(menu.SelectedColor, menu.Tab_Texts[2].color);
        Do("click MainMenu/RuleWindow/CloseButton");
        Assert.Equal("button_Sound", Find("MainMenu").GetComponent<AudioSource>().clip.name);
        // Closing removes the window entirely, so it no longer appears in the output of show.
        Assert.DoesNotContain("RuleWindow", Do("show"));
        NoExceptions();
    }

    [Fact]
    public void QuitButtonEndsTheProgram()
    {
        Load("02-MainMenu");
        Do("click MainMenu/QuitButton");
        Assert.True(Engine.quitRequested);
    }
}
