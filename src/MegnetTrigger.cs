/*
 * On player contact while Player.powerupTime ≤ 0, plays the pickup sound, shows the magnet UI, and
 * frees ItemManager's slot.
 */
using UnityEngine;

public class MegnetTrigger : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && Player.powerupTime <= 0f)
        {
            SoundsManager.self.PlayGetItem();
            MainGameUI.self.GetMegnet();

            Destroy(this.gameObject);
            ItemManager.ItemId = 0;
            Player.AddItem(1);
        }
    }
}
