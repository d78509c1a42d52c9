// The host's part: builds in code the objects that the game's two Unity scenes hold, with the names,
// tags, children and prefab fields that the scripts look up. Art is a blank placeholder: empty
// objects and silent clips.
using UnityEngine;

/// <summary>
/// Holds the level builders that Host.Load hands to Engine.LoadScene: CarSelect for level 3 and
/// Race for level 5. Small helpers make named objects at local positions with an optional tag,
/// start them hidden, add a UILabel or a BoxCollider, or create an unparented object and pass it to
/// Engine.Prefab. Each builder then creates the scene's objects and fills every public script field
/// by hand with the objects it made. Scripts such as Player and PlaneMove look some objects up by
/// name or tag, so those names and tags must stay as written.
/// </summary>
public static class Scenes
{
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = null)
    {
        GameObject go = new GameObject(name);
        // The parent is set before the position, so x, y and z are relative to the parent when
        // there is one and world coordinates when there is none.
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        // With no tag given, the object keeps the tag a new GameObject starts with.
        if (tag != null) go.tag = tag;
        return go;
    }

    static GameObject Hidden(string name, GameObject parent)
    {
        GameObject go = Make(name, parent);
        // The object is created active and switched off at once, so the panels of CarSelect start
        // hidden.
        go.SetActive(false);
        return go;
    }

    static UILabel Label(string name, GameObject parent, string text = "")
    {
        UILabel label = Make(name, parent).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// cy raises the box's centre: Box(go, 1, 1, 2, 0.5f) gives a box running from y 0 to y 1
    /// around the object's origin.
    /// </summary>
    static GameObject Box(GameObject go, float sx, float sy, float sz, float cy = 0)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(sx, sy, sz);
        box.center = new Vector3(0, cy, 0);
        return go;
    }

    /// <summary>
    /// Prefabs are made at the world origin with no parent, whatever the caller does with them
    /// later.
    /// </summary>
    static GameObject Prefab(string name, string tag = null)
    {
        GameObject go = Make(name, null, 0, 0, 0, tag);
        Engine.Prefab(go);
        return go;
    }

    /// <summary>Level 3: the car select screen with its upgrade, shop and share panels.</summary>
    public static void CarSelect()
    {
        // Each level builds its own GameConfig, so both levels can be loaded directly from the
        // command line.
        Make("GameConfig").AddComponent<GameConfig>();
        GameObject ui = Make("UI");
        GameObject select = Make("selectPanel", ui);
        GameObject upgrade = Hidden("upgradePanel", ui);
        GameObject shop = Hidden("shopPanel", ui);
        GameObject share = Hidden("sharePanel", ui);
        MySelectCarUI s = ui.AddComponent<MySelectCarUI>();
        s.selectPanel = select;
        s.upgradePanel = upgrade;
        s.shopPanel = shop;
        s.sharePanel = share;
        s.selectcoins = Label("coins", select);
        s.sharecoins = Label("coins", share);
        s.MyCars = Make("MyCars", select);
        // The four arrays match the four passes of the loop below, one slot per car.
        s.carbrand = new GameObject[4];
        s.carstar = new GameObject[4];
        s.carrank = new GameObject[4];
        s.fillAmount = new UIFilledSprite[4];
        for (int i = 0; i < 4; i++)
        {
            // Cars are spaced 42 apart along z: car1 at 0 and car4 at 126, all under MyCars.
            Make("car" + (i + 1), s.MyCars, 0, 0, i * 42);
            s.carbrand[i] = Make("brand" + (i + 1), select);
            s.carstar[i] = Make("star" + (i + 1), select);
            s.carrank[i] = Make("rank" + (i + 1), select);
            // Only the first car's brand, star and rank start visible.
            s.carbrand[i].SetActive(i == 0);
            s.carstar[i].SetActive(i == 0);
            s.carrank[i].SetActive(i == 0);
            s.fillAmount[i] = Make("bar" + (i + 1), select).AddComponent<UIFilledSprite>();
        }
        s.locked = Make("locked", select);
        s.price = Label("price", select);
        s.PlayButton = Make("PlayButton", select);
        s.BuyButton = Make("BuyButton", select);
        s.gold = Make("gold", select);
        s.Diamond = Make("Diamond", select);

        s.upgradecoins = Label("coins", upgrade);
        for (int r = 0; r < 4; r++)
        {
            GameObject row = Make("upgrade" + (r + 1), upgrade);
            UpGradeStart u = row.AddComponent<UpGradeStart>();
            u.itemflg = r;
            u.myGameObject = row;
            u.coinlable = Label("price", row);
            u.Spritebg2 = Hidden("max", row);
            // Each upgrade row gets ten level sprites, named level1 to level10.
            for (int i = 0; i < 10; i++)
            {
                u.Spriteg[i] = Make("level" + (i + 1), row).AddComponent<UISprite>();
            }
        }

        s.shopcoins = Label("coins", shop);
        // The label texts below repeat these prices, with a thousands separator on 1,000.
        s.prices = new int[] { 500, 1000, 1000, 800, 800 };
        s.price1 = Label("price1", shop, "500");
        s.price2 = Label("price2", shop, "1,000");
        s.price3 = Label("price3", shop, "1,000");
        s.price4 = Label("price4", shop, "800");
        s.price5 = Label("price5", shop, "800");
        // There are count labels for shop items 2 to 5 only; the first item has none.
        s.count2 = Label("count2", shop);
        s.count3 = Label("count3", shop);
        s.count4 = Label("count4", shop);
        s.count5 = Label("count5", shop);
    }

    /// <summary>Level 5: the race.</summary>
    public static void Race()
    {
        Make("GameConfig").AddComponent<GameConfig>();

        GameObject tire = Prefab("Tire1");
        tire.AddComponent<ParticleSystem>();
        GameObject coinCircle = Prefab("coinCircle");
        GameObject boom = Prefab("boom");
        // The Enemy tag is what TriggerCheck.OnTriggerEnter tests for, and ID 100 keeps this car
        // apart from the traffic IDs 0 to 17.
        GameObject jiasuche = Box(Prefab("jiasuche", "Enemy"), 1, 1, 2, 0.5f);
        jiasuche.AddComponent<EnemyAI>().ID = 100;
        jiasuche.AddComponent<Move>();

        // Player.Awake finds its car1 to car4 children by name, and PlaneMove finds this object by
        // the name Player.
        GameObject player = Box(Make("Player", null, 0, 0, 0, "Player"), 1.06f, 1, 2.2f, 0.5f);
        player.AddComponent<AudioSource>();
        for (int i = 1; i <= 4; i++)
        {
            // Each carN holds a body named car, and the four wheels hang under that body.
            GameObject body = Make("car", Make("car" + i, player));
            foreach (string wheel in new[] { "WheelL1", "WheelL2", "WheelR1", "WheelR2" }) Make(wheel, body);
        }
        GameObject carE = Make("carE", player);
        foreach (string e in new[] { "fire1", "fire2", "fend" }) Make(e, carE);
        foreach (string e in new[] { "sparksLeft", "sparksRight", "invincible1", "invincible4", "magnetInner", "magnetOuter",
            "endlightL", "endlightR", "endlightL_L", "endlightL_R", "endlightR_L", "endlightR_R" })
        {
            Make(e, carE).AddComponent<ParticleSystem>();
        }
        carE.AddComponent<CarEffects>();
        player.AddComponent<Player>();
        player.AddComponent<Controller>();
        // TriggerCheck clones Tire1 on every hit it handles except while invisible.
        player.AddComponent<TriggerCheck>().Tire1 = tire;
        Make("Feng", player).AddComponent<Feng>();

        GameObject camera = Make("MainCamera", null, 0, 4.2f, -5);
        camera.AddComponent<ObjectFollow>().target = player;
        Make("mySprite", camera);
        GameObject clouds = Make("clouds", camera);
        Creatcloud cc = clouds.AddComponent<Creatcloud>();
        GameObject[] c = new GameObject[8];
        for (int i = 0; i < 8; i++)
        {
            c[i] = Make("cloud" + (i + 1), clouds);
            c[i].AddComponent<CloudMove>();
        }
        cc.cloud1 = c[0]; cc.cloud2 = c[1]; cc.cloud3 = c[2]; cc.cloud4 = c[3];
        cc.cloud5 = c[4]; cc.cloud6 = c[5]; cc.cloud7 = c[6]; cc.cloud8 = c[7];

        for (int id = 0; id < 18; id++)
        {
            GameObject car = Box(Make("che" + (id + 1), null, 0, 0, 0, "Enemy"), 1, 1, 2, 0.5f);
            EnemyAI ai = car.AddComponent<EnemyAI>();
            ai.ID = id;
            // Only traffic car 0 is marked as the AI car.
            ai.isAI = id == 0;
            car.AddComponent<Move>();
        }

        string[] rows = { "Coin", "coin2", "coin3" };
        for (int r = 0; r < 3; r++)
        {
            for (int id = 0; id < 5; id++)
            {
                // x = (r - 1) * 2.1 puts the rows at -2.1, 0 and 2.1, one per lane; z = 40 + r *
                // 60 + id * 5 puts row 0 at 40 to 60, row 1 at 100 to 120 and row 2 at 160 to 180.
                // The tag is the row name, as Player.PullCoins searches by Coin, coin2 and coin3.
                GameObject coin = Box(Make(rows[r] + "_" + id, null, (r - 1) * 2.1f, 0.65f, 40 + r * 60 + id * 5, rows[r]), 1, 1, 0.3f);
                // Player.PullCoins reads renderer.enabled on every coin it finds, so each coin
                // needs a Renderer.
                coin.AddComponent<Renderer>();
                CoinTrigger trigger = coin.AddComponent<CoinTrigger>();
                trigger.id = id;
                trigger.coinCircle = coinCircle;
                coin.AddComponent<Move>().isEnemy = false;
            }
        }

        GameObject managers = Make("GameManager");
        managers.AddComponent<AudioSource>();
        SoundsManager sounds = managers.AddComponent<SoundsManager>();
        // Each clip is a silent placeholder named after its field.
        sounds.getItem = new AudioClip("getItem");
        sounds.yinshen = new AudioClip("yinshen");
        sounds.jiasudai = new AudioClip("jiasudai");
        sounds.wudi = new AudioClip("wudi");
        sounds.boom = new AudioClip("boom");
        sounds.haha = new AudioClip("haha");
        sounds.coin = new AudioClip("coin");
        managers.AddComponent<EnemyManager>();
        managers.AddComponent<CoinInit>();

        ItemManager items = managers.AddComponent<ItemManager>();
        // AddComponent(...).gameObject hands back the prefab itself, so the field holds the object
        // and not the trigger script.
        items.Jiasu = Item("Jiasu").AddComponent<InvincibleTrigger>().gameObject;
        items.Xitie = Item("Xitie").AddComponent<MegnetTrigger>().gameObject;
        items.Yinshen = Item("Yinshen").AddComponent<InvisibleTrrigger>().gameObject;
        items.FendBar = Item("FendBar").AddComponent<FendBarTrigger>().gameObject;
        items.MiddleJiasu = Box(Prefab("MiddleJiasu", "daoju"), 1.5f, 0.2f, 3, 0.1f);
        items.MiddleJiasu.AddComponent<Jiasudaitrigger>();

        JiasuManager jiasu = managers.AddComponent<JiasuManager>();
        jiasu._taget = player;
        jiasu.jiasucollider = new[] { jiasuche };
        jiasu.boom = boom;

        BombPointManager points = managers.AddComponent<BombPointManager>();
        points.bombpoint = Box(Prefab("bombpoint"), 1.5f, 0.2f, 1.5f);
        points.bombpoint.AddComponent<BombTTrigger>();
        // The bombpoint prefab is passed to Engine.Prefab again only after its virtical11 child
        // has been added.
        Make("virtical11", points.bombpoint);
        Engine.Prefab(points.bombpoint);
        points.Bomb = Box(Prefab("Bomb", "mybomb"), 1, 1, 1, 0.5f);
        points.Bomb.AddComponent<PlaneBombMove>().speed = 150;
        points.Bomb.AddComponent<BombTrigger>();
        points.boxcube = Box(Prefab("boxcube"), 10.5f, 2, 1, 1);
        points.boxcube.AddComponent<BoxCubeTrigger>();
        points.targetPlayer = player;
        GameObject planebomb = Prefab("planebomb1");
        planebomb.AddComponent<ProjectileTest>();
        managers.AddComponent<PlaneBombManager>().planebomb1 = planebomb;

        GameObject ui = Make("UI");
        ui.AddComponent<MainGameUI>();
        UIMove tip = Make("tip", ui, -300).AddComponent<UIMove>();
        // init_X equals the x the tip is created at, -300, and target_X is where it moves to.
        tip.init_X = -300;
        tip.target_X = 100;
        tip.movespeed = 20;

        // The height 60 and the 30 ahead match PlaneMove's parked height and lead, though
        // PlaneMove sets the position itself each frame.
        Box(Make("Plane", null, 0, 60, 30, "Plane"), 4, 2, 4).AddComponent<PlaneMove>();
        GameObject shooter = Make("shooter", null, 0, 50, 0);
        shooter.AddComponent<Animation>();
        shooter.AddComponent<AniControl>();
        Make("Che", null, 0, 0, 20).AddComponent<Che>();
        Make("Gang", null, 0, 1, 30).AddComponent<GangMove>().targetCamera = camera;
        Make("Invincle5", null, 0, 0, 0).AddComponent<Invincle5Transform>();
        // This sits in the right lane at the coins' height of 0.65, 10 ahead of the start.
        Make("coinplane", null, 2.1f, 0.65f, 10, "coinplane").AddComponent<CoinPlaneDestroy>();
    }

    static GameObject Item(string name)
    {
        // Power-up items share a 1 by 1 by 1 box centred on the origin and the daoju tag.
        GameObject item = Box(Prefab(name, "daoju"), 1, 1, 1);
        item.AddComponent<ItemInit>();
        return item;
    }
}
