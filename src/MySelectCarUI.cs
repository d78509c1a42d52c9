/*
 * Runs the car-selection screen and its upgrade, shop and top-up panels, working on shared static
 * state in Player, GameConfig and UpGradeStart. Prev/next clicks move the 1-based
 * Player.selecetIndex between 1 and CARNUM, swap each car's badge objects and call ChangeCar.
 * ChangeCar slides the car row, formats the price and shows either the lock and buy controls or
 * the play control. Update animates stat bars toward the selected car's targets and refreshes coin
 * labels every tenth frame. Car, upgrade and shop purchases deduct Player.coins and save to
 * PlayerPrefs; when coins are short, the share panel opens.
 */
using UnityEngine;
using System;
public class MySelectCarUI : MonoBehaviour
{
    /// <summary>
    /// Static handle to the last instance whose Start has run; other code sees this instance here
    /// only after that.
    /// </summary>
    public static MySelectCarUI mySelectCarUI;
    /// <summary>
    /// Upper limit for Player.selecetIndex. The carbrand, carrank, carstar and fillAmountValue
    /// arrays are indexed by selecetIndex - 1 and need at least this many entries.
    /// </summary>
    public static int CARNUM = 4;
	public UILabel selectcoins;
	public UILabel sharecoins;
    public GameObject MyCars;
    public GameObject[] carbrand;
    public GameObject[] carstar;
    public GameObject[] carrank;
    public GameObject locked;
    public UILabel price;
    public UIFilledSprite[] fillAmount;
    public GameObject PlayButton;
    public GameObject BuyButton;
    public GameObject gold;
    public GameObject Diamond;
    public GameObject selectPanel;
    public GameObject upgradePanel;
    public GameObject shopPanel;
    public GameObject sharePanel;

    public UILabel upgradecoins;
    public UILabel shopcoins;
    public UILabel price1;
    public UILabel price2;
    public UILabel price3;
    public UILabel price4;
    public UILabel price5;

