using UnityEngine;

public class GangMove : MonoBehaviour {
	public GameObject targetCamera;
	Transform _tansform;
	// Use this for initialization
	void Start () {
		_tansform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Turned toward the camera every frame so it always faces the view.
		_tansform.LookAt(targetCamera.transform.position);
	}
}
