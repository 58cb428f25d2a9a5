// Stand-ins for the outside services the scripts call: DOTween animations, the mobile ads service
// (Gley Mobile Ads), Firebase Analytics, the audio toolkit's AudioController and the Play Games
// leaderboard. Each prints what the player would see or hear.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public void DOPlayById(string id) => Debug.Log(name + " tween " + id);
    }
}

public class Advertisements
{
    public static readonly Advertisements Instance = new Advertisements();
    bool consent, initialized;

    public void SetUserConsent(bool consent) => this.consent = consent;

    public void Initialize()
    {
        initialized = true;
        Debug.Log("Ads initialised, consent " + consent);
    }

    public bool IsRewardVideoAvailable() => initialized;
    public bool IsInterstitialAvailable() => initialized;

    public void ShowRewardedVideo(Action<bool, string> completeMethod)
    {
        Debug.Log("Ad: rewarded video");
        // The callback runs at once with true, as if every rewarded video were watched to the end;
        // the ads service calls it only after the video closes.
        completeMethod(true, "stand-in");
    }

    public void ShowInterstitial() => Debug.Log("Ad: interstitial");
}

namespace GleyMobileAds
{
    public static class ScreenWriter
    {
        public static void Write(object text) => Debug.Log(text);
    }
}

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name, string parameterName, long parameterValue) => Debug.Log($"Analytics {name}: {parameterName} {parameterValue}");
    }
}

public static class AudioController
{
    public static void PlayMusic(string audioID, float volume, float delay, float startTime) => Debug.Log("Sound " + audioID);
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();
        readonly Dictionary<string, long> best = new Dictionary<string, long>();

        public void ReportScore(long score, string board)
        {
            if (!best.TryGetValue(board, out long old) || score > old) best[board] = score;
            Debug.Log("Leaderboard " + board + ": score " + score + " reported");
        }

        public void ShowLeaderboardUI(string board) => Debug.Log("Leaderboard " + board + ": best " + best.GetValueOrDefault(board));
    }
}
