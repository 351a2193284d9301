/*
 * Opens and closes an animated settings panel from button clicks, keeping isOpen so one button
 * alternates the Show and Close triggers. Other buttons close the panel or leave for the main menu
 * through a preload scene, storing the target scene name under a PlayerPrefs key.
 */
using UnityEngine;

public class _27_SettingWindow : MonoBehaviour {

    bool isOpen;
    Animator anim;

    public void Awake()
    {
        anim = GetComponent<Animator>();
    }

    void Start()
    {
        

    }

    void Update()
    {
       

    }

    public void OnClickSettingButton()
    {   
        // The toggle is ignored, sound included, while any of these game controller flags is set.
        if (!_04_GameController.instance.isSummonFightCard_Boarding 
            && !_04_GameController.instance.isAttacker 
            && !_04_GameController.instance.isAimming 
            && !_04_GameController.instance.isSumming)
        {
            if (!isOpen)
            {
                isOpen = true;
                anim.SetTrigger("Show");
            }
            else
            {
                isOpen = false;
                anim.SetTrigger("Close");
            }

            //PLAY SOUND.
            _16_GameSoundController.instance.PlaySound("button_Sound");
        }
    }

    public void OnClickReturnGameButton()
    {
        // Resetting isOpen makes the settings button's next click open the panel again.
        isOpen = false;
        anim.SetTrigger("Close");

        //PLAY SOUND.
        _16_GameSoundController.instance.PlaySound("button_Sound");
    }

    public void OnReturnMainMenuButton()
    {
        PlayerPrefs.SetString("LoadScene", "02-MainMenu");
        Application.LoadLevel("04-PreLoad");

        //PLAY SOUND.
        _16_GameSoundController.instance.PlaySound("button_Sound");
    }

   

   
}
