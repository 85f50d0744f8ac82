// Stand-in for the Tapdaq ad network, an ad service: no video is loaded until LoadRewardedVideo is called
// (a test's call, or the host's, as the network's fill would); a shown video reports finished, a missing
// one failed. Interstitials and cross-promotion show a blank creative and are printed.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public enum AdTypes { CPOverAll, CPCategory }

public enum AdSizes { Small, Large }

public class TapdaqManager : MonoBehaviour
{
    static TapdaqManager instance;
    bool rewardedVideoLoaded;

    public static TapdaqManager Instance
    {
        get
        {
            if (!instance)
            {
                instance = new GameObject("TapdaqManager").AddComponent<TapdaqManager>();
                DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }
    }

    public void LoadRewardedVideo() { rewardedVideoLoaded = true; }

    public bool IsRewardedVideoReady() { return rewardedVideoLoaded; }

    /// <summary>Plays the loaded video; onClosed hears, a frame later, whether it was watched to the end.</summary>
    public void ShowRewardedVideo(Action<bool> onClosed)
    {
        bool watched = rewardedVideoLoaded;
        rewardedVideoLoaded = false;
        StartCoroutine(Play(watched, onClosed));
    }

    IEnumerator Play(bool watched, Action<bool> onClosed)
    {
        yield return null;
        Debug.Log(watched ? "ad: rewarded video watched" : "ad: no rewarded video to show");
        onClosed(watched);
    }

    public void ShowInterstitial() { Debug.Log("ad: interstitial shown"); }

    public void ShowCrosspromotionAd(Image target, AdTypes type, AdSizes size)
    {
        if (target) target.sprite = new Sprite { name = "cross-promotion creative" };
        Debug.Log("ad: cross-promotion " + type + " " + size);
    }

    public void CrosspromotionAction(string action, AdTypes type) { Debug.Log("ad: cross-promotion " + action + " " + type); }
}
