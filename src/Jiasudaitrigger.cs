/*
 * On contact while Player.powerupTime ≤ 0, sets the strip flag and a powerup time of 5 s plus 0.2
 * s per UpGradeLevel[1] level, so level 5 gives 6 s. It then frees the item slot with a delay of
 * 5.
 */
using UnityEngine;

public class Jiasudaitrigger : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && Player.powerupTime <= 0f)
        {
            SoundsManager.self.Playjiasudai();
            if (Player.powerup_jiasudai == true)
            {
                Player.powerupTime = 5f + UpGradeStart.UpGradeLevel[1]*0.2f;
                ItemManager.itemDelayTime = 5f;
                ItemManager.ItemId = 0;
                Player.AddItem(1);
            }
            else
            {
                Player.powerup_jiasudai = true;
                Player.powerupTime = 5f + UpGradeStart.UpGradeLevel[1] * 0.2f;
                ItemManager.itemDelayTime = 5f;
                ItemManager.ItemId = 0;
                Player.AddItem(1);
            }


        }
    }
}