    public UILabel count2;
    public UILabel count3;
    public UILabel count4;
    public UILabel count5;
    /// <summary>
    /// Coin costs for the five shop buttons, read in order by OnBuy1Click through OnBuy5Click, so
    /// five entries are needed.
    /// </summary>
    public int[] prices;
    /// <summary>
    /// Last random roll made by OnBuy1Click, from 0 to 9.
    /// </summary>
    private    int item = 0;
    /// <summary>
    /// Target bar fills for each car. The row is selecetIndex - 1 and the column is the bar's index
    /// in fillAmount, so fillAmount may hold at most four bars. For car 2 the bars aim at 0.4, 0.6,
    /// 0.4 and 0.4.
    /// </summary>
    private float[,] fillAmountValue = new float[,] { { 0.3f, 0.3f, 0.2f ,0.2f }, { 0.4f, 0.6f, 0.4f, 0.4f}, { 0.6f, 0.6f, 0.6f, 0.6f }, { 0.6f, 0.8f, 0.8f,0.6f } };
    private void OnEnable()
    {
        // Every time the screen is shown, selection steps back to the first car and its badges.
        while (Player.selecetIndex > 1)
        {
            // Each call lowers the index by one and hides the current car's brand, rank and star
            // badges, so the loop ends at 1.
            OnPrevClick();
        }
        // Sets the index to 1 even if it was 0 or negative on entry, where the loop does not run.
        Player.selecetIndex = 1;
        // ChangeCar also zeroes the bars, so they animate up from empty.
        ChangeCar();
    }
	void Start () {
        mySelectCarUI = this;
	}
    void Update()
    {
        // Label text refreshes only every tenth frame, while the bars below animate every frame.
        if (Time.frameCount % 10 == 0)
        {
            // Values under 1000 show as they are. Values under 1,000,000 get one comma three
            // digits from the end, so 12345 becomes "12,345". At 1,000,000 or more the label keeps
            // its last text.
            if (Player.coins < 1000)
            {
                selectcoins.text = Player.coins.ToString();
            }
            else if (Player.coins < 1000000)
            {
                selectcoins.text = Player.coins.ToString().Insert(Player.coins.ToString().Length - 3, ",");
            }
            else
            {
            }
            if (Player.coins < 1000)
            {
                sharecoins.text = Player.coins.ToString();
            }
            else if (Player.coins < 1000000)
            {
                sharecoins.text = Player.coins.ToString().Insert(Player.coins.ToString().Length - 3, ",");
            }
            upgradeupdate();
            shopupdate();
        }
        
        updatefillAmount();
    }
    void OnPlayBuyClick()
    {
        // carData is 0-based, so selecetIndex 1 reads carData[0]. An unlocked car loads scene
        // build index 5.
        if (GameConfig.carData[Player.selecetIndex - 1].unLock)
        {
            Application.LoadLevel(5);
        }
        else
        {
            //买车
            if (Player.selecetIndex == 4)
            {
                if (MainUI.usePayment)
                {
                    PaymentSDK.getInstance.doCharge(5);
                }
            }
            else
            {
                // The other cars cost coins parsed from the price string, so that string must be
                // plain digits with no comma.
                if (Player.coins >= int.Parse(GameConfig.carData[Player.selecetIndex - 1].price))
                {
                    Player.coins -= int.Parse(GameConfig.carData[Player.selecetIndex - 1].price);
                    // The reduced balance is saved under the "Coins" key before the car's data is
                    // changed.
                    PlayerPrefs.SetInt("Coins", Player.coins);
                    GameConfig.self.SetMsg(6, "1");
                    GameConfig.self.SetMsg(5, "OWNED");
                    // ChangeCar rereads carData for the same index, so the lock, buy and play
                    // controls follow whatever SetMsg stored.
                    ChangeCar();
                }
                else
				{
					// With too few coins, the share/top-up panel opens instead of a purchase.
					OnAddShareClick ();
                }
               
            }
        }
    }
    void OnBackClick()
    {
        // Loads scene build index 0.
        Application.LoadLevel(0);
    }
    void OnPrevClick()
    {
        // Stops at the first car. The star badge of the car being left is hidden, but the newly
        // selected car's star is not shown here.
        if (Player.selecetIndex > 1)
        {
            carbrand[Player.selecetIndex - 1].SetActive(false);
            carrank[Player.selecetIndex - 1].SetActive(false);
            carstar[Player.selecetIndex - 1].SetActive(false);
            Player.selecetIndex--;
            carbrand[Player.selecetIndex - 1].SetActive(true);
            carrank[Player.selecetIndex - 1].SetActive(true);
            ChangeCar();
        }
    }
    void OnNextClick()
    {
        // Stops at CARNUM. Unlike OnPrevClick, the star badge of the car being left is not
        // touched, and the new car's star is shown.
        if (Player.selecetIndex < CARNUM)
        {
            carbrand[Player.selecetIndex - 1].SetActive(false);
            carrank[Player.selecetIndex - 1].SetActive(false);
		    Debug.Log ("Player.selecetIndex:"+Player.selecetIndex);

            Player.selecetIndex++;
            carbrand[Player.selecetIndex - 1].SetActive(true);
            carrank[Player.selecetIndex - 1].SetActive(true);
            carstar[Player.selecetIndex - 1].SetActive(true);
            ChangeCar();
        }
    }
    private void updatefillAmount()
    {
        // Each frame every bar grows by 0.02 until it reaches or passes its target, then snaps to
        // it; a 0.3 target takes about 15 frames from 0. A lower target after a car change still
        // works because ChangeCar resets the fills to 0.
        for (int i = 0; i < fillAmount.Length; i++)
        {
            if (fillAmount[i].fillAmount < fillAmountValue[Player.selecetIndex - 1, i])
            {
                fillAmount[i].fillAmount += 0.02f;
            }
            else
            {
                fillAmount[i].fillAmount = fillAmountValue[Player.selecetIndex - 1, i];
            }
        }
    }
    public void ChangeCar()
    {
        // Slides the car row along local Z by 42 units per car over 0.5 s: car 1 sits at 0 and car
        // 3 at -84.
        iTween.MoveTo(MyCars, iTween.Hash("islocal", true, "Z", (1 - Player.selecetIndex) * 42, "time", 0.5f));
        // Prices shorter than four characters, and "OWNED", are shown as they are. Longer ones get
        // a comma before the last three characters, so "15000" shows as "15,000"; a price of seven
        // or more digits still gets only that one comma.
        if (GameConfig.carData[Player.selecetIndex - 1].price.Length < 4 || GameConfig.carData[Player.selecetIndex - 1].price == "OWNED")
        {
            price.text = GameConfig.carData[Player.selecetIndex - 1].price;
        }
        else
        {
            price.text = GameConfig.carData[Player.selecetIndex - 1].price.Insert(GameConfig.carData[Player.selecetIndex - 1].price.Length - 3, ",");
        }
        for (int i = 0; i < fillAmount.Length; i++)
        {
            // Restarts the bar animation from empty for the newly shown car.
            fillAmount[i].fillAmount = 0.0f;
        }
        locked.SetActive(!GameConfig.carData[Player.selecetIndex - 1].unLock);
        BuyButton.SetActive(!GameConfig.carData[Player.selecetIndex - 1].unLock);
        // The gold or diamond icon is switched only while the car is locked: car 4 is priced in
        // diamonds, the others in gold. For an unlocked car both icons keep their previous state.
        if (!GameConfig.carData[Player.selecetIndex - 1].unLock)
        {
            if (Player.selecetIndex == 4)
            {
                gold.SetActive(false);
                Diamond.SetActive(true);
            }
            else
            {
                gold.SetActive(true);
                Diamond.SetActive(false);
            }
        }
        PlayButton.SetActive(GameConfig.carData[Player.selecetIndex - 1].unLock);
    }

