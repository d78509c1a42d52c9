/*
 * Flies this object toward the object named Plane. It starts at once when IsAuto is set, or else
 * the first time the player enters its trigger. Each frame of Shoot it faces the target and steps
 * forward by speed times deltaTime, capped at the remaining distance so it cannot pass the target.
 * It stops after the frame in which it comes within 0.5.
 */
using UnityEngine; 
using System.Collections;
 
public class PlaneBombMove : MonoBehaviour {
	public GameObject target; 
	public float speed = 10;  
	private float distanceToTarget;
	bool move = true;
	bool startmove;
	public bool IsAuto;
	// Use this for initialization
	void Start () 
	{ 
		target = GameObject.Find("Plane").gameObject;
		distanceToTarget = Vector3.Distance(transform.position, target.transform.position); 
		if(IsAuto)
		{
 	     StartCoroutine(Shoot());
		}
	}
	
	IEnumerator Shoot() {
		
		while(move)
		{
			var targetPos = target.transform.position; 
			transform.LookAt(targetPos);  
			float angle = Mathf.Min(1, Vector3.Distance (transform.position, targetPos) / distanceToTarget) * 0;
			transform.rotation *= Quaternion.Euler(Mathf.Clamp(-angle, -28, 28), 0, 0); 
			 
			var currentDist = Vector3.Distance(transform.position, target.transform.position);
			if(currentDist < 0.5)  
				 move = false; 

			transform.Translate(Vector3.forward * Mathf.Min(speed * Time.deltaTime, currentDist)); 
			yield return null;
		}
		
	}  
	 void  OnTriggerEnter ( Collider  other  ) 
	{
		// startmove keeps repeated entries from starting a second Shoot coroutine.
		if( other.tag == "Player" && !IsAuto && startmove == false)
		{
			Debug.Log("aaaaaaaaaaaaaaaaaaaaaaaaa");
			startmove = true;
			StartCoroutine(Shoot());
		}
	}
	
	void Update () 
	{
		
	
	}
}
