/*
 * Spawns one pickup group at a time, 200 units ahead of the player. A static timer counts down
 * during normal play. When it reaches zero with ItemId at 0, a random draw picks the kind and sets
 * ItemId nonzero. That blocks further spawns until a pickup trigger resets ItemId and sets the
 * next delay.
 */
using UnityEngine;

public class ItemManager : MonoBehaviour
{
    public GameObject Jiasu;
    public GameObject Xitie;
    public GameObject Yinshen;
    public GameObject MiddleJiasu;
    public GameObject FendBar;
    /// <summary>
    /// 0 means free to spawn; 1–5 record the kind spawned: Jiasu, Xitie, Yinshen, MiddleJiasu
    /// strips, FendBar.
    /// </summary>
    public static int ItemId = 0;
    public static float itemDelayTime = 6.0f;
    /// <summary>
    /// Countdown speed multiplier, so the default delay of 6 expires after 3 seconds of normal
    /// play.
    /// </summary>
    public static float AdjustitemDelayTime = 2f;

    /// <summary>
    /// Instances from the latest spawn; only the MiddleJiasu cases fill slots beyond 0.
    /// </summary>
    public static GameObject[] itemObject = new GameObject[3];
    public static float[] EnemyPosition = { -4.2f, -2.1f, 0, 2.1f, 4.2f };
    /// <summary>
    /// While set, every draw is forced to 6, the Jiasu case.
    /// </summary>
    public static bool isFirst = false;

    void Start()
    {
        itemDelayTime = 6f;
    }

    public static void Init()
    {
        GameObject[] temp = GameObject.FindGameObjectsWithTag("daoju");
        foreach (var item in temp)
        {
            GameObject.Destroy(item);
            Debug.Log(1342);
        }
    }
    void Update()
    {
        // Plane mode halts both the countdown and spawning.
        if (Player.IsPlane)
        {
            return;
        }
        if (Player.gameState == Constant.State_Normal)
        {
            if (itemDelayTime > 0f)
            {

                itemDelayTime -= Time.deltaTime * AdjustitemDelayTime;
            }
        }

        if (ItemId == 0 && itemDelayTime <= 0f)
        {
            Debug.LogError("GetItem");
            // rnd is 0–16, so the weights are out of 17. Xitie and Yinshen get 2 each and Jiasu 3;
            // two strips get 4, three strips 3, and FendBar 3.
            int rnd = Random.Range(0, 17);
            if (isFirst)
			{
                rnd = 6;
			}
            switch (rnd)
            {
                case 0:
                case 1:
                    itemObject[0] = (GameObject)Instantiate(Xitie, new Vector3(EnemyPosition[Random.Range(0, 5)], 1f, UnityEngine.GameObject.Find("Player").transform.position.z + 200), Quaternion.Euler(0, 0, 0));
                    ItemId = 2;
                    break;
                case 2:
                case 3:
                    itemObject[0] = (GameObject)Instantiate(Yinshen, new Vector3(EnemyPosition[Random.Range(0, 5)], 1f, UnityEngine.GameObject.Find("Player").transform.position.z + 200), Quaternion.Euler(0, 0, 0));
                    ItemId = 3;
                    break;
                case 4:
                case 5:
                case 6:
                    itemObject[0] = (GameObject)Instantiate(Jiasu, new Vector3(EnemyPosition[Random.Range(0, 5)], 1f, UnityEngine.GameObject.Find("Player").transform.position.z + 200), Quaternion.Euler(0, 0, 0));
                    ItemId = 1;
                    break;
                case 7:
                case 8:
                case 9:
                case 10:
                    // Two strips, on the lanes at x = −2.1 and 2.1.
                    itemObject[0] = (GameObject)Instantiate(MiddleJiasu, new Vector3(EnemyPosition[1], 0, UnityEngine.GameObject.Find("Player").transform.position.z + 200), Quaternion.Euler(270, 180, 0));
                    itemObject[1] = (GameObject)Instantiate(MiddleJiasu, new Vector3(EnemyPosition[3], 0, UnityEngine.GameObject.Find("Player").transform.position.z + 200), Quaternion.Euler(270, 180, 0));
                    ItemId = 4;
                    break;
                case 11:
                case 12:
                case 13:
                    // Three strips, on the lanes at −4.2, 0 and 4.2.
                    itemObject[0] = (GameObject)Instantiate(MiddleJiasu, new Vector3(EnemyPosition[0], 0, UnityEngine.GameObject.Find("Player").transform.position.z + 200), Quaternion.Euler(270, 180, 0));
                    itemObject[1] = (GameObject)Instantiate(MiddleJiasu, new Vector3(EnemyPosition[2], 0, UnityEngine.GameObject.Find("Player").transform.position.z + 200), Quaternion.Euler(270, 180, 0));
                    itemObject[2] = (GameObject)Instantiate(MiddleJiasu, new Vector3(EnemyPosition[4], 0, UnityEngine.GameObject.Find("Player").transform.position.z + 200), Quaternion.Euler(270, 180, 0));
                    ItemId = 4;
                    break;
                case 14:
                case 15:
                case 16:
                    itemObject[0] = (GameObject)Instantiate(FendBar, new Vector3(EnemyPosition[Random.Range(0, 5)], 1f, UnityEngine.GameObject.Find("Player").transform.position.z + 200), Quaternion.Euler(270, 230, 0));
                    ItemId = 5;
                    break;
                default:
                    break;
            }
        }
    }
}
