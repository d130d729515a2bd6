using UnityEngine;
using Xunit;

public class StartTests : Play
{
	[Fact]
	public void SplashLoadsHomeWithTheMusicPlaying()
	{
		Run("tap Level2Load");
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Find<AudioSource>("DontDestroy").isPlaying);
		Assert.Contains("[audio] play bg_music", printed.ToString());
	}
}
