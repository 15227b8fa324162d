/*
 * Runs the main menu: it starts ads, wires the Sound, Play and RateUs buttons, and on Android
 * drives a native exit dialog. Start must run before Update, since Escape handling calls into the
 * Java object that Start creates. Both places check for Android, so on other platforms the null
 * field is never used. The Sound button flips the static StaticVariables.soundsEnabled flag, which
 * Start also reads to pick the sprite on later visits.
 */
using UnityEngine;
using System.Collections;

public class MainMenuClickListeners : MonoBehaviour {

	// Inspector Var
	public GameObject Sound;
	public GameObject Play;
	public GameObject RateUs;

	// Local Var
	AudioScript mAudioScript;

	private AndroidJavaClass exitClass;
	private AndroidJavaObject exitClassObject;
	
	void Start() {
		Time.timeScale = 1;

		// The object comes from the Java class's static instance method. CreateExitDialog runs
		// here once, and Update later calls ShowExitDialog on the same object.
		if(Application.platform == RuntimePlatform.Android) {
			exitClass = new AndroidJavaClass("com.unity.exitdialog.MainActivity");
			exitClassObject = exitClass.CallStatic<AndroidJavaObject>("instance");
			exitClassObject.Call ("CreateExitDialog");
		}

		AdNetwork.loadAdNetwork();
		UnityEngine.Advertisements.Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
		StartCoroutine(ShowAdWhenReady());

		Sound.GetComponent<DialogButton>().TouchDown_Click_Event += SoundClickListener;
		Play.GetComponent<DialogButton>().TouchDown_Click_Event += PlayClickListener;
		Play.GetComponent<DialogButton>().TouchUp_Click_Event += PlayUpClickListener;
		RateUs.GetComponent<DialogButton>().TouchDown_Click_Event += RateUsClickListener;
		RateUs.GetComponent<DialogButton>().TouchUp_Click_Event += RateUsUpClickListener;
		
		mAudioScript = GameObject.Find("Main Camera").GetComponent<AudioScript>();
		mAudioScript.playMusic(-1);

		if(StaticVariables.soundsEnabled)
			Sound.GetComponent<SpriteRenderer>().sprite = Resources.Load("Sound", typeof(Sprite)) as Sprite;
		else
			Sound.GetComponent<SpriteRenderer>().sprite = Resources.Load("Mute", typeof(Sprite)) as Sprite;
	}

	/// <summary>
	/// Polls Advertisement.isReady once per frame and shows a single ad as soon as it reports
	/// ready. If it never does, the coroutine keeps waiting until this object is destroyed.
	/// </summary>
	IEnumerator ShowAdWhenReady() {
		while (!UnityEngine.Advertisements.Advertisement.isReady ())
			yield return null;
		UnityEngine.Advertisements.Advertisement.Show ();
	}
	
	void RateUsClickListener(GameObject sender) {
		mAudioScript.playButtonClickSound();
	}
	
	void RateUsUpClickListener(GameObject sender) {
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.horsegame");
	}

	/// <summary>
	/// The flag flips first and then decides both the sprite loaded from Resources ("Sound" or
	/// "Mute") and the value passed to playMusic.
	/// </summary>
	void SoundClickListener(GameObject sender) {
		StaticVariables.soundsEnabled = !StaticVariables.soundsEnabled;
		if (StaticVariables.soundsEnabled) {
			Sound.GetComponent<SpriteRenderer>().sprite = Resources.Load("Sound", typeof(Sprite)) as Sprite;
			mAudioScript.playMusic(-1);
		} else {
			Sound.GetComponent<SpriteRenderer>().sprite = Resources.Load("Mute", typeof(Sprite)) as Sprite;
			mAudioScript.playMusic(-2);
		}
	}

	void PlayClickListener(GameObject sender) {
		mAudioScript.playButtonClickSound();
	}
	
	void PlayUpClickListener(GameObject sender) {
		Application.LoadLevel("HorseSelection");
	}
	
	void Update() {
		if (Input.GetKeyUp(KeyCode.Escape)) {
			if(Application.platform == RuntimePlatform.Android) {
				exitClassObject.Call ("ShowExitDialog");
				AdNetwork.loadAdNetwork ();
				UnityEngine.Advertisements.Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
			}
		}

	}
}
