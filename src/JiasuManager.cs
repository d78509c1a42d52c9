/*
 * Spawns collider cars around _taget when a speed-up starts, and blows them up when it ends.
 * JiasuStart fills _jiasucollider with carNum random prefabs at non-clashing lane positions.
 * JiasuEnd needs that array. It shows an explosion and runs collide animations, then after one
 * second destroys the cars and restores the player's collider.
 */
using UnityEngine;
using System.Collections;

public class JiasuManager : MonoBehaviour
{
    public static JiasuManager self;
    public GameObject _taget;
    public int carNum = 15;
    public GameObject[] jiasucollider;

    public GameObject[] _jiasucollider;

    private static float[] EnemyPosition = { -4.2f, -2.1f, 0, 2.1f, 4.2f };

    public GameObject boom;
    private GameObject __boom;

    private void Awake()
    {
        JiasuManager.self = this;

    }
    public void JiasuStart()
    {
        // The array is allocated first, so unfilled slots are null and the clash test skips them.
        _jiasucollider = new GameObject[carNum];
        for (int i = 0; i < carNum; i++)
        {
            int count = Random.Range(0, jiasucollider.Length);
            _jiasucollider[i] = (GameObject)Instantiate(jiasucollider[count], Vector3.zero, Quaternion.Euler(0, 0, 0));
            _jiasucollider[i].transform.position = getSinglePostion(i);
        }
    }

    Vector3 getSinglePostion(int index)
    {
        // Draws a random lane and a z 20–119 ahead of _taget. A clash redraws by recursion: same
        // lane within 10 z of another spawned car, or within 0.5 x and 10 z of an enemy.
        Vector3 temp = new Vector3(EnemyPosition[Random.Range(0, 5)], _taget.transform.position.y, _taget.transform.position.z + Random.Range(20, 120));
        for (int i = 0; i < _jiasucollider.Length; i++)
        {
            if (_jiasucollider[i] == null)
            {
                continue;
            }
            if (i == index)
            {
                continue;
            }
            if (_jiasucollider[i].transform.position.x == temp.x)
            {
                if (Mathf.Abs(_jiasucollider[i].transform.position.z - temp.z) < 10f)
                {
                    temp = getSinglePostion(index);
                }
            }
        }
        foreach (var item in EnemyManager.enemyArr)
        {
            if (Mathf.Abs(item.transform.position.x - temp.x) < 0.5f)
            {
                if (Mathf.Abs(item.transform.position.z - temp.z) < 10f)
                {
                    temp = getSinglePostion(index);
                }
            }
        }
        return temp;
    }
    public IEnumerator JiasuEnd()
    {
        Debug.Log("JiasuEnd");
        if (_jiasucollider.Length > 0)
        {
            SoundsManager.self.PlayBoom();
            __boom = (GameObject)Instantiate(boom, _taget.transform.position, Quaternion.identity);
            __boom.transform.parent = _taget.transform;
            Player.powerup_biu = true;
            Debug.Log("Player.powerup_biu=truetruetruetrue");
            for (int i = 0; i < _jiasucollider.Length; i++)
            {

                // Each car gets a Tire1 copy half a unit above it plus a collide animation run by
                // TriggerCheck.
                if (TriggerCheck.self.Tire1.gameObject != null)
                {
                    Instantiate(TriggerCheck.self.Tire1.gameObject, _jiasucollider[i].transform.position + new Vector3(0, 0.5f, 0), Quaternion.Euler(270, 90, 0));
                    StartCoroutine(TriggerCheck.self.collideAnimation(_taget, _jiasucollider[i].gameObject));
                }

            }

        }



        yield return new WaitForSeconds(1f);
        for (int i = 0; i < _jiasucollider.Length; i++)
        {
            if (_jiasucollider[i] != null)
            {
                Destroy(_jiasucollider[i]);
            }

        }
        if (__boom != null)
        {
            // Runs only when a boom was created, which needs a non-empty array. It resets the box
            // collider's x and z to 1.06 and 2.2.
            Player.boxCollider.size = new Vector3(1.06f, Player.boxCollider.size.y, 2.2f);
            Player.powerup_biu = false;
            Destroy(__boom);
        }
    }

}
