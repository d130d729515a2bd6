/*
 * Walks the splash and home levels through the Play helpers. Taps, clicks, scrolls and waits go in
 * as text steps. The checks read Host.Show, the printed output, PlayerPrefs and
 * Application.loadedLevel. Level 1 is home and level 2 is the game, and several tests go to the
 * game and back to see what home keeps. Best reads the leaderboard's best score back from the
 * printed lines.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The splash, the home screen and the buttons round the game.</summary>
public class HomeTests : Play
{
	[Fact]
	public void SplashLoadsHomeWithTheMusicPlayingUnlessSwitchedOff()
	{
		// Level2Load takes the splash to level 1, home, where DontDestroy carries the music.
		Run("tap Level2Load", "wait 0.1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Find<AudioSource>("DontDestroy").isPlaying);
		Assert.Contains("[audio] play bg_music", printed.ToString());

		// A saved music value of 1 means off, so a fresh start plays nothing.
		PlayerPrefs.SetInt("music", 1);
		Host.Start();
		Assert.False(Find<AudioSource>("DontDestroy").isPlaying);
	}

	[Fact]
	public void MusicTapFlipsTheButtonAndTheMusicAndKeepsTheChoice()
	{
		Home();
		Run("tap MusicTap");
		Assert.Contains("sprite: MusicOff", Host.Show());
		Assert.False(Find<AudioSource>("DontDestroy").isPlaying);
		// The first tap saves 1 (off) and the second saves 0 (on).
		Assert.Equal(1, PlayerPrefs.GetInt("music"));
		Run("tap MusicTap");
		Assert.Contains("sprite: MusicOn", Host.Show());
		Assert.True(Find<AudioSource>("DontDestroy").isPlaying);
		Assert.Equal(0, PlayerPrefs.GetInt("music"));
	}

	[Fact]
	public void SoundTapFlipsTheButtonAndKeepsTheChoice()
	{
		Home();
		Run("tap SoundTap");
		Assert.Contains("sprite: SoundOff", Host.Show());
		// Here too, 1 means off and 0 means on.
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Run("tap SoundTap");
		Assert.Contains("sprite: SoundOn", Host.Show());
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
	}

	[Fact]
	public void OptionsTapHidesThenShowsTheOptionButtons()
	{
		Home();
		Assert.Contains("sprite: MusicOn", Host.Show());
		Run("tap OptionsTap", "wait 1");
		Assert.DoesNotContain("sprite: MusicOn", Host.Show());
		Run("tap OptionsTap", "wait 1");
		Assert.Contains("sprite: MusicOn", Host.Show());
		// Once shown again, MusicOn is back at y -270.
		Assert.Equal(-270, GameObject.Find("MusicOn").transform.localPosition.y, 0);
	}

	[Fact]
	public void HelpWaitsForTheHandThenEndsWithTheOptionsShown()
	{
		// Ten seconds show only the first page; the help goes on only when the hand is clicked.
		Run("tap Level2Load", "wait 10");
		Assert.Contains("page: help_1", Host.Show());
		Assert.DoesNotContain("page: help_2", Host.Show());
		Run("click hand", "wait 3.5");
		Assert.Contains("page: help_4", Host.Show());
		Run("click hand", "wait 6");
		Assert.DoesNotContain("page:", Host.Show());
		Assert.Contains("sprite: MusicOn", Host.Show());
		// helpInit holds 19 once the help has run to its end.
		Assert.Equal(19, PlayerPrefs.GetInt("helpInit"));

		// HelpTap opens the help again from its first page.
		Run("tap HelpTap", "wait 1.5");
		Assert.Contains("page: help_1", Host.Show());
	}

	[Fact]
	public void ScrolledSkinDressesTheHomePlayerAndThenTheGamePlayer()
	{
		Home();
		// One scroll step shows skin_red after 0.3 s and skin_green 0.3 s later, and 2 is saved as
		// savedScrollValue when the game starts.
		Run("scroll 1", "wait 0.3");
		Assert.Contains("skin skin_red", Host.Show());
		Run("wait 0.3");
		Assert.Contains("skin skin_green", Host.Show());
		Run("tap PlayTap", "wait 0.1");
		Assert.Equal(2, PlayerPrefs.GetInt("savedScrollValue"));
		Assert.Contains("skin skin_green", Host.Show());
	}

	[Fact]
	public void SelectSceneMovesTheMarkerKeepsTheChoiceAndAppliesItsColours()
	{
		Home();
		// Ocean is saved as 2 under the key Environmet, and the ambient and fog colours come from
		// index 2 of UIManager's arrays.
		Run("click Ocean", "tap SelectScene");
		Assert.Equal("Ocean", GameObject.Find("select").transform.parent.name);
		Assert.Equal(2, PlayerPrefs.GetInt("Environmet"));
		UIManager ui = Find<UIManager>("UI Root");
		Assert.Contains("sky: sky_Ocean", Host.Show());
		Assert.Equal(ui.ambientColors[2], RenderSettings.ambientLight);
		Assert.Equal(ui.fogColors[2], RenderSettings.fogColor);

		// The choice still holds after a game and a return home.
		Run("tap PlayTap", "wait 0.1", "tap BackTap", "wait 0.1");
		Assert.Contains("sky: sky_Ocean", Host.Show());
	}

	[Fact]
	public void PlayRetryBackAndNextMoveBetweenLevels()
	{
		Home();
		Run("tap PlayTap", "wait 1");
		// PlayTap reaches level 2 within 1 s. RetryTap reloads it with the score back at 0,
		// BackTap goes home, and StartPlay goes to the game again.
		Assert.Equal(2, Application.loadedLevel);
		Run("tap RetryTap", "wait 0.1");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Contains("label: 0", Host.Show());
		Run("tap BackTap", "wait 0.1");
		Assert.Equal(1, Application.loadedLevel);
		Run("tap StartPlay", "wait 0.1");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void SignedInPlayerSeesTheLeaderboardWithTheBestScoreAndAchievements()
	{
		Home();
		// The leaderboard button is not disabled, so the player is already signed in on reaching
		// home.
		Assert.DoesNotContain("disabled: Leaderboard", Host.Show());
		Run("tap AchievementTap");
		Assert.Contains("[achievements] none unlocked", printed.ToString());
		long before = Best();

		Run("tap PlayTap", "wait 0.1");
		// A game left unsteered ends within 30.
		Assert.True(Until(() => GameObject.Find("player").GetComponent<PlayerController>().IsGameOver(), 30));
		Run("wait 2", "tap BackTap", "wait 0.1");
		// The platform keeps the larger of the earlier best and this game's saved best.
		Assert.Equal(System.Math.Max(before, PlayerPrefs.GetInt("maxScore")), Best());
	}

	/// <summary>The best score that the leaderboard shows; the platform keeps it from earlier games.</summary>
	long Best()
	{
		Run("tap LeaderbordTap");
		// The last leaderboard line gives the best: "no score yet" counts as 0, and any other line
		// ends with the number.
		string shown = printed.ToString().Split('\n').Last(l => l.StartsWith("[leaderboard] YOUR_LEADERBOARD_ID: "));
		return shown.EndsWith("no score yet") ? 0 : long.Parse(shown.Split(' ').Last());
	}

	[Fact]
	public void FacebookSignsInSharesInvitesAndOpensThePage()
	{
		Home();
		Run("tap FBLogin", "wait 0.1");
		// Once logged in, the FBConnect sprite is gone.
		Assert.True(Facebook.Unity.FB.IsLoggedIn);
		Assert.DoesNotContain("sprite: FBConnect", Host.Show());
		Run("tap FBShare", "tap FBInvite", "tap FBLike");
		string said = printed.ToString();
		Assert.Contains("[facebook] share https://play.google.com/store/apps/details?id=com.example.spacejam3dorbit", said);
		Assert.Contains("[facebook] invite https://fb.me/YOUR_APP_LINK_ID", said);
		Assert.Contains("[url] https://www.facebook.com/YOUR_FACEBOOK_PAGE_ID", said);
		// Each FbScript flag is cleared once its action has run.
		Assert.False(FbScript.fbLogin || FbScript.fbShare || FbScript.fbInvite || FbScript.fbLike);
	}

	[Fact]
	public void RateItAndMoreGamesOpenTheAddressesMadeFromCidAndPid()
	{
		Home();
		Run("tap RateItTap", "tap MoreGameTap");
		// RateIt's address carries Appid after Cid. MoreGame's address ends right after Cid, which
		// the newline check shows once carriage returns are removed.
		Assert.Contains("[url] http://www.gamestudio.example/wap/index.aspx?Cid=10001&Appid=2001", printed.ToString());
		Assert.Contains("[url] http://www.gamestudio.example/wap/index.aspx?Cid=10001\n", printed.ToString().Replace("\r", ""));
	}

	[Fact]
	public void ExitPopupInfoAndQuit()
	{
		Home();
		Run("tap ExitTap", "wait 1");
		// ExitTap on its own shows no popup; ExitPopupTap does.
		Assert.DoesNotContain("sprite: ExitPopup", Host.Show());
		Run("tap ExitPopupTap");
		Assert.Contains("sprite: ExitPopup", Host.Show());
		Run("tap InfoTap");
		Assert.Contains("sprite: Info", Host.Show());
		// InfoTap swaps in Info and hides ExitButton; ExitTap then closes the popup and brings
		// ExitButton back.
		Assert.DoesNotContain("sprite: ExitButton", Host.Show());
		Run("tap ExitTap");
		Assert.DoesNotContain("sprite: ExitPopup", Host.Show());
		Assert.Contains("sprite: ExitButton", Host.Show());
		Run("tap InfoTap2");
		Assert.True(GameObject.Find("info").activeSelf);
		Run("tap Quit");
		// In this stub, Quit only sets Engine.quit and prints a line.
		Assert.True(Engine.quit);
	}
}