    /// <summary>
    /// Each panel switcher shows exactly one of the select, upgrade and shop panels;
    /// SelectToUpGrade and ShowToUpGrade produce the same state.
    /// </summary>
    private void SelectToUpGrade()
    {
        selectPanel.SetActive(false);
        upgradePanel.SetActive(true);
        shopPanel.SetActive(false);
    }
    private void UpGradeToSelect()
    {
        selectPanel.SetActive(true);
        upgradePanel.SetActive(false);
        shopPanel.SetActive(false);
    }
    private void UpGradeToShop()
    {
        selectPanel.SetActive(false);
        upgradePanel.SetActive(false);
        shopPanel.SetActive(true);
    }
    private void ShowToUpGrade()
    {
        selectPanel.SetActive(false);
        upgradePanel.SetActive(true);
        shopPanel.SetActive(false);
    }
    /// <summary>
    /// The four upgrade buttons map to tracks 0 to 3 of UpGradeStart.UpGradeLevel.
    /// </summary>
    private void OnUpGrade1Click()
    {
		Debug.Log ("UpGrade1");
        buyupgrade(0);
        
    }
    private void OnUpGrade2Click()
    {
		Debug.Log ("UpGrade2");
        buyupgrade(1);
        
    }
    private void OnUpGrade3Click()
    {
		Debug.Log ("UpGrade3");
        buyupgrade(2);
        
    }
    private void OnUpGrade4Click()
    {
		Debug.Log ("UpGrade4");
        buyupgrade(3);
        
    }

