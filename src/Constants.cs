/// <summary>
/// Fixed values of the game: ad pacing, the rewarded-video cash, the links the menus open, and the game
/// mode picked in the main menu. The links are placeholders until the store pages exist.
/// </summary>
public static class Constants
{
	/// <summary>Minutes that must pass between two interstitial ads.</summary>
	public const float TIME_TO_SHOW_AD = 3f;

	public const int rewardedCashAmount = 500;

	public const string PRIVACY_POLICY_LINK = "https://example.com/privacy-policy";
	public const string ANDROID_MOREGAMES_LINK = "https://example.com/more-games";
	public const string FACEBOOK_LINK = "https://example.com/facebook";
	public const string TWITTER_LINK = "https://example.com/twitter";

	public enum GAME_MODE { NORMAL, FUN, FREE, KIDS, INVINCIBLE }

	public static GAME_MODE GameMode = GAME_MODE.NORMAL;
}
