/*
 * Shows the daily login reward panel. On enable it decodes the stored record, works out the streak
 * day and whether today's reward is claimed, and highlights that day's item when it is not. OnSure
 * stores today's claim and adds the coin amount for that day, capped at day 7.
 */
using UnityEngine;

public class SevenDayRewardUI : MonoBehaviour
{
    public static SevenDayRewardUI self;
    public GameObject[] items;
    private int loginDay = 1;
    private bool isGet = true;
    /// <summary>
    /// Coins for days 1 to 7, indexed by loginDay - 1.
    /// </summary>
    private int[] coinNum = new int[] { 100, 200, 400, 600, 800, 1000, 2000 };

    void Awake()
    {
        self = this;
        
    }

    void OnEnable()
    {
        Show();
    }

    public void Show()
    {
        getLoginDay();
        if (isGet)
        {
            return;
        }
        items[loginDay - 1].transform.FindChild("arrow").gameObject.SetActive(true);
        items[loginDay - 1].transform.FindChild("ribbon").GetComponent<UISprite>().spriteName = "dl_lvsetiao";
    }

    void OnSure()
    {
        if (loginDay >= 7)
        {
            loginDay = 7;
        }

        // The record format is dayOfMonth_streak_claimed, with 1 marking claimed.
        PlayerPrefs.SetString("loginDay", MD5Code.Encode(System.DateTime.Now.Day + "_" + loginDay + "_1"));
        PlayerPrefs.Save();
        LTUIManager.instance.HidePanel("SevenDayReward");
        LTUIInterface.instance.AddPlayerCurrency(CurrencyType.Coin, coinNum[loginDay - 1]);
        LTUIManager.instance.showAlertTip("获得" + coinNum[loginDay - 1] + "金币");
    }

    private void getLoginDay()
    {
        isGet = true;
        // With no record, the default -1_0_0 never matches today's day, so loginDay becomes 1 and
        // the reward is unclaimed.
        string loginStr = MD5Code.Decode(PlayerPrefs.GetString("loginDay", MD5Code.Encode("-1_0_0")));
        string[] arr = loginStr.Split("_"[0]);
        loginDay = int.Parse(arr[1]);
        // Compares only the day of the month; a different day advances the streak by one.
        if (int.Parse(arr[0]) != System.DateTime.Now.Day)
        {
            isGet = false;
            loginDay++;

        }
        else if (int.Parse(arr[2]) == 0)
        {
            isGet = false;
        }


        if (loginDay >= 7)
        {
            loginDay = 7;
        }
    }

    public void onGotNextModel(string id, GameObject obj)
    {
        Destroy(obj);
    }
}
