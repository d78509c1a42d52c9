using UnityEngine;

/// <summary>
/// Moves forward with the player's speed ratio, as the car does.
/// </summary>
public class Invincle5Transform : MonoBehaviour
{
    private Transform _transform;
    void Start()
    {
        _transform = transform;
    }

    void Update()
    {
        _transform.position = new Vector3(_transform.position.x, _transform.position.y, _transform.position.z + Constant.PLAYER_SPEED * Time.deltaTime * Player.self.GetRatio());
    }
}
