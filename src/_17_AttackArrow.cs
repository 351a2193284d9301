/*
 * Points an attack arrow at a target card, slides it there over 0.3 s with a DOTween move, plays
 * the arrow sound, and destroys the arrow when the move ends.
 */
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

	public void AttackArrowMove(GameObject fightCard) {
		transform.SetParent(_04_GameController.instance.gameObject.transform);
				
		target = fightCard.transform;
		//防止出現翻轉錯誤，箭頭重新設定對戰目標之位置		
		//目標-現在 1出現與推進的位置
		Vector3 direction = target.transform.position - transform.position;
		
		direction.Normalize();

		// 180 / Mathf.PI = 57.29578f
		// 箭頭本身圖像向上指，減90度才會正確 
		float angle = Mathf.Atan2(direction.y, direction.x) * 180 / Mathf.PI;
		// Euler =  歐拉角度 自動更換緯度
		transform.rotation = Quaternion.Euler(0, 0, angle - 90);	
		
		transform.DOMove(target.position, 0.3f);

		_16_GameSoundController.instance.PlaySound("attackArrow_Sound");

		Destroy(gameObject, 0.3f);
	}

}
