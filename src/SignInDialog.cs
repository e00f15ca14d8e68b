/*
 * Shows a daily sign-in reward dialog. It reads a stored date from one PlayerPrefs key and counts
 * whole calendar days since then. That count lights one of seven day icons and indexes rewardDay
 * for the coin payout. The player either claims the plain amount through getReward or watches a
 * rewarded ad, whose completion callback pays double. The ad-finished listener is registered in
 * Start and removed in both Close and OnDestroy, and each of those also tells GameManager to close
 * the sign-in button.
 */
using System;
using UnityEngine;
using EasyMobile;
using ALSAFEN;
public class SignInDialog :MonoBehaviour {
    /// <summary>
    /// Coin amounts per day, indexed by the calendar-day count; for example a count of 2 pays 200,
    /// or 400 after a completed ad.
    /// </summary>
    public int[] rewardDay = { 100, 150, 200, 200, 250, 400, 50 };
    public GameObject day_0;
    public GameObject day_1;
    public GameObject day_2;
    public GameObject day_3;
    public GameObject day_4;
    public GameObject day_5;
    public GameObject day_6;
    public GameObject loadingAdsBtn;
    public GameObject loadingAdsImage;
    void Start()
    {
        GalvelioAdManager.instance.SetAdsFinishedListener(RewardAdsFinishCallBack);
        showImg();
    }
    public void showImg()//Display the icon corresponding to the date
    {
        // With no stored date, days stays 0 and the day-1 icon shows.
        int days = 0;
        string value = PlayerPrefs.GetString("Reward_day_0");
        if (value != string.Empty)
        {
            // Round-tripping through the short date string drops the time of day, so the
            // difference counts calendar days: a stored value late one evening and a check just
            // after the next midnight give 1, not 0.
            System.DateTime nowtime = Convert.ToDateTime(DateTime.Now.ToShortDateString());
            System.DateTime previoustime = Convert.ToDateTime(DateTime.Parse(value).ToShortDateString());
            TimeSpan timeSpan = nowtime.Subtract(previoustime);
            days = timeSpan.Days;
        }
        // Exactly one icon is activated; counts outside 0 to 6 fall to default and leave every
        // icon as it is.
        switch (days)
        {
            case 0://day1
                day_0.SetActive(true);
                break;
            case 1://day2
                day_1.SetActive(true);
                break;
            case 2://day3
                day_2.SetActive(true);
                break;
            case 3://day4
                day_3.SetActive(true);
                break;
            case 4://day5
                day_4.SetActive(true);
                break;
            case 5://day6
                day_5.SetActive(true);
                break;
            case 6://day7
                day_6.SetActive(true);
                break;
            default:
                break;
        }
    }
    void Update()
    {
        // Runs every frame: while no rewarded ad is ready, the loading button shows and its image
        // spins about 100 degrees per second.
        if (Advertising.IsRewardedAdReady())
        {
            loadingAdsBtn.SetActive(false);
        }
        else
        {
            loadingAdsBtn.SetActive(true);
            loadingAdsImage.transform.Rotate(Vector3.back, Time.deltaTime * 100);
        }
    }
    public void watchVideo()
    {
        GalvelioAdManager.instance.ShowRewardedAd(EventConst.RewardedAdCompleted_reward_login);
    }
    void RewardAdsFinishCallBack(AdFinishState state)
    {

        if (state == AdFinishState.ADState_RewardedAdCompleted)
        {
            string value = PlayerPrefs.GetString("Reward_day_0");
            if (value != string.Empty)
            {
                System.DateTime nowtime = Convert.ToDateTime(DateTime.Now.ToShortDateString());
                System.DateTime previoustime = Convert.ToDateTime(DateTime.Parse(value).ToShortDateString());
                TimeSpan timeSpan = nowtime.Subtract(previoustime);
                int days = timeSpan.Days;
                //Pay reward
                GameManager.Instance.MoreCoin(rewardDay[days] * 2);
            }
            else
            {
                GameManager.Instance.MoreCoin(rewardDay[0] * 2);
            }
            // Only a completed ad pays and closes; other finish states leave the dialog open.
            Close();
        }
    }
    public void Close()
    {
        GameManager.Instance.CloseSignInBtn_Onclick();
        GalvelioAdManager.instance.DelAdsFinishedListener(RewardAdsFinishCallBack);
    }
    public void getReward()
    {
        string value = PlayerPrefs.GetString("Reward_day_0");
        if (value != string.Empty)
        {
            System.DateTime nowtime = Convert.ToDateTime(DateTime.Now.ToShortDateString());
            System.DateTime previoustime = Convert.ToDateTime(DateTime.Parse(value).ToShortDateString());
            TimeSpan timeSpan = nowtime.Subtract(previoustime);
            int days = timeSpan.Days;
            //Pay reward
            GameManager.Instance.MoreCoin(rewardDay[days]);
        }
        else
        {
            GameManager.Instance.MoreCoin(rewardDay[0]);
        }
        Close();
    }
    void OnDestroy()
    {
        GameManager.Instance.CloseSignInBtn_Onclick();
        GalvelioAdManager.instance.DelAdsFinishedListener(RewardAdsFinishCallBack);
    }
}
