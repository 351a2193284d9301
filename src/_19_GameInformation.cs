/*
 * Shows short rule messages over a darkening mask. Most messages hide themselves after 2.5 s, but
 * the aim prompt stays until CloseGameInformation runs while isAimming is false.
 */
using UnityEngine;

public class _19_GameInformation : MonoBehaviour {
	// Singleton instance
	public static _19_GameInformation instance;  
	
	public UnityEngine.UI.Image blackMask;	
	public UnityEngine.UI.Text gameInformationText;

	public void Awake() {
		instance = this;
	}
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void ShowGameInformation(string information) {
		gameInformationText.enabled = true;

		// An unknown key still enables the text and leaves its previous content showing.
		switch (information) {
		case ("TauntCard"):
			gameInformationText.text = "必須先攻擊有嘲諷的戰棋。";
			Invoke("CloseGameInformation", 2.5f);
			break;
		case ("StealthCard"):
			gameInformationText.text = "潛行的戰棋不是有效的攻擊目標。";
			Invoke("CloseGameInformation", 2.5f);
			break;
		case ("AimCard"):
			blackMask.color = new Color(0, 0, 0, 0.3f);
			gameInformationText.text = "指定一個目標。";
			break;
		case ("NoEffectiveTarget"):
			gameInformationText.text = "不是有效的目標。";	
			Invoke("CloseGameInformation", 2.5f);		
			break;
		default:
			break;		
		}

	}

	public void CloseGameInformation() {
		// While aiming is still in progress, a timed message falls back to the aim prompt instead
		// of hiding.
		if (!_04_GameController.instance.isAimming) {
			blackMask.color = new Color(0, 0, 0, 0);
			gameInformationText.enabled = false;
		}
		else {
			blackMask.color = new Color(0, 0, 0, 0.3f);
			gameInformationText.text = "指定一個目標。";
		}

	}

}
