/*
 * Counts hits on the plane by objects tagged mybomb. On the third hit, or once all bomb rounds are
 * used, it starts a timed coroutine that leaves the plane phase and restores the normal speeds and
 * managers. The coroutines run on this component, so Unity stops them if its object is destroyed
 * or deactivated first.
 */
using System.Collections;
using UnityEngine;
public class BombTrigger : MonoBehaviour {
	private Transform _transform;
	// Use this for initialization
	void Start () {
		_transform = transform;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other) {
		if (_transform.tag == "mybomb")
		{
			Debug.Log("bbbbbbbother.tag:" + other.tag);
			if(other.tag == "Plane")
			{
				PlaneMove.PlanebeAttacttimes ++;
				Debug.Log("PlanebeAttacttimes:" + PlaneMove.PlanebeAttacttimes);
				if( PlaneMove.PlanebeAttacttimes >= 3)
				{
					// PlanEnd sets PlaneState 3 and waits 1 s, then 8 s more. PlanEnd2 sets state
					// 4 and waits 1 s, then 2 s more.
					StartCoroutine(PlanEnd());
				}
				else if (BombPointManager.PointTimes >= BombPointManager.PointTotalTimes)
				{
					StartCoroutine(PlanEnd2());
				}
			}
		}
		
	}
	
	IEnumerator PlanEnd()
	{
		yield return new WaitForSeconds(1f);
		Player.IsPlane = false;
		PlaneMove.PlaneState = 3;
		Debug.Log("PlanEnd!!!!");
		BombPointManager.PointTimes = 0;
		Constant.PLAYER_SPEED = 60;
		Move.speed = 30f;
		yield return new WaitForSeconds(8f);
		EnemyManager.self.Reset();
		ItemManager.ItemId = 0;
		ItemManager.itemDelayTime = 0;
		Player.powerupTime = 0f;
		
	}
	
	IEnumerator PlanEnd2()
	{
		yield return new WaitForSeconds(1f);
		PlaneMove.PlaneState = 4;
		BombPointManager.PointTimes = 0;
		Constant.PLAYER_SPEED = 60;
		Move.speed = 30f;
		yield return new WaitForSeconds(2f);
		EnemyManager.self.Reset();
		ItemManager.ItemId = 0;
		ItemManager.itemDelayTime = 0;
		Player.powerupTime = 0f;
		
	}
}
