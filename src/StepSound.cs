using UnityEngine;

public class StepSound : MonoBehaviour {

	// One of the step clips, picked at random.
	public void PlayStepSound() {
		AudioClip[] steps = ResourceManager.instance.soundResource.stepSound;
		GetComponent<AudioSource>().PlayOneShot(steps[Random.Range(0, steps.Length)]);
	}
}
