/*
 * Plays game sound effects by name and picks the background track for the play scene. Effects and
 * the looping hold-card sound share the one AudioSource on this object, so starting any effect
 * replaces the clip it was playing. The background track uses the separate playSceneAudio source.
 */
using UnityEngine;

public class _16_GameSoundController : MonoBehaviour {

	#region Var
	// Singleton instance
	public static _16_GameSoundController instance;  

	private AudioSource audio;
	
	public AudioSource playSceneAudio;
	
	public AudioClip endTurnButton_Sound;
	public AudioClip drawCard_Sound;
	public AudioClip replaceCard_Sound;
	public AudioClip holdCard_Sound;
	public AudioClip summonCard_Sound;	
	public AudioClip summonBoard_Sound;
	public AudioClip moveCard_Sound;
	public AudioClip selectCard_Sound;
	public AudioClip attackArrow_Sound;
	public AudioClip crystalAdd_Sound;
	public AudioClip victory_Sound;
	public AudioClip defeat_Sound;
	public AudioClip battlecryBuff_Sound;	
	public AudioClip button_Sound;
	public AudioClip playScene1_Sound;
	public AudioClip playScene2_Sound;

	#endregion

	#region Unity Method

	public void Awake() {
		instance = this;
		audio = GetComponent <AudioSource>();
	}

	void Start () {
		SetPlaySceneSound();
	}
	
	void Update () {
	
	}

	#endregion
	#region Play Sound

	/// <summary>
	/// Names are matched exactly; an unlisted name, including holdCard_Sound, falls to the default
	/// case and plays nothing. audio.loop is not reset here, so after PlaySoundLoop any clip played
	/// here also loops until ClosePlaySoundLoop runs.
	/// </summary>
	public void PlaySound(string soundName) {
		switch (soundName) {
		case ("endTurnButton_Sound"):
			audio.clip = endTurnButton_Sound;
			audio.Play();
			break;
		case ("drawCard_Sound"):
			audio.clip = drawCard_Sound;
			audio.Play();
			break;			
		case ("replaceCard_Sound"):
			audio.clip = replaceCard_Sound;
			audio.Play();
			break;			
		case ("summonCard_Sound"):
			audio.clip = summonCard_Sound;
			audio.Play();
			break;
		case ("summonBoard_Sound"):
			audio.clip = summonBoard_Sound;
			audio.Play();
			break;
		case ("moveCard_Sound"):
			audio.clip = moveCard_Sound;
			audio.Play();
			break;
		case ("selectCard_Sound"):
			audio.clip = selectCard_Sound;
			audio.Play();
			break;
		case ("attackArrow_Sound"):
			audio.clip = attackArrow_Sound;
			audio.Play();
			break;
		case ("crystalAdd_Sound"):
			audio.clip = crystalAdd_Sound;
			audio.Play();
			break;
		case ("victory_Sound"):
			audio.clip = victory_Sound;
			audio.Play();
			break;
		case ("defeat_Sound"):
			audio.clip = defeat_Sound;
			audio.Play();
			break;
		case ("battlecryBuff_Sound"):
			audio.clip = battlecryBuff_Sound;
			audio.Play();
			break;			
		case ("button_Sound"):
			audio.clip = button_Sound;
			audio.Play();
			break;
		default:
			break;			
		}    
	}

	public void PlaySoundLoop(string soundName) {
		switch (soundName) {
		case ("holdCard_Sound"):
			audio.clip = holdCard_Sound;
			audio.loop = true;
			audio.volume = 1.0f;
			audio.Play();
			break;
		default:
			break;			
		}    
	}



	/// <summary>
	/// Pauses rather than stops, and sets loop back to false so the next effect plays once.
	/// </summary>
	public void ClosePlaySoundLoop() {
		audio.loop = false;
		audio.volume = 1.0f;
		audio.Pause();
	}

	public void PlayButtonSound() {
		audio.clip = button_Sound;
		audio.Play();
	}

	public void SetPlaySceneSound() {
		// Random.Range with integers excludes the upper bound, so randId is 1 to 10: values 1–5
		// choose the first track and 6–10 the second, each about half the time.
		int randId = Random.Range(1, 11);

		if (randId <= 5) {			
			playSceneAudio.clip = playScene1_Sound;
		}
		else {		
			playSceneAudio.clip = playScene2_Sound;
		}

		playSceneAudio.Play();
	}			

	#endregion

}
