using UnityEngine;
using System.Collections;

/// <summary>
/// The player's hits on traffic: a crash costs life and slows the car, the fend bar absorbs one hit,
/// invincibility flings the car away and invisibility passes through.
/// </summary>
public class TriggerCheck : MonoBehaviour
{
    public static TriggerCheck self;
    /// <summary>
    /// True for 1 s after a crash.
    /// </summary>
    public static bool isTrigger = false;
    /// <summary>
    /// Set by a click on the AI car; Move clears it when that car is recycled.
    /// </summary>
    public static bool isClickAI = false;
    public GameObject Tire1;

    void Awake()
    {
        self = this;
        isTrigger = false;
        isClickAI = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag != "Enemy")
        {
            return;
        }
        if (Player.powerup_invincible)
        {
            Instantiate(Tire1, other.transform.position + new Vector3(0, 0.5f, 0), Quaternion.Euler(270, 90, 0));
            StartCoroutine(collideAnimation(gameObject, other.gameObject));
        }
        else if (Player.powerup_invisible)
        {
        }
        else if (Player.powerup_fend)
        {
            Player.powerup_fend = false;
            StartCoroutine(collideAnimation(gameObject, other.gameObject));
        }
        else
        {
            Player.life -= 10;
            Instantiate(Tire1, transform.position + new Vector3(0, 0.5f, 0), Quaternion.Euler(270, 90, 0));
            StartCoroutine(Crash());
        }
    }

    IEnumerator Crash()
    {
        isTrigger = true;
        yield return new WaitForSeconds(1f);
        isTrigger = false;
    }

    /// <summary>
    /// Throws the car sideways, away from the player, until it is past x = ±5 (about half a second);
    /// Move then sends it round the ring again.
    /// </summary>
    public IEnumerator collideAnimation(GameObject player, GameObject car)
    {
        float side = car.transform.position.x < player.transform.position.x ? -1f : 1f;
        while (car != null)
        {
            car.transform.position += new Vector3(side * 12f * Time.deltaTime, 0, 0);
            car.transform.Rotate(0, side * 10f, 0);
            if (Mathf.Abs(car.transform.position.x) > 5f)
            {
                yield break;
            }
            yield return null;
        }
    }
}
