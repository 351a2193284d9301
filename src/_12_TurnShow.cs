/*
 * Shows a turn banner: PlayTurnShow activates the object, picks the player or enemy sprite from
 * the controller's current hero name and fires the "Show" trigger, while CloseTurnShow hides it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class _12_TurnShow : MonoBehaviour
{
    public static _12_TurnShow instance;
    Animator anim;
    Image turnShowImage;
    public Sprite yourTurnSprite;
    public Sprite enemyTurnSprite;
    public void Awake()
    {
        // Awake runs before Start hides the object, so instance is already set for callers.
        instance = this;
        anim = GetComponent<Animator>();
        turnShowImage = GetComponent<Image>();
    }
    void Start()
    {        
        gameObject.SetActive(false);
    }
    void Update()
    {
        
    }
    public void PlayTurnShow()
    {
        gameObject.SetActive(true);

        // Any name other than "hero1" gets the enemy sprite.
        if (_04_GameController.instance.currentHeroName == "hero1")
        {
            turnShowImage.sprite = yourTurnSprite;
            anim.SetTrigger("Show");
        }
        else
        {
            turnShowImage.sprite = enemyTurnSprite;
            anim.SetTrigger("Show");
        }
    }
    public void CloseTurnShow()
    {
        transform.localScale = new Vector3(0f, 0f, 0f);
        gameObject.SetActive(false);
    }
}
