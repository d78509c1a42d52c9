/*
 * Fires a volley of three plane bombs whenever the static IsStartShoot flag is raised, which
 * BoxCubeTrigger does. The flag is cleared on the same frame and the previous volley is destroyed.
 * Three copies of planebomb1 are then spawned one unit below and ten units behind the object named
 * Plane, at x -4.2, -2.1 and 0. Each is aimed at one of BombPointManager.pointObject slots 0 to 2.
 */
using UnityEngine;
public class PlaneBombManager : MonoBehaviour {
 public GameObject planebomb1;
 public static bool IsStartShoot = false;
 public static GameObject[] BombObject = new GameObject[3];
	void Start () {
	
	}
	
	void Update () {
		if(IsStartShoot)
		{
			Debug.Log("IsStartShoot=true");
			IsStartShoot = false;
			for(int i =0;i<BombObject.Length;i++)
			{
				if(BombObject[i] !=null)
				{
					Destroy(BombObject[i]);
				}
			}
			BombObject[0] = (GameObject)Instantiate(planebomb1, new Vector3(-4.2f,GameObject.Find("Plane").transform.position.y-1,GameObject.Find("Plane").transform.position.z - 10)
				,Quaternion.Euler(0, 0, 0f) );
			BombObject[1] = (GameObject)Instantiate(planebomb1, new Vector3(-2.1f,GameObject.Find("Plane").transform.position.y-1,GameObject.Find("Plane").transform.position.z - 10),Quaternion.Euler(0, 0, 0f) );
			BombObject[2] = (GameObject)Instantiate(planebomb1, new Vector3(0f,GameObject.Find("Plane").transform.position.y-1,GameObject.Find("Plane").transform.position.z - 10),Quaternion.Euler(0, 0, 0f) );
			BombObject[0].SetActive(true);
			BombObject[1].SetActive(true);
			BombObject[2].SetActive(true);
		   BombObject[0].GetComponent<ProjectileTest>().move = true;
		   BombObject[1].GetComponent<ProjectileTest>().move = true;
		   BombObject[2].GetComponent<ProjectileTest>().move = true;
		   // BoxCubeTrigger raises IsStartShoot three seconds before IsPointStart, so these slots
		   // still hold what the previous round left when the volley spawns.
		   BombObject[0].GetComponent<ProjectileTest>().settarget(BombPointManager.pointObject[0]);
		   BombObject[1].GetComponent<ProjectileTest>().settarget(BombPointManager.pointObject[1]);
		   BombObject[2].GetComponent<ProjectileTest>().settarget(BombPointManager.pointObject[2]);
		  	BombObject[0].GetComponent<ProjectileTest>().reset();
			BombObject[1].GetComponent<ProjectileTest>().reset();
			BombObject[2].GetComponent<ProjectileTest>().reset();
		}
	}
}
