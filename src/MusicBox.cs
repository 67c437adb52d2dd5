/*
 * Keeps one music source alive across scene loads and fades it. PlayMusic starts the clip at an
 * offset from volume 0 with fadeDirection 1; StopMusic sets -1. FixedUpdate moves volume in that
 * direction, stops playback below 0, clamps at maxVolume and then clears the direction.
 */
using UnityEngine;

public class MusicBox : MonoBehaviour {

	private float fadeDirection;
	private AudioSource audioSourceComp;
	private float maxVolume = 0.7f;
	private bool _isMusicEnabled = true;

	public bool isMusicEnabled {

		get { return this._isMusicEnabled; }
		
		// Enabling starts the music, or fades it back up while it still plays (it may be fading
		// out); disabling fades playing music out.
		set {
			this._isMusicEnabled = value;
			AudioSource audioSource = this.GetComponent<AudioSource>();
			if(this._isMusicEnabled){
				if(!audioSource.isPlaying){
					this.PlayMusic(0);
				}
				else {
					this.fadeDirection = 1;
				}
			}
			else {
				if(audioSource.isPlaying) {
					this.StopMusic();
				}
			}
		}
	}

	void Awake () {
		this.audioSourceComp = this.GetComponent<AudioSource>();
		DontDestroyOnLoad (this.gameObject);
	}

	void FixedUpdate () {
		if (this.fadeDirection != 0){
			float soundVolume = audioSourceComp.volume;
			// At maxVolume 0.7 the step is 0.21 per second, so a full fade takes about 3.3
			// seconds.
			soundVolume += (this.fadeDirection)*Time.fixedDeltaTime*maxVolume*0.3f;
			this.audioSourceComp.volume = soundVolume;
			if (soundVolume < 0){
				this.audioSourceComp.Stop();
			}
			if (soundVolume > maxVolume){
				this.audioSourceComp.volume = maxVolume;
			}
			if ((soundVolume < 0)||(soundVolume > maxVolume)){
				this.fadeDirection = 0;
			}

		}
	}
	
	public void StopMusic(){
		this.fadeDirection = -1;
	}
	
	public void PlayMusic(float offset){
		if (!this.isMusicEnabled)
			return;
		Debug.Log ("startmusicplay");

		audioSourceComp.clip = ResourceManager.instance.soundResource.music;
		audioSourceComp.time = offset;
		audioSourceComp.Play();
		audioSourceComp.volume = 0;
		this.fadeDirection = 1;
	}

}
