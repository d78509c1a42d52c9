/*
 * Keeps 18 enemy cars in a static array indexed by EnemyAI ID and lays them out ahead of the
 * player. It respawns a single car behind its ring predecessor, and it tests whether a lane just
 * ahead is occupied. Every x comes from the five lane centres.
 */
using UnityEngine;
using System;

public class EnemyManager : MonoBehaviour
{
    public static EnemyManager self;
    /// <summary>
    /// The slot is EnemyAI.ID, so IDs must lie in 0–17.
    /// </summary>
    public static GameObject[] enemyArr = new GameObject[18];

    GameObject player;

    public string lastCheckName;

    public float[] EnemyPosition = { -4.2f, -2.1f, 0, 2.1f, 4.2f };

    private void Awake()
    {
        EnemyManager.self = this;
        player = GameObject.Find("Player");
    }

	public void Reset()
	{
        if (EnemyManager.enemyArr != null)
        {
            EnemyManager.enemyArr = null;
        }
        EnemyManager.enemyArr = new GameObject[18];
        GameObject[] temp = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (var item in temp)
        {
            item.GetComponent<EnemyAI>().isSleep = false;
            EnemyManager.enemyArr[item.GetComponent<EnemyAI>().ID] = item;
            item.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
            // Cars are spaced 20 apart, with ID 0 at player z + 20 and ID 17 at player z + 360;
            // each lane is random.
            float z = player.transform.position.z+20 + item.GetComponent<EnemyAI>().ID * 20;
            item.transform.position = new Vector3(EnemyPosition[UnityEngine.Random.Range(0, 5)], 0f, z);
        }
	}

    public void ResetEnemey(GameObject enemy)
    {
        enemy.GetComponent<EnemyAI>().isSleep = false;
        enemy.transform.position = GetPosition(enemy.GetComponent<EnemyAI>().ID);
        enemy.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
    }

    private Vector3 GetPosition(int id)
    {
        // The ring predecessor of ID 5 is 4, and ID 0 follows 17.
        GameObject temp = EnemyManager.enemyArr[(id + 17) % 18];
        // Upper gap bound, shrinking with distance and floored at 15: distance 0 gives 20, and
        // 10000 gives 15. Integer Random.Range excludes the upper bound, so early gaps are 10–19.
        int offset = 15 > 20 - Player.distance / 2000 ? 15 : 20 - Player.distance / 2000;
        return new Vector3(EnemyPosition[UnityEngine.Random.Range(0, 5)], 0, temp.transform.position.z + UnityEngine.Random.Range(10, offset));
    }


    public bool CheckCha( int index)
    {
        // The lane index is 1-based (1–5). A car counts when it is within 0.5 of the lane centre
        // and 2–10 units ahead of the player. The first match is reported unless it is the same
        // car within 2 s of Player.self.chaTime, or TriggerCheck.isTrigger is set.
        foreach (GameObject item in EnemyManager.enemyArr)
        {
            if ((item.transform.position.x < EnemyPosition[index - 1] + 0.5f) && (item.transform.position.x > EnemyPosition[index - 1] - 0.5f) && ((item.transform.position.z - player.transform.position.z) < 10) && (item.transform.position.z > (player.transform.position.z + 2)))
            {
                if (lastCheckName == item.name && Time.time < (Player.self.chaTime + 2f))
				{
                    continue;
				}

                if (TriggerCheck.isTrigger)
                {
                    continue;
                }

                lastCheckName = item.name;

                return true;
            }
        }
        return false;
    }
}
