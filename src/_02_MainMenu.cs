/*
 * Main menu controller in which each button handler first plays buttonSound through one shared
 * AudioSource and then acts. The rule window opens and closes through its animator's "Show" and
 * "Close" triggers, and quit exits the app. Start fires the black mask's "Show" trigger, and one
 * second later it writes "03-PlaySceneNew" under the PlayerPrefs key "LoadScene" before loading
 * "04-PreLoad". Awake caches the animators and the audio source, and Start fires the mask's
 * "Close" trigger.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class _02_MainMenu : MonoBehaviour {

    public GameObject ruleWindow;
    private Animator ruleWindow_Anim;

    public Toggle[] tabs;                             //多個channel, 沒有數值和秀出來, 無法在animator設定
    public Text[] Tab_Texts;                         //存放tabText
    public Color SelectedColor;

    public Image blackMask;
    private Animator blackMask_Anim;

    private AudioSource audio;
    public AudioClip buttonSound;
    public AudioClip tabSound;

    public void Awake()
    {
        blackMask_Anim = blackMask.GetComponent<Animator>();
        ruleWindow_Anim = ruleWindow.GetComponent<Animator>();
        audio = GetComponent<AudioSource>();
    }

    void Start()
    {
        blackMask_Anim.SetTrigger("Close");
    }

    void Update()
    {
        
    }

    public void OnClickStartGameButton()
    {
        audio.clip = buttonSound;
        audio.Play();
        blackMask_Anim.SetTrigger("Show");
        Invoke("LoadPreLoadScene", 1.0f);
    }

    public void OnClickRuleButton()
    {
        audio.clip = buttonSound;
        audio.Play();
        ruleWindow_Anim.SetTrigger("Show");
    }

    public void OnClickCloseButton()
    {
        audio.clip = buttonSound;
        audio.Play();
        ruleWindow_Anim.SetTrigger("Close");
    }

    public void OnClickQuitButton()
    {
        audio.clip = buttonSound;
        audio.Play();
        Application.Quit();
    }

    public void OnToggleValueChange()
    {
        audio.clip = tabSound;
        audio.Play();

        // Tabs and Tab_Texts are paired by index, so Tab_Texts needs at least as many entries as
        // tabs; the label of each tab that is on takes SelectedColor and every other label turns
        // black.
        for (int i = 0; i < tabs.Length; i++)
        {
            if (tabs[i].isOn == true)
            {
                Tab_Texts[i].GetComponent<Text>().color = SelectedColor;
            }
            else
            {
                Tab_Texts[i].GetComponent<Text>().color = Color.black;
            }
        }
    }

    public void LoadPreLoadScene()
    {
        PlayerPrefs.SetString("LoadScene", "03-PlaySceneNew");
        Application.LoadLevel("04-PreLoad");
    }
}
