using GameAnalyticsSDK;

/// <summary>
/// Hands the game's design, progression and business events to GameAnalytics.
/// </summary>
public class GAManager : SingeltonBase<GAManager>
{
	public void LogDesignEvent(string eventName)
	{
		GameAnalytics.NewDesignEvent(eventName);
	}

	public void LogProgressionEvent(GAProgressionStatus status, string progression01, string progression02, string progression03)
	{
		GameAnalytics.NewProgressionEvent(status, progression01, progression02, progression03);
	}

	public void LogProgressionEvent(GAProgressionStatus status, string progression01, string progression02, string progression03, int score)
	{
		GameAnalytics.NewProgressionEvent(status, progression01, progression02, progression03, score);
	}

	/// <summary>
	/// A purchase in US cents, with the store's receipt and signature for validation.
	/// </summary>
	public void LogBusinessEvent(int amountInCents, string itemType, string itemId, string receipt, string signature)
	{
		GameAnalytics.NewBusinessEvent("USD", amountInCents, itemType, itemId, "Store", receipt, signature);
	}
}
