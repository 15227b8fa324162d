using UnityEngine;

/// <summary>
/// Sits on "Main Camera" in every scene and plays the music and the sounds through the camera's
/// AudioSource while sounds are enabled.
/// </summary>
public class AudioScript : MonoBehaviour {

	// Inspector Var
	public AudioClip Music;
	public AudioClip ButtonClick;
	public AudioClip[] Sounds;

	/// <summary>
	/// -1 starts the looping music, -2 stops it, and 0 and up play that sound once.
	/// </summary>
	public void playMusic(int index) {
		AudioSource source = GetComponent<AudioSource>();
		if(index == -2) {
			source.Stop();
		} else if(StaticVariables.soundsEnabled) {
			if(index == -1) {
				source.clip = Music;
				source.loop = true;
				source.Play();
			} else {
				source.PlayOneShot(Sounds[index]);
			}
		}
	}

	public void playButtonClickSound() {
		if(StaticVariables.soundsEnabled)
			GetComponent<AudioSource>().PlayOneShot(ButtonClick);
	}
}
