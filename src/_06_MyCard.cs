/*
 * Manages hero1's hand as a vertical stack of up to six cards. Cards arrive through AddCard and
 * sit at fromCard's position minus one yOffset per slot; after removals they tween back into
 * place. Each frame, Update repaints card faces while the controller's isUpdateCardState is set,
 * and shows crystal costs in the slot row only during hero1's turn.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;

public class _06_MyCard : MonoBehaviour
{
    #region Public Field

    public static _06_MyCard instance;

    public Transform fromCard;
    public Transform toCard;

    public List<GameObject> cardList = new List<GameObject>();
    /// <summary>
    /// Distance between two stacked cards, measured in Start from fromCard down to toCard.
    /// </summary>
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

    void Start()
    {
        InitialCardSlot();

        yOffset = fromCard.position.y - toCard.position.y;
    }

    void Update()
    {
        if (_04_GameController.instance.isUpdateCardState)
        {
            UpdateCardState();
        }

        if (_04_GameController.instance.currentHeroName == "hero1")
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

        // Six is the hand limit; a seventh card is unhooked from OnNewRound and destroyed instead
        // of added.
        if (cardList.Count < 6)
        {
            card.transform.SetParent(transform, false);
            // The tag is reset here whatever the generator set, marking the card as hero1's.
            card.tag = "MyCardHero1";

            //微調卡片 Size (And BoxCollider)
            card.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(35f, 35f);
            card.GetComponent<BoxCollider2D>().size = new Vector2(35f, 35f);

            // Placed instantly at its slot: with fromCard at y 300 and toCard at y 250, yOffset is
            // 50 and the third card (index 2) lands at y 200.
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
    /// 抽掉卡牌
    /// </summary>
    /// <param name="card"></param>
    public void RemoveCard(GameObject card)
    {
        cardList.Remove(card);
        UpdateShowCard();
    }

    /// <summary>
    /// 隨機丟棄卡牌
    /// </summary>
    public void LoseCard()
    {
        if (cardList.Count == 0)
        {
            return;
        }

        int idx = Random.Range(0, cardList.Count);

        // Destroy takes effect at the end of the frame, so the list entry is removed right after,
        // and the remaining cards restack with a 0.5 second tween.
        Destroy(cardList[idx]);

        cardList.RemoveAt(idx);

        for (int i = 0; i < cardList.Count; i++)
        {
            Vector3 endPos = fromCard.position - new Vector3(0, yOffset, 0) * (i);

            cardList[i].transform.DOMove(endPos, 0.5f);
        }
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
        // Faces follow the current turn: on hero1's turn the cards show their chess sprites picked
        // by cardIndex, and on hero2's turn they show card backs.
        if (_04_GameController.instance.currentHeroName == "hero1")
        {
            for (int i = 0; i < cardList.Count; i++)
            {
                cardList[i].GetComponent<Image>().sprite = cardList[i].GetComponent<_08_Card>().chessCardSprites[cardList[i].GetComponent<_08_Card>().cardIndex];
            }
        }
        else if (_04_GameController.instance.currentHeroName == "hero2")
        {
            for (int i = 0; i < cardList.Count; i++)
            {
                cardList[i].GetComponent<Image>().sprite = _05_CardGenerator.instance.cardBackSprite;
            }
        }
    }

    /// <summary>
    /// 清空卡牌顯示的Price
    /// </summary>
    public void InitialCardSlot()
    {
        // Only hides the cost texts; slot images keep their colour until the first Update paints
        // them.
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
        // Slot i shows the cost of card i, so both slot arrays need at least six entries to cover
        // a full hand. Slots past the hand are dimmed and emptied.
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
        for (int i = 0; i < cardCrystalImages.Length; i++)
        {
            cardCrystalImages[i].color = colorOff;
            cardCrystalTexts[i].color = Color.clear;
            cardCrystalTexts[i].text = string.Empty;
        }
    }

    #endregion
}
