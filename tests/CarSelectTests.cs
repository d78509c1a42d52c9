/*
 * Drives the car select scene through Host. Open loads level 3, sets the coin balance and steps
 * one frame. Each test then sends button messages to the UI object and checks MySelectCarUI's
 * labels and panels, the Player and GameConfig statics, and the values saved in PlayerPrefs.
 * Numbered PlayerPrefs keys count from 1 while the arrays they fill count from 0, so CarModel2 and
 * UpGradeLevel2 match carData[1] and UpGradeLevel[1].
 */
using System.IO;
using UnityEngine;
using Xunit;

public class CarSelectTests : GameTest
{
    /// <summary>
    /// Looked up again on each use, so after a reload it returns the new screen's component; the
    /// leaving test relies on that to see a different instance.
    /// </summary>
    MySelectCarUI Screen { get { return Get<MySelectCarUI>("UI"); } }

    /// <summary>
    /// The coins are set after the load, so they replace the balance the load read from
    /// PlayerPrefs; the single frame lets the screen show that balance.
    /// </summary>
    void Open(int coins = 0)
    {
        Assert.True(Host.Load(3));
        Player.coins = coins;
        Frames(1);
    }

    [Fact]
    public void BrowsingShowsEachCarsPriceLockBarsAndBadges()
    {
        Open();
        // Car 1 starts owned, so the price label reads OWNED and Play is shown.
        Assert.Equal("OWNED", Screen.price.text);
        Assert.True(Screen.PlayButton.activeSelf);
        Send("UI", "OnNextClick");
        // The 40 frames give the car row time to slide before its local z is checked below.
        Frames(40);
        // One Next click moves the index from 1 to 2, a locked car priced 5,000 in gold, so Lock,
        // Buy and the gold icon are shown and Play and the diamond icon are not.
        Assert.Equal(2, Player.selecetIndex);
        Assert.Equal("5,000", Screen.price.text);
        Assert.True(Screen.locked.activeSelf && Screen.BuyButton.activeSelf && Screen.gold.activeSelf);
        Assert.False(Screen.PlayButton.activeSelf || Screen.Diamond.activeSelf);
        Assert.Equal(0.6f, Screen.fillAmount[1].fillAmount);
        Assert.Equal(-42f, Screen.MyCars.transform.localPosition.z, 3);
        // The badges follow the index: entry 1 is on for car 2 and entry 0 is off.
        Assert.True(Screen.carbrand[1].activeSelf && Screen.carrank[1].activeSelf && Screen.carstar[1].activeSelf);
        Assert.False(Screen.carbrand[0].activeSelf);

        // From 2, three Next clicks reach 4, which is priced 300 with the diamond icon instead of
        // gold; one Prev click then lands on 3 at 10,000.
        Send("UI", "OnNextClick");
        Send("UI", "OnNextClick");
        Send("UI", "OnNextClick");
        Assert.Equal(4, Player.selecetIndex);
        Assert.Equal("300", Screen.price.text);
        Assert.True(Screen.Diamond.activeSelf);
        Assert.False(Screen.gold.activeSelf);
        Send("UI", "OnPrevClick");
        Assert.Equal(3, Player.selecetIndex);
        Assert.Equal("10,000", Screen.price.text);

        // Turning the UI off and on again resets the index to 1 and puts car 1's badges back.
        Find("UI").SetActive(false);
        Find("UI").SetActive(true);
        Assert.Equal(1, Player.selecetIndex);
        Assert.True(Screen.carbrand[0].activeSelf && Screen.carrank[0].activeSelf && Screen.carstar[0].activeSelf);
        Assert.False(Screen.carbrand[2].activeSelf || Screen.carrank[2].activeSelf || Screen.carstar[1].activeSelf);
    }

