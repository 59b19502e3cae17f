using UnityEngine;

[System.Serializable]
public class ManagerMusic : MonoBehaviour {
	public AudioClip bgMenuMusic;
	public AudioClip bgGameMusic;


	private AudioSource musicManagerAS;

	public void Awake() {
		// As with ManagerSound, two tagged objects mean the kept player plus this new one, so the
		// newcomer removes itself.
		if(GameObject.FindGameObjectsWithTag("GameMusic").Length == 2) {
			print("----------------------====== DELETE Music ======-------------");
			Destroy(gameObject);
		}
	}

	public void Start() {
		DontDestroyOnLoad(gameObject);
		musicManagerAS = (AudioSource) gameObject.AddComponent(typeof (AudioSource));
		musicManagerAS.loop = true;
		musicManagerAS.volume = SettingsGame.GetSoundVolume();
	}

	// 1 is the menu music and 2 the gameplay music.
	public void ChangeBgMusic(int musicNumber) {
		if(musicNumber == 1) musicManagerAS.clip = bgMenuMusic;
		else if(musicNumber == 2) musicManagerAS.clip = bgGameMusic;
		PlayBgMusic();
	}

	public void PlayBgMusic() {
		if(SettingsGame.GetIsSound()) musicManagerAS.Play();
	}

	public void StopBgMusic() {
		musicManagerAS.Stop();
	}
}
