/*
 * While the game is neither paused nor over and life is positive, sways a pickup and moves it
 * forward. The pickup is destroyed once Player.IsPlane is set.
 */
using UnityEngine;

public class ItemInit : MonoBehaviour
{
    private Transform _transform;
    private float x;
    private float m;
    private float angleX = 270f;
    private float speed = 20;
    // Use this for initialization
    void Start()
    {
        _transform = transform;
        // The step is fixed from the first frame's deltaTime, so 1/60 s gives 1° per frame however
        // later frames run.
        m = Time.deltaTime * 60;
    }

    // Update is called once per frame
    void Update()
    {
        if (Player.gameState != Constant.State_Pause && Player.gameState != Constant.State_Gameover && Player.life > 0f)
        {
            // The yaw starts at 0 and climbs past 250, then bounces between about 210 and 250.
            x += m;
            if (x > 250f)
            {
                m = -Time.deltaTime * 60;
            }
            if (x < 210f)
            {
                m = Time.deltaTime * 60;
            }

            _transform.rotation = Quaternion.Euler(angleX, x, 0f);
            _transform.position = new Vector3(_transform.position.x, _transform.position.y, _transform.position.z + speed * Time.deltaTime * Player.self.GetRatio());
        }
        if (Player.IsPlane)
        {
            Destroy(gameObject);
        }

    }
}
