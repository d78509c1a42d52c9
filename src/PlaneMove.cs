using UnityEngine;
using System.Collections;

/// <summary>
/// The bomber of the plane stage. PlaneState: 0 waiting, 1 coming, 2 bombing, 3 shot down, 4 climbing back.
/// </summary>
public class PlaneMove : MonoBehaviour
{
    public static int PlaneState = 0;
    public static int PlanebeAttacttimes = 0;

    private Transform _transform;
    private GameObject player;
    private int nextStage;
    private bool falling;

    /// <summary>
    /// Parked height, post height and the post's lead on the player.
    /// </summary>
    private float parkY = 60f;
    private float postY = 6f;
    private float ahead = 30f;

    void Start()
    {
        PlaneState = 0;
        PlanebeAttacttimes = 0;
        _transform = transform;
        player = GameObject.Find("Player");
        nextStage = 1500;
    }

    void Update()
    {
        float y = _transform.position.y;
        // It comes down to its post in about 2 s, and climbs back just as fast.
        float climb = (parkY - postY) / 2f * Time.deltaTime;
        if (PlaneState == 0)
        {
            y = parkY;
            if (Player.gameState == Constant.State_Normal && Player.distance >= nextStage)
            {
                nextStage += 3000;
                Player.IsPlane = true;
                PlanebeAttacttimes = 0;
                BombPointManager.PointTimes = 0;
                PlaneState = 1;
            }
        }
        else if (PlaneState == 1)
        {
            y = Mathf.Max(y - climb, postY);
            if (y == postY)
            {
                PlaneState = 2;
                BombPointManager.IsPointStart = true;
            }
        }
        else if (PlaneState == 2)
        {
            y = postY;
        }
        else if (PlaneState == 3)
        {
            if (!falling)
            {
                falling = true;
                StartCoroutine(Reward());
            }
            y -= climb;
            if (y < -10f)
            {
                // It climbs back to its park, so a missile lodged in it stays inside.
                falling = false;
                PlaneState = 4;
            }
        }
        else if (PlaneState == 4)
        {
            Player.IsPlane = false;
            y = Mathf.Min(y + climb, parkY);
            if (y == parkY)
            {
                PlaneState = 0;
            }
        }
        _transform.position = new Vector3(0f, y, player.transform.position.z + ahead);
    }

    /// <summary>
    /// The shot-down plane gives 7 s of the reward stage: car, coins and camera raised.
    /// </summary>
    IEnumerator Reward()
    {
        Player.rewardY = 48f;
        Player.IsReward = true;
        CoinInit.self.ResetPosition(1);
        CoinInit.self.ResetPosition(2);
        CoinInit.self.ResetPosition(3);
        yield return new WaitForSeconds(7f);
        Player.IsReward = false;
    }
}
