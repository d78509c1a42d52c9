using UnityEngine;

/// <summary>
/// Race HUD: the on-screen steering buttons and the start of the timed power-ups picked up on the road.
/// </summary>
public class MainGameUI : MonoBehaviour
{
    public static MainGameUI self;

    /// <summary>
    /// Set by the buttons for one frame; Controller reads them like the A and D keys.
    /// </summary>
    public static bool leftPress = false;
    public static bool leftRelease = false;
    public static bool rightPress = false;
    public static bool rightRelease = false;

    void Awake()
    {
        self = this;
    }

    void OnLeftPress()
    {
        leftPress = true;
    }

    void OnLeftRelease()
    {
        leftRelease = true;
    }

    void OnRightPress()
    {
        rightPress = true;
    }

    void OnRightRelease()
    {
        rightRelease = true;
    }

    void LateUpdate()
    {
        leftPress = false;
        leftRelease = false;
        rightPress = false;
        rightRelease = false;
    }

    /// <summary>
    /// Each lasts 5 s plus 0.2 s per upgrade level: 0 magnet, 2 invisibility, 3 invincibility.
    /// </summary>
    public void GetMegnet()
    {
        Player.powerup_megnet = true;
        Player.powerupTime = 5f + UpGradeStart.UpGradeLevel[0] * 0.2f;
        ItemManager.itemDelayTime = 5f;
    }

    public void GetInvisible()
    {
        Player.powerup_invisible = true;
        Player.powerupTime = 5f + UpGradeStart.UpGradeLevel[2] * 0.2f;
        ItemManager.itemDelayTime = 5f;
    }

    public void GetInvincible()
    {
        Player.powerup_invincible = true;
        Player.powerupInvincibleShow = true;
        Player.powerupTime = 5f + UpGradeStart.UpGradeLevel[3] * 0.2f;
        ItemManager.itemDelayTime = 5f;
    }
}