    [Fact]
    public void BuyingACarTakesThePriceAndSavesTheUnlock()
    {
        // 6000 coins less the 5,000 price leaves 1000, which is saved at once under Coins. The
        // car's saved record changes, carData[1] unlocks and the screen switches to its owned
        // state.
        Open(6000);
        Send("UI", "OnNextClick");
        Send("UI", "OnPlayBuyClick");
        Assert.Equal(1000, Player.coins);
        Assert.Equal(1000, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("car2|100|1|1|2|OWNED|1|1|0.065|", PlayerPrefs.GetString("CarModel2"));
        Assert.True(GameConfig.carData[1].unLock);
        Assert.Equal("OWNED", Screen.price.text);
        Assert.True(Screen.PlayButton.activeSelf);
        Assert.False(Screen.locked.activeSelf);
    }

    [Fact]
    public void TooFewCoinsOpensTheSharePanelAndCar4AsksBillingWhichAnswersUnpaid()
    {
        // 4999 is one short of car 2's price, so the share panel opens and nothing is spent or
        // unlocked.
        Open(4999);
        Send("UI", "OnNextClick");
        Send("UI", "OnPlayBuyClick");
        Assert.True(Screen.sharePanel.activeSelf);
        Assert.Equal(4999, Player.coins);
        Assert.False(GameConfig.carData[1].unLock);

        // Two more Next clicks reach index 4. Buying it goes to PaymentSDK instead of coins, and
        // because the charge prints as unpaid the car stays locked and the coins stay at 4999.
        Send("UI", "OnNextClick");
        Send("UI", "OnNextClick");
        Send("UI", "OnPlayBuyClick");
        Assert.Contains("PaymentSDK: charge 5 unpaid", output.ToString());
        Assert.False(GameConfig.carData[3].unLock);
        Assert.Equal(4999, Player.coins);
    }

    [Fact]
    public void LeavingLoadsTheRaceTheMenuOrTheScreenAgain()
    {
        // Play on the owned car loads the race, where a Player object exists.
        Open();
        Assert.True(Host.Send("UI", "OnPlayBuyClick"));
        Assert.NotNull(Find("Player"));
        Assert.True(Host.Load(3));
        MySelectCarUI before = Screen;
        // OnShopPlayClick reloads this screen, so Screen now returns a new component.
        Assert.True(Host.Send("UI", "OnShopPlayClick"));
        Assert.NotSame(before, Screen);
        // Back aims at level 0; that load fails, Host.Send returns false and the reason is
        // printed.
        Assert.False(Host.Send("UI", "OnBackClick"));
        Assert.Contains("level 0 (the main menu) is not in this code", output.ToString());
    }

    [Fact]
    public void UpgradesRaiseALevelForThePriceOfTheCurrentOneUpToFive()
    {
        // Each upgrade costs the price shown for the level it starts from: 1000 from 0 to 1 (5000
        // to 4000), 1500 from 1 to 2 (down to 2500), then 2000 from 2 to 3 (down to 500).
        Open(5000);
        Send("UI", "SelectToUpGrade");
        Send("UI", "OnUpGrade2Click");
        Frames(10);
        Assert.Equal(1, UpGradeStart.UpGradeLevel[1]);
        Assert.Equal(4000, Player.coins);
        Assert.Equal(1, PlayerPrefs.GetInt("UpGradeLevel2"));
        // At level 1 only the first level bar is lit, and the price label shows the next step's
        // 1,500.
        Assert.True(Find("upgrade2/level1").activeSelf);
        Assert.False(Find("upgrade2/level2").activeSelf);
        Assert.Equal("1,500", Get<UILabel>("upgrade2/price").text);
        Send("UI", "OnUpGrade2Click");
        Assert.Equal(2500, Player.coins);
        Send("UI", "OnUpGrade2Click");
        Assert.Equal(500, Player.coins);
        Assert.Equal(3, UpGradeStart.UpGradeLevel[1]);

        // 500 coins cannot pay for the next level, so the share panel opens and the level stays at
        // 3.
        Send("UI", "OnUpGrade2Click");
        Assert.True(Screen.sharePanel.activeSelf);
        Assert.Equal(3, UpGradeStart.UpGradeLevel[1]);

        // At level 5 the click changes nothing, even with 10000 coins.
        UpGradeStart.UpGradeLevel[0] = 5;
        Player.coins = 10000;
        Send("UI", "OnUpGrade1Click");
        Assert.Equal(5, UpGradeStart.UpGradeLevel[0]);
        Assert.Equal(10000, Player.coins);

        // After a reload, level 3 is still there.
        Assert.True(Host.Load(3));
        Assert.Equal(3, UpGradeStart.UpGradeLevel[1]);
    }

    [Fact]
    public void ShopItemsTakeThePriceAndAddToTheSavedCounts()
    {
        // Item 2 costs 1000 and its count starts at 1, so 2000 coins become 1000 and the count
        // becomes 2, both saved. Item 1 costs 500, and after two buys the four counts sum to 6.
        // With 500 left, item 3 opens the share panel instead.
        Open(2000);
        Send("UI", "UpGradeToShop");
        Send("UI", "OnBuy2Click");
        Frames(10);
        Assert.Equal(2, Player.jinsuzhishenNum);
        Assert.Equal(2, PlayerPrefs.GetInt("jinsuzhishen"));
        Assert.Equal("2", Screen.count2.text);
        Assert.Equal("1,000", Screen.shopcoins.text);
        Send("UI", "OnBuy1Click");
        Assert.Equal(6, Player.jinsuzhishenNum + Player.shenmingjiyouNum + Player.jiasujiyouNum + Player.jisujiyouNum);
        Assert.Equal(500, PlayerPrefs.GetInt("Coins"));
        Send("UI", "OnBuy3Click");
        Assert.True(Screen.sharePanel.activeSelf);
        Assert.Equal(6, Player.jinsuzhishenNum + Player.shenmingjiyouNum + Player.jiasujiyouNum + Player.jisujiyouNum);
    }

    [Fact]
    public void TheSharePanelOpensClosesAndItsChargesAreUnpaid()
    {
        // The share panel's buttons go to PaymentSDK. Both charges print as unpaid and the 100
        // coins stay; OnShareChaClick closes the panel.
        Open(100);
        Send("UI", "OnAddShareClick");
        Assert.True(Screen.sharePanel.activeSelf);
        Send("UI", "OnShareBuy1Click");
        Send("UI", "OnShareBuy4Click");
        Assert.Contains("PaymentSDK: charge 1 unpaid", output.ToString());
        Assert.Contains("PaymentSDK: charge 4 unpaid", output.ToString());
        Assert.Equal(100, Player.coins);
        Send("UI", "OnShareChaClick");
        Assert.False(Screen.sharePanel.activeSelf);
    }

    [Fact]
    public void PanelsSwitch()
    {
        // Four messages walk the panels from select to upgrade to shop, back to upgrade and then
        // to select; each step turns one panel on and the one it left off.
        Open();
        Send("UI", "SelectToUpGrade");
        Assert.True(Screen.upgradePanel.activeSelf && !Screen.selectPanel.activeSelf);
        Send("UI", "UpGradeToShop");
        Assert.True(Screen.shopPanel.activeSelf && !Screen.upgradePanel.activeSelf);
        Send("UI", "ShowToUpGrade");
        Assert.True(Screen.upgradePanel.activeSelf && !Screen.shopPanel.activeSelf);
        Send("UI", "UpGradeToSelect");
        Assert.True(Screen.selectPanel.activeSelf && !Screen.upgradePanel.activeSelf);
    }

    [Fact]
    public void TheFirstRunWritesDefaultsAndLaterRunsReadWhatWasSaved()
    {
        // On a first run the defaults are written to PlayerPrefs, the score list is four 1s and
        // each item count is 1.
        Open();
        Assert.Equal("car1|100|1|0|1|OWNED|1|0|0.065", PlayerPrefs.GetString("CarModel1"));
        Assert.Equal(new[] { 1, 1, 1, 1 }, GameConfig.ScoreList);
        Assert.Equal(1, Player.jisujiyouNum);

        // Editing PlayerPrefs and clearing ScoreList before a reload makes the screen read the
        // saved values: coins with a thousands separator, 4 on count5, UpGradeLevel4 into
        // UpGradeLevel[3] and Score_0 into ScoreList[0].
        PlayerPrefs.SetInt("Coins", 123456);
        PlayerPrefs.SetInt("jisujiyou", 4);
        PlayerPrefs.SetInt("UpGradeLevel4", 2);
        PlayerPrefs.SetString("Score_0", "5003");
        GameConfig.ScoreList = null;
        Assert.True(Host.Load(3));
        Frames(10);
        Assert.Equal("123,456", Screen.selectcoins.text);
        Assert.Equal("4", Screen.count5.text);
        Assert.Equal(2, UpGradeStart.UpGradeLevel[3]);
        Assert.Equal(5003, GameConfig.ScoreList[0]);
        // The coin label follows Player.coins within ten frames, without a reload.
        Player.coins = 999;
        Frames(10);
        Assert.Equal("999", Screen.selectcoins.text);
    }

    [Fact]
    public void SetScoreKeepsTheTopFourAsScoreTimesTenPlusTheCar()
    {
        // Entries are score times 10 plus the car index: 50 with car 2 gives 502, and 30 and 70
        // with car 3 give 303 and 703. The list stays sorted high to low. The result is true for
        // the two entries that took first place and false for 303.
        Open();
        Player.selecetIndex = 2;
        Assert.True(GameConfig.self.SetScore(50));
        Player.selecetIndex = 3;
        Assert.False(GameConfig.self.SetScore(30));
        Assert.True(GameConfig.self.SetScore(70));
        Assert.Equal(new[] { 703, 502, 303, 1 }, GameConfig.ScoreList.GetRange(0, 4));
        // Each slot is saved as a string under Score_ followed by its index; a score of 0 returns
        // false.
        Assert.Equal("502", PlayerPrefs.GetString("Score_1"));
        Assert.False(GameConfig.self.SetScore(0));
    }
}
