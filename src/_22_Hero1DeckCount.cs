/*
 * Shows hero1's remaining deck count and lets the player return one hand card to the deck per
 * round. The card can be dropped here, or this can be clicked while a card is being summoned. Both
 * paths remove the card from the hand, start a draw, add the card's name back to myCardList and
 * set isReplace. OnNewRound, subscribed in Start, clears isReplace for the next round.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class _22_Hero1DeckCount : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler, IDropHandler {

	public UnityEngine.UI.Text hero1DeckCount_Text;
	public UnityEngine.UI.Text isReplaceText;
	public Color OnReplaceColor;
	public Color OffReplaceColor;
	public GameObject replaceImage;
	public bool isReplace;
	private string replaceCardName;
	// Use this for initialization
	void Start () {
		_04_GameController.instance.OnNewRound += OnNewRound;
	}
	
	// Update is called once per frame
	void Update () {
		UpdateDeckCount();
	}

	public void UpdateDeckCount() {
		// Runs every frame, so the count and colour always follow myCardList and isReplace.
		// OnReplaceColor shows while a replacement is still allowed.
		hero1DeckCount_Text.text = _05_CardGenerator.instance.myCardList.Count + "/40";
		if (!isReplace) {
			isReplaceText.color = OnReplaceColor;
		}
		else {
			isReplaceText.color = OffReplaceColor;
		}
	}

	public void OnDrop(PointerEventData eventData) {
		// The count check stops a replacement when myCardList is empty. Only cards tagged
		// MyCardHero1 are taken, and any other drop is ignored.
		if (!isReplace && !_04_GameController.instance.isMoving && _05_CardGenerator.instance.myCardList.Count > 0) {
			GameObject draggedCard = eventData.pointerDrag;

			if (draggedCard.tag == "MyCardHero1") {
				// The card is unsubscribed from OnNewRound before it is destroyed half a second
				// later, so the event no longer calls it.
				_04_GameController.instance.OnNewRound -= draggedCard.GetComponent <_08_Card>().OnNewRound;
				replaceCardName = draggedCard.GetComponent <_08_Card>().cardName;
				_06_MyCard.instance.RemoveCard(draggedCard);
				draggedCard.transform.position = _05_CardGenerator.instance.fromCard.position;
				Destroy(draggedCard, 0.5f);
				StartCoroutine(_04_GameController.instance.DrawCard());
				_05_CardGenerator.instance.myCardList.Add(replaceCardName);
				replaceCardName = string.Empty;
				isReplace = true;
				// The replace sound is delayed 0.3 s and first turns off any hold-card loop.
				Invoke ("PlayReplaceCardSound", 0.3f);
			}
		}
	}

	public void OnPointerClick(PointerEventData eventData) {
		// Unlike a drop, this path hides the card by clearing its Image colour instead of moving
		// it, and it schedules no replace sound.
		if (_04_GameController.instance.isSumming && !isReplace && !_04_GameController.instance.isMoving && _05_CardGenerator.instance.myCardList.Count > 0) {
			GameObject summingCard = _04_GameController.instance.summingCard;

			_09_ShowCard.instance.CanecelSummoingOtherCard();
			replaceImage.SetActive(false);

			if (summingCard.tag == "MyCardHero1") {
				_04_GameController.instance.OnNewRound -= summingCard.GetComponent <_08_Card>().OnNewRound;
				replaceCardName = summingCard.GetComponent <_08_Card>().cardName;
				_06_MyCard.instance.RemoveCard(summingCard);
				summingCard.GetComponent <Image>().color = Color.clear;
				Destroy(summingCard, 0.5f);
				StartCoroutine(_04_GameController.instance.DrawCard());
				_05_CardGenerator.instance.myCardList.Add(replaceCardName);
				replaceCardName = string.Empty;
				isReplace = true;
			}
		}
	}
	
	public void OnPointerEnter(PointerEventData eventData) {
		// While a hand card is being dragged, the replace image appears. Otherwise pointing at the
		// deck shows a note offset by (100, 75), or shows the replace image if a card is being
		// summoned.
		if (!_04_GameController.instance.isSumming && !isReplace && !_04_GameController.instance.isMoving && _04_GameController.instance.isDragging && !_04_GameController.instance.isSummonFightCard_Boarding && !_04_GameController.instance.isAttacker) {
			GameObject draggedCard = eventData.pointerDrag;

			if (draggedCard.tag == "MyCardHero1") {
				replaceImage.SetActive(true);
			}
		}
		else if (!isReplace && !_04_GameController.instance.isSummonFightCard_Boarding && !_04_GameController.instance.isAttacker) {
			if (!_04_GameController.instance.isSumming) {
				Vector2 pos = GetComponent <Image>().rectTransform.anchoredPosition + new Vector2(100f, 75f);
				_28_GameNote.instance.ShowGameNote("heroDeckCount", pos);
			}
			else {
				replaceImage.SetActive(true);
			}
		}
	}

	public void OnPointerExit(PointerEventData eventData) {
		if (!_04_GameController.instance.isSummonFightCard_Boarding && !_04_GameController.instance.isAttacker) {
			replaceImage.SetActive(false);
			_28_GameNote.instance.CloseGameNote();
		}
	}

	public void PlayReplaceCardSound() {
		_16_GameSoundController.instance.ClosePlaySoundLoop();
		_16_GameSoundController.instance.PlaySound("replaceCard_Sound");
	}

	public void OnNewRound(string currentHeroName) {
		isReplace = false;
	}
}
