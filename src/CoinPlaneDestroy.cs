using UnityEngine;

public class CoinPlaneDestroy : MonoBehaviour {

GameObject _player;
Transform _transform;
	// Use this for initialization
	void Start () {
	  _player = GameObject.Find("Player");
	  _transform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(_player !=null)
		{
			// Removed once more than 220 units behind the player. With no Player found, it is
			// never removed.
			if(_player.transform.position.z - _transform.position.z > 220)
			{     
				Destroy(gameObject);
			}
		}
	}
}
