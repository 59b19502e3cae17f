/*
 * Keeps one sound object alive across scene loads, gives it a looping AudioSource at the saved
 * volume, and plays button clips only when SettingsGame reports sound on.
 */
using UnityEngine;

[System.Serializable]
public class ManagerSound : MonoBehaviour {
	public AudioClip btnClick;
	public AudioClip btnGameStart;


	private AudioSource soundManagerAS;

	public void Awake() {
		// When exactly two GameSound-tagged objects exist, this newer copy destroys itself so one
		// persists.
		if(GameObject.FindGameObjectsWithTag("GameSound").Length == 2) {
			print("----------------------====== DELETE Sound ======-------------");
			Destroy(gameObject);
		}
	}

	public void Start() {
		DontDestroyOnLoad(gameObject);
		InitializeSound();
	}

	public void InitializeSound() {
		PlayBackgroundSound();

	}

	public void Update() {
	}

	public void PlayBackgroundSound() {
		// Created only here, via Start, so the play methods need Start to have run first.
		soundManagerAS = (AudioSource) gameObject.AddComponent(typeof (AudioSource));
		soundManagerAS.loop = true;
		soundManagerAS.volume = SettingsGame.GetSoundVolume();
	}

	public void BtnClickSoundPlay() {
		if(SettingsGame.GetIsSound()) soundManagerAS.PlayOneShot(btnClick);
	}

	public void BtnGameStartSoundPlay() {
		if(SettingsGame.GetIsSound()) soundManagerAS.PlayOneShot(btnGameStart);
	}
}
