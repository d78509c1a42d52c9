using UnityEngine;

public class CloudMove : MonoBehaviour {
	private Transform _transform;
	// Use this for initialization
	void Start () {
	 _transform = gameObject.transform;
	}
	
	// Update is called once per frame
	void Update () {
	  if(Player.IsReward)
	  {
		 // Drifts 0.05 units per frame toward -z, only during the reward stage.
		 _transform.position -= Vector3.forward * 0.05f;
	  }
	}
}
