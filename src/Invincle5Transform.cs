using UnityEngine;

/// <summary>
/// Moves forward with the player's speed ratio, assuming a fixed 0.02 s step.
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
        // Per-frame step that assumes 0.02 s frames, not Time.deltaTime.
        _transform.position = new Vector3(_transform.position.x, _transform.position.y, _transform.position.z + Constant.PLAYER_SPEED * 0.02f * Player.self.GetRatio());
    }
}
