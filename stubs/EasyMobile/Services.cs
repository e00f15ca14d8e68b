// Stand-in for EasyMobile's StoreReview and GameServices (store rating and sign-in services, which
// can't be had here): the player signs in locally, scores are kept here, a rating request is noted.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EasyMobile
{
    public static class StoreReview
    {
        private const string RequestedKey = "EM_RATING_REQUESTED";

        public static bool CanRequestRating() => PlayerPrefs.GetInt(RequestedKey) == 0;

        public static void RequestRating(bool showDialog, Action callback)
        {
            PlayerPrefs.SetInt(RequestedKey, 1);
            callback?.Invoke();
        }
    }

    public static class GameServices
    {
        private static bool initialized;
        private static readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        public static event Action UserLoginSucceeded;
        public static event Action UserLoginFailed;

        public static bool IsInitialized() => initialized;

        public static void Init()
        {
            initialized = true;
            UserLoginSucceeded?.Invoke();
        }

        public static void ReportScore(long score, string leaderboardName, Action<bool> callback)
        {
            scores[leaderboardName] = score;
            callback?.Invoke(true);
        }

        public static void ShowLeaderboardUI(string leaderboardName) => Debug.Log("Leaderboard " + leaderboardName + ": " + (scores.TryGetValue(leaderboardName, out long score) ? score.ToString() : "no score yet"));
    }
}
