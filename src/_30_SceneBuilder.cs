/*
 * Builds the logo, main-menu and loading scenes in code, and supplies the small factories that the
 * play-scene builder also calls. Every object comes from Create, which parents and places it.
 * AddImage, AddText, AddButton, AddMask and AddAnimator then attach components and return them, so
 * a scene method can store them in a script's public fields. Buttons and toggles are bound by a
 * target object and a method name. Each scene method starts from a root object with no parent, and
 * nothing is shared between the calls.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes 01-Logo, 02-MainMenu and 04-PreLoad the way their scene files did: the objects,
/// the scripts' inspector fields and the button wiring. Art and sound are blank placeholders that
/// carry their names. Also holds the small helpers every scene builder uses.
/// </summary>
public class _30_SceneBuilder
{
    #region Helper

    /// <summary>
    /// Parents first with worldPositionStays false and only then sets localPosition, so x and y are
    /// always relative to the parent. With a null parent the object is a root, and x and y are its
    /// scene position.
    /// </summary>
    public static GameObject Create(string name, Transform parent, float x, float y)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    public static Image AddImage(GameObject go, string spriteName, float width, float height)
    {
        Image image = go.AddComponent<Image>();
        // A null name leaves the image with no sprite. Any other name makes a placeholder sprite
        // that carries that name.
        image.sprite = spriteName == null ? null : new Sprite(spriteName);
        image.rectTransform.sizeDelta = new Vector2(width, height);
        return image;
    }

    public static Text AddText(GameObject go, string text)
    {
        Text label = go.AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>A full-screen black mask that takes no pointer; its "Show" and "Close" clips fade it in and out.</summary>
    public static Image AddMask(GameObject go, bool isShown)
    {
        Image mask = AddImage(go, "BlackMask", 1280, 720);
        mask.color = Color.black;
        mask.raycastTarget = false;
        AddAnimator(go, true);
        // Scale, not activation, hides the mask, so the object stays active for its Animator. The
        // logo scene passes false so the mask starts hidden; the menu and play scenes pass true so
        // it starts at full scale.
        go.transform.localScale = isShown ? Vector3.one : Vector3.zero;
        return mask;
    }

    public static Button AddButton(GameObject go, string label, Object target, string method)
    {
        AddImage(go, "Button", 160, 40);
        Button button = go.AddComponent<Button>();
        // Binds the click to the method named by the string on target. A null label skips the
        // child Text.
        button.onClick.AddPersistentListener(target, method);
        if (label != null)
        {
            AddText(Create("Text", go.transform, 0, 0), label);
        }
        return button;
    }

    /// <summary>An Animator whose "Show" and "Close" clips scale the object up or down when asked.</summary>
    public static Animator AddAnimator(GameObject go, bool scales)
    {
        Animator anim = go.AddComponent<Animator>();
        AnimatorState show = anim.AddState("Show");
        AnimatorState close = anim.AddState("Close");
        // With scales false, neither clip sets the scale. When they do, Show targets one and Close
        // targets zero.
        show.setsScale = scales;
        show.scale = Vector3.one;
        close.setsScale = scales;
        close.scale = Vector3.zero;
        return anim;
    }

    public static void AddEvent(AnimatorState state, float time, string functionName)
    {
        state.events.Add(new AnimationEvent { time = time, functionName = functionName });
    }

    public static AudioClip Clip(string name)
    {
        // A placeholder of one mono sample at 44100 Hz, not streamed, that carries only its name.
        return AudioClip.Create(name, 1, 1, 44100, false);
    }

    #endregion

    #region Scene

    public static void BuildLogoScene()
    {
        GameObject logoScene = Create("LogoScene", null, 0, 0);
        _01_LogoScene script = logoScene.AddComponent<_01_LogoScene>();
        AddImage(Create("Logo", logoScene.transform, 0, 0), "Logo", 400, 200);
        script.blackMask = AddMask(Create("BlackMask", logoScene.transform, 0, 0), false);
    }

    public static void BuildMainMenuScene()
    {
        GameObject mainMenu = Create("MainMenu", null, 0, 0);
        AddImage(mainMenu, "MainMenuBackground", 1280, 720).raycastTarget = false;
        mainMenu.AddComponent<AudioSource>();
        _02_MainMenu script = mainMenu.AddComponent<_02_MainMenu>();
        script.buttonSound = Clip("button_Sound");
        script.tabSound = Clip("tab_Sound");
        // This is also the first tab's starting text colour in the loop below, so it must be set
        // before that loop runs.
        script.SelectedColor = new Color(1f, 0.6f, 0f, 1f);

        AddButton(Create("StartGameButton", mainMenu.transform, 0, -40), "開始遊戲", script, "OnClickStartGameButton");
        AddButton(Create("RuleButton", mainMenu.transform, 0, -100), "遊戲規則", script, "OnClickRuleButton");
        AddButton(Create("QuitButton", mainMenu.transform, 0, -160), "離開遊戲", script, "OnClickQuitButton");

        GameObject ruleWindow = Create("RuleWindow", mainMenu.transform, 0, 0);
        AddImage(ruleWindow, "RuleWindow", 800, 500);
        AddAnimator(ruleWindow, true);
        // Scale zero hides the rule window until its Show clip scales it to one.
        ruleWindow.transform.localScale = Vector3.zero;
        script.ruleWindow = ruleWindow;

        string[] tabNames = { "遊戲目標", "卡牌召喚", "戰鬥規則" };
        ToggleGroup group = Create("Tabs", ruleWindow.transform, 0, 200).AddComponent<ToggleGroup>();
        // Both arrays are filled in tab order, so tabs[i] and Tab_Texts[i] always belong to the
        // same tab.
        script.tabs = new Toggle[tabNames.Length];
        script.Tab_Texts = new Text[tabNames.Length];
        for (int i = 0; i < tabNames.Length; i++)
        {
            // Tabs sit 200 apart: x = -200, 0 and 200 for i = 0, 1 and 2.
            GameObject tab = Create("Tab", group.transform, -200 + 200 * i, 0);
            AddImage(tab, "Tab", 180, 40);
            Toggle toggle = tab.AddComponent<Toggle>();
            toggle.group = group;
            // Only the first tab starts on, and that matches its coloured text. The ToggleGroup
            // keeps at most one tab on at a time.
            toggle.isOn = i == 0;
            toggle.onValueChanged.AddPersistentListener(script, "OnToggleValueChange");
            Text tabText = AddText(Create("Text", tab.transform, 0, 0), tabNames[i]);
            tabText.color = i == 0 ? script.SelectedColor : Color.black;
            script.tabs[i] = toggle;
            script.Tab_Texts[i] = tabText;
        }
        AddText(Create("RuleText", ruleWindow.transform, 0, 0), "擊倒敵方英雄即獲得勝利。");
        AddButton(Create("CloseButton", ruleWindow.transform, 360, 220), "X", script, "OnClickCloseButton");

        script.blackMask = AddMask(Create("BlackMask", mainMenu.transform, 0, 0), true);
    }

    public static void BuildPreLoadScene()
    {
        GameObject preLoad = Create("PreLoad", null, 0, 0);
        preLoad.AddComponent<_04_PreLoad>();
        AddText(Create("LoadingText", preLoad.transform, 0, 0), "Loading...");
    }

    #endregion
}
