/*
 * Manages one grid cell of the board: it spawns a board piece on itself, keeps the link between
 * that piece and a paired fight cube, and removes the piece again. SummonArea fills board and
 * cardCube_FightCube and closes isSummonBoard; RemoveBoard reads both and clears them, so it
 * relies on a prior SummonArea call. Cells flagged isAttackArea take their tag from the card two
 * levels up and switch their collider on and off with that card's isShowAttackArea.
 */
using UnityEngine;
using UnityEngine.UI;

public class _14_CardCube : MonoBehaviour {
	#region Var

	public GameObject board;
	public GameObject cardCube_FightCube;
	public bool isOverlapping;
	public bool isFightBlue;
	public bool isFightRed;
	public bool isAttackArea;
	public bool isAttackAreaMelee;
	public bool isCloseArea;
	public bool isSummonBoard = true;

	#endregion
	#region Unity Method

	void Start () {
	}
	
	/// <summary>
	/// Each frame an attack-area cell copies its owner from its grandparent card's tag; a
	/// grandparent with any other tag leaves the cell's tag and collider as they are.
	/// </summary>
	void Update () {
		if (isAttackArea) {
			if (transform.parent.parent.tag == _13_Tags.FightCardHero1) {
				tag = _13_Tags.AttackAreaHero1;
				UpdateIsEnabledBoxCollider2D();
			}
			else if (transform.parent.parent.tag == _13_Tags.FightCardHero2) {
				tag = _13_Tags.AttackAreaHero2;
				UpdateIsEnabledBoxCollider2D();
			}
		}

		// When an overlapped piece has been destroyed elsewhere, board reads as null, so the cell
		// becomes available for a new summon.
		if (isOverlapping && board == null) {
			isSummonBoard = true;
			isOverlapping = false;
		}
	}

	#endregion
	#region Update CardCube

	public void UpdateIsEnabledBoxCollider2D() { // 是為了優化，避免戰棋在CardCube內重新處理
		if (transform.parent.parent.GetComponent <_08_Card>().isShowAttackArea) {
			// Cancelling a pending disable first keeps an earlier 0.1 s Invoke from switching off
			// a collider that was just enabled again.
			CancelInvoke ("CloseBoxCollider2D");
			GetComponent <BoxCollider2D>().enabled = true;
		}
		else {
			Invoke ("CloseBoxCollider2D", 0.1f);
		}
	}

	public void CloseBoxCollider2D() {
		GetComponent <BoxCollider2D>().enabled = false;
	}


	#endregion
	#region CardCube Method

	public void OnTriggerStay2D(Collider2D col) {

	}

	/// <summary>
	/// Does nothing once a piece has been summoned here, until isSummonBoard is set true again. A
	/// cell tagged FightBlue gives the piece to hero1 and FightRed gives it to hero2; any other tag
	/// leaves the piece untagged and in neither list.
	/// </summary>
	public void SummonArea(GameObject fightCube) {
		if (isSummonBoard) {
			//SummonBoard
			board = Instantiate(_05_CardGenerator.instance.cardPrefab, transform.localPosition, transform.localRotation) as GameObject;
			board.transform.SetParent(_10_FightCardController.instance.boardController, false);
			board.GetComponent <_08_Card>().cardName = "A001-00-00-00-01";

			_08_Card boardCardScript = board.GetComponent <_08_Card>();

			boardCardScript.GetComponent <Image>().sprite = boardCardScript.chessCardSprites[1];
			boardCardScript.GetComponent <Image>().rectTransform.sizeDelta = new Vector2(35, 35);
			boardCardScript.GetComponent <Image>().GetComponent <BoxCollider2D>().size = new Vector2(1.0f, 1.0f);
			boardCardScript.transform.Find ("FightCard").gameObject.SetActive(true);

			boardCardScript.board_CardCube = gameObject;
			boardCardScript.board_CardCube_List.Add(gameObject);

			board.GetComponent <_08_Card>().isSummon = true;
			board.transform.position = transform.position;
			board.GetComponent <_08_Card>().BoardCloseShowAttackAndHealthText();
			
			if (tag == _13_Tags.FightBlue) {
				board.tag = _13_Tags.FightCardHero1;
				_10_FightCardController.instance.AddFightCardHero1(board);
			}
			else if (tag == _13_Tags.FightRed) {
				board.tag = _13_Tags.FightCardHero2;
				_10_FightCardController.instance.AddFightCardHero2(board);
			}
			board.transform.SetParent(_10_FightCardController.instance.boardController);
			
			// The cell and the fight cube both point at the piece, so RemoveBoard can later clear
			// the fight cube's board reference through cardCube_FightCube.
			cardCube_FightCube = fightCube;
			fightCube.GetComponent <_11_FightCube>().fightCube_Board = board;
			isSummonBoard = false;
		}
	}

	public void RemoveBoard() {
		// Hero1死亡則自己是tag_FightCardHero1的部分
		if (board != null && !isOverlapping) {
			_08_Card boardScript = board.GetComponent <_08_Card>();

			_04_GameController.instance.OnNewRound -= boardScript.OnNewRound; // 只會作用在戰棋身上
			boardScript.isDead = true;
			boardScript.isSummon = false;
			boardScript.isShowAttackArea = false;
			boardScript.DeadCardAbility();

			if (board.tag == _13_Tags.FightCardHero1) {
				board.tag = _13_Tags.MyCardHero1;
				_10_FightCardController.instance.fightCardHero1List.Remove(board);								
				Destroy (board);
			}
			else if (board.tag == _13_Tags.FightCardHero2) {
				board.tag = _13_Tags.MyCardHero2;
				_10_FightCardController.instance.fightCardHero2List.Remove(board);
				Destroy (board);
			}									
			
			cardCube_FightCube.GetComponent <_11_FightCube>().fightCube_Board = null;
			cardCube_FightCube = null;
			board = null;
		}
	}

	#endregion
}
