/*
 * Click handler on a card's attacker overlay; it acts only while that overlay is showing. During a
 * drag, the click cancels the pending summon and turns the card back into a normal 35×35 hand
 * card, refreshing the owner's hand and the board's fight cubes. Otherwise it cancels attacker
 * selection and clears the controller's attacker state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class _29_AttackerImage : MonoBehaviour, IPointerClickHandler
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (transform.parent.GetComponent<_08_Card>().attackerImage.activeSelf == true)
        {
            if (_04_GameController.instance.isDragging == true)                            //準備替換
            {
                _09_ShowCard.instance.CloseShowCard();
                _08_Card card = transform.parent.GetComponent<_08_Card>();


                //先改變卡片屬性
                card.summonerImage.SetActive(false);
                // The controller's summon flags are cleared first, so the fight-cube refresh that
                // follows runs with no card marked as summoning.
                card.attackerImage.SetActive(false);
                _04_GameController.instance.summingCard = null;
                _04_GameController.instance.isSumming = false;
                _04_GameController.instance.isDragging = false;

                //再改棋盤狀態， 重新更新棋盤可以放卡片狀態，同化成正常手牌
                _15_FightCubeController.instance.UpdateAllFightCubes();

                card.GetComponent<Image>().sprite = card.chessCardSprites[card.cardIndex];                        
                card.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(35f, 35f);

                card.GetComponent<BoxCollider2D>().size = new Vector2(35f, 35f);
                card.fightCard.SetActive(false);

                // The card's tag selects which hero's hand display is refreshed.
                if (card.tag == "MyCardHero1")                                                                  //改變牌庫數值
                {
                    _06_MyCard.instance.UpdateShowCard();
                }
                else if (card.tag == "MyCardHero2")
                {
                    _07_EnemyCard.instance.UpdateShowCard();
                }

                _15_FightCubeController.instance.UpdateAllFightCubes();

                _16_GameSoundController.instance.ClosePlaySoundLoop();
            }
            else
            {
                _10_FightCardController.instance.CloseFightCardAttackImage();
                transform.parent.GetComponent<_08_Card>().attackerImage.SetActive(false);

                _04_GameController.instance.showAttackAreaFightCard = null;
                _04_GameController.instance.isAttacker = false;
                _04_GameController.instance.attacker = null;
                // Board images stop receiving pointer raycasts once the attacker is cleared.
                _10_FightCardController.instance.SetAllBoardImageRaycastTarget(false);
            }
        }
    }
}
