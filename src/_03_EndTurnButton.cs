/*
 * Handles the end-turn click. It locks the button, and unless a summon is boarding or a target is
 * being aimed, it cancels any pending summon, clears the attack selection held on the game
 * controller, flips the label and starts the controller's player switch. The button unlocks three
 * seconds later whether or not the turn passed.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class _03_EndTurnButton : MonoBehaviour
{
    private Text endTurnButtonText;

    public void Awake()
    {
        endTurnButtonText = transform.Find("Text").GetComponent<Text>();
    }

    void Start ()
    {

	}

    void Update ()
    {

	}

    public void OnClickEndTurnButton()
    {
        // Disabled first, so repeated clicks inside the three-second window cannot start a second
        // TransformPlayer.
        GetComponent<Button>().interactable = false;

        if (!_04_GameController.instance.isSummonFightCard_Boarding && !_04_GameController.instance.isAimming)
        {
            if (_04_GameController.instance.isSumming)                                //追加戰鬥卡牌的狀態
            {
                _09_ShowCard.instance.CanecelSummoingOtherCard();
            }

            // Resets every attack-selection field shared on the controller and turns board raycast
            // targets off, so the next player starts with no attacker chosen.
            if (_04_GameController.instance.showAttackAreaFightCard != null || _04_GameController.instance.isAttacker)//制霸的過程
            {
                _09_ShowCard.instance.CloseShowCard();
                _10_FightCardController.instance.CloseFightCardAttackImage();
                if (_04_GameController.instance.showAttackAreaFightCard != null)
                {
                    _04_GameController.instance.showAttackAreaFightCard.GetComponent<_08_Card>().attackerImage.SetActive(false);
                }
                _04_GameController.instance.showAttackAreaFightCard = null;
                _04_GameController.instance.isAttacker = false;
                _04_GameController.instance.attacker = null;
                _10_FightCardController.instance.SetAllBoardImageRaycastTarget(false);
            }

            // Toggles between the two label texts; any other text is left as it is.
            if (endTurnButtonText.text == "結束回合")
            {
                endTurnButtonText.text = "敵人回合";
            }
            else if (endTurnButtonText.text == "敵人回合")
            {
                endTurnButtonText.text = "結束回合";
            }

            StartCoroutine(_04_GameController.instance.TransformPlayer());
            _16_GameSoundController.instance.PlaySound("endTurnButton_Sound");
        }

        // Invoke finds the method by name, so renaming OpenEndTurnButton silently stops the button
        // from re-enabling.
        Invoke("OpenEndTurnButton", 3f);

    }

    public void OpenEndTurnButton()
    {
        GetComponent<Button>().interactable = true;
    }
}
