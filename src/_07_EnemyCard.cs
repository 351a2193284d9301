/*
 * Manages hero2's hand with the same six-card stack, placement and slot display as hero1's, but
 * faces are shown and costs listed only on hero2's turn. Cards are retagged as hero2's on arrival,
 * and there is no random discard here.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.UI;

public class _07_EnemyCard : MonoBehaviour
{
    #region Public Field
    public static _07_EnemyCard instance;

    public Transform fromCard;
    public Transform toCard;

    public List<GameObject> cardList = new List<GameObject>();
    private float yOffset;

    public Image[] cardCrystalImages;
    public Text[] cardCrystalTexts;

    public Color colorOn;
    public Color colorOff;

    #endregion

    #region Build In CallBack

    public void Awake()
    {
        instance = this;
    }

    void Start ()
    {
        InitialCardSlot();

        // Slot spacing: with fromCard at y 300 and toCard at y 250, each card sits 50 below the
        // one before.
        yOffset = fromCard.position.y - toCard.position.y;
	}

    void Update ()
    {
        // Repaints every frame while the controller's draw flag is set, not just once per draw.
        if(_04_GameController.instance.isUpdateCardState)
        {
            UpdateCardState();
        }

        if (_04_GameController.instance.currentHeroName == "hero2")
        {
            UpdateCardSlotState();
        }
        else
        {
            CloseShowCardSlotState();
        }
    }

    #endregion

    #region HelperMethod

    /// <summary>
    /// 加入卡牌
    /// </summary>
    /// <param name="card"></param>
    public void AddCard(GameObject card)
    {
        if (card == null)
        {
            return;
        }

        // A full hand of six makes the incoming card unhook its OnNewRound handler and be
        // destroyed rather than kept.
        if (cardList.Count < 6)
        {
            card.transform.SetParent(transform, false);
            // Overrides any earlier tag, so GameOver and other tag checks treat the card as
            // hero2's.
            card.tag = "MyCardHero2";

            //微調卡片 Size (And BoxCollider)
            card.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(35f, 35f);
            card.GetComponent<BoxCollider2D>().size = new Vector2(35f, 35f);

            Vector3 endPos = fromCard.position - new Vector3(0, yOffset, 0) * cardList.Count;
            card.transform.position = endPos;

            cardList.Add(card);
        }
        else
        {
            _04_GameController.instance.OnNewRound -= card.GetComponent<_08_Card>().OnNewRound;
            Destroy(card);
        }
    }

    /// <summary>
    /// 卸除卡牌
    /// </summary>
    /// <param name="card"></param>
    public void RemoveCard(GameObject card)
    {
        // The remaining cards slide over 0.4 seconds to close the gap; a card not in the list
        // changes nothing but still triggers the restack.
        cardList.Remove(card);
        UpdateShowCard();
    }

    /// <summary>
    /// 更新卡牌狀態
    /// </summary>
    public void UpdateShowCard()
    {
        for (int i = 0; i < cardList.Count; i++)
        {
            Vector3 endPos = fromCard.position - new Vector3(0, yOffset, 0) * (i);

            cardList[i].transform.DOMove(endPos, 0.4f);
        }
    }

    /// <summary>
    /// 更新卡牌圖片
    /// </summary>
    public void UpdateCardState()
    {
        // The reverse of the hero1 hand: on hero1's turn these cards show the shared back, and on
        // hero2's turn their own chess sprite.
        if (_04_GameController.instance.currentHeroName == "hero1")
        {
            for (int i = 0; i < cardList.Count; i++)
            {
                cardList[i].GetComponent<Image>().sprite = _05_CardGenerator.instance.cardBackSprite;
            }
        }
        else if (_04_GameController.instance.currentHeroName == "hero2")
        {
            for (int i = 0; i < cardList.Count; i++)
            {
                cardList[i].GetComponent<Image>().sprite = cardList[i].GetComponent<_08_Card>().chessCardSprites[cardList[i].GetComponent<_08_Card>().cardIndex];
            }
        }
    }

    /// <summary>
    /// 清空卡牌顯示的Price
    /// </summary>
    public void InitialCardSlot()
    {
        for (int i = 0; i < cardCrystalTexts.Length; i++)
        {
            cardCrystalTexts[i].color = Color.clear;
        }
    }

    /// <summary>
    /// 更新卡牌的位置顯示
    /// </summary>
    public void UpdateCardSlotState()
    {
        // Slot arrays are indexed by hand position, so they must hold at least six entries; the
        // second loop clears the slots past the last card.
        for (int i = 0; i < cardList.Count; i++)
        {
            cardCrystalImages[i].color = colorOn;
            cardCrystalTexts[i].color = Color.white;
            cardCrystalTexts[i].text = cardList[i].GetComponent<_08_Card>().crystal.ToString();
        }

        for (int i = cardList.Count; i < cardCrystalImages.Length; i++)
        {
            cardCrystalImages[i].color = colorOff;
            cardCrystalTexts[i].color = Color.clear;
            cardCrystalTexts[i].text = string.Empty;
        }
    }

    /// <summary>
    /// 關閉顯示
    /// </summary>
    public void CloseShowCardSlotState()
    {
        // Used on hero1's turn to blank every slot so hero2's costs stay hidden.
        for (int i = 0; i < cardCrystalImages.Length; i++)
        {
            cardCrystalImages[i].color = colorOff;
            cardCrystalTexts[i].color = Color.clear;
            cardCrystalTexts[i].text = string.Empty;
        }
    }

    #endregion
}
