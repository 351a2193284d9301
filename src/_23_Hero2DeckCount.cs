/*
 * Shows hero2's remaining deck count and lets the player swap one hand card back into that deck
 * once per round. A swap comes either from dropping a dragged "MyCardHero2" card here or from
 * clicking here while a card is being summoned. Both paths unhook the card from the round event,
 * remove it from the hand, destroy it after half a second and start a draw. They then add its name
 * back to enemyCardList and set isReplace, which the controller's OnNewRound event clears.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class _23_Hero2DeckCount : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler, IDropHandler
{
    public Text hero2DeckCount_Text;
    public Text isReplaceText;
    public Color OnReplaceColor;
    public Color OffReplaceColor;
    public GameObject replaceImage;
    public bool isReplace = false;                            //是否已更換牌, 一局才可以只換牌一次

    private string replaceCardName;

    void Start()
    {
        _04_GameController.instance.OnNewRound += OnNewRound;
    }

    void Update()
    {
        // Polled every frame, so the count and the swap-available colour follow deck changes made
        // anywhere without any explicit notification.
        UpdateDeckCount();
    }

    public void UpdateDeckCount()
    {
        hero2DeckCount_Text.text = _05_CardGenerator.instance.enemyCardList.Count.ToString() + "/40";  //可用於計算跑幾回合了

        if (isReplace == false)
        {
            isReplaceText.color = OnReplaceColor;
        }
        else
        {
            isReplaceText.color = OffReplaceColor;
        }
    }

    public void OnDrop(PointerEventData eventData)  //正在拖曳手牌到準備更換牌區域
    {
        // Rejected once a swap was used this round, while the controller reports movement, or when
        // enemyCardList is empty.
        if (isReplace == false && _04_GameController.instance.isMoving == false && _05_CardGenerator.instance.enemyCardList.Count > 0)
        {
            GameObject draggedCard = eventData.pointerDrag;

            if (draggedCard.tag == "MyCardHero2")
            {
                //1. 改變自動換牌機制
                _04_GameController.instance.OnNewRound -= draggedCard.GetComponent<_08_Card>().OnNewRound;

                //2.1 抓被替換girl卡, 先存名字,要變成支援Code的卡名
                replaceCardName = draggedCard.GetComponent<_08_Card>().cardName;

                //2.2. 牌庫更新
                _07_EnemyCard.instance.RemoveCard(draggedCard);

                //3. 換手牌
                draggedCard.transform.position = _05_CardGenerator.instance.fromCard.position;
                Destroy(draggedCard, 0.5f);
                // StartCoroutine runs DrawCard up to its first yield right here, before the old
                // name is re-added below, so that first part sees the deck without the returned
                // card.
                StartCoroutine(_04_GameController.instance.DrawCard());

                //4. 被替換的卡片放回牌庫
                _05_CardGenerator.instance.enemyCardList.Add(replaceCardName);

                replaceCardName = string.Empty;

                // 已更換牌過, 1局只可更換1次
                isReplace = true;

                Invoke("PlayReplaceCardSound", 0.3f);
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)  //放於HeroReplaceCardArea上, 但一開始會被擋到不觸發
    {
        // Only acts while a card is being summoned, with the same once-per-round, not-moving and
        // non-empty-deck checks as OnDrop.
        if (_04_GameController.instance.isSumming && isReplace == false && _04_GameController.instance.isMoving == false && _05_CardGenerator.instance.enemyCardList.Count > 0)
        {
            GameObject summingCard = _04_GameController.instance.summingCard;

            // The summon is cancelled and the highlight hidden before the tag check, so clicking
            // here ends the summon even when the card is not one of hero2's.
            _09_ShowCard.instance.CanecelSummoingOtherCard();
            replaceImage.SetActive(false);

            if (summingCard.tag == "MyCardHero2")
            {
                //1. 改變自動換牌機制
                _04_GameController.instance.OnNewRound -= summingCard.GetComponent<_08_Card>().OnNewRound;

                //2.1 抓被替換girl卡, 先存名字,要變成支援Code的卡名
                replaceCardName = summingCard.GetComponent<_08_Card>().cardName;

                //2.2. 牌庫更新
                _07_EnemyCard.instance.RemoveCard(summingCard);

                //3. 換手牌, 位置動畫重疊
                summingCard.GetComponent<Image>().color = Color.clear;
                Destroy(summingCard, 0.5f);
                StartCoroutine(_04_GameController.instance.DrawCard());

                //4. 被替換的卡片放回牌庫
                _05_CardGenerator.instance.enemyCardList.Add(replaceCardName);

                replaceCardName = string.Empty;

                // 已更換牌過, 1局只可更換1次
                isReplace = true;
            }
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // First branch: a hand card is being dragged in and no summon, move, summon-boarding or
        // attacker state is active; only hero2's cards light the replace area.
        if (_04_GameController.instance.isSumming == false && isReplace == false && _04_GameController.instance.isMoving == false && _04_GameController.instance.isDragging == true && _04_GameController.instance.isSummonFightCard_Boarding == false && _04_GameController.instance.isAttacker == false) //拖手牌進來之判斷
        {
            GameObject draggedCard = eventData.pointerDrag;
            if (draggedCard.tag == "MyCardHero2")
            {
                replaceImage.SetActive(true);
            }
        }
        else if (isReplace == false && _04_GameController.instance.isSummonFightCard_Boarding == false && _04_GameController.instance.isAttacker == false) //非拖牌
        {
            // Not dragging: without a summon, the help note opens 100 units left of and 75 units
            // above this image's anchored position; during a summon, the replace area lights up as
            // a click target instead.
            if (_04_GameController.instance.isSumming == false)
            {
                Vector2 toPos = GetComponent<Image>().rectTransform.anchoredPosition + new Vector2(-100f, 75f);
                _28_GameNote.instance.ShowGameNote("heroDeckCount", toPos);
            }
            else
            {
                replaceImage.SetActive(true);
            }
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (_04_GameController.instance.isSummonFightCard_Boarding == false && _04_GameController.instance.isAttacker == false)
        {
            replaceImage.SetActive(false);
            _28_GameNote.instance.CloseGameNote();
        }
    }

    public void PlayReplaceCardSound()
    {
        _16_GameSoundController.instance.ClosePlaySoundLoop();
        _16_GameSoundController.instance.PlaySound("replaceCard_Sound");
    }

    public void OnNewRound(string currentHeroName)
    {
        isReplace = false;
    }
}
