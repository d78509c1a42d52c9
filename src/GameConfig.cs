/*
 * Loads car records, leaderboard and consumable counts from PlayerPrefs into static fields on
 * Awake. When the FirstWrite key is absent, it writes defaults first and then reads them back
 * through the same method. Car records are pipe-separated strings split into CarModel objects, and
 * scores are stored as one string per rank. SetMsg and SetScore write changes back and refresh the
 * static data.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameConfig : MonoBehaviour
{
    public static GameConfig self;
    //---------------------------------------------------------------------

    public static bool Voice = true;
    public static float giftLiftDis = (RoadManager.ROAD_SINGLE_NUM - 2) * RoadManager.RoadOffset;
    public static float[,] roadLifeDis = { { 3041f, 2448f, 3409f, 2451f }, { 2400f, 2300f, 3030f, 3030f } };

    //CarModel 
    //carName|life|aSpeed|maxSpeed|control|price|unLock|dMaxSpeed|oilCost|
    private static string[] localData =
    {
        "car1|100|1|0|1|OWNED|1|0|0.065",
		"car2|100|1|1|2|5000|0|1|0.065",
		"car3|100|2|2|2|10000|0|2|0.065",
		"car4|100|2|3|3|300|0|3|0.067",
		"car5|100|3|4|4|30000|0|4|0.07",
		"car6|100|3|5|5|50000|0|5|0.074"
    };

    //保存排行数据
    private static string[] localDate_score =
                                            {
                                                "01",
                                                "01",
                                                "01",
                                                "01"
                                            };
    //---------------------------------------------------------------------

    public static List<int> ScoreList;
    /// <summary>
    /// Rebuilt on every GetLocalConfig call, in the same order as localData.
    /// </summary>
    public static CarModel[] carData;


    /// <summary>
    /// Set when a new score takes rank 0; SetScore resets it before returning true.
    /// </summary>
    private bool _hitTop = false;    

    private void Awake()
    {
        GameConfig.self = this;
        GetLocalConfig();
    }

    public static void GetLocalConfig()
    {
        if (PlayerPrefs.HasKey("FirstWrite"))
        {

            //初始化排行榜
            if (GameConfig.ScoreList == null)
            {
                GameConfig.ScoreList = new List<int>();
            }

            //数据
            GameConfig.carData = new CarModel[6];
            // Each saved record must split into at least nine fields, and field 6 equal to "1"
            // means unlocked, so the car1 default loads with unLock true.
            for (int i = 0; i < localData.Length; i++)
            {
                string str = PlayerPrefs.GetString("CarModel" + (i + 1));
                string[] s = str.Split('|');

                CarModel cm = new CarModel();
                cm.carName = s[0];
                cm.life = s[1];
                cm.aSpeed = s[2];
                cm.maxSpeed = s[3];
                cm.control = s[4];
                cm.price = s[5];
                cm.unLock = (s[6] == "1");
                cm.dMaxSpeed = s[7];
                cm.oilCost = s[8];
                GameConfig.carData[i] = cm;
            }

            for (int i = 0; i < localDate_score.Length; i++)
            {
                // Each rank string must parse as an integer.
                ScoreList.Add(int.Parse(PlayerPrefs.GetString("Score_" + i)));

            }

            //金币
            Player.coins = PlayerPrefs.GetInt("Coins");

            Player.jinsuzhishenNum = PlayerPrefs.GetInt("jinsuzhishen");
            Player.shenmingjiyouNum = PlayerPrefs.GetInt("shenmingjiyou");
            Player.jiasujiyouNum = PlayerPrefs.GetInt("jiasujiyou");
            Player.jisujiyouNum = PlayerPrefs.GetInt("jisujiyou");
            UpGradeStart.readdata();
        }
        else
        {
            GameConfig.ScoreList = new List<int>();
            // Saving FirstWrite before the recursive call makes that call take the read branch, so
            // the recursion goes only one level deep.
            PlayerPrefs.SetString("FirstWrite", "1");
            for (int i = 0; i < localData.Length; i++)
            {
                PlayerPrefs.SetString("CarModel" + (i + 1), localData[i]);
                Debug.LogError("CarModel" + (i + 1) + "    :    " + localData[i]);
            }
            
            
            PlayerPrefs.SetInt("jinsuzhishen", 1);
            PlayerPrefs.SetInt("shenmingjiyou", 1);
            PlayerPrefs.SetInt("jiasujiyou", 1);
            PlayerPrefs.SetInt("jisujiyou", 1);
            PlayerPrefs.SetInt("pengzhuangfangyu", 1);
            PlayerPrefs.SetInt("shuangbeijinbei", 1);
           

            PlayerPrefs.SetInt("Coins", 0);
            for (int i = 0; i < localDate_score.Length; i++)
            {
                PlayerPrefs.SetString("Score_" + i, localDate_score[i]);
                Debug.Log("Score_" + i + "  :  " + localDate_score[i]);
            }

            //升级系统初使化
            UpGradeStart.adddata();

            //重新读取数据
            GetLocalConfig();


        }
    }

    public void SetMsg(int index,string str)
    {
        // Rewrites one field (index 0–8) of the record keyed CarModel + Player.selecetIndex, so
        // selecetIndex is 1-based like the keys. It then reloads every static field.
        string temp = PlayerPrefs.GetString("CarModel" + (Player.selecetIndex));
        string[] tempMsg = temp.Split('|');
        tempMsg[index] = null;
        tempMsg[index] = str;
        // The trailing '|' splits into an empty tenth field, which the loader never reads.
        string newCarMsg = tempMsg[0] + "|" + tempMsg[1] + "|" + tempMsg[2] + "|" + tempMsg[3] + "|" + tempMsg[4] + "|" + tempMsg[5] + "|" + tempMsg[6] + "|" + tempMsg[7] + "|" + tempMsg[8] + "|";
        PlayerPrefs.SetString("CarModel" + (Player.selecetIndex), newCarMsg);
        GetLocalConfig();
    }

    /// <summary>
    /// Each stored score is score × 10 + selecetIndex, so ScoreList[i] / 10 recovers the score.
    /// Scoring 350 with car 3 stores 3503, and the default "01" reads as score 0 with car 1.
    /// </summary>
    public bool SetScore(int score)
    {
        // Inserts before the first rank the score beats and shifts the rest down; a score that
        // beats no rank is not added.
        for (int i = 0; i < localDate_score.Length; i++)
        {
            if (score > (ScoreList[i] / 10))
            {
                ScoreList.Insert(i, score * 10 + Player.selecetIndex);
                if (i == 0)
                {
                    _hitTop = true;
                }
                break;
            }
        }

        // Only the first four ranks are saved, so an entry pushed to fifth place drops out of
        // PlayerPrefs.
        for (int i = 0; i < localDate_score.Length; i++)
        {
            PlayerPrefs.SetString("Score_" + i, ScoreList[i].ToString());
        }

        if (true == _hitTop)
        {
            _hitTop = false;
            return true;
        }

        return false;
    }

}
