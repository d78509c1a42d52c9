/*
 * Moves an enemy or similar object forward along z each frame at the shared static speed, scaled
 * by the player's ratio. It recycles the object through EnemyManager or CoinInit once the player
 * has passed it or it leaves the lanes. Nothing moves outside the playing state. When the player's
 * life reaches zero, enemies behind the player are put to sleep unless invincibility is active.
 */
using UnityEngine;

public class Move : MonoBehaviour {
	
	private Transform _transform;
	private GameObject player;
	private GameObject _gameObject;
	public static float speed = 30f;
	public bool isEnemy = true;
	void Start () {
		_transform = transform;
		_gameObject = gameObject;
		player = GameObject.Find("Player");
	}
	
	void Update () {
		if(Player.gameState == Constant.State_Ready) return;
		if(Player.gameState == Constant.State_Pause || Player.gameState == Constant.State_Gameover) return;
		
		// The coin tags are tested first, so coins skip movement and never reach the EnemyAI
		// lookup.
		if(_transform.tag != "Coin" && _transform.tag !="coin2" && _transform.tag != "coin3" && !GetComponent<EnemyAI>().isSleep){
  			// The step is speed × deltaTime × ratio, with the ratio floored at 0.5. With
  			// speed 30, a 0.02 s frame and a ratio of 0.3, that is 30 × 0.02 × 0.5 = 0.3 units.
  			_transform.position = new Vector3(_transform.position.x,_transform.position.y,_transform.position.z + speed * Time.deltaTime * (Player.self.GetRatio() < 0.5f ? 0.5f : Player.self.GetRatio()));
		}
		// With the player at z 100, this fires at z 88 or less, or below z 95 while
		// TriggerCheck.isTrigger is set.
		if(_transform.position.z <= player.transform.position.z - 12 || (TriggerCheck.isTrigger && _transform.position.z + 5 < player.transform.position.z)){
			if(_gameObject.tag == "Enemy" && GetComponent<EnemyAI>().isAI){
				TriggerCheck.isClickAI = false;
			}
			
			if(isEnemy && GetComponent<EnemyAI>().ID <= 17) {
				EnemyManager.self.ResetEnemey(_gameObject);
			} else if(_transform.tag == "Coin"){
				if(_transform.GetComponent<CoinTrigger>().id == 4 && !Player.IsPlane){
					CoinInit.self.ResetPosition(1);
					// The return skips the lane and life checks for this frame.
					return;
				}
			} else if(_transform.tag == "coin2"){
				if(_transform.GetComponent<CoinTrigger>().id == 4 && !Player.IsPlane){
					CoinInit.self.ResetPosition(2);
					return;
				}
			}else if(_transform.tag == "coin3"){
				if(_transform.GetComponent<CoinTrigger>().id == 4 && !Player.IsPlane){
					CoinInit.self.ResetPosition(3);
					return;
				}
			}
  		}
		if(_transform.position.x < -5 || _transform.position.x > 5){
			if(_transform.tag == "Enemy" && GetComponent<EnemyAI>().ID != 100){
				EnemyManager.self.ResetEnemey(_gameObject);
			}
		}
		
		if(Player.life <= 0){
			if(_transform.position.z < player.transform.position.z){
				if(_transform.tag == "Enemy" && !Player.powerup_invincible){
					GetComponent<EnemyAI>().isSleep = true;
				}
			}
		}
	}
}
