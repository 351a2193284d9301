/*
 * A board crystal that is picked up once when a piece from either hero touches it. The pickup
 * plays a sound, starts the SummonBoard coroutine for the touching piece and destroys the crystal
 * a second later. SummonBoard raises that piece's boardResource. When the value moves from zero,
 * it puts the game controller into the summon-board state handled by _15_FightCubeController.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class _21_CrystalItem : MonoBehaviour {

	// var
	public GameObject crystalItem_FightCube;
	private bool isUse;	
	private UnityEngine.UI.Image crystalImage;

	// UnityMethod
	public void Awake() {
		crystalImage = GetComponent <UnityEngine.UI.Image>();
	}
	void Start () {
	}
	
	void Update () {
	}

	public void OnTriggerStay2D(Collider2D col) {
		// isUse keeps repeated trigger-stay calls from granting the pickup more than once. Only
		// colliders whose parent is named FightCard count.
		if (!isUse) {
			if (col.tag == "FightCardHero1" || col.tag == "FightCardHero2") {
				if (col.transform.parent.name == "FightCard") {
					isUse = true;
					_16_GameSoundController.instance.PlaySound("crystalAdd_Sound");
					StartCoroutine(SummonBoard(col.gameObject));
					DestroyCrystalItem();
				}
			}
		}
	}

	public void DestroyCrystalItem() {
		// The one-second delay outlasts the coroutine's 0.1 s wait; the coroutine runs on this
		// component, so destroying the object sooner would stop it.
		Destroy(gameObject, 1.0f);
	}

	/// <summary>
	/// Spawns a piece at the crystal's position, owned by the same hero as board, and links it both
	/// ways with crystalItem_FightCube. A board tag other than the two hero tags leaves the new
	/// piece unowned.
	/// </summary>
	public void SummonFightCard(GameObject board) {
		GameObject fightCard = Instantiate(_05_CardGenerator.instance.cardPrefab, transform.localPosition, transform.localRotation) as GameObject;
		fightCard.transform.SetParent(_10_FightCardController.instance.transform, false);
		fightCard.GetComponent <_08_Card>().cardName = "A009-03-00-02-02";

		_08_Card fightCardScript = fightCard.GetComponent <_08_Card>();
		
		fightCardScript.GetComponent <Image>().sprite = fightCardScript.chessCardSprites[9];
		fightCardScript.GetComponent <Image>().rectTransform.sizeDelta = new Vector2(35, 35);
		fightCardScript.GetComponent <Image>().GetComponent <BoxCollider2D>().size = new Vector2(1.0f, 1.0f);
		fightCardScript.transform.Find ("FightCard").gameObject.SetActive(true);

		fightCard.GetComponent <_08_Card>().isSummon = true;
		fightCard.GetComponent <_08_Card>().isSummonBoarding = true;
		fightCard.transform.position = transform.position;	
		
		if (board.tag == "FightCardHero1") {
			fightCard.tag = "FightCardHero1";
			_10_FightCardController.instance.AddFightCardHero1(fightCard);
		}
		else if (board.tag == "FightCardHero2") {
			fightCard.tag = "FightCardHero2";
			_10_FightCardController.instance.AddFightCardHero2(fightCard);
		}
		
		fightCard.GetComponent <_08_Card>().SetAttackArea(new int[] {16, 17, 18, 23, 25, 30, 31, 32});
		fightCard.GetComponent <_08_Card>().OptimizationArea();	
		fightCard.GetComponent <_08_Card>().fightCard_FightCube = crystalItem_FightCube;
		crystalItem_FightCube.GetComponent <_11_FightCube>().fightCube_Card = fightCard;
		_16_GameSoundController.instance.PlaySound("summonBoard_Sound");
	}

	public IEnumerator SummonBoard(GameObject card) {
		// Only a move from 0 to 1 starts the summon state. For example, 2 becomes 3 with no other
		// effect, 0 becomes 1 and enters the state, and −2 becomes −1 with nothing else happening.
		if (card.GetComponent <_08_Card>().boardResource > 0) {
			card.GetComponent <_08_Card>().boardResource += 1;
		}
		else {
			card.GetComponent <_08_Card>().boardResource += 1;   
			if (card.GetComponent <_08_Card>().boardResource > 0) {
				card.GetComponent <_08_Card>().isSummonBoarding = true;
				// After the wait, if no battlefield cube can take a piece for the current hero,
				// the piece and the controller state are reset at once.
				yield return new WaitForSeconds(0.1f);
				// Hero1出牌後，則尚未出牌的手牌需要關閉該選項，達到（hero1尚未出牌之手牌）不能由(戰場hero1的戰棋）互動
				if (_15_FightCubeController.instance.isAnyFightCubeCanSummonBoard()) { // 如果戰場上的格子有受影響，則顯示戰棋全部光
					_04_GameController.instance.isSummonFightCard_Boarding = true;
					_04_GameController.instance.summonFightCard = card.gameObject;
				}
				else {
					card.GetComponent <_08_Card>().boardResource = 0;					
					card.GetComponent <_08_Card>().isSummonBoarding = false;
					_04_GameController.instance.isSummonFightCard_Boarding = false;
					_04_GameController.instance.summonFightCard = null;

					_15_FightCubeController.instance.UpdateAllFightCubes();
				}
			}			
		}
	}
}
