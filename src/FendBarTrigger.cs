/*
 * On player contact while Player.powerupTime ≤ 0, grants the fend flag, sets the next item delay
 * to 8, and frees ItemManager's slot.
 */
using UnityEngine;

public class FendBarTrigger : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && Player.powerupTime <= 0f)
        {
            Player.powerup_fend = true;
            SoundsManager.self.PlayGetItem();
            ItemManager.itemDelayTime = 8;
            Destroy(gameObject);
            ItemManager.ItemId = 0;
            Player.AddItem(1);
        }
    }
}
