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
		// Tests this object's own tag, not the other collider's. Hides itself and its child.
		if (_transform.tag == "Player" )
		{
			gameObject.SetActive(false);
			transform.FindChild("virtical11").gameObject.SetActive(false);
			
		}
	}
}
