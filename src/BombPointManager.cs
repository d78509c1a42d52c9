/*
 * Spawns one round of ground objects ahead of the Player each time the static IsPointStart flag is
 * raised while PlaneMove.PlaneState is 2, for at most PointTotalTimes rounds. Each round destroys
 * whatever the shared pointObject array still holds and refills it, and PlaneBombManager reads
 * slots 0 to 2 of that array as bomb targets.
 */
using UnityEngine;

public class BombPointManager : MonoBehaviour {
	public GameObject bombpoint;
	public GameObject BombT;
	public GameObject Bomb;
	public static GameObject[] pointObject  = new GameObject[5];
	public static bool IsPointStart = false;
	public static int PointTimes = 0;
	public static int PointTotalTimes = 6;
	int flg =1;
	public GameObject boxcube;
	public GameObject targetPlayer;
	
	/// <summary>
	/// Each row is one round: columns 0 to 2 are the x positions of the three markers and column 3
	/// is the x position of the Bomb, where 100 means no Bomb that round. PointTimes is raised
	/// before indexing, so round n reads row n-1.
	/// </summary>
	float[,] pointposition = new float[6,4] {
		{-4.2f,0,2.1f,-2.1f}, 
		{-4.2f,-2.1f,2.1f,4.2f},
		{-2.1f,0,2.1f,100},
		{-2.1f,0,4.2f,2.1f},
		{-4.2f,0,2.1f,100},
		{-2.1f,-4.2f,4.2f,0}
		};
	float[,] pointposition2 = new float[6,4] {
		{-2.1f,-4.2f,4.2f,0}, 
		{-4.2f,0,2.1f,100},
		{-2.1f,0,4.2f,2.1f},
		{-4.2f,-2.1f,2.1f,4.2f},
		{-2.1f,0,2.1f,100},
		{-4.2f,0,2.1f,-2.1f}	
		};
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(IsPointStart)
		{
			if(PlaneMove.PlaneState == 2 && PointTimes < PointTotalTimes)
			{
				// Clearing the flag first makes each raise spawn exactly one round.
				IsPointStart = false;
				PointTimes++;
				flg ++;
				for(int i =0;i<pointObject.Length;i++)
				{
					if(pointObject[i] != null)
					{
						Destroy(pointObject[i]);
					}
				}
				
				float[] values = new float[5];
				// Random.Range with int arguments excludes 10, so 5 to 9 out of 0 to 9 pick the
				// first table, an even chance.
				bool lieFlg = Random.Range(0,10)>4?true:false;
				for(int i =0;i<4;i++)
				{
					if(lieFlg)
					{
						values[i] = pointposition[PointTimes-1,i];
					}
					else
					{
						values[i] = pointposition2[PointTimes-1,i];
					}
				}
				
				pointObject[0] = (GameObject)Instantiate(bombpoint, new Vector3(values[0],GameObject.Find("Player").transform.position.y +0.1f,GameObject.Find("Player").transform.position.z+50),Quaternion.Euler(0, 0, 0f) );
				pointObject[1] = (GameObject)Instantiate(bombpoint, new Vector3(values[1],GameObject.Find("Player").transform.position.y +0.1f,GameObject.Find("Player").transform.position.z+50),Quaternion.Euler(0, 0, 0f) );
				pointObject[2] = (GameObject)Instantiate(bombpoint, new Vector3(values[2],GameObject.Find("Player").transform.position.y+0.1f,GameObject.Find("Player").transform.position.z+50),Quaternion.Euler(0, 0, 0f) );
				// Row 2 of pointposition and row 1 of pointposition2 hold 100 here, so those
				// rounds create no Bomb.
				if(values[3] != 100){
					pointObject[3] = (GameObject)Instantiate(Bomb, new Vector3(values[3],GameObject.Find("Player").transform.position.y,GameObject.Find("Player").transform.position.z+50),Quaternion.Euler(0, 0, 0f) );
				}
				pointObject[4] = (GameObject)Instantiate(boxcube, new Vector3(0f,GameObject.Find("Player").transform.position.y,GameObject.Find("Player").transform.position.z+40),Quaternion.Euler(0, 0, 0f) );
				for(int i =0;i<pointObject.Length;i+=1)
				{
					if(pointObject[i]!=null){
						pointObject[i].SetActive(true);
					}
				}
			}
		}
	}
}
