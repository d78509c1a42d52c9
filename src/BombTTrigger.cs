using UnityEngine;

public class BombTTrigger : MonoBehaviour {
	private Transform _transform;
	// Use this for initialization
	void Start () {
		_transform = transform;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other) {
		// Hides itself and its child when the player drives onto it.
		if (other.tag == "Player" )
		{
			gameObject.SetActive(false);
			transform.FindChild("virtical11").gameObject.SetActive(false);
			
		}
	}
}
