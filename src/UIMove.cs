/*
 * Slides a UI element's local position by movespeed units per frame, along X or, when target_X is
 * 0, along Y, until it passes the target. Movement can begin after a start delay. At the end the
 * element either snaps to its target or, with cyclemove, jumps back to its initial position and
 * starts again two seconds later.
 */
using UnityEngine;
using System.Collections;

	public class UIMove : MonoBehaviour
	{
		private Transform _transform;
		public float init_X;
		public float target_X;
		public float init_Y;
		public float target_Y;
		public float movespeed=10;
		public float startdelaytime=0;
		public bool cyclemove=false;
		public bool startmove=true;
		public int moveDir=1;     //1 x y += ,  -1 x y -=
		void Start () 
		{
			_transform=transform;
			// A positive delay holds the movement until the coroutine sets startmove.
			if(startdelaytime>0)
			{
				startmove=false;
				StartCoroutine(SetStartmoveTure(startdelaytime));
			}
			else
			{
				startdelaytime=0;
				startmove=true;
			}
		}

		void Update () 
		{
			move();
		
		}

		private void move()
		{
			if(startmove)
			{
				// Multiplying both sides by moveDir lets one < test work in both directions: with
				// moveDir -1, x 100 and target 20, -100 < -20 holds, so x falls by movespeed each
				// frame. A zero target marks that axis as unused.
				if(target_X!=0 && _transform.localPosition.x*moveDir<target_X*moveDir)
				{
					_transform.localPosition=new Vector3(_transform.localPosition.x+moveDir*movespeed,_transform.localPosition.y,_transform.localPosition.z);
				}
				else if(target_Y!=0 && _transform.localPosition.y*moveDir<target_Y*moveDir)
				{
					_transform.localPosition=new Vector3(_transform.localPosition.x,_transform.localPosition.y+moveDir*movespeed,_transform.localPosition.z);
				}
				else
				{
					startmove=false;		

					if(cyclemove)
					{
						// Only nonzero initial values are restored.
						if(init_X!=0)
						_transform.localPosition=new Vector3(init_X,_transform.localPosition.y,_transform.localPosition.z);
						if(init_Y!=0)  
						_transform.localPosition=new Vector3(_transform.localPosition.x,init_Y,_transform.localPosition.z);
						StartCoroutine(SetStartmoveTure(2.0f));
					}
					else
					{
						// Snapping to a target happens only when the matching init value is
						// nonzero.
						if(init_X!=0)
						_transform.localPosition=new Vector3(target_X,_transform.localPosition.y,_transform.localPosition.z);
						else if(init_Y!=0)  
						_transform.localPosition=new Vector3(_transform.localPosition.x,target_Y,_transform.localPosition.z);
					}
				}
			}
		}
		
		IEnumerator SetStartmoveTure(float time)
		{
			yield return new WaitForSeconds(time);
           	startmove=true;
		}
	}
