/*
 * Drives the player car forward and between five lanes, tilts the body and wheels, and feeds the
 * effect and overtaking logic. Update moves the car unless the game is in the Ready state, then
 * sets the spark flags. MoveAndRotate advances z, reads input through KeyCodeControl into
 * buttonState (0 idle, 1 left held, 2 right held, 3 both), and slides the car sideways while a
 * side is held, recomputing track. After release, moveLeft or moveRight slides the car to the
 * centre of the current track. Each lane change while steering starts a coroutine that asks
 * EnemyManager whether a car was passed.
 */
using UnityEngine;
using System.Collections;

public class Controller : MonoBehaviour
{
    public float roadWide = 2.1f; // 一条路的宽度
    /// <summary>
    /// Lane number 1 to 5. The lane centre is (track - 3) * roadWide, so track 1 is at x -4.2 and
    /// track 5 is at 4.2.
    /// </summary>
    public int track = 3; // 几个状态
    public static Controller self = null;

    private Transform _transform;

    public static int preButtonState = 0; // 上一个是什么状态
    public static int buttonState = 0; // 当前的状态

    public static bool moveLeft = false;
    public static bool moveRight = false;
    private int preTrack;
    /// <summary>
    /// Lateral speed in units per second before the ratio factor; set to 7 in Start.
    /// </summary>
    private float moveOfPress; // 每次移动的距离
    void Start()
    {
        audio_fadongji = GetComponent<AudioSource>();
        preButtonState = 0; // 表示不移动
        buttonState = 0;
        moveLeft = false;
        moveRight = false;
        moveOfPress = 7;
        // Assigned in Start rather than Awake, so scripts reading Controller.self before this
        // Start runs see null.
        self = this;
        _transform = transform;
        player = gameObject;
        Debug.Log("jumpY0:" + jumpY);

        // aa records the starting height, and jumpY is 1.5 above it.
        aa = _transform.position.y;
        jumpY = aa + 1.5f;
        // The four wheels are looked up under Player.selectedCar's "car" child; a missing child
        // throws here.
        transform_WL1 = ((Transform)Player.selectedCar.transform.FindChild("car").transform.FindChild("WheelL1")).transform;
        transform_WL2 = ((Transform)Player.selectedCar.transform.FindChild("car").transform.FindChild("WheelL2")).transform;
        transform_WR1 = ((Transform)Player.selectedCar.transform.FindChild("car").transform.FindChild("WheelR1")).transform;
        transform_WR2 = ((Transform)Player.selectedCar.transform.FindChild("car").transform.FindChild("WheelR2")).transform;
    }
    public GameObject chaoCheSparks;
    public GameObject playeraddScore;
    GameObject a;
    public static GameObject player;
    void Update()
    {
        // In the Ready state, movement and input are skipped, but the spark flags are still
        // refreshed.
        if (Player.gameState != Constant.State_Ready)
        {
            MoveAndRotate();
        }
        SetStateOfCollideSidesOfCar1();
    }
    Vector3 euler;
    Vector3 wheeleuler;
    float jumpY;
    int curstate;
    private int jumptime;
    public float aa;
    private void MoveAndRotate()
    {
        if (Player.gameState != Constant.State_Pause && Player.gameState != Constant.State_Gameover)
        {
            float tempY;
            // Height is forced every frame: Player.rewardY in reward mode, otherwise 0.
            if (Player.IsReward)
            {
                tempY = Player.rewardY;
            }
            else
            {
                tempY = 0;
            }
            // Forward step scales with the frame time; e.g. 60 * 0.02 s * ratio 1 gives 1.2 units
            // in a 50 fps frame.
            _transform.position = new Vector3(_transform.position.x, tempY, _transform.position.z + Constant.PLAYER_SPEED * Time.deltaTime * Player.self.GetRatio());
        }

        KeyCodeControl();

        if (Player.gameState != Constant.State_Gameover)
        {
            preTrack = track;

            if (buttonState == 1) // 玩家按左键
            {
                euler = _transform.localEulerAngles;
                euler.y = (euler.y-5)%360;
                // Body yaw is set straight to 345, a 15-degree lean to the left.
                euler.y=345;
                _transform.localEulerAngles = euler;
                setWheellocalEulerAngles(euler);
                // 方向盘转
                if (_transform.position.x > -2 * roadWide)
                {
                    // The ratio is clamped to 0.8..1.2. At ratio 1 and 50 fps, a frame moves 7 *
                    // 0.02 = 0.14 units. Movement stops once x reaches -4.2.
                    _transform.Translate(Vector3.left * Time.deltaTime * moveOfPress * (Player.self.GetRatio() <= 0.8f ? 0.8f : (Player.self.GetRatio() < 1.2f ? Player.self.GetRatio() : 1.2f)));
                }
                // Moving left, track becomes the lane the car is entering. Example: at x 1.0 the
                // track is 3, so releasing the key snaps the car to centre 0. At x -4.2 or beyond,
                // track becomes 1; at x 4.2 or beyond while moving left, track keeps its old
                // value.
                if (_transform.position.x < -1 * roadWide) // 判断车做左边的车道
                {
                    track = 1;
                }
                else if (_transform.position.x < 0 * roadWide)
                {
                    track = 2; 
                }
                else if (_transform.position.x < 1 * roadWide)
                {
                    track = 3;
                }
                else if (_transform.position.x < 2 * roadWide)
                {
                    track = 4;
                }

                // preTrack is saved at the top of each frame, so this fires once per crossing. The
                // left check then examines track + 1, the lane just left.
                if (preTrack != track)
                {
                    StartCoroutine(LeftCheckCha());
                }
            }
            if (buttonState == 2) // 玩家按右键
            {
                euler = _transform.localEulerAngles;
                euler.y = (euler.y + 5)%360;
                euler.y=15;
                _transform.localEulerAngles = euler;
                setWheellocalEulerAngles(euler);
                if (_transform.position.x < 2 * roadWide)
                {
                    _transform.Translate(Vector3.right * Time.deltaTime * moveOfPress * (Player.self.GetRatio() <= 0.8f ? 0.8f : (Player.self.GetRatio() < 1.2f ? Player.self.GetRatio() : 1.2f)));
                }
                // Moving right mirrors the left case. Example: at x 1.0 the track is 4, so release
                // snaps the car to 2.1. At x -4.2 or less, track keeps its old value.
                if (_transform.position.x > roadWide)
                {
                    track = 5;
                }
                else if (_transform.position.x > 0 * roadWide)
                {
                    track = 4;
                }
                else if (_transform.position.x > -1 * roadWide)
                {
                    track = 3;
                }
                else if (_transform.position.x > -2 * roadWide)
                {
                    track = 2;
                }
                if (preTrack != track)
                {
                    StartCoroutine(RightCheckCha());
                }
            }
            // After release, the car slides until it reaches or passes the lane centre, so it can
            // overshoot by one frame's step. Here the ratio is clamped to 0.8..1.0.
            if (buttonState == 0 || buttonState == 3)
            {
                if (moveLeft)
                {
                    if (_transform.position.x > (track - 3) * roadWide)
                    {
                        _transform.Translate(Vector3.left * Time.deltaTime * moveOfPress * (Player.self.GetRatio() <= 0.8f ? 0.8f : (Player.self.GetRatio() < 1f ? Player.self.GetRatio() : 1f)));
                    }
                    else
                    {
                        moveLeft = false;
                    }
                }
                if (moveRight)
                {
                    if (_transform.position.x < (track - 3) * roadWide)
                    {
                        _transform.Translate(Vector3.right * Time.deltaTime * moveOfPress * (Player.self.GetRatio() <= 0.8f ? 0.8f : (Player.self.GetRatio() < 1f ? Player.self.GetRatio() : 1f)));
                    }
                    else
                    {
                        moveRight = false;
                    }
                }
            }

            // Each frame, 100 steps of 0.5% toward straight keep about 0.995^100 ≈ 0.61 of the
            // lean. Example: 15 degrees becomes about 9.1. euler is a field, so the value carries
            // over to the next frame.
            if (buttonState == 0 || buttonState == 3)
            {
                if (euler.y <= 15)
                {
                    for (int i = 0; i < 100; i++)
                    {
                        euler.y += (0 - euler.y) * 0.005f;
                        _transform.localEulerAngles = euler;
                    }
                    setWheellocalEulerAngles(euler);

                }
                // The same easing for leans above 345, moving toward 360. Example: 345 becomes
                // about 350.9.
                if (euler.y >= 345)
                {
                    for (int i = 0; i < 100; i++)
                    {
                        euler.y += (360 - euler.y) * 0.005f;
                        _transform.localEulerAngles = euler;
                    }
                    setWheellocalEulerAngles(euler);
                }
            }
        }
    }
    Transform transform_WL1;
    Transform transform_WL2;
    Transform transform_WR1;
    Transform transform_WR2;
    /// <summary>
    /// The wheels copy the body's yaw only for right leans below 180. Left leans, stored as 345 and
    /// up, reset the wheel yaw to 0. The wheels are updated only when this is called.
    /// </summary>
    void setWheellocalEulerAngles(Vector3 euler)
    {
        if (euler.y >= 180)
        {
            euler.y = 0;
        }
        if (Player.gameState != Constant.State_Pause && Player.gameState != Constant.State_Gameover)
        {
            // Adds 50 degrees of roll a frame, kept within 0..360.
            wheeleuler.x = (wheeleuler.x + 50) % 360;
        }
        else
        {
            wheeleuler.x = 0;
        }
        wheeleuler = new Vector3(wheeleuler.x,euler.y,euler.z);
        transform_WL1.localEulerAngles = wheeleuler;
        transform_WL2.localEulerAngles = wheeleuler;
        transform_WR1.localEulerAngles = wheeleuler;
        transform_WR2.localEulerAngles = wheeleuler;
    }
    private void KeyCodeControl() // 按键盘走
    {
        if (Player.gameState != Constant.State_Normal && Player.gameState != Constant.State_Gameover) // 游戏状态为正常和死亡，往下执行
        {
            return;
        }
        // A state machine advanced once per frame from the previous state. GetKeyDown and GetKeyUp
        // are true only on the frame of the key event. The MainGameUI flags give the same
        // transitions for on-screen input.
        preButtonState = buttonState; // 保存上一个
        if (preButtonState == 0) // 状态是不动的时候
        {
            if (Input.GetKeyDown(KeyCode.A) || MainGameUI.leftPress) // 按左键
            {
                // Both pressed on the same frame: lights off, and the car slides toward the
                // current lane centre from whichever side it is on.
                if (Input.GetKeyDown(KeyCode.D) || MainGameUI.rightPress)
                {
                    buttonState = 3;

                    CarEffects.isLeftLights = false;
                    CarEffects.isRightLights = false;
                    if (_transform.position.x < (track - 3) * roadWide)
                    {
                        moveLeft = false;
                        moveRight = true;
                    }
                    else
                    {
                        moveLeft = true;
                        moveRight = false;
                    }
                }
                else
                {
                    CarEffects.isLeftLights = true;
                    CarEffects.isRightLights = false;
                    buttonState = 1;
                    moveLeft = false;
                    moveRight = false;
                }
            }
            else if (Input.GetKeyDown(KeyCode.D) || MainGameUI.rightPress) // 按右键
            {

                CarEffects.isLeftLights = false;
                CarEffects.isRightLights = true;
                buttonState = 2;
                moveLeft = false;
                moveRight = false;
            }
        }
        else if (preButtonState == 1)
        {
            // Releasing left sets moveLeft, which finishes the slide into the track computed while
            // steering.
            if (Input.GetKeyUp(KeyCode.A) || MainGameUI.leftRelease)
            { // 弹起左键
                if (Input.GetKeyDown(KeyCode.D) || MainGameUI.rightPress)
                {
                    CarEffects.isLeftLights = false;
                    CarEffects.isRightLights = true;
                    buttonState = 2;
                    moveLeft = false;
                    moveRight = false;
                }
                else
                {
                    CarEffects.isLeftLights = false;
                    CarEffects.isRightLights = false;
                    buttonState = 0;
                    moveLeft = true;
                    moveRight = false;
                }
            }
            else if (Input.GetKeyDown(KeyCode.D) || MainGameUI.rightPress)
            {
                CarEffects.isLeftLights = false;
                CarEffects.isRightLights = false;
                buttonState = 3;
                moveLeft = true;
                moveRight = false;
            }
        }
        else if (preButtonState == 2)
        {
            if (Input.GetKeyUp(KeyCode.D) || MainGameUI.rightRelease)
            { // 弹起右键
                if (Input.GetKeyDown(KeyCode.A) || MainGameUI.leftPress)
                {
                    CarEffects.isLeftLights = true;
                    CarEffects.isRightLights = false; 
                    buttonState = 1;
                    moveLeft = false;
                    moveRight = false;
                }
                else
                {
                    CarEffects.isLeftLights = false;
                    CarEffects.isRightLights = false; 
                    buttonState = 0;
                    moveLeft = false;
                    moveRight = true;
                }
            }
            else if (Input.GetKeyDown(KeyCode.A) || MainGameUI.leftPress)
            {
                CarEffects.isLeftLights = false;
                CarEffects.isRightLights = false; 
                buttonState = 3;
                moveLeft = false;
                moveRight = true;
            }
        }
        else if (preButtonState == 3)
        {
            // Both keys released returns to state 0 and heads for the lane centre. Releasing only
            // one key steers toward the key still held.
            if (Input.GetKeyUp(KeyCode.A) || MainGameUI.leftRelease)
            {
                if (Input.GetKeyUp(KeyCode.D) || MainGameUI.rightRelease)
                {
                    CarEffects.isLeftLights = false;
                    CarEffects.isRightLights = false; 
                    buttonState = 0;
                    if (_transform.position.x < (track - 3) * roadWide)
                    {
                        moveLeft = false;
                        moveRight = true;
                    }
                    else
                    {
                        moveLeft = true;
                        moveRight = false;
                    }
                }
                else
                {
                    CarEffects.isLeftLights = false;
                    CarEffects.isRightLights = true; 
                    buttonState = 2;
                    moveLeft = false;
                    moveRight = false;
                }
            }
            else if (Input.GetKeyUp(KeyCode.D) || MainGameUI.rightRelease)
            {
                CarEffects.isLeftLights = true;
                CarEffects.isRightLights = false; 
                buttonState = 1;
                moveLeft = false;
                moveRight = false;
            }
        }
    }
    AudioSource audio_fadongji;
    /// <summary>
    /// After the car passes into a new lane, this asks EnemyManager about track + 1. After 0.2 s,
    /// ChaChaCha runs only if TriggerCheck.isTrigger is false and Player.self.chaTime is below 0.2;
    /// ChaChaCha sets chaTime to 0.8.
    /// </summary>
    IEnumerator LeftCheckCha()
    {
        if (EnemyManager.self.CheckCha(track+1))
        {
            yield return new WaitForSeconds(0.2f);
            if (!TriggerCheck.isTrigger && Player.self.chaTime <0.2f)
            {
                ChaChaCha();
            }
        }
    }
    /// <summary>
    /// Plays a sound and writes Player.self's overtake fields: it sets chaSpeedUp, increments
    /// chaState and sets fixed times of 2 and 0.8.
    /// </summary>
    private void ChaChaCha()
    {
        SoundsManager.self.PlayHaha();
        Player.self.chaSpeedUp = true;
        Player.self.chaState += 1;
        Player.self.chaLinkTime = 2;
        Player.self.chaTime = 0.8f;
    }

