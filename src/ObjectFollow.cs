/*
 * Each frame during a run, places this object behind the target at a fixed height with a 22-degree
 * X rotation. The trailing gap eases toward a goal chosen from the trigger flags and power-up
 * states. MegnetSmoke switches a static particle effect on or off to follow the magnet flag.
 */
using UnityEngine;

public class ObjectFollow : MonoBehaviour {
	private GameObject smoke;
	private GameObject mysprite;
	/// <summary>
	/// Shared particle system; it must be assigned before MegnetSmoke runs.
	/// </summary>
	public static ParticleSystem smokeI = null;
	public static	float smokeTime;
	public  static bool smoke_megnet;
	public static ObjectFollow self;
	public GameObject target;
	public bool isBigTrigger;
	public bool isSmallTrigger;
	private Transform _transform;
	public float distance;
	private float currentDistance;
	void Start () {
		self = this;
		_transform = transform;
		mysprite=transform.FindChild("mySprite").gameObject;
		mysprite.SetActive(true);
	}

   	void MegnetSmoke()
	{
		if(smoke_megnet)
		{
			// Emission is written only when it differs from smoke_megnet.
			if(!smokeI.enableEmission)
			{
				smokeI.enableEmission=true;
			}
		}
		else
		{
			if(smokeI.enableEmission)
			{
				smokeI.enableEmission=false;
			}
		}
	}
	void Update () 
	{
		if (Player.gameState == Constant.State_Ready)
		{
			return;
		}
		// While paused or after game over, the object stays where it is.
		if (Player.gameState == Constant.State_Pause || Player.gameState == Constant.State_Gameover)
		{
			//do nothing
		}
		else
		{
			if(Player.gameState==Constant.State_Ready)
			{
				distance=0;
				currentDistance=0;
			}
			else if(isBigTrigger)
			{
				distance =0.5f;
			}
			else if(isSmallTrigger)
			{
				distance =1;
			}
			else if(Player.self.chaSpeedUp||Player.powerup_jiasudai||Player.powerup_invincible||Player.powerup_jiasujiyou||Player.powerup_jinsuzhishen)
			{
				distance =4.5f;
			}
			else
			{
				distance =1.0f;
			}

			// Trigger distances are taken at once (factor 1). Otherwise the gap moves 1.5% of the
			// remaining difference per frame, so going from 1 to 4.5 adds about 0.05 in the first
			// frame.
			if (isBigTrigger || isSmallTrigger) {
				currentDistance+=(distance-currentDistance)*1f;
			} else {
				currentDistance+=(distance-currentDistance)*0.015f;
			}
			float y ;
			if (Player.IsReward) {
				y=52;
				// Quaternion.Lerp clamps its factor to 1, so 22 sets the rotation straight to 22
				// degrees about X.
				_transform.rotation = Quaternion.Lerp(_transform.rotation, Quaternion.Euler(22,0,0),22);
			} else {
				y=4.2f;
				_transform.rotation = Quaternion.Lerp(_transform.rotation, Quaternion.Euler(22,0,0),22);
			}
   			_transform.position = new Vector3(_transform.position.x,y, target.transform.position.z -4);
			// Reads the z just written, so the final z is target z - 4 - currentDistance.
			_transform.position = new Vector3(_transform.position.x,y, transform.position.z -currentDistance);
		}
		
	}
}
