using UnityEngine;
using System.Collections;

/// <summary>
/// The run: the selected car's speed, distance, fuel, power-up and overtake timers, score and game
/// over. Speed is kept in Constant.MaxSpeed units, where 160 is a ratio of 1.
/// </summary>
public class Player : MonoBehaviour
{
    public static Player self;
    public static int gameState = Constant.State_Ready;
    /// <summary>
    /// Fuel and health in one: oilCost per 10 units of distance, 10 per crash.
    /// </summary>
    public static float life;
    public static int distance;
    /// <summary>
    /// The saved wallet; the run's pickups add to it.
    /// </summary>
    public static int coins;
    /// <summary>
    /// 1-based car index, set on the car select screen.
    /// </summary>
    public static int selecetIndex = 1;
    public static GameObject selectedCar;
    public static BoxCollider boxCollider;

    public static bool IsPlane;
    public static bool IsReward;
    public static float rewardY;

    /// <summary>
    /// Time left of the timed power-up; when it runs out the timed power-ups end.
    /// </summary>
    public static float powerupTime;
    public static bool powerup_jiasudai;
    public static bool powerup_megnet;
    public static bool powerup_invisible;
    public static bool powerup_invincible;
    public static bool powerup_fend;
    public static bool powerup_biu;
    public static bool powerup_shuangbeijinbi;
    public static bool powerup_jiasujiyou;
    public static bool powerup_jinsuzhishen;
    public static bool powerupInvincibleShow;
    public static bool powerupJinsuzhishenShow;

    public static int jinsuzhishenNum;
    public static int shenmingjiyouNum;
    public static int jiasujiyouNum;
    public static int jisujiyouNum;

    /// <summary>
    /// Speed ratio from which the boost effects show.
    /// </summary>
    public float dMaxSpeed;
    public bool chaSpeedUp;
    public float chaTime;
    public int chaState;
    public float chaLinkTime;

    private static int score;
    private static int items;

    private Transform _transform;
    private float speed;
    private float cruiseRatio;
    private float aSpeed;
    private float oilCost;
    private float startZ;
    private int oilDistance;

    void Awake()
    {
        self = this;
        _transform = transform;
        boxCollider = GetComponent<BoxCollider>();
        for (int i = 1; i <= MySelectCarUI.CARNUM; i++)
        {
            Transform car = _transform.FindChild("car" + i);
            if (car != null)
            {
                car.gameObject.SetActive(i == selecetIndex);
            }
        }
        selectedCar = _transform.FindChild("car" + selecetIndex).gameObject;
    }

    void Start()
    {
        gameState = Constant.State_Ready;
        distance = 0;
        score = 0;
        items = 0;
        IsPlane = false;
        IsReward = false;
        powerupTime = 0f;
        powerup_jiasudai = false;
        powerup_megnet = false;
        powerup_invisible = false;
        powerup_invincible = false;
        powerup_fend = false;
        powerup_biu = false;
        powerup_shuangbeijinbi = false;
        powerup_jiasujiyou = false;
        powerup_jinsuzhishen = false;
        powerupInvincibleShow = false;
        powerupJinsuzhishenShow = false;
        ItemManager.ItemId = 0;

        // Stats are kept as strings: life|aSpeed|maxSpeed|...|dMaxSpeed|oilCost.
        CarModel car = GameConfig.carData[selecetIndex - 1];
        life = float.Parse(car.life);
        aSpeed = float.Parse(car.aSpeed);
        cruiseRatio = 1f + float.Parse(car.maxSpeed) * 0.1f;
        dMaxSpeed = cruiseRatio + 0.2f + float.Parse(car.dMaxSpeed) * 0.02f;
        oilCost = float.Parse(car.oilCost);
        speed = 0f;
        startZ = _transform.position.z;
        oilDistance = 0;

        EnemyManager.self.Reset();
        StartCoroutine(CountDown());
    }

    IEnumerator CountDown()
    {
        for (int i = 3; i > 0; i--)
        {
            Debug.Log(i);
            yield return new WaitForSeconds(1f);
        }
        Debug.Log("Go");
        gameState = Constant.State_Normal;
    }

    /// <summary>
    /// The car's speed as a ratio of 160, never above Constant.MaxSpeed / 160.
    /// </summary>
    public float GetRatio()
    {
        return speed / 160f;
    }

    void Update()
    {
        if (gameState != Constant.State_Normal)
        {
            return;
        }
        UpdateSpeed();

        distance = (int)(_transform.position.z - startZ);
        while (distance - oilDistance >= 10)
        {
            oilDistance += 10;
            life -= oilCost;
        }

        if (powerupTime > 0f)
        {
            powerupTime -= Time.deltaTime;
        }
        else if (powerup_jiasudai || powerup_megnet || powerup_invisible || powerup_invincible)
        {
            PowerupEnd();
        }
        if (powerup_megnet)
        {
            PullCoins("Coin");
            PullCoins("coin2");
            PullCoins("coin3");
        }

        if (chaTime > 0f)
        {
            chaTime = Mathf.Max(chaTime - Time.deltaTime, 0f);
            if (chaTime == 0f)
            {
                chaSpeedUp = false;
            }
        }
        if (chaLinkTime > 0f)
        {
            chaLinkTime -= Time.deltaTime;
            if (chaLinkTime <= 0f)
            {
                chaState = 0;
            }
        }

        if (life <= 0f)
        {
            GameOver();
        }
    }

    /// <summary>
    /// Moves toward the target ratio: the cruise, above dMaxSpeed while boosted, about half after a
    /// crash.
    /// </summary>
    private void UpdateSpeed()
    {
        float target = cruiseRatio;
        if (powerup_jiasudai || powerup_invincible || chaSpeedUp)
        {
            target = dMaxSpeed + 0.2f;
        }
        if (TriggerCheck.isTrigger)
        {
            target = 0.5f;
        }
        target = Mathf.Min(target, Constant.MaxSpeed / 160f) * 160f;
        float step = (0.2f + aSpeed * 0.1f) * 160f * Time.deltaTime;
        speed = speed < target ? Mathf.Min(speed + step, target) : Mathf.Max(speed - step, target);
    }

    private void PowerupEnd()
    {
        powerup_jiasudai = false;
        powerup_megnet = false;
        powerup_invisible = false;
        if (powerup_invincible)
        {
            powerup_invincible = false;
            powerupInvincibleShow = false;
            ObjectFollow.smoke_megnet = false;
            StartCoroutine(JiasuManager.self.JiasuEnd());
        }
    }

    /// <summary>
    /// Coins shown up to 30 ahead are drawn to the car.
    /// </summary>
    private void PullCoins(string tag)
    {
        foreach (GameObject coin in GameObject.FindGameObjectsWithTag(tag))
        {
            float ahead = coin.transform.position.z - _transform.position.z;
            if (coin.renderer.enabled && ahead >= 0f && ahead <= 30f)
            {
                Vector3 to = new Vector3(_transform.position.x, coin.transform.position.y, _transform.position.z);
                coin.transform.position += (to - coin.transform.position) * 0.5f;
            }
        }
    }

    private void GameOver()
    {
        gameState = Constant.State_Gameover;
        GameConfig.self.SetScore(score);
        PlayerPrefs.SetInt("Coins", coins);
        Debug.Log("Game over: distance " + distance + " score " + score + " items " + items);
    }

    public static void addScore(int n)
    {
        score += n;
        coins += n;
    }

    public static void AddItem(int n)
    {
        items += n;
    }
}
