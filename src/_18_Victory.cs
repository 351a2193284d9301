using UnityEngine;

public class _18_Victory : MonoBehaviour {
	public Animator endBlackMaskAnim;
	public UnityEngine.UI.Button continueButton;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void OnClickContinueButton() {
		Application.LoadLevel("02-MainMenu");
	}

	/// <summary>
	/// The continue button only becomes usable once the mask animation has been triggered.
	/// </summary>
	public void ShowEndBlackMask() {
		endBlackMaskAnim.SetTrigger("Show");
		continueButton.enabled = true;
	}
}
