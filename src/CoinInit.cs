/*
 * Places three groups of five coins in a line ahead of the player, each group in one lane. Awake
 * indexes the tagged coins by their CoinTrigger.id into one array per tag. ResetPosition(1) puts
 * group 1 250 units ahead of the player, and groups 2 and 3 chain on behind the previous group's
 * last coin. GetCoinPosition picks a new lane only for id 0 and keeps it in pos, so coins must be
 * placed in id order for a group to share one lane. CoinTrigger calls ResetPosition when a group's
 * id-4 coin is collected.
 */
using UnityEngine;

public class CoinInit : MonoBehaviour
{
    public static CoinInit self;

    private GameObject _player;
    public int pos;

    /// <summary>
    /// Lane x positions, 2.1 apart, matching Controller's lane centres (track - 3) * roadWide for
    /// tracks 1 to 5.
    /// </summary>
    public float[] CoinPosition = { -4.2f, -2.1f, 0f, 2.1f, 4.2f };

    /// <summary>
    /// Index is the coin's CoinTrigger.id, so ids must lie in 0..4; a duplicate id overwrites the
    /// earlier coin and leaves a null slot.
    /// </summary>
    GameObject[] _coinList1=new GameObject[5];
    GameObject[] _coinList2=new GameObject[5];
    GameObject[] _coinList3=new GameObject[5];

    void Awake()
    {
        self = this;
        _player = GameObject.Find("Player");
        foreach (GameObject coin in GameObject.FindGameObjectsWithTag("Coin"))
        {
            _coinList1[coin.GetComponent<CoinTrigger>().id] = coin;
        }
        foreach (GameObject coin in GameObject.FindGameObjectsWithTag("coin2"))
        {
            _coinList2[coin.GetComponent<CoinTrigger>().id] = coin;
        }
        foreach (GameObject coin in GameObject.FindGameObjectsWithTag("coin3"))
        {
            _coinList3[coin.GetComponent<CoinTrigger>().id] = coin;
        }
    }

    public void ResetPosition(int list)
    {
        GameObject coin;
        if (list == 1)
        {
            for (int i=0;i<_coinList1.Length;i++)
            {
                coin = _coinList1[i];
                // Example: with the player at z 100, the coins go to z 350, 355, 360, 365 and 370.
                coin.transform.position=GetCoinPosition(i,_player.transform.position.z+250);
                coin.renderer.enabled = true;
                coin.collider.enabled = true;
            }
        }
        else if (list == 2)
        {
            // Integer Random.Range excludes its maximum, so the gap is 40 to 49 units.
            int distanceZ = Random.Range(40, 50);
            for (int i = 0; i < _coinList2.Length; i++)
            {
                coin = _coinList2[i];
                // Anchored on group 1's last coin, so group 1 must be placed before this. Example:
                // last coin at z 370 with a gap of 45 gives z 415 to 435.
                coin.transform.position = GetCoinPosition(i, _coinList1[_coinList1.Length - 1].transform.position.z + distanceZ);
                coin.renderer.enabled = true;
                coin.collider.enabled = true;
            }
        }
        else if (list == 3)
        {
            int distanceZ = Random.Range(40, 50);
            for (int i = 0; i < _coinList3.Length; i++)
            {
                coin = _coinList3[i];
                // Anchored on the coin at index 4 of group 2; both arrays hold five, so that is
                // group 2's last coin.
                coin.transform.position = GetCoinPosition(i, _coinList2[_coinList1.Length - 1].transform.position.z + distanceZ);
                coin.renderer.enabled = true;
                coin.collider.enabled = true;
            }
        }
    }

    public Vector3 GetCoinPosition(int id,float positionZ)
    {
        if (id == 0)
        {
            // pos persists between calls, so ids 1 to 4 reuse the lane drawn when id 0 was placed.
            pos = Random.Range(0, 5);
        }
        float tempY;
        // In reward mode the coins rise with Player.rewardY, matching the height Controller gives
        // the car, plus 0.65.
        if (Player.IsReward)
        {
            tempY = Player.rewardY + 0.65f;
        }
        else
        {
            tempY = 0.65f;
        }
        // Coins in a group are spaced 5 units apart along z.
        return new Vector3(CoinPosition[pos], tempY, positionZ + id * 5);
    }

}
