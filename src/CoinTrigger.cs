/*
 * Spins a coin and handles its pickup by the player. On contact it spawns a coinCircle effect that
 * follows the player, then hides the coin and disables its collider. Unless the coin is tagged
 * "coinplane", it may ask CoinInit to move its whole group forward. It then plays the coin sound
 * with a value that grows with id, and adds 2 to the score under Player.powerup_shuangbeijinbi,
 * otherwise 1.
 */
using UnityEngine;

public class CoinTrigger : MonoBehaviour
{
    public GameObject coinCircle;
    private Transform _transform;
    private GameObject player;
    private GameObject a;
    GameObject _gameObject;

    public int id;
    void Awake()
    {
        _transform = gameObject.transform;
        _gameObject = gameObject;
        player = GameObject.Find("Player");
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            a = (GameObject)Instantiate(coinCircle);
            // The position is set while the new object has no parent, so it is a world position
            // 0.2 up and 1.8 ahead of the player. Parenting afterwards keeps that world position
            // and makes the effect follow the car.
            a.transform.localPosition = player.transform.position + new Vector3(0, 0.2f, 1.8f);
            a.transform.localRotation = Quaternion.identity;
            a.transform.parent = player.transform;
            transform.renderer.enabled = false;
            collider.enabled = false;
            if (_transform.tag != "coinplane")
            {
                InitPosition();
            }
            // Passes (id + 1) * 0.2: 0.2 for id 0, rising to 1.0 for id 4.
            SoundsManager.self.playCoinSounds((id + 1) * 0.2f);
            if (Player.powerup_shuangbeijinbi)
            {
                Player.addScore(2);
            }
            else
            {
                Player.addScore(1);
            }
        }
    }
    void Update()
    {
        // 1.5 degrees per frame, so the spin rate depends on frame rate.
        _transform.Rotate(0, 0, 1.5f);
    }
    /// <summary>
    /// Only the id-4 coin, the last of its group, relocates the group. The earlier coins stay
    /// hidden until that happens. Nothing is relocated while Player.IsPlane is set.
    /// </summary>
    void InitPosition()
    {
        if (id == 4 && _gameObject.tag == "Coin")
        {
            if (!Player.IsPlane)
            {
                CoinInit.self.ResetPosition(1);
            }
        }
        else if (id == 4 && _gameObject.tag == "coin2")
        {
            if (!Player.IsPlane)
            {
                CoinInit.self.ResetPosition(2);
            }
        }
        else if (id == 4 && _gameObject.tag == "coin3")
        {
            if (!Player.IsPlane)
            {
                CoinInit.self.ResetPosition(3);
            }
        }
    }
}
