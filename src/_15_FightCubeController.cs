/*
 * Owns the array of fight cubes on the battlefield and runs bulk operations over it. Awake stores
 * the singleton and writes each cube's index from its array position. While the game controller is
 * in the summon-board state, Update checks every frame whether any battlefield cube can still take
 * a piece for the current hero; once none can, it ends that state and refreshes all cubes.
 */
using UnityEngine;

public class _15_FightCubeController : MonoBehaviour {

	#region Var

	// Singleton instance
	public static _15_FightCubeController instance;  

	public GameObject[] fightCubes;

	#endregion

	#region Unity Method

	public void Awake() {
		instance = this;
		SetFightCubesIndex();
	}

	void Start () {
	}
	
	void Update () {
		if (_04_GameController.instance.isSummonFightCard_Boarding) {
			CloseFightCubesCanSummonBoard(); // 關閉戰場上所有格子可以召喚按鈕
		}
	}

	#endregion
	#region FightCube Method

	public void UpdateAllFightCubes() {
		for (int i = 0; i < fightCubes.Length; i++) {
			fightCubes[i].GetComponent <_11_FightCube>().UpdateFightCube();
		}
	}

	/// <summary>
	/// Indices follow array order, so reordering fightCubes in the inspector changes every cube's
	/// index.
	/// </summary>
	public void SetFightCubesIndex() {
		for (int i = 0; i < fightCubes.Length; i++) {
			fightCubes[i].GetComponent <_11_FightCube>().index = i;
		}
	}

	public void CloseFightCubeAttackImage() {
		for (int i = 0; i < fightCubes.Length; i++) {
			fightCubes[i].GetComponent <_11_FightCube>().CloseAttackImage();
		}
	}

	/// <summary>
	/// Only cubes tagged FightCube are considered, and a cube counts only when both its per-hero
	/// flag and isCanSummonBoard are set. A currentHeroName other than hero1 or hero2 returns
	/// false.
	/// </summary>
	public bool isAnyFightCubeCanSummonBoard() {
		if (_04_GameController.instance.currentHeroName == "hero1") {
			for (int i = 0; i < fightCubes.Length; i++) {
				if (fightCubes[i].tag == "FightCube") // 如果是戰場上的格子
				if ( fightCubes[i].GetComponent <_11_FightCube>().isCanSummonHero1 &&  
				     fightCubes[i].GetComponent <_11_FightCube>().isCanSummonBoard) {
					return true;
				}
			}
		}
		else if (_04_GameController.instance.currentHeroName == "hero2") {
			for (int i = 0; i < fightCubes.Length; i++) {
				if (fightCubes[i].tag == "FightCube") // 如果是戰場上的格子
				if ( fightCubes[i].GetComponent <_11_FightCube>().isCanSummonHero2 &&  
				    fightCubes[i].GetComponent <_11_FightCube>().isCanSummonBoard) {
					return true;
				}
			}
		}

		return false;
	}

	public void CloseFightCubesCanSummonBoard() {
		if (!isAnyFightCubeCanSummonBoard()) { // 如果當前hero_FightCard及場地上的cardCube_FightCube都不能互動
			CloseIsCanSummonBoard();

			// summonFightCard is read for its resource and effect before it is nulled. Turning off
			// isSummonFightCard_Boarding stops Update from calling this method again.
			_04_GameController.instance.summonFightCard.GetComponent <_08_Card>().boardResource = 0;		
			_04_GameController.instance.isSummonFightCard_Boarding = false;
			_04_GameController.instance.summonFightCard.GetComponent <_08_Card>().summonBoardEffect.SetActive(false);
			_04_GameController.instance.summonFightCard = null;

			UpdateAllFightCubes();
		}
	}

	public void CloseIsCanSummonBoard() {
		if (_04_GameController.instance.currentHeroName == "hero1") { // 關閉hero1所有戰棋閃閃動態，其不能點擊
			for (int i = 0; i < _10_FightCardController.instance.fightCardHero1List.Count; i ++) {
				_10_FightCardController.instance.fightCardHero1List[i].GetComponent <_08_Card>().isSummonBoarding = false;
			}
		}
		else if (_04_GameController.instance.currentHeroName == "hero2") {
			for (int i = 0; i < _10_FightCardController.instance.fightCardHero2List.Count; i ++) {
				_10_FightCardController.instance.fightCardHero2List[i].GetComponent <_08_Card>().isSummonBoarding = false;
			}
		}

		for (int i = 0; i < fightCubes.Length; i++) {
			fightCubes[i].GetComponent <_11_FightCube>().isCanSummonBoard = false;
		}
	}

	#endregion		
}
