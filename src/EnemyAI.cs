/*
 * Steers one AI car, the scene object named che1, sideways between five lane centres at x = −4.2,
 * −2.1, 0, 2.1 and 4.2, which are multiples of roadwide. In each normal-state frame an avoidance
 * pass runs first. It swerves the car while this object is 0–50 units ahead of the player. A click
 * pass follows: after a mouse click and a one-second delay, it moves the car to its nearest lane
 * centre. The passes share static flags with each other and with TriggerCheck. Both rotate the car
 * through the euler field, which the straightening step reads back.
 */
using UnityEngine;
using System.Collections;

public class EnemyAI : MonoBehaviour
{

    public int ID;//自身ID
    public bool isSleep;//是否睡眠
    /// <summary>
    /// Last yaw written by the move methods. AICarRotateToNomal eases this copy, so straightening
    /// starts from the angle the moves left, not from the transform.
    /// </summary>
    Vector3 euler;
    //------------------------------------------
    public bool isAI;//标记当前场景的是否为AI操控模式（变道，路线选择）

    GameObject _gameObject;
    GameObject player;
    Transform _transform;
    /// <summary>
    /// Cleared after the first avoidance frame so bis stays fixed for the whole swerve. It is set
    /// again once the object leaves the 0–50 window.
    /// </summary>
    bool isFirstCheck = true;
    float bis;
    /// <summary>
    /// These static flags are shared by every EnemyAI. The coroutine raises isBackToNearTrack and
    /// backToNearCheck together. The click pass clears backToNearCheck after classifying once, and
    /// clears isBackToNearTrack on arrival at a lane centre.
    /// </summary>
    public static bool isBackToNearTrack = false;
    public static bool backToNearCheck = false;
    /// <summary>
    /// 0 means no target; otherwise it holds one of the AILocate codes below.
    /// </summary>
    public static int backToNearState = 0;
    /// <summary>
    /// Points to whichever instance ran Start last.
    /// </summary>
    public static EnemyAI self = null;

    GameObject AICar;


    /// <summary>
    /// Lane spacing; 2 * roadwide = 4.2 is the outermost lane centre.
    /// </summary>
    float roadwide = 2.1f;

    /// <summary>
    /// State codes for the click pass, and only their distinctness matters. Each names an x band,
    /// which fixes both the target centre and the direction. LeftFirst, LeftThird, LeftFifth,
    /// RightSecond and RightFourth move right; the rest move left.
    /// </summary>
    const int AILocateLeftFirst = 11,
    AILocateLeftSecond = 12,
    AILocateLeftThird = 21,
    AILocateLeftFourth = 22,
    AILocateLeftFifth = 31,
    AILocateRightFirst = 32,
    AILocateRightSecond = 41,
    AILocateRightThird = 42,
    AILocateRightFourth = 51,
    AILocateRightFifth = 52;

    private void Start()
    {
        // The car moved is che1, not necessarily the object holding this script; _transform caches
        // che1's transform.
        AICar = GameObject.Find("che1");
        EnemyAI.self = this;
        _gameObject = gameObject;
        player = GameObject.FindWithTag("Player");
        _transform = AICar.transform;
        isFirstCheck = true;
    }

    void Update()
    {
        // Nothing runs unless this instance is AI-controlled and the game is in its normal state,
        // so a pause freezes a swerve midway.
        if (isAI && Player.gameState == Constant.State_Normal)
        {
            // Avoidance runs before the click pass. While TriggerCheck.isClickAI is set, it only
            // straightens the car and leaves steering to the click pass.
            UnClickedAICarMoveAndRotate();
            ClickedAICarMoveAndRotate();
        }
    }

