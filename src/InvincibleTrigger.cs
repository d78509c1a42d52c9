/*
 * On player contact while Player.powerupTime ≤ 0, starts a 5-second smoke effect, shows the
 * invincible UI, and frees ItemManager's slot. It also ends the forced first draw and has
 * JiasuManager spawn its collider cars.
 */
using UnityEngine;

public class InvincibleTrigger : MonoBehaviour
{
    private GameObject player;

    private void Start()
    {
        player = UnityEngine.GameObject.Find("Player");
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && Player.powerupTime <= 0f)
        {
            ObjectFollow.smokeTime = 5f;
            ObjectFollow.smoke_megnet = true;
            SoundsManager.self.PlayWuDi();
            MainGameUI.self.GetInvincible();
            if (Player.powerup_invincible == true)
            {
                Destroy(gameObject);
                ItemManager.ItemId = 0;
                Player.AddItem(1);
            }
            else
            {
                Destroy(gameObject);
                ItemManager.ItemId = 0;
                Player.AddItem(1);
            }
            ItemManager.isFirst=false;
            JiasuManager.self.JiasuStart();
        }
    }
    void setRewardTrue()
    {
        Debug.Log("1111111111aaaaaaaaaaaaaaaaaa");
    }
}
