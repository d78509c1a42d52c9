/*
 * Runs the race scene, level 5, frame by frame through Host. It checks the statics on Player,
 * EnemyManager, ItemManager, PlaneMove and BombPointManager, along with object positions and the
 * printed sound and log lines. Most tests begin with Race, then ClearRoad so that traffic cannot
 * hit the car by chance, and use Put to place cars, coins or the player before stepping frames.
 * Pick drops a power-up prefab onto the car, PlaneStage jumps to z 1500 and waits for the plane to
 * settle, and Missile puts the car in line with bomb marker 3.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
    static Vector3 Pos(string path) { return Find(path).transform.position; }

    [Fact]
    public void TheCarWaitsOutTheCountdownThenRunsAndSteersBetweenLanes()
    {
        // After 140 frames the car is still in the ready state at z 0; by frame 152 the state is
        // Normal, which is the frame count Race waits.
        Assert.True(Host.Load(5));
        Frames(140);
        Assert.Equal(Constant.State_Ready, Player.gameState);
        Assert.Equal(0f, PlayerCar.position.z);
        Frames(12);
        Assert.Equal(Constant.State_Normal, Player.gameState);
        ClearRoad();
        // 250 frames on a clear road bring the speed ratio to 1.
        Frames(250);
        Assert.Equal(1f, Player.self.GetRatio(), 3);

        // Holding A turns on the left lights, yaws the car to 345°, which is 15° left, and moves
        // it to track 2. Once A is released the car settles near x -2.1, one lane left of the
        // middle.
        Engine.PressKey(KeyCode.A);
        Frames(10);
        Assert.True(CarEffects.isLeftLights);
        Assert.Equal(345f, PlayerCar.localEulerAngles.y, 1);
        Assert.Equal(2, Get<Controller>("Player").track);
        Engine.ReleaseKey(KeyCode.A);
        Frames(40);
        Assert.False(CarEffects.isLeftLights);
        Assert.InRange(PlayerCar.position.x, -2.25f, -2.1f);

        // Holding A on to track 1 sparks on the left while the key is held; five frames after
        // release the sparks stop.
        Engine.PressKey(KeyCode.A);
        Frames(30);
        Assert.Equal(1, Get<Controller>("Player").track);
        Assert.True(Get<ParticleSystem>("carE/sparksLeft").enableEmission);
        Engine.ReleaseKey(KeyCode.A);
        Frames(5);
        Assert.False(Get<ParticleSystem>("carE/sparksLeft").enableEmission);

        // The on-screen right button mirrors the key: 15° of yaw, and the front-left wheel turned
        // so that its right axis has z -0.259, about -sin 15°.
        Send("UI", "OnRightPress");
        Frames(10);
        Assert.True(CarEffects.isRightLights);
        Assert.Equal(15f, PlayerCar.localEulerAngles.y, 1);
        Assert.Equal(-0.259f, (Find("car1/car/WheelL1").transform.localRotation * Vector3.right).z, 2);
        // After release the car is back on track 2 near x -2.1.
        Send("UI", "OnRightRelease");
        Frames(40);
        Assert.Equal(2, Get<Controller>("Player").track);
        Assert.InRange(PlayerCar.position.x, -2.1f, -1.95f);

        // At this speed the wheel's forward axis turns about 50° per frame: the dot product of the
        // unit vectors from two frames in a row is cos 50°.
        Transform wheel = Find("car1/car/WheelL1").transform;
        Vector3 roll = wheel.localRotation * Vector3.forward;
        Frames(1);
        Vector3 next = wheel.localRotation * Vector3.forward;
        Assert.Equal((float)Math.Cos(50 * Math.PI / 180), roll.x * next.x + roll.y * next.y + roll.z * next.z, 2);
    }

    [Fact]
    public void TheCameraFollowsWithAWiderGapWhileBoosted()
    {
        // At full speed the camera sits at height 4.2, about 5 units behind the car. With the
        // boost flag on for 10 s, the gap grows by more than 3.
        Race();
        ClearRoad();
        Frames(300);
        Transform camera = Find("MainCamera").transform;
        Assert.Equal(4.2f, camera.position.y);
        float gap = PlayerCar.position.z - camera.position.z;
        Assert.InRange(gap, 4.9f, 5.1f);
        Player.powerup_jiasudai = true;
        Player.powerupTime = 10f;
        Frames(200);
        Assert.True(PlayerCar.position.z - camera.position.z > gap + 3);
    }

    [Fact]
    public void TrafficFillsTheRingComesRoundAgainAndTheAICarDodgesAndReturnsWhenClicked()
    {
        // One frame after the load, the 18 traffic cars stand 20 apart, from z 20 (id 0) to z 360
        // (id 17), each on one of the five lane x values.
        Assert.True(Host.Load(5));
        Frames(1);
        for (int id = 0; id < 18; id++)
        {
            Assert.Equal(20 + id * 20, EnemyManager.enemyArr[id].transform.position.z);
            Assert.Contains(EnemyManager.enemyArr[id].transform.position.x, new[] { -4.2f, -2.1f, 0, 2.1f, 4.2f });
        }
        // A car left 13 behind the player comes back 10 to 19 ahead of car 0, and a car put at x 6
        // is brought back within the outer lanes.
        Frames(151);
        GameObject second = EnemyManager.enemyArr[1];
        Put(second, 0, PlayerCar.position.z - 13);
        Frames(1);
        Assert.InRange(second.transform.position.z - EnemyManager.enemyArr[0].transform.position.z, 10, 19);
        GameObject third = EnemyManager.enemyArr[2];
        Put(third, 6, third.transform.position.z);
        Frames(1);
        Assert.InRange(third.transform.position.x, -4.2f, 4.2f);

        // The AI car che1, placed 30 ahead on the middle lane, steers left within 20 frames at a
        // yaw of 345°.
        Put(Find("Player"), 0, 1100);
        ClearRoad();
        GameObject ai = Find("che1");
        Put(ai, 0, 1130);
        Frames(20);
        Assert.True(ai.transform.position.x < -0.5f);
        Assert.Equal(345f, ai.transform.localEulerAngles.y, 1);

        // Clicked while 100 ahead, it sets isClickAI and returns to x 0 within 100 frames.
        Put(ai, ai.transform.position.x, PlayerCar.position.z + 100);
        Send("che1", "OnMouseDown");
        Assert.True(TriggerCheck.isClickAI);
        Frames(100);
        Assert.Equal(0f, ai.transform.position.x, 0.05f);
    }

    [Fact]
    public void ACrashCostsLifeAndSpeedTheFendBarAbsorbsOneInvincibleFlingsInvisiblePasses()
    {
        // A car 3 ahead hits within 10 frames. About 10 life is lost, with the range leaving room
        // for fuel drain, and a Tire1 clone appears. The ratio falls by more than 0.2 within 40
        // frames, and the hit flag clears 20 frames later.
        Race();
        ClearRoad();
        Frames(250);
        float ratio = Player.self.GetRatio();
        float life = Player.life;
        GameObject car = EnemyManager.enemyArr[1];
        Put(car, 0, PlayerCar.position.z + 3);
        Until(() => TriggerCheck.isTrigger, 10);
        Assert.InRange(Player.life, life - 10.2f, life - 9.9f);
        Assert.NotNull(Find("Tire1(Clone)"));
        Frames(40);
        Assert.True(Player.self.GetRatio() < ratio - 0.2f);
        Frames(20);
        Assert.False(TriggerCheck.isTrigger);

        // While invisible, the car passes through: the other car stays at x 0 and no hit
        // registers.
        ClearRoad();
        life = Player.life;
        Player.powerupTime = 5f;
        Player.powerup_invisible = true;
        car = EnemyManager.enemyArr[3];
        Put(car, 0, PlayerCar.position.z + 3);
        Frames(10);
        Assert.Equal(0f, car.transform.position.x);
        Assert.False(TriggerCheck.isTrigger);
        Player.powerup_invisible = false;

        // While invincible, a car at x 0.5 is pushed past x 2, with no hit and no life lost beyond
        // the 0.2 allowed for fuel.
        Player.powerup_invincible = true;
        car = EnemyManager.enemyArr[4];
        Put(car, 0.5f, PlayerCar.position.z + 3);
        Frames(10);
        Assert.True(car.transform.position.x > 2f);
        Assert.False(TriggerCheck.isTrigger);
        Assert.Equal(life, Player.life, 0.2f);
        Player.powerup_invincible = false;

        // The fend bar is used up by the first contact without a hit. The other car is thrown
        // beyond an |x| of 5, then on the next frame put back within the lanes, and life is
        // unchanged.
        Player.powerup_fend = true;
        life = Player.life;
        car = EnemyManager.enemyArr[2];
        Put(car, 0, PlayerCar.position.z + 3);
        Until(() => !Player.powerup_fend, 10);
        Assert.False(TriggerCheck.isTrigger);
        Until(() => Mathf.Abs(car.transform.position.x) > 5, 60);
        Frames(1);
        Assert.InRange(car.transform.position.x, -4.2f, 4.2f);
        Assert.Equal(life, Player.life, 0.2f);
    }

    [Fact]
    public void ChangingLanePastACarJustAheadGivesTheOvertakeBonus()
    {
        // A car 9 ahead plus a lane change counts as an overtake: the haha sound plays, chaSpeedUp
        // and chaState 1 are set, and the ratio passes 1.05. The speed-up ends within 50 frames,
        // chaState returns to 0 after 60 more, and CheckCha(3) is then false.
        Race();
        ClearRoad();
        Frames(250);
        Put(EnemyManager.enemyArr[5], 0, PlayerCar.position.z + 9);
        Engine.PressKey(KeyCode.A);
        Frames(12);
        Assert.Contains("sound: haha", output.ToString());
        Assert.True(Player.self.chaSpeedUp);
        Assert.Equal(1, Player.self.chaState);
        Frames(30);
        Assert.True(Player.self.GetRatio() > 1.05f);
        Frames(20);
        Assert.False(Player.self.chaSpeedUp);
        Frames(60);
        Assert.Equal(0, Player.self.chaState);
        Assert.False(EnemyManager.self.CheckCha(3));
    }

    [Fact]
    public void CoinsAddScoreWithARisingToneAndTheLastCoinMovesTheRowAhead()
    {
        // By z 125 five coins are taken. Their tone rises from pitch 0.2 to 0.8, a coin line is
        // also printed with no pitch, and a coinCircle clone appears.
        Race();
        ClearRoad();
        Until(() => PlayerCar.position.z > 125);
        Assert.Equal(5, Player.coins);
        string printed = output.ToString();
        Assert.Contains("sound: coin pitch 0.2", printed);
        Assert.Contains("sound: coin pitch 0.8", printed);
        Assert.Contains("sound: coin" + Environment.NewLine, printed);
        Assert.NotNull(Find("coinCircle(Clone)"));

        // The second row's five coins share one x, span 20 in z, start 40 to 49 past Coin_4 and
        // are visible.
        float[] x = Enumerable.Range(0, 5).Select(i => Pos("coin2_" + i).x).ToArray();
        float[] z = Enumerable.Range(0, 5).Select(i => Pos("coin2_" + i).z).ToArray();
        Assert.All(x, v => Assert.Equal(x[0], v));
        Assert.InRange(z[0] - Pos("Coin_4").z, 40, 49);
        Assert.Equal(20f, z[4] - z[0], 3);
        Assert.True(Get<Renderer>("coin2_0").enabled);

        // With double coins on, driving through that row takes the count from 5 to 15, two per
        // coin.
        Player.powerup_shuangbeijinbi = true;
        Put(Find("Player"), x[0], PlayerCar.position.z);
        Until(() => PlayerCar.position.z > z[4] + 1, 1000);
        Assert.Equal(15, Player.coins);
    }

    /// <summary>
    /// Places the prefab 0.5 above the car so that the car picks it up, then steps two frames so
    /// the power-up starts.
    /// </summary>
    static void Pick(GameObject prefab)
    {
        UnityEngine.Object.Instantiate(prefab, PlayerCar.position + new Vector3(0, 0.5f, 0), Quaternion.identity);
        Frames(2);
    }

    [Fact]
    public void OneItemSpawnsAheadAndEachPickupRunsItsPowerUpForItsTime()
    {
        // The item spawns between 140 and 160 frames into the race, 180 to 200 ahead, and spins.
        // Only one daoju-tagged object exists other than MiddleJiasu clones, and all of them are
        // destroyed so that later pickups come only from Pick.
        Race();
        ClearRoad();
        Frames(140);
        Assert.Equal(0, ItemManager.ItemId);
        Frames(20);
        Assert.NotEqual(0, ItemManager.ItemId);
        GameObject item = ItemManager.itemObject[0];
        Assert.InRange(item.transform.position.z - PlayerCar.position.z, 180, 200);
        float yaw = item.transform.eulerAngles.y;
        Frames(30);
        Assert.NotEqual(yaw, item.transform.eulerAngles.y);
        Assert.Single(GameObject.FindGameObjectsWithTag("daoju"), g => g.name != "MiddleJiasu(Clone)");
        foreach (GameObject spawned in GameObject.FindGameObjectsWithTag("daoju")) UnityEngine.Object.Destroy(spawned);

        ItemManager items = Get<ItemManager>("GameManager");
        // With UpGradeLevel[0] at 5 the magnet lasts 6 s. The other coin rows go 500 ahead and the
        // five Coin objects line the outer lane at 15 + id*3 ahead, so all five are drawn in
        // within 40 frames.
        UpGradeStart.UpGradeLevel[0] = 5;
        foreach (GameObject coin in GameObject.FindGameObjectsWithTag("coin2").Concat(GameObject.FindGameObjectsWithTag("coin3")))
            Put(coin, 0, PlayerCar.position.z + 500);
        foreach (GameObject coin in GameObject.FindGameObjectsWithTag("Coin"))
            Put(coin, 4.2f, PlayerCar.position.z + 15 + coin.GetComponent<CoinTrigger>().id * 3);
        int coins = Player.coins;
        Pick(items.Xitie);
        Assert.True(Player.powerup_megnet);
        Assert.Equal(6f, Player.powerupTime, 0.1f);
        Frames(40);
        Assert.Equal(coins + 5, Player.coins);
        Until(() => !Player.powerup_megnet, 300);

        Pick(items.Yinshen);
        Assert.Contains("sound: yinshen", output.ToString());
        Assert.True(Player.powerup_invisible);
        Until(() => !Player.powerup_invisible, 300);

        // MiddleJiasu lifts the ratio above dMaxSpeed until the boost ends.
        Pick(items.MiddleJiasu);
        Assert.True(Player.powerup_jiasudai);
        Frames(100);
        Assert.True(Player.self.GetRatio() > Player.self.dMaxSpeed);
        Until(() => !Player.powerup_jiasudai, 300);

        Pick(items.FendBar);
        Assert.True(Player.powerup_fend);
        Assert.True(Get<CarEffects>("carE") != null && Find("carE/fend").activeSelf);

        // Jiasu makes the car invincible, plays wudi and fills _jiasucollider with 15 cars of ID
        // 100. When it ends a boom sounds, at least 15 Tire1 clones appear, and 55 frames later
        // those cars are gone with powerup_biu off.
        Pick(items.Jiasu);
        Assert.Contains("sound: wudi", output.ToString());
        Assert.True(Player.powerup_invincible && Player.powerupInvincibleShow);
        JiasuManager jiasu = Get<JiasuManager>("GameManager");
        Assert.Equal(15, jiasu._jiasucollider.Length);
        Assert.All(jiasu._jiasucollider, car => Assert.Equal(100, car.GetComponent<EnemyAI>().ID));
        Until(() => !Player.powerup_invincible, 300);
        Assert.Contains("sound: boom", output.ToString());
        Assert.True(GameObject.FindGameObjectsWithTag("Untagged").Count(g => g.name == "Tire1(Clone)") >= 15);
        Frames(55);
        Assert.All(jiasu._jiasucollider, car => Assert.True(car == null));
        Assert.False(Player.powerup_biu);
    }

    /// <summary>Runs to the plane's distance and waits for it to reach its post.</summary>
    static void PlaneStage()
    {
        // At z 1500 the plane stage starts in state 1 and reaches state 2 within 150 frames.
        Race();
        Put(Find("Player"), 0, 1500);
        ClearRoad();
        Frames(1);
        Assert.True(Player.IsPlane);
        Assert.Equal(1, PlaneMove.PlaneState);
        Until(() => PlaneMove.PlaneState == 2, 150);
        Frames(1);
    }

    static GameObject Missile()
    {
        GameObject missile = BombPointManager.pointObject[3];
        // Only the car's x changes; its z is kept so the run goes on.
        Put(Find("Player"), missile.transform.position.x, PlayerCar.position.z);
        return missile;
    }

    [Fact]
    public void ThePlaneComesBombsTheMarkersAndMissilesHitIt()
    {
        // Once settled, the plane is at height 6 and 30 ahead in round 1, with marker 0 45 to 50
        // ahead and marker 4 35 to 40 ahead.
        PlaneStage();
        Assert.Equal(6f, Pos("Plane").y);
        Assert.Equal(PlayerCar.position.z + 30, Pos("Plane").z, 1f);
        Assert.Equal(1, BombPointManager.PointTimes);
        Assert.InRange(BombPointManager.pointObject[0].transform.position.z - PlayerCar.position.z, 45, 50);
        Assert.InRange(BombPointManager.pointObject[4].transform.position.z - PlayerCar.position.z, 35, 40);

        // With the car under marker 3 a bomb appears, the plane takes its first hit, and the bomb
        // comes to rest exactly on marker 0.
        Missile();
        Until(() => PlaneBombManager.BombObject[0] != null, 100);
        ProjectileTest bomb = PlaneBombManager.BombObject[0].GetComponent<ProjectileTest>();
        GameObject target = BombPointManager.pointObject[0];
        Assert.True(bomb.move);
        Until(() => PlaneMove.PlanebeAttacttimes == 1, 100);
        Until(() => !bomb.move, 100);
        Assert.Equal(0f, Vector3.Distance(bomb.transform.position, target.transform.position), 3);

        // In round 2, driving onto marker 0 turns it off while the plane stage carries on.
        Until(() => BombPointManager.PointTimes == 2, 200);
        GameObject marker = BombPointManager.pointObject[0];
        Put(Find("Player"), marker.transform.position.x, PlayerCar.position.z);
        Until(() => !marker.activeSelf, 150);
        Assert.True(Player.IsPlane);
        Assert.Equal(2, PlaneMove.PlaneState);
    }

    [Fact]
    public void SixRoundsWithoutThreeHitsEndTheStageAndThePlaneLeaves()
    {
        // Forcing the round count to its total of 6 with fewer than three hits sends the plane to
        // state 4 and ends the stage. It then reaches state 0 at height 60 with no reward, and 100
        // frames later all traffic is within -12 to 400 of the car.
        PlaneStage();
        BombPointManager.PointTimes = BombPointManager.PointTotalTimes;
        Until(() => PlaneMove.PlaneState == 4, 300);
        Frames(1);
        Assert.False(Player.IsPlane);
        Assert.Equal(6, BombPointManager.PointTotalTimes);
        Until(() => PlaneMove.PlaneState == 0, 150);
        Assert.Equal(60f, Pos("Plane").y);
        Assert.False(Player.IsReward);
        Frames(100);
        Assert.All(EnemyManager.enemyArr, car => Assert.InRange(car.transform.position.z - PlayerCar.position.z, -12, 400));
    }

    [Fact]
    public void TheThirdHitShootsThePlaneDownAndGivesTheRewardStage()
    {
        // With two hits already scored, one more missile sends the plane to state 3. Five frames
        // on, the reward stage lifts the car to y 48, the camera to 52 and coin3_2 to 48.65, moves
        // Coin_0 over 200 ahead, plays shoot1 and shows cloud1 moving back in local z.
        PlaneStage();
        PlaneMove.PlanebeAttacttimes = 2;
        Missile();
        Until(() => PlaneMove.PlaneState == 3, 200);
        Assert.False(Player.IsPlane);
        Frames(5);
        Assert.True(Player.IsReward);
        Assert.Equal(48f, PlayerCar.position.y);
        Assert.Equal(52f, Pos("MainCamera").y);
        Assert.Equal(48.65f, Pos("coin3_2").y, 3);
        Assert.True(Pos("Coin_0").z > PlayerCar.position.z + 200);
        Assert.True(Get<Animation>("shooter").IsPlaying("shoot1"));
        Assert.True(Find("cloud1").activeSelf);
        float cloud = Find("cloud1").transform.localPosition.z;
        Frames(10);
        Assert.True(Find("cloud1").transform.localPosition.z < cloud);
        Until(() => PlaneMove.PlaneState == 0, 300);

        // When the reward ends the car is back at y 0, the cloud is hidden and the shooter aims
        // again. After 500 more frames there is no new reward and the hit count stays at 3.
        Until(() => !Player.IsReward, 400);
        Frames(1);
        Assert.Equal(0f, PlayerCar.position.y);
        Assert.False(Find("cloud1").activeSelf);
        Assert.True(Get<Animation>("shooter").IsPlaying("aim1"));
        Frames(500);
        Assert.Equal(3, PlaneMove.PlanebeAttacttimes);
        Assert.False(Player.IsReward);
    }

    [Fact]
    public void FuelDrainsAndAtZeroTheRunEndsWithTheScoreAndCoinsSaved()
    {
        // Fuel falls by distance / 10 * 0.065, so a distance of 125 costs 0.8125. At 0.05 the run
        // ends within 20 frames: 51, score 5 times 10 plus car 1, is stored first and saved, the 5
        // coins are saved, and the car stops.
        Race();
        ClearRoad();
        float life = Player.life;
        Until(() => PlayerCar.position.z > 125);
        Assert.Equal(life - Player.distance / 10 * 0.065f, Player.life, 3);
        Player.life = 0.05f;
        Until(() => Player.gameState == Constant.State_Gameover, 20);
        Assert.Equal(51, GameConfig.ScoreList[0]);
        Assert.Equal("51", PlayerPrefs.GetString("Score_0"));
        Assert.Equal(5, PlayerPrefs.GetInt("Coins"));
        Assert.Contains("Game over: distance", output.ToString());
        float z = PlayerCar.position.z;
        Frames(10);
        Assert.Equal(z, PlayerCar.position.z);
    }

    [Fact]
    public void TheSmallSceneScriptsRun()
    {
        // The tip label starts between -290 and 90 and ends at 100. Che spins 5° in 10 frames,
        // Gang's forward axis points straight at the camera (cosine 1), Player/Feng is off,
        // Invincle5 keeps the car's z, the shooter aims, and coinplane is destroyed once the car
        // reaches z 300.
        Assert.True(Host.Load(5));
        Frames(5);
        Assert.InRange(Find("UI/tip").transform.localPosition.x, -290f, 90f);
        Frames(147);
        ClearRoad();
        Frames(100);
        float spin = Find("Che").transform.localEulerAngles.z;
        Frames(10);
        Assert.Equal((spin + 5) % 360, Find("Che").transform.localEulerAngles.z, 2);
        Transform gang = Find("Gang").transform;
        Vector3 look = gang.rotation * Vector3.forward;
        Vector3 toCamera = Pos("MainCamera") - gang.position;
        Assert.Equal(1f, (look.x * toCamera.x + look.y * toCamera.y + look.z * toCamera.z) / Vector3.Distance(Vector3.zero, toCamera), 3);
        Assert.False(Find("Player/Feng").activeSelf);
        Assert.Equal(PlayerCar.position.z, Pos("Invincle5").z, 2);
        Assert.Equal(100f, Find("UI/tip").transform.localPosition.x);
        Assert.True(Get<Animation>("shooter").IsPlaying("aim1"));
        Assert.NotNull(Find("coinplane"));
        Put(Find("Player"), 0, 300);
        Frames(2);
        Assert.Null(Find("coinplane"));
    }
}
