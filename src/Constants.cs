using UnityEngine;

/// <summary>
/// Build switches, game constants, a few globals set at start, and the web pages the game opens.
/// </summary>
public static class Constants
{
	//-- build switches

	public const bool ALLOW_ANALYTICS = true;
	public const bool SHOW_SPLASH_SCREEN = true;
	public const bool SHOW_PUBLISHER_LOGO = true;
	public static bool USE_LINEAR_DAMAGE_CALCULATIONS = false;

	//-- set at start

	public static bool LOG_ANALYTICS = false;
	/// <summary>
	/// Asset scale 1-4 (SceneStartup picks it from the screen); also the pixels per world unit.
	/// </summary>
	public static int TEXTURE_QUALITY = 2;

	//-- game

	public const float MIN_SECONDS_BETWEEN_ARTIFACT_REROLL_AD_OFFERS = 600f;
	public const int MAX_COIN_ITEM_DROPS_FOR_DIAMOND_BOOST_AND_AWAY_COINS = 20;
	public const float SECONDS_BETWEEN_EARTHWORMS = 20f;
	public const float SECONDS_BETWEEN_SPECIAL_AD_OFFERS = 600f;

	//-- web pages

	public const string URL_MORE_GAMES = "https://example.com/games";
	public const string URL_RATE_GAME = "https://example.com/store/digging-game";
	public const string URL_TWITTER = "https://example.com/social/digging-game";
	public const string URL_FACEBOOK = "https://example.com/community/digging-game";

	public static void OpenUrlMoreGames()
	{
		Application.OpenURL(URL_MORE_GAMES);
	}

	public static void OpenUrlRateGame()
	{
		Application.OpenURL(URL_RATE_GAME);
	}

	public static void OpenUrlTwitter()
	{
		Application.OpenURL(URL_TWITTER);
	}

	public static void OpenUrlFacebook()
	{
		Application.OpenURL(URL_FACEBOOK);
	}
}
