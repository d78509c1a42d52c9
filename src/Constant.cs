/*
 * Shared static values: the player name, game state codes, speed limits and language path
 * prefixes. They are plain writable statics, not constants, so any script can change them at
 * runtime.
 */
using UnityEngine;

public class Constant : MonoBehaviour
{
    public static string Player = "Player";

    public static int State_Pause = 0;

    public static int State_Normal = 1;

    public static int State_Gameover = 2;

    public static int State_Ready = 3;

    public static int State_Plane = 4;

    public static int MaxSpeed = 320;

    public static int PLAYER_SPEED = 60;

    public static string ENGLISH = "en/";

    public static string CHINESE = "zh/";

    public static string CUR_LANGUAGE = ENGLISH;
}
