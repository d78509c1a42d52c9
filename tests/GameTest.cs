using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets its own PlayerPrefs file, a fixed random seed, the statics that no run resets, and
/// the printed output (Debug.Log lines and sounds).
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
        Console.SetOut(output);
        UnityEngine.Random.seed = 7;
        GameConfig.ScoreList = null;
        Player.selecetIndex = 1;
        BombPointManager.IsPointStart = false;
        BombPointManager.PointTimes = 0;
        PlaneBombManager.IsStartShoot = false;
        ItemManager.isFirst = false;
        Constant.PLAYER_SPEED = 60;
        Move.speed = 30f;
        EnemyAI.isBackToNearTrack = false;
        EnemyAI.backToNearState = 0;
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }

    protected static GameObject Find(string path) { return Engine.FindAny(path); }

    protected static T Get<T>(string path) where T : Component { return Find(path).GetComponent<T>(); }

    protected static Transform PlayerCar { get { return Find("Player").transform; } }

    protected static void Frames(int n) { Assert.True(Host.Frames(n)); }

    protected static void Send(string path, string message) { Host.Send(path, message); }

    /// <summary>Loads the race and waits out the 3 s countdown.</summary>
    protected static void Race()
    {
        Assert.True(Host.Load(5));
        Frames(152);
    }

    /// <summary>Steps frames until the condition holds, at most max frames.</summary>
    protected static void Until(Func<bool> condition, int max = 2000)
    {
        for (int i = 0; i < max && !condition(); i++) Frames(1);
        Assert.True(condition());
    }

    /// <summary>Moves the traffic far ahead, out of the car's way.</summary>
    protected static void ClearRoad()
    {
        foreach (GameObject car in EnemyManager.enemyArr)
            car.transform.position = new Vector3(car.transform.position.x, 0, PlayerCar.position.z + 1000 + car.GetComponent<EnemyAI>().ID * 20);
    }

    protected static void Put(GameObject go, float x, float z)
    {
        go.transform.position = new Vector3(x, go.transform.position.y, z);
    }
}