    //当AI操控下的AiCar在前方出现有障碍物时控制其车身变道移动;否则回位
    void UnClickedAICarMoveAndRotate()
    {
        if (Player.powerup_invincible || TriggerCheck.isClickAI)
        {
            // Invincibility or a click cancels avoidance, and the yaw is eased back toward
            // straight.
            AICarRotateToNomal();
        }
        // Avoidance begins only once Player.distance exceeds 1000.
        if (Player.distance > 1000 && !Player.powerup_invincible && !TriggerCheck.isClickAI)
        {
            // How far this script's object is ahead of the player along z; the value turns
            // negative once it falls behind.
            float dis = _gameObject.transform.position.z - player.transform.position.z;
            if (dis < 50 && dis > 0)//在距离AiCar前方50以内的正前方出现障碍物
            {
                if (isFirstCheck)//只使其执行一次避让（左或右）
                {
                    isFirstCheck = false;
                    // The sign of bis picks the direction: 0 or more steers toward −x, negative
                    // steers toward +x.
                    bis = _transform.position.x - player.transform.position.x;
                }
                // Each frame moves x by 2·deltaTime (about 0.033 at 60 fps) until the outer centre
                // at ±4.2 is reached.
                if (_transform.position.x > -2 * roadwide && bis >= 0)
                {
                    AICarLeftMove(345, 2f);
                }
                else if (_transform.position.x < 2 * roadwide && bis < 0)
                {
                    AICarRightMove(15, 2f);
                }
                // At or past an outer lane centre the car is straightened while still inside the
                // window.
                if (_transform.position.x >= 2 * roadwide || _transform.position.x <= -2 * roadwide)//修正
                {
                    AICarRotateToNomal();
                }
            }
            else
            {
                // Leaving the window re-arms the one-time side choice.
                isFirstCheck = true;
                AICarRotateToNomal();
            }
        }
    }

    void ClickedAICarMoveAndRotate()
    {
        if (TriggerCheck.isClickAI)
        {
            if (isBackToNearTrack)
            {
                // Classification runs once per click, and the band holding x picks the nearer
                // centre. x = −3.5 lies in (−3.9, −3.15], giving LeftSecond with target −4.2. x =
                // −2.8 gives LeftThird with target −2.1. An x in a gap, such as −0.1 or −4.0,
                // leaves backToNearState unchanged.
                if (backToNearCheck)
                {
                    backToNearCheck = false;
                    float position_x = AICar.transform.position.x;
                    if (position_x < -4.5f)
                    {
                        backToNearState = AILocateLeftFirst;
                    }
                    else if (position_x > -3.9f && position_x <= -3.15f)
                    {
                        backToNearState = AILocateLeftSecond;
                    }
                    else if (position_x > -3.15f && position_x < -2.4f)
                    {
                        backToNearState = AILocateLeftThird;
                    }
                    else if (position_x > -1.8f && position_x <= -1.05f)
                    {
                        backToNearState = AILocateLeftFourth;
                    }
                    else if (position_x > -1.05f && position_x < -0.3f)
                    {
                        backToNearState = AILocateLeftFifth;
                    }
                    else if (position_x > 0.3f && position_x <= 1.05f)
                    {
                        backToNearState = AILocateRightFirst;
                    }
                    else if (position_x > 1.05f && position_x < 1.8f)
                    {
                        backToNearState = AILocateRightSecond;
                    }
                    else if (position_x > 2.4f && position_x <= 3.15f)
                    {
                        backToNearState = AILocateRightThird;
                    }
                    else if (position_x > 3.15f && position_x < 3.9f)
                    {
                        backToNearState = AILocateRightFourth;
                    }
                    else if (position_x > 4.5f)
                    {
                        backToNearState = AILocateRightFifth;
                    }

                }
                // Each state steers at 1.5 units/s under a 10° or 350° yaw cap, and stops steering
                // once x reaches or crosses its target.
                if (backToNearState == AILocateLeftFirst)
                {
                    if (AICar.transform.position.x < -4.2f)//车右移
                    {
                        AICarRightMove(10, 1.5f);
                    }
                }
                else if (backToNearState == AILocateLeftSecond)
                {
                    if (AICar.transform.position.x > -4.2f)//车左移
                    {
                        AICarLeftMove(350, 1.5f);
                    }
                }
                else if (backToNearState == AILocateLeftThird)
                {
                    if (AICar.transform.position.x < -2.1f)//车右移
                    {
                        AICarRightMove(10, 1.5f);
                    }
                }
                else if (backToNearState == AILocateLeftFourth)
                {
                    if (AICar.transform.position.x > -2.1f)//车左移
                    {
                        AICarLeftMove(350, 1.5f);
                    }
                }
                else if (backToNearState == AILocateLeftFifth)
                {
                    if (AICar.transform.position.x < 0)//车右移
                    {
                        AICarRightMove(10, 1.5f);
                    }
                }
                else if (backToNearState == AILocateRightFirst)
                {
                    if (AICar.transform.position.x > 0)//车左移
                    {
                        AICarLeftMove(350, 1.5f);
                    }
                }
                else if (backToNearState == AILocateRightSecond)
                {
                    if (AICar.transform.position.x < 2.1f)//车右移
                    {
                        AICarRightMove(10, 1.5f);
                    }
                }
                else if (backToNearState == AILocateRightThird)
                {
                    if (AICar.transform.position.x > 2.1f)//车左移
                    {
                        AICarLeftMove(350, 1.5f);
                    }
                }
                else if (backToNearState == AILocateRightFourth)
                {
                    if (AICar.transform.position.x < 4.2f)//车右移
                    {
                        AICarRightMove(10, 1.5f);
                    }
                }
                else if (backToNearState == AILocateRightFifth)
                {
                    if (AICar.transform.position.x > 4.2f)//车左移
                    {
                        AICarLeftMove(350, 1.5f);
                    }
                }
                // Arriving within 0.01 of any lane centre ends the pass and clears the state;
                // until then steering continues every frame.
                if (Mathf.Abs(AICar.transform.position.x - (-4.2f)) <= 0.01f ||
                Mathf.Abs(AICar.transform.position.x - (-2.1f)) <= 0.01f ||
                Mathf.Abs(AICar.transform.position.x - (0f)) <= 0.01f ||
                Mathf.Abs(AICar.transform.position.x - (2.1f)) <= 0.01f ||
                Mathf.Abs(AICar.transform.position.x - (4.2f)) <= 0.01f)
                {
                    isBackToNearTrack = false;
                    backToNearState = 0;
                }
            }
            else
            {
                // After a click but before the delayed flags rise, the car is only straightened.
                AICarRotateToNomal();
            }
        }
    }

