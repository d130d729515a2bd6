/*
 * Exercises the scene's background parts through the Play helpers. Each test reaches the home
 * screen or a running game with Home or Game, then advances time with typed commands or with
 * Until, which polls frame by frame. It then reads the positions, angles, tags and active flags of
 * objects found by name. No test passes unless nothing was written to the error stream, because
 * the base class checks that on Dispose.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The track, the cameras, the spinning parts and the pools for other scripts.</summary>
public class PartsTests : Play
{
	[Fact]
	public void TrackIsLaidOfWhiteAndBlackTilesThatChangeColour()
	{
		// The same track checks run twice: first on the home screen, then in a game that has just
		// started.
		foreach (bool home in new[] { true, false })
		{
			if (home)
				Home();
			else
				Run("tap PlayTap", "wait 0.1");
			Transform track = GameObject.Find("BgPool").transform;
			// Only the active children count as laid tiles. The pool keeps the rest in reserve: 30
			// tiles in all, 22 of them active.
			var laid = Enumerable.Range(0, track.childCount).Select(track.GetChild).Where(t => t.gameObject.activeSelf).ToList();
			Assert.Equal(30, track.childCount);
			Assert.Equal(22, laid.Count);
			// Range(-9, 22) gives the ints -9 through 12. Each active tile must sit at one of
			// those whole-unit z steps, with no gaps or repeats once sorted.
			Assert.Equal(Enumerable.Range(-9, 22), laid.Select(t => (int)t.position.z).OrderBy(z => z));
			Assert.Contains(laid, t => t.name == "tile_black");
			Assert.Contains(laid, t => t.name == "tile_white");
		}
		// The tile's colour must change within 1.1 seconds of play.
		Material tile = GameObject.Find("tile_white").GetComponent<Renderer>().material;
		Color before = tile.color;
		Run("wait 1.1");
		Assert.NotEqual(before, tile.color);
	}

	[Fact]
	public void MainCameraFollowsThePlayerAndEasesToWhatItIsGivenTheSecondFollowsTheDummy()
	{
		PlayerController player = Game();
		Transform main = Camera.main.transform, second = GameObject.Find("Second Camera").transform, dummy = GameObject.Find("player_dummy").transform;
		CameraController cameraController = main.GetComponent<CameraController>();
		Assert.Equal(-8, main.position.z - player.transform.position.z, 2);
		cameraController.SetCamRotation(new Vector3(0, 0, 30));
		cameraController.SetCamPosition(new Vector3(2, 3, 0));
		Run("wait 3");
		Assert.Equal(30, main.localEulerAngles.z, 0);
		// Comparing the string forms compares both vectors at the format's rounding, so tiny float
		// residue from easing does not fail the check.
		Assert.Equal(new Vector3(2, 3, -8).ToString(), (main.position - player.transform.position).ToString());
		Assert.Equal(-8, second.position.z - dummy.position.z, 2);
		Assert.Equal(main.position.y, second.position.y);

		// After game over, a new rotation is ignored, and the camera keeps the 30 degrees it had.
		Assert.True(Until(player.IsGameOver, 20));
		cameraController.SetCamRotation(Vector3.zero);
		Run("wait 1");
		Assert.Equal(30, main.localEulerAngles.z, 0);
	}

	[Fact]
	public void CubeTornadoAndObstacleObjectTurn()
	{
		Home();
		Transform cube = GameObject.Find("Cube").transform;
		float angle = cube.localRotation.eulerAngles.z;
		// A wait of 0.034 is one frame, matching the 30 frames per second that Until assumes. The
		// cube turns 2 degrees a frame, and % 360 wraps 359 round to 1.
		Run("wait 0.034");
		Assert.Equal((angle + 2) % 360, cube.localRotation.eulerAngles.z, 1);

		Run("tap PlayTap", "wait 0.1");
		Transform tornado = GameObject.Find("Tornado").transform, turning = GameObject.Find("ObstacleObject").transform;
		float x = turning.localEulerAngles.x;
		Run("wait 1");
		Assert.Equal(Time.time * 90, tornado.localEulerAngles.x, 1);
		// The obstacle object turns back 100 degrees a second.
		Assert.Equal(x - 100, turning.localEulerAngles.x, 0);
	}

	[Fact]
	public void SolidObstaclePoolHandsOutItsCopiesWhichBreakOrEndTheGame()
	{
		PlayerController player = Game();
		SolidObstaclePool pool = Find<SolidObstaclePool>("SolidObstaclePool");
		Assert.Equal(6, pool.transform.childCount);
		// The first copy handed out is a breakable one. The next, asked for only after the first
		// is activated, is a stone.
		GameObject breakable = pool.GetSolidObstacle();
		Assert.Same(pool.transform, breakable.transform.parent);
		Assert.False(breakable.activeSelf);
		Assert.Equal("obstacle_obj", breakable.tag);

		breakable.SetActive(true);
		breakable.transform.position = new Vector3(0, -2.5f, 10);
		GameObject stone = pool.GetSolidObstacle();
		Assert.Equal("obstacle_stone", stone.tag);
		Assert.False(stone.activeSelf);
		breakable.GetComponent<ObstacleScript>().RotateObject(0.1f, new Vector3(0, 0, 90));
		Run("wait 2");
		Assert.InRange(breakable.transform.localEulerAngles.z, 75, 88);
		Assert.True(Until(() => breakable.transform.GetChild(2).gameObject.activeSelf, 2));
		Assert.False(breakable.transform.GetChild(0).gameObject.activeSelf);
		Run("wait 1");
		Assert.False(player.IsGameOver());
		// A breakable copy that was met is taken out of play within 3 seconds without ending the
		// game.
		Assert.True(Until(() => !breakable.activeSelf, 3));

		stone.SetActive(true);
		stone.transform.position = new Vector3(0, -2.5f, 4);
		Assert.True(Until(player.IsGameOver, 3));
		Assert.False(GameObject.Find("player").transform.GetChild(0).gameObject.activeSelf);

		// With every copy out there is none to hand out.
		for (int i = 0; i < 6; i++)
			pool.transform.GetChild(i).gameObject.SetActive(true);
		GameObject handed = stone;
		// The search runs on a background thread, so a call that never returns fails the 2-second
		// Join instead of hanging the run. Seeding handed with stone proves that null came from
		// the call.
		var search = new System.Threading.Thread(() => handed = pool.GetSolidObstacle()) { IsBackground = true };
		search.Start();
		Assert.True(search.Join(2000));
		Assert.Null(handed);
	}

	[Fact]
	public void UnmetSolidObstacleEndsTheGameAtTheCheck()
	{
		PlayerController player = Game();
		GameObject breakable = Find<SolidObstaclePool>("SolidObstaclePool").GetSolidObstacle();
		breakable.SetActive(true);
		// At y 2.5 instead of -2.5, the player never meets the obstacle.
		breakable.transform.position = new Vector3(0, 2.5f, 4);
		Assert.True(Until(player.IsGameOver, 3));
	}

	[Fact]
	public void SparkPoolShowsOneSparkACall()
	{
		Game();
		var sparks = (GameObject)Object.Instantiate(Find<ObstaclePool>("ObstaclePool").sparkPool, Vector3.zero, Quaternion.identity);
		sparks.GetComponent<SparkPool>().GetSpark();
		// Each GetSpark call activates the first inactive spark in child order.
		Assert.Equal(new[] { true, false, false }, Enumerable.Range(0, 3).Select(i => sparks.transform.GetChild(i).gameObject.activeSelf));
		sparks.GetComponent<SparkPool>().GetSpark();
		Assert.Equal(new[] { true, true, false }, Enumerable.Range(0, 3).Select(i => sparks.transform.GetChild(i).gameObject.activeSelf));
	}
}