    /// <summary>
    /// Mirror of LeftCheckCha for rightward lane changes, checking track - 1.
    /// </summary>
    IEnumerator RightCheckCha()
    {
        if (EnemyManager.self.CheckCha(track - 1))
        {
            yield return new WaitForSeconds(0.2f);
            if (!TriggerCheck.isTrigger && Player.self.chaTime < 0.2f)
            {
                ChaChaCha();
            }
        }
    }

    /// <summary>
    /// Sparks show only while a side is held and the car is within 0.2 of that edge: x below -4.0
    /// on the left, above 4.0 on the right. Steering stops at ±4.2, so holding a key against the
    /// edge keeps the sparks on.
    /// </summary>
    private void SetStateOfCollideSidesOfCar1()
    {
        if (buttonState == 1)
        {
            if (_transform.position.x < -2 * roadWide + 0.2f)
            {
                CarEffects.self.isSparksLeft = true;
            }
            else
            {
                CarEffects.self.isSparksLeft = false;
            }
        }
        else
        {
            CarEffects.self.isSparksLeft = false;
        }
        if (buttonState == 2)
        {
            if (_transform.position.x > 2 * roadWide - 0.2f)
            {
                CarEffects.self.isSparksRight = true;
            }
            else
            {
                CarEffects.self.isSparksRight = false;
            }
        }
        else
        {
            CarEffects.self.isSparksRight = false;
        }
    }
}