    private void buyupgrade(int itemindex )
    {
        // Buying stops at level 5, while UpGradePrice has ten entries and UpGradeStart can draw up
        // to ten steps.
        if (UpGradeStart.UpGradeLevel[itemindex] == 5)
        {
            Debug.Log("itemindex:" + itemindex + " UpGradeStart.UpGradeLevel[itemindex]:" + UpGradeStart.UpGradeLevel[itemindex]);
            return;
        }
        // The price depends on the track's current level: at level 2 the next step costs
        // UpGradePrice[2] = 2000 coins.
        if (Player.coins >= UpGradeStart.UpGradePrice[UpGradeStart.UpGradeLevel[itemindex]])
        {
            Player.coins -= UpGradeStart.UpGradePrice[UpGradeStart.UpGradeLevel[itemindex]];
            UpGradeStart.UpGradeLevel[itemindex]++;

            Debug.LogError(UpGradeStart.UpGradeLevel[0] + "|" + UpGradeStart.UpGradeLevel[1] + "|" + UpGradeStart.UpGradeLevel[2] + "|" + UpGradeStart.UpGradeLevel[3]);
            // Setting the shared itemindex makes the UpGradeStart instance with the matching
            // itemflg redraw its sprites on its next Update. adddata then writes all four levels
            // to PlayerPrefs.
            UpGradeStart.itemindex = itemindex;
            UpGradeStart.adddata();
        }
        else
        {
			// With too few coins, the share panel opens.
			OnAddShareClick ();
        }
    }
    /// <summary>
    /// Uses the same thousands formatting as the select screen, for the upgrade panel's coin label.
    /// </summary>
    private void upgradeupdate()
    {

        if (Player.coins < 1000)
        {
            upgradecoins.text=Player.coins.ToString();
        }
        else if(Player.coins < 1000000)
        {
            upgradecoins.text=Player.coins.ToString().Insert(Player.coins.ToString().Length - 3, ",");
        }
        else
        {
        }
    }
    private void OnBuy1Click()
    {
        if (Player.coins >= prices[0])
        {
            Player.coins -= prices[0];
            PlayerPrefs.SetInt("Coins", Player.coins);
            // The integer Range excludes its upper bound, so item runs from 0 to 9. Rolls 0 to 4
            // (50%) add jisujiyou, 5 to 7 (30%) jiasujiyou, 8 (10%) jinsuzhishen and 9 (10%)
            // shenmingjiyou.
            item = UnityEngine.Random.Range(0, 10);
            if (item < 5)
            {
                Player.jisujiyouNum++;
                PlayerPrefs.SetInt("jisujiyou", Player.jisujiyouNum);
            }
            else if (item < 8)
            {
                Player.jiasujiyouNum++;
                PlayerPrefs.SetInt("jiasujiyou", Player.jiasujiyouNum);
            }
            else if (item == 8)
            {
                Player.jinsuzhishenNum++;
                PlayerPrefs.SetInt("jinsuzhishen", Player.jinsuzhishenNum);
            }
            else if (item == 9)
            {
                Player.shenmingjiyouNum++;
                PlayerPrefs.SetInt("shenmingjiyou", Player.shenmingjiyouNum);
            }
        }
        else
        {
			OnAddShareClick ();
        }
    }
    /// <summary>
    /// Buttons 2 to 5 each buy one fixed item at prices[1] to prices[4], saving both the coin
    /// balance and the item count.
    /// </summary>
    private void OnBuy2Click()
    {
        if (Player.coins >= prices[1])
        {
            Player.coins -= prices[1];
            PlayerPrefs.SetInt("Coins", Player.coins);
            Player.jinsuzhishenNum++;
            PlayerPrefs.SetInt("jinsuzhishen", Player.jinsuzhishenNum);
        }
        else
        {
			OnAddShareClick ();
        }
    }
    private void OnBuy3Click()
    {
        if (Player.coins >= prices[2])
        {
            Player.coins -= prices[2];
            PlayerPrefs.SetInt("Coins", Player.coins);
            Player.shenmingjiyouNum++;
            PlayerPrefs.SetInt("shenmingjiyou", Player.shenmingjiyouNum);
        }
        else
        {
			OnAddShareClick ();
        }
    }
    private void OnBuy4Click()
    {
        if (Player.coins >= prices[3])
        {
            Player.coins -= prices[3];
            PlayerPrefs.SetInt("Coins", Player.coins);
            Player.jiasujiyouNum++;
            PlayerPrefs.SetInt("jiasujiyou", Player.jiasujiyouNum);
        }
        else
        {
			OnAddShareClick ();
        }
    }
    private void OnBuy5Click()
    {
        if (Player.coins >= prices[4])
        {
            Player.coins -= prices[4];
            PlayerPrefs.SetInt("Coins", Player.coins);
            Player.jisujiyouNum++;
            PlayerPrefs.SetInt("jisujiyou", Player.jisujiyouNum);
        }
        else
        {
			OnAddShareClick ();
        }
    }
    private void OnShopPlayClick()
    {
        // Loads scene build index 3.
        Application.LoadLevel(3);
    }

