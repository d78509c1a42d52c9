/*
 * Shows a field of eight cloud objects around this object while Player.IsReward is set and hides
 * them otherwise. Start parks every cloud 7 units behind its parent and hides it. The first
 * rewarded frame runs init, which tilts this object to 20 degrees about x, shows the clouds and
 * places them 15 or 30 units ahead. Each later rewarded frame moves any cloud that has fallen
 * behind back to 30 ahead. The first frame without the reward runs recover, which hides the clouds
 * again and tilts to 35 degrees.
 */
using UnityEngine;

public class Creatcloud : MonoBehaviour {
// Use this for initialization
	private Transform _transform;
	private GameObject player;
	private GameObject _gameObject;
	/// <summary>
	/// IsInit makes init and recover run once per change of Player.IsReward instead of every frame.
	/// </summary>
	bool IsInit;
	public GameObject cloud1;
	public GameObject cloud2;
	public GameObject cloud3;
	public GameObject cloud4;
	public GameObject cloud5;
	public GameObject cloud6;
	public GameObject cloud7;
	public GameObject cloud8;
	void Start () 
	{
		_transform = gameObject.transform;
		_gameObject = gameObject;
		player = GameObject.Find("Player");
		// Offsets are added to the parent's world position, so they are world units and ignore the
		// parent's rotation.
		cloud1.transform.position = cloud1.transform.parent.position + new Vector3(-4f,-0.5f,-7f);
		cloud2.transform.position = cloud2.transform.parent.position + new Vector3(4f,-0.5f,-7f);
		cloud3.transform.position = cloud3.transform.parent.position +  new Vector3(-4f,-0.5f,-7f);
		cloud4.transform.position = cloud4.transform.parent.position + new Vector3(4f,-0.5f,-7f);
		cloud5.transform.position =cloud5.transform.parent.position + new Vector3(-12f,-1f,-7f);
		cloud6.transform.position =cloud6.transform.parent.position + new Vector3(-12f,-1f,-7f);
		cloud7.transform.position = cloud7.transform.parent.position + new Vector3(12f,-1f,-7f);
		cloud8.transform.position = cloud8.transform.parent.position + new Vector3(12f,-1f,-7f);
		SetCloudActive(false);
		
		Debug.Log("_transform.position.z:"+_transform.position.z);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Player.IsReward)
		{
			init();
			// This test reads localPosition in the parent's space, while the reset writes a world
			// position. Nothing in this class moves the clouds between resets.
			if(cloud1.transform.localPosition.z <-2.5f)
			{
				cloud1.transform.position = cloud1.transform.parent.position + new Vector3(-4f,-0.5f,30f);
			}
			if(cloud2.transform.localPosition.z <-2.5f)
			{
				cloud2.transform.position = cloud2.transform.parent.position + new Vector3(4f,-0.5f,30f);
			}
			if(cloud3.transform.localPosition.z <-2.5f)
			{
				cloud3.transform.position = cloud3.transform.parent.position + new Vector3(-4f,-0.5f,30f);
			}
			if(cloud4.transform.localPosition.z <-2.5f)
			{
				cloud4.transform.position = cloud4.transform.parent.position + new Vector3(4f,-0.5f,30f);
			}
			if(cloud5.transform.localPosition.z <-2.5f)
			{
				cloud5.transform.position = cloud5.transform.parent.position + new Vector3(-12f,-1f,30f);
			}
			if(cloud6.transform.localPosition.z <-2.5f)
			{
				cloud6.transform.position = cloud6.transform.parent.position + new Vector3(-12f,-1f,30f);
			}
			if(cloud7.transform.localPosition.z <-2.5f)
			{
				cloud7.transform.position =cloud7.transform.parent.position +  new Vector3(12f,-1f,30f);
			}
			if(cloud8.transform.localPosition.z<-2.5f)
			{
				cloud8.transform.position = cloud8.transform.parent.position + new Vector3(12f,-1f,30f);
			}
		}
		else
		{
			recover();
		}
	}
	
	void init()
	{
		if(!IsInit)
		{
			IsInit=true;
			// Quaternion.Lerp clamps t to 0..1, so a t of 15 sets the rotation straight to 20
			// degrees about x instead of easing toward it.
			_transform.rotation = Quaternion.Lerp(_transform.rotation,Quaternion.Euler(20,0,0),15);
			SetCloudActive(true);
			// Clouds 1, 2, 5 and 7 start 15 ahead and clouds 3, 4, 6 and 8 start 30 ahead, so they
			// arrive in two staggered rows.
			cloud1.transform.position = cloud1.transform.parent.position + new Vector3(-4f,-0.5f,15f);
			cloud2.transform.position = cloud2.transform.parent.position + new Vector3(4f,-0.5f,15f);
			cloud3.transform.position = cloud3.transform.parent.position + new Vector3(-4f,-0.5f,30f);
			cloud4.transform.position = cloud4.transform.parent.position + new Vector3(4f,-0.5f,30f);
			cloud5.transform.position =cloud5.transform.parent.position + new Vector3(-12f,-1f,15f);
			cloud6.transform.position =cloud6.transform.parent.position + new Vector3(-12f,-1f,30f);
			cloud7.transform.position = cloud7.transform.parent.position + new Vector3(12f,-1f,15f);
			cloud8.transform.position = cloud8.transform.parent.position + new Vector3(12f,-1f,30f);
		}
	}
	void recover()
	{
		if(IsInit)
		{
			IsInit=false;
			// As in init, the clamped Lerp sets the rotation at once, here to 35 degrees.
			_transform.rotation = Quaternion.Lerp(_transform.rotation,Quaternion.Euler(35,0,0),15);
			SetCloudActive(false);
			cloud1.transform.position = cloud1.transform.parent.position + new Vector3(-4f,-0.5f,-7f);
			cloud2.transform.position = cloud2.transform.parent.position + new Vector3(4f,-0.5f,-7f);
			cloud3.transform.position = cloud3.transform.parent.position + new Vector3(-4f,-0.5f,-7f);
			cloud4.transform.position = cloud4.transform.parent.position + new Vector3(4f,-0.5f,-7f);
			cloud5.transform.position =cloud5.transform.parent.position + new Vector3(-12f,-1f,-7f);
			cloud6.transform.position =cloud6.transform.parent.position + new Vector3(-12f,-1f,-7f);
			cloud7.transform.position = cloud7.transform.parent.position + new Vector3(12f,-1f,-7f);
			cloud8.transform.position = cloud8.transform.parent.position + new Vector3(12f,-1f,-7f);
		}
	}
	/// <summary>
	/// Every cloud field is dereferenced here and above, so all eight must be assigned in the
	/// inspector.
	/// </summary>
	void SetCloudActive(bool active)
	{
		cloud1.SetActive(active);
		cloud2.SetActive(active);
		cloud3.SetActive(active);
		cloud4.SetActive(active);
		cloud5.SetActive(active);
		cloud6.SetActive(active);
		cloud7.SetActive(active);
		cloud8.SetActive(active);
	}
}
