/*
 * Shows one card preview image. Awake hides it by setting alpha to 0 and saves its world position.
 * The Show methods make it opaque, place it by the card's tag, and pick a sprite from cardSprites
 * by card index. CloseShowCard hides it again and moves it back to the saved position.
 * CanecelSummoingOtherCard hides the preview and undoes the game controller's current summon.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class _09_ShowCard : MonoBehaviour
{
    //静态实例
    public static _09_ShowCard instance;
    
    //卡图
    private Image cardImage;

    //卡片纹理数组
    public Sprite[] cardSprites;
    
    private Vector3 currentPosition;
    public GameObject card;
    
    public void Awake()
    {
        instance = this;
        cardImage = GetComponent<Image>();
        // Alpha 0 keeps the image invisible until a Show method sets alpha back to 1.
        cardImage.color = new Color(1,1,1,0);
        // Saved here so CloseShowCard can move the image back after the Show methods have changed
        // its anchoredPosition.
        currentPosition = transform.position;
    }

    void Start()
    {
  
    }
   
    void Update()
    {
       
        
    }

    public void ShowMyCard(int cardIndex,Vector2 toPosition)
    {
        cardImage.color = new Color(1, 1, 1, 1);
        cardImage.rectTransform.anchoredPosition = toPosition;
        // cardIndex must be a valid index into cardSprites; no range check is done.
        cardImage.sprite = cardSprites[cardIndex];
    }

    public void ShowFightCard(GameObject fightCard)
    {
        cardImage.color = new Color(1, 1, 1, 1);
        // Hero1 fight cards show on the left at x -330 and Hero2 cards on the right at x +330. Any
        // other tag keeps the previous position.
        if (fightCard.tag == "FightCardHero1")
        {
            cardImage.rectTransform.anchoredPosition = new Vector3(-330,140,0);
        }else if (fightCard.tag=="FightCardHero2")
        {
            cardImage.rectTransform.anchoredPosition = new Vector3(330, 140, 0);
        }
        //蒙眼纹理
        if (fightCard.GetComponent<_08_Card>().cardIndex == 0&&
            fightCard.tag=="FightCardHero2")
        {
            // Because of this, cardSprites needs at least 25 entries. A Hero1 card with index 0
            // still uses sprite 0.
            cardImage.sprite = cardSprites[24];
        }else
        {
            cardImage.sprite = cardSprites[fightCard.GetComponent<_08_Card>().cardIndex];
        }
        
    }
    
    //显示召唤的卡
    public void ShowSummoningCard(GameObject card)
    {
        cardImage.color = new Color(1, 1, 1, 1);
        // Sides are the reverse of ShowFightCard: MyCardHero1 shows at +330 and MyCardHero2 at
        // -330.
        if (card.tag == "MyCardHero1")
        {
            cardImage.rectTransform.anchoredPosition = new Vector3(330,140,0);
            
        }
        else if (card.tag=="MyCardHero2")
        {
            cardImage.rectTransform.anchoredPosition = new Vector3(-330,140,0);
        }
        cardImage.sprite = cardSprites[card.GetComponent<_08_Card>().cardIndex];
    }
    
    //取消召唤的物体
    public void CanecelSummoingOtherCard()
    {
        instance.CloseShowCard(); 
        _08_Card currentSummon=_04_GameController.instance.summingCard.GetComponent<_08_Card>();
        currentSummon.summonerImage.SetActive(false);
        currentSummon.attackerImage.SetActive(false);
        _04_GameController.instance.summingCard = null;
        _04_GameController.instance.isSumming = false;
        _04_GameController.instance.isDragging = false;
        _15_FightCubeController.instance.UpdateAllFightCubes();
        // Puts the card back to its chess sprite and a 35x35 image and collider, and hides its
        // fight card.
        currentSummon.GetComponent<Image>().sprite = currentSummon.chessCardSprites[currentSummon.cardIndex];
        currentSummon.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(35,35);
        currentSummon.GetComponent<BoxCollider2D>().size=new Vector2(35,35);
        currentSummon.fightCard.SetActive(false);
        // Only the hand view that matches the card's tag is refreshed.
        if (currentSummon.tag == "MyCardHero1")
        {
            _06_MyCard.instance.UpdateShowCard();
        }else if ( currentSummon.tag=="MyCardHero2")
        {
            _07_EnemyCard.instance.UpdateShowCard();
        }

        _15_FightCubeController.instance.UpdateAllFightCubes();
        _16_GameSoundController.instance.ClosePlaySoundLoop();
        
    }
    public void CloseShowCard()
    {
        cardImage.color = new Color(1, 1, 1, 0);
        transform.position = currentPosition;

    }
    
}