    private void OnAddShareClick()
    {
        // Every purchase that lacks coins opens this panel; OnShareChaClick closes it.
        sharePanel.gameObject.SetActive(true);
    }
    private void OnShareChaClick()
    {
        sharePanel.gameObject.SetActive(false);
    }
    private void OnShareBuy1Click()
    {
        // Top-up buttons 1 to 4 pass charge codes 1 to 4 to PaymentSDK when MainUI.usePayment is
        // set; otherwise they only log.
        if (MainUI.usePayment)
        {
            PaymentSDK.getInstance.doCharge(1);
        }
        else
        {
            Debug.Log("OnShareBuy1Click");
        }
    }
    private void OnShareBuy2Click()
    {
        if (MainUI.usePayment)
        {
            PaymentSDK.getInstance.doCharge(2);
        }
        else
        {
            Debug.Log("OnShareBuy2Click");
        }
    }
    private void OnShareBuy3Click()
    {
        if (MainUI.usePayment)
        {
            PaymentSDK.getInstance.doCharge(3);
        }
        else
        {
            Debug.Log("OnShareBuy3Click");
        }
    }
    private void OnShareBuy4Click()
    {
        if (MainUI.usePayment)
        {
            PaymentSDK.getInstance.doCharge(4);
        }
        else
        {
            Debug.Log("OnShareBuy4Click");
        }
    }

