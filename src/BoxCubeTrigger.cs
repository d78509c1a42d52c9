/*
 * Reacts to the player reaching the box cube. While bomb rounds remain, it triggers the plane's
 * bombs at once and the next round of markers three seconds later. Otherwise it fires a last
 * volley, and if the plane was hit fewer than three times it ends the plane phase with state 4.
 */
using UnityEngine;
using System.Collections;
public class BoxCubeTrigger : MonoBehaviour {
	
	// Use this for initialization
	void  Start () 
	{
			
	}
	
	// Update is called once per frame
	void  Update () 
	{
		
	}
	void  OnTriggerEnter ( Collider  other  ) 
	{
		if(other.tag == "Player" )
		{
			if(BombPointManager.PointTimes < BombPointManager.PointTotalTimes)
			{
				if(BombPointManager.IsPointStart ==false)
				{
					StartCoroutine(SetIsStartTrue());
					
				}
			}
			else
			{
				StartCoroutine(PlanEnd2());			
			}
		}
	}
	IEnumerator  SetIsStartTrue () 
	{
		PlaneBombManager.IsStartShoot = true;
		yield  return new WaitForSeconds(3);
		BombPointManager.IsPointStart = true;
		
	}
	IEnumerator  PlanEnd2 () 
	{
		PlaneBombManager.IsStartShoot = true;
		yield  return new WaitForSeconds(2);
		if( PlaneMove.PlanebeAttacttimes < 3)
		{
			PlaneMove.PlaneState = 4;
			Player.IsPlane = false;
			BombPointManager.PointTimes = 0;
			Constant.PLAYER_SPEED = 60;
			Move.speed = 30f;
			yield  return new WaitForSeconds(2);
			EnemyManager.self.Reset();
			ItemManager.ItemId = 0;
			ItemManager.itemDelayTime = 0;
			Player.powerupTime = 0f;
		}
	}
	
}
