using System;

/// <summary>
/// Shows the ads through Tapdaq: the interstitial on SHOWAD, paced by GameManager.ShowVideoAdToUser and
/// never for a player who bought the ad removal; rewarded videos, whose result goes to
/// GameManager.UpdateTapdaqRewardedAdStatus; and the overall cross-promotion at a level's end.
/// </summary>
public class AdsManager : SingeltonBase<AdsManager>
{
	public bool startTiming;
	public bool isLevelStart;

	public bool isRewardedVideoLoaded()
	{
		return TapdaqManager.Instance.IsRewardedVideoReady();
	}

	/// <summary>
	/// Called on every game state change. DOUBLEREWARD has only its button's state change to start its
	/// video, so it is played from here.
	/// </summary>
	public void DisplayAd()
	{
		GameManager.GameState state = SingeltonBase<GameManager>.Instance.GetCurrentGameState();

		if (state == GameManager.GameState.SHOWAD && !UserPrefs.isIgnoreAds && GameManager.ShowVideoAdToUser())
		{
			TapdaqManager.Instance.ShowInterstitial();
			UserPrefs.adLastTime = DateTime.Now.ToBinary().ToString();
			UserPrefs.Save();
		}
		else if (state == GameManager.GameState.DOUBLEREWARD)
		{
			ShowRewardedVideo();
		}
	}

	public void ShowRewardedVideo()
	{
		TapdaqManager.Instance.ShowRewardedVideo(watched => SingeltonBase<GameManager>.Instance.UpdateTapdaqRewardedAdStatus(
			watched ? GameManager.TapDaqRewardedAdsStatus.FINISHED : GameManager.TapDaqRewardedAdsStatus.FAILED));
	}

	public void ShowOverAll()
	{
		TapdaqListener listener = SingeltonBase<TapdaqListener>.Instance;
		listener.ShowCrosspromotionAd(listener.CrossPromotionImageLevelEnd, AdTypes.CPOverAll, AdSizes.Small);
	}
}