    /// <summary>
    /// Called every tenth frame from Update. Copies the item counts to the labels (count2
    /// jinsuzhishen, count3 shenmingjiyou, count4 jiasujiyou, count5 jisujiyou) and formats the
    /// shop's coin label.
    /// </summary>
    private void shopupdate()
    {
        count2.text =Player.jinsuzhishenNum.ToString();
        count3.text = Player.shenmingjiyouNum.ToString();
        count4.text = Player.jiasujiyouNum.ToString();
        count5.text = Player.jisujiyouNum.ToString();
        if (Player.coins < 1000)
        {
            shopcoins.text = Player.coins.ToString();
        }
        else if (Player.coins < 1000000)
        {
            shopcoins.text = Player.coins.ToString().Insert(Player.coins.ToString().Length - 3, ",");
        }
    }
}
/// <summary>
/// Draws one upgrade track, chosen by itemflg, as up to ten sprites and shows the price of the next
/// step. Levels and prices are static and shared by all instances.
/// </summary>
public class UpGradeStart : MonoBehaviour
{
    public UILabel coinlable;
    public GameObject Spritebg2;
    public GameObject myGameObject;
    /// <summary>
    /// Ten values per track, read and written only by adddata_old and readdata_old.
    /// </summary>
    public static int[,] UpGrade = new int[4,10] ;
    /// <summary>
    /// Current level of each of the four tracks; 0 means nothing has been bought.
    /// </summary>
    public static int[] UpGradeLevel = new int[4];
    public static int[] UpGradePrice = { 1000, 1500, 2000, 2500, 3000, 3500, 4000, 4500, 5000, 6000 };
    /// <summary>
    /// Shared redraw signal: holds the itemflg of the track to redraw, or -1 for none.
    /// </summary>
    public static int itemindex = -1;
    public int itemflg;
    public UISprite[] Spriteg = new UISprite[10];
    void Start()
    {
        // Setting the shared signal to this track makes the next Update redraw it, unless another
        // instance or a purchase overwrites the value first.
        itemindex = itemflg;
        // Hides the sprites from the current level upward: at level 3, sprites 3 to 9 are hidden
        // and 0 to 2 keep their scene state. Each sprite is found as a direct child of
        // myGameObject with the same name.
        for (int i = UpGradeLevel[itemflg]; i < 10; i++)
        {
            myGameObject.transform.FindChild(Spriteg[i].name).gameObject.SetActive(false);
        }
    }
    void Update()
    {
        // Clearing the signal before redrawing makes each purchase redraw only once.
        if (itemindex == itemflg)
        {
            itemindex = -1;
            upgradestart();
        }
        if (Time.frameCount % 10 == 0)
        {
            updatecoinlable();
        }
    }
    private void upgradestart()
    {
        // Level 0 has no sprites to show.
        if (UpGradeLevel[itemflg] == 0)
        {
            return;
        }
         Debug.Log("UpGradeLevel[itemflg]:" + UpGradeLevel[itemflg]+"  itemflg:"+itemflg);
         Debug.LogError("!!!" + UpGradeStart.UpGradeLevel[0] + "|" + UpGradeStart.UpGradeLevel[1] + "|" + UpGradeStart.UpGradeLevel[2] + "|" + UpGradeStart.UpGradeLevel[3]);
        // Shows the first UpGradeLevel sprites; a level above 10 would index past Spriteg.
        for (int i = 0; i < UpGradeLevel[itemflg]; i++)
        {
            myGameObject.transform.FindChild(Spriteg[i].name).gameObject.SetActive(true);
        }
    }
    private void updatecoinlable()
    {
        // At level 10 there is no next price, so the maxed-out background shows instead.
        if (UpGradeLevel[itemflg] == 10)
        {
            Spritebg2.SetActive(true);
            return;
        }
        // Every UpGradePrice entry is at least 1000, so the comma index is never negative: 1500
        // becomes "1,500".
        coinlable.text = UpGradePrice[UpGradeLevel[itemflg]].ToString().Insert(UpGradePrice[UpGradeLevel[itemflg]].ToString().Length - 3, ",");
    }
    public static void adddata()
    {
        for(int i=0;i<4;i++)
        {
            // Keys run from UpGradeLevel1 to UpGradeLevel4, one per track.
            PlayerPrefs.SetInt("UpGradeLevel" + (i + 1), UpGradeLevel[i]);
        }
    }
    public static void readdata()
    {
        for(int i=0;i<4;i++)
        {
            // GetInt returns 0 for a missing key, so a fresh install starts every track at level
            // 0.
            UpGradeLevel[i] = PlayerPrefs.GetInt("UpGradeLevel" + (i + 1));
        }
    }

    public static void adddata_old()
    {
        string[] temp = new string[4];
        Debug.Log("UpGrade.Length:" + UpGrade.Length);
        for (int i = 0; i < 4; i++)
        {
            // Each row is stored as ten integers joined with '|', under keys UpGrade1 to UpGrade4.
            temp[i] = UpGrade[i,0] + "|" + UpGrade[i, 1] + "|" + UpGrade[i, 2] + "|" + UpGrade[i, 3] + "|" + UpGrade[i, 4] + "|" + UpGrade[i, 5] + "|" + UpGrade[i, 6] + "|" + UpGrade[i, 7] + "|" + UpGrade[i, 8] + "|" + UpGrade[i, 9];
          
            PlayerPrefs.SetString("UpGrade" + (i + 1), temp[i]);
            Debug.LogError("UpGrade" + (i + 1) + "    :    " + temp[i]);
        }
    }
    public static void readdata_old()
    {
        for (int i = 0; i < 4; i++)
        {
            string temp = PlayerPrefs.GetString("UpGrade" + (i + 1));
            string[] arrInfo;
            // Expects ten '|'-separated integers; fewer pieces or non-numeric text make the inner
            // loop throw.
            arrInfo = temp.Split('|');
            Debug.Log("arrInfo[0]:" + arrInfo[0]);
            for (int j = 0; j < 10; j++)
            {
                     UpGrade[i,j] = int.Parse(arrInfo[j]);
            }

        }
    }
   
}
