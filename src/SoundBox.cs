using UnityEngine;

public class SoundBox : MonoBehaviour {

	public void ButtonSound() {
		GetComponent<AudioSource>().PlayOneShot(ResourceManager.instance.soundResource.btnSound);
	}
}
