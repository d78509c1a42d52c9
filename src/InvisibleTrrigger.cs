/*
 * On player contact while Player.powerupTime ≤ 0, plays a sound, shows the invisible UI, and frees
 * ItemManager's slot.
 */
using UnityEngine;

public class InvisibleTrrigger : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && Player.powerupTime <= 0f)
        {
            SoundsManager.self.PlayYinshen();
            MainGameUI.self.GetInvisible();
            Destroy(gameObject);
            ItemManager.ItemId = 0;
            Player.AddItem(1);
        }
    }
}
