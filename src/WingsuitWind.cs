using UnityEngine;

/// <summary>
/// The flyer's sounds on the "Player" AudioSource: looping wind, then the parachute or a crash.
/// </summary>
public class WingsuitWind : MonoBehaviour {

	public void StartWindSound() {
		GetComponent<AudioSource>().loop = true;
		Play(ResourceManager.instance.soundResource.wind);
	}

	public void StopSound() {
		GetComponent<AudioSource>().Stop();
	}

	public void CrashSound() {
		GetComponent<AudioSource>().PlayOneShot(ResourceManager.instance.soundResource.crashSound);
	}

	public void StartParachute() {
		Play(ResourceManager.instance.soundResource.parashute);
	}

	void Play(AudioClip clip) {
		AudioSource source = GetComponent<AudioSource>();
		source.clip = clip;
		source.Play();
	}
}