    //车左移动
    void AICarLeftMove(int angle, float speed)
    {
        // Turns the yaw down 5° per call, clamped at angle, then slides x left by deltaTime·speed.
        // C# % keeps the sign, so yaw 0 gives −5, which is ≤ 345 and snaps to 345. From 355 the
        // yaw goes to 350, then clamps at 345.
        euler = AICar.transform.localEulerAngles;
        euler.y = (euler.y - 5) % 360;
        if (euler.y <= angle)
        {
            euler.y = angle;
        }
        AICar.transform.localEulerAngles = euler;
        // Only x changes; y and z are written back unchanged.
        AICar.transform.position = new Vector3(AICar.transform.position.x - Time.deltaTime * speed * 1f, AICar.transform.position.y, AICar.transform.position.z);
    }

    //车右移动
    void AICarRightMove(int angle, float speed)
    {
        // Mirror of the left move. From yaw 0 the yaw climbs 5, then 10, then caps at 15. A yaw of
        // 350 becomes 355, which is ≥ 15, so it is set to 15 at once.
        euler = AICar.transform.localEulerAngles;
        euler.y = (euler.y + 5) % 360;
        if (euler.y >= angle)
        {
            euler.y = angle;
        }
        AICar.transform.localEulerAngles = euler;
        AICar.transform.position = new Vector3(AICar.transform.position.x + Time.deltaTime * speed * 1f, AICar.transform.position.y, AICar.transform.position.z);
    }

    //回位
    void AICarRotateToNomal()
    {
        // Eases the cached yaw toward 0 when it is 15 or less, or toward 360 when it is 345 or
        // more. Each of 100 steps closes 2% of the gap, so 0.98^100 ≈ 13% of the deviation remains
        // and 15 becomes about 2. A yaw strictly between 15 and 345 is left alone.
        int i;
        if (euler.y <= 15)
        {
            for (i = 0; i < 100; i++)
            {
                euler.y += (0 - euler.y) * 0.02f;
                // All 100 writes happen within one frame, so only the last value shows.
                _transform.localEulerAngles = euler;
            }
        }

        if (euler.y >= 345)
        {
            for (i = 0; i < 100; i++)
            {
                euler.y += (360 - euler.y) * 0.02f;
                _transform.localEulerAngles = euler;
            }
        }
    }

    /// <summary>
    /// A click on the AI car sends it back to the nearest lane centre.
    /// </summary>
    void OnMouseDown()
    {
        // Clicks count only on AI-controlled cars.
        if (isAI)
        {
            TriggerCheck.isClickAI = true;
            StartCoroutine(AIBackToNearTrack());
        }
    }

    public IEnumerator AIBackToNearTrack()
    {
        // During this second the click pass only straightens the car.
        yield return new WaitForSeconds(1.0f);
        isBackToNearTrack = true;
        backToNearCheck = true;
    }
}
