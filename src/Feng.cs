/*
 * Hides its object once GetRatio falls below dMaxSpeed with powerup_jiasudai off; while inactive
 * it gets no Update.
 */
using UnityEngine;

public class Feng : MonoBehaviour
{

    void Update()
    {
        if (Player.self.GetRatio() < Player.self.dMaxSpeed && Player.powerup_jiasudai == false)
        {
            gameObject.SetActive(false);
        }
    }
}
