using UnityEngine;

/// <summary>
/// Road layout figures read by GameConfig.
/// </summary>
public class RoadManager : MonoBehaviour
{
    public static int ROAD_SINGLE_NUM = 5;

    public static float RoadOffset = 2.1f;
}
