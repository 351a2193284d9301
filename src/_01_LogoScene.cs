/*
 * Logo splash scene: Start launches a coroutine that waits one second, fires the black mask
 * animator's "Show" trigger, waits another second, then loads the "02-MainMenu" scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class _01_LogoScene : MonoBehaviour {
    public Image blackMask;
    private Animator blackMask_Anim;

    public void Awake()
    {
        blackMask_Anim = blackMask.GetComponent<Animator>();
    }

    void Start()
    {
        StartCoroutine(LoadMainMenuScene());
    }

    void Update()
    {
        
    }

    public IEnumerator LoadMainMenuScene()
    {
        yield return new WaitForSeconds(1.0f);
        blackMask_Anim.SetTrigger("Show");
        yield return new WaitForSeconds(1.0f);
        Application.LoadLevel("02-MainMenu");                   //不會有執行序問題, 因為都兩邊都在同一執行序
    }
}
