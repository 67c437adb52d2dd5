/*
 * A pickup whose prize and model are drawn at random on Start; when an object named Player enters
 * its trigger, the prize goes to the score, a sound plays, the pickup hides and is destroyed two
 * seconds later.
 */
using UnityEngine;

public class BonusScrpt : MonoBehaviour {
	private float bonusPrize; 
	
	// Use this for initialization
	void Start () {
		SetupMyColor();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider _collider){
		if (_collider.name=="Player") {
			Player.scoreCounter.AddBonus(bonusPrize);
			GetComponent<AudioSource>().PlayOneShot(ResourceManager.instance.soundResource.Bonus);
			transform.GetChild(0).gameObject.GetComponent<Renderer>().enabled=false;
			GetComponent<SphereCollider>().enabled=false;
			// The delay keeps the AudioSource alive while the one-shot plays.
			Destroy(gameObject, 2f);
		}
	}
	
	void SetupMyColor(){
		// Integer Random.Range excludes its upper bound, so the index is 0, 1 or 2, giving prizes
		// of 150, 100 or 50.
		int colorIndex = Random.Range(0,3);
		string prefabPath = "Prefabs/";
		switch (colorIndex){
		case 0:
			prefabPath+="BlueBonusPrefab";
			bonusPrize = 150;
			break;
		case 1:
			prefabPath+="GreenBonusPrefab";
			bonusPrize = 100;
			break;
		case 2:
			prefabPath+="RedBonusPrefab";
			bonusPrize = 50;
			break;
		}
		UnityEngine.Object prefab = Resources.Load(prefabPath);
		if (prefab != null){
			GameObject model = Instantiate(prefab) as GameObject;
			model.transform.SetParent(transform);
			model.transform.localPosition = Vector3.zero;
			model.transform.localScale = new Vector3(1f,1f,1f);
		}
	}
}
