using UnityEngine;

public class AniControl : MonoBehaviour {
// Use this for initialization
	bool IsInit;
	/// <summary>
	/// Starts in the aiming pose.
	/// </summary>
	void Start () 
	{
		animation.Play("aim1");
		string aniname = animation.name;
		Debug.Log("aaa:"+aniname);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// IsInit makes each clip start once per change of IsReward, not every frame.
		if(Player.IsReward)
		{
			if(!IsInit)
			{
				IsInit=true;
				animation.Play("shoot1");
			}
		}
		else
		{
			if(IsInit)
			{
				IsInit=false;
				animation.Play("aim1");
			}
		}
	}
	
	public void  a() {
		this.gameObject.GetComponent<Animation>().Play("walk");
	}
}
