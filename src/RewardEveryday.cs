/*
 * Runs daily reward prompts once a scene starts, exposing the last awakened instance through a
 * static field. GetReward does two checks. The first shows the subscription screen at most once
 * per calendar day while a subscription is owned. The second shows the sign-in screen once per day
 * during the seven days after the first recorded day. Both store their timestamps in PlayerPrefs
 * as DateTime strings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ALSAFEN;

public class RewardEveryday : MonoBehaviour
{

    public static RewardEveryday instance;
    void Awake()
    {
        instance = this;
    }
    void Start()
    {
    }
    public void GetReward()
    {
        getSubscribeReward();
        getRewardEveryDay();
    }

    public void getSubscribeReward()
    {
        if (EasyMobile.InAppPurchasing.isSubscribedOwned())
        {
            string str_subscribe = PlayerPrefs.GetString("subscribe_time");
            if (str_subscribe != null && str_subscribe != String.Empty)
            {
                var now = Convert.ToDateTime(DateTime.Now.ToShortDateString());
                // Both dates are reduced to their short date form, so Days counts calendar days;
                // for example, 23:50 yesterday and 00:10 today give 1.
                var compare_time = Convert.ToDateTime(DateTime.Parse(str_subscribe).ToShortDateString());
                TimeSpan ts = now.Subtract(compare_time);
                int distance_ = ts.Days;
                if (distance_ >= 1)
                {
                    StartCoroutine(showSubscribeUI());
                }
            }
            else
            {

                // A missing timestamp means the screen has never been shown, so it shows right
                // away.
                StartCoroutine(showSubscribeUI());


            }
        }
    }
    IEnumerator showSubscribeUI()
    {
        yield return new WaitForSeconds(2f);
        GameManager.Instance.ShowSubscriptionUI();
        // The timestamp is saved only after the two-second delay, so if the object is destroyed
        // first, the next call shows the screen again.
        PlayerPrefs.SetString("subscribe_time", DateTime.Now.ToString());
        PlayerPrefs.Save();
    }
    public void getRewardEveryDay()
    {
        string str = PlayerPrefs.GetString("Reward_day_0");
        if (str != string.Empty)
        {
            var now = Convert.ToDateTime(DateTime.Now.ToShortDateString());
            var compare_time = Convert.ToDateTime(DateTime.Parse(str).ToShortDateString());
            TimeSpan ts = now.Subtract(compare_time);
            int distance_ = ts.Days;
            // Reward_day_0 is never rewritten once set, so from day 7 on the sign-in screen stops
            // appearing.
            if (distance_ >= 7)
            {
                return;
            }
            // Each day from 0 to 6 has its own key; for example, three days after the first visit
            // this checks Reward_day_3, and a second launch that day finds it set and returns.
            string drkey = "Reward_day_" + distance_.ToString();
            str = PlayerPrefs.GetString(drkey);
            if (str != null && str != string.Empty)
            {
                return;
            }
            PlayerPrefs.SetString(drkey, DateTime.Now.ToString());
            StartCoroutine(showSignInUI());
        }
        else
        {
            // The first run sets day 0 and shows the sign-in screen at once.
            PlayerPrefs.SetString("Reward_day_0", DateTime.Now.ToString());
            StartCoroutine(showSignInUI());
        }
    }
    IEnumerator showSignInUI()
    {

        yield return new WaitForSeconds(1.0f);
        GameManager.Instance.ShowSignInUI();
    }
}
