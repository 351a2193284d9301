using UnityEngine;
using DG.Tweening;
using System;

public class _17_AttackArrow : MonoBehaviour {

	public Transform target;
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Re-parenting to the game controller lets the arrow outlive its source card.
	/// </summary>
	public void AttackArrowMove(GameObject fightCard) {
		transform.SetParent(_04_GameController.instance.gameObject.transform);
				
		target = fightCard.transform;
		//防止出現翻轉錯誤，箭頭重新設定對戰目標之位置		
		//目標-現在 1出現與推進的位置
		Vector3 temp_vct3 = target.transform.position - transform.position;
		
		temp_vct3.Normalize();

		// 180 / Mathf.PI = 57.29578f
		// 箭頭本身圖像向上指，減90度才會正確 
		float temp_vct1 = Mathf.Atan2(temp_vct3.y, temp_vct3.x) * 180 / Mathf.PI;
		// Euler =  歐拉角度 自動更換緯度
		transform.rotation = Quaternion.Euler(0, 0, temp_vct1 - 90);	
		
		transform.DOMove(target.position, 0.3f);

		_16_GameSoundController.instance.PlaySound("attackArrow_Sound");

		// Destroyed when the 0.3 s move ends.
		Destroy(gameObject, 0.3f);
	}

}
