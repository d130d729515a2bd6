/*
 * Plays the game level through the shared Play helpers. Each test starts a game and feeds it
 * scripted steps such as key presses, touches, taps and waits. It then checks angles, pool
 * children, saved preferences, the screen text from Host.Show and the printed output. Steering
 * tests aim the player with TurnTo at a group's angle and the one opposite it. Unbroken and Smash
 * pick and follow the next breakable group. Several tests start or stop ObstaclePool coroutines by
 * name to reach a phase or a stone without waiting for it.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Steering, the obstacle waves, smashing, the game's end, the score, the speed-up.</summary>
public class GameTests : Play
{
	[Fact]
	public void ArrowsAndTouchesTurnThePlayerBy30DegreesAndTheTrailsSpin()
	{
		Transform player = Game().transform;
		// Each left key adds 30 degrees and each right key takes 30 away, modulo 360: 0 becomes
		// 30, and two rights then give 330. A touch at x 600 turns as right does (300), and one at
		// x 100 turns as left does (back to 330).
		Run("left", "wait 0.3");
		Assert.Equal(30, Angle(player), 0);
		Run("right", "right", "wait 0.3");
		Assert.Equal(330, Angle(player), 0);
		Run("touch 600 640", "wait 0.3");
		Assert.Equal(300, Angle(player), 0);
		Run("touch 100 640", "wait 0.3");
		Assert.Equal(330, Angle(player), 0);
		// Child 3 keeps turning on its own, so its local angles differ after another 0.1 s.
		Vector3 trail = player.GetChild(3).localEulerAngles;
		Run("wait 0.1");
		Assert.NotEqual(trail, player.GetChild(3).localEulerAngles);
	}

	[Fact]
	public void ObstaclesComeEvery1point2SecondsFromZ30AndThePhaseLabelCounts()
	{
		Game();
		Run("wait 2");
		Assert.Contains("label: Phase 1", Host.Show());
		Assert.True(Until(() => UnityEngine.Object.FindObjectsOfType<Parent_Obstacle>().Length >= 2, 5));
		float[] z = UnityEngine.Object.FindObjectsOfType<Parent_Obstacle>().Select(g => g.transform.position.z).OrderBy(v => v).ToArray();
		// The later of the two nearest groups has only just come out, so it lies between z 28.8
		// and 30.
		Assert.InRange(z[1], 28.8f, 30);
		// Groups that set out 1.2 s apart lie 7.2 apart in z, so the gap between these two must be
		// a whole number of such steps, checked to one decimal place.
		Assert.Equal(0, (z[1] - z[0]) % 7.2f, 1);
		// Every group sits on one of the 30-degree slots.
		Assert.All(UnityEngine.Object.FindObjectsOfType<Parent_Obstacle>(), g => Assert.Equal(0, Angle(g.transform) % 30, 1));

		// Smashing each group as it comes keeps the game going into phase 2.
		PlayerController player = Find<PlayerController>("player");
		Assert.True(Until(() =>
		{
			Parent_Obstacle next = Unbroken();
			if (next != null)
				TurnTo(Angle(next.transform), Angle(next.transform) + 180);
			return Host.Show().Contains("label: Phase 2");
		}, 20));
		Assert.False(player.IsGameOver());
	}

	/// <summary>The nearest breakable group of two segments ahead of the ball that is not broken yet.</summary>
	static Parent_Obstacle Unbroken() => UnityEngine.Object.FindObjectsOfType<Parent_Obstacle>()
		.Where(g => g.tag == "Untagged" && g.transform.position.z > -5.5f
			&& Enumerable.Range(0, 2).All(i => !g.transform.GetChild(i).GetChild(3).gameObject.activeSelf))
		.OrderBy(g => g.transform.position.z).FirstOrDefault();

	[Fact]
	public void BunchPhasesHandTheWaveBackWithoutEmptyingThePool()
	{
		PlayerController player = Game();
		ObstaclePool pool = Find<ObstaclePool>("ObstaclePool");
		// Phase_1 is stopped first so that only the bunch phase feeds the pool during the loop.
		pool.StopCoroutine("Phase_1");
		pool.StartCoroutine("Phase_11");
		// One frame a step, smashing each group as it comes; a fault shows as breakables piling up,
		// or as a group in flight put back at the start.
		float steered = 0;
		float[] was = new float[35];
		for (int frame = 0; frame < 600; frame++)
		{
			// Only the first 20 pool children are counted here, and no more than 14 of them may be
			// out at once.
			Assert.InRange(Enumerable.Range(0, 20).Count(i => pool.transform.GetChild(i).gameObject.activeSelf), 0, 14);
			for (int i = 0; i < 35; i++)
			{
				Transform group = pool.transform.GetChild(i);
				// A group that is out must never move to a larger z between frames. A group that
				// was not out has 0 in was[i], which skips the check on the frame it comes out.
				Assert.True(!group.gameObject.activeSelf || was[i] == 0 || group.position.z <= was[i], "group " + i + " went back");
				was[i] = group.gameObject.activeSelf ? group.position.z : 0;
			}
			Parent_Obstacle next = Unbroken();
			// steered is the angle the loop believes it has set, counted 30 per key and never read
			// back from the player. The difference to the group and to its opposite is folded into
			// -180 to 180, the smaller one is kept, and it is counted in 30-degree steps. Example:
			// a group at 300 with steered 0 gives -60 and 120, so -60 is kept, turn is -2, and one
			// right key goes in this frame.
			double turn = next == null ? 0 : Math.Round(new[] { 0f, 180f }
				.Select(a => ((Angle(next.transform) + a - steered) % 360 + 540) % 360 - 180).OrderBy(Math.Abs).First() / 30);
			steered += 30 * Math.Sign(turn);
			// A turn of several steps is spread over frames, one key each; 0.034 s is about one
			// frame at the stub's 1/30 s step.
			Run(turn > 0 ? "left" : turn < 0 ? "right" : "wait 0.034");
		}
		Assert.False(player.IsGameOver());
	}

	[Fact]
	public void LaterPhasesTurnTheGroups()
	{
		Game();
		// Phase_7 is started beside the phase already running, and its groups turn as they come.
		Find<ObstaclePool>("ObstaclePool").StartCoroutine("Phase_7");
		Assert.True(Until(() => NextGroup() != null, 3));
		Transform group = NextGroup().transform;
		float spawned = Angle(group);
		Run("wait 2");
		// The group's angle must drop by 27 degrees in 2 s. Adding 330 to both sides keeps the
		// comparison modulo 360: spawned 0 and now 333 give 303 on both sides.
		Assert.Equal((spawned + 330 - 27) % 360, (Angle(group) + 330) % 360, 0);
		// Taken again from the pool, the group keeps the angle it is given.
		group.gameObject.SetActive(false);
		group.gameObject.SetActive(true);
		group.localEulerAngles = new Vector3(0, 0, 90);
		Run("wait 0.1");
		// Rounded to whole degrees, this holds only if the group turned by less than half a degree
		// in the 0.1 s after being set.
		Assert.Equal(90, Angle(group), 0);
	}

	[Fact]
	public void BunchPhasesSendGroupsFromPools3And4And6LaidOnTheirSlots()
	{
		foreach (var (phase, pool) in new[] { ("Phase_18", "ObstaclePool_3"), ("Phase_19", "ObstaclePool_4"), ("Phase_20", "ObstaclePool_6") })
		{
			// Each case starts the program over before it starts its phase.
			Host.Start();
			Game();
			Find<ObstaclePool>("ObstaclePool").StartCoroutine(phase);
			Transform bunch = GameObject.Find(pool).transform;
			// The group is looked for among the first 30 children of that pool.
			Assert.True(Until(() => Enumerable.Range(0, 30).Any(i => bunch.GetChild(i).gameObject.activeSelf), 4), pool);
			Run("wait 0.1");
			Transform group = Enumerable.Range(0, 30).Select(bunch.GetChild).First(g => g.gameObject.activeSelf);
			Assert.Equal("obstacle_stone", group.tag);
			var slots = Enumerable.Range(0, group.childCount).Select(i => group.GetChild(i).localPosition).ToList();
			// Every slot lies 2.5 from the group's centre in x and y, and no two slots share a
			// position once rounded to 0.1.
			Assert.All(slots, s => Assert.Equal(2.5, System.Math.Sqrt(s.x * s.x + s.y * s.y), 1));
			Assert.Equal(slots.Count, slots.Select(s => (System.Math.Round(s.x, 1), System.Math.Round(s.y, 1))).Distinct().Count());
		}
	}

	/// <summary>Starts the stone routine each frame until a lightning brings a stone.</summary>
	static Parent_Obstacle Stone()
	{
		ObstaclePool pool = Find<ObstaclePool>("ObstaclePool");
		// The routine is started at most 300 times, one frame apart, until a stone group is found.
		for (int i = 0; i < 300 && NextGroup("obstacle_stone") == null; i++)
		{
			pool.StartCoroutine("NewStoneIE");
			Run("wait 0.034");
		}
		return NextGroup("obstacle_stone");
	}

	[Fact]
	public void StonesComeAfterALightningPassOneSlotBesideAndEndTheGameWhenMet()
	{
		PlayerController player = Game();
		// The wave's first group comes out; then the wave stops and the stone routine runs.
		Assert.True(Until(() => NextGroup() != null, 3));
		Find<ObstaclePool>("ObstaclePool").StopCoroutine("NewObstacle");
		Parent_Obstacle group = NextGroup(), stone = Stone();
		Assert.Contains("stone: z ", Host.Show());
		// beside is -30 for slots 60, 150, 240 and 330 and +30 for all others: 150 gives 120, and
		// 30 gives 60.
		float slot = (float)Math.Round(Angle(stone.transform)), beside = slot % 90 == 60 ? -30 : 30;
		TurnTo(slot, slot + 180);
		// This waits until one of the earlier group's two segments shows its child 3, as a broken
		// segment does in Smash.
		Assert.True(Until(() => Enumerable.Range(0, 2).Any(i => group.transform.GetChild(i).GetChild(3).gameObject.activeSelf), 8));
		// One slot beside the stones, on the two sides of a diagonal where there is one (30 and 60), they pass.
		TurnTo(slot + beside, slot + 180 + beside);
		Assert.True(Until(() => NextGroup("obstacle_stone") == null, 8));
		Assert.False(player.IsGameOver());

		stone = Stone();
		// A fresh stone starts between z 29 and 30; met head on, it ends the game once it reaches
		// z -7 to -5.
		Assert.InRange(stone.transform.position.z, 29, 30);
		TurnTo(Angle(stone.transform), Angle(stone.transform) + 180);
		Assert.True(Until(player.IsGameOver, 8));
		Assert.InRange(stone.transform.position.z, -7, -5);
		// The hit plays stone_hit and shows the player's child 5, and lighting then gets a child
		// within 3.
		Assert.Contains("[audio] play stone_hit", printed.ToString());
		Assert.True(player.transform.GetChild(5).gameObject.activeSelf);
		Assert.True(Until(() => GameObject.Find("lighting").transform.childCount > 0, 3));
	}

	/// <summary>Turns to the first breakable group and waits until it has passed the check.</summary>
	static Parent_Obstacle Smash()
	{
		Assert.True(Until(() => NextGroup() != null, 3));
		Parent_Obstacle group = NextGroup();
		TurnTo(Angle(group.transform), Angle(group.transform) + 180);
		// The ?. operator keeps the condition false while no Opacity is found in the group.
		Assert.True(Until(() => group.GetComponentInChildren<Opacity>()?.transform.GetChild(3).gameObject.activeSelf == true, 8));
		// At least one of the two segments' first pieces must have stopped being kinematic.
		Assert.False(group.transform.GetChild(0).GetChild(3).GetChild(0).GetComponent<Rigidbody>().isKinematic
			&& group.transform.GetChild(1).GetChild(3).GetChild(0).GetComponent<Rigidbody>().isKinematic);
		// The group then goes inactive.
		Assert.True(Until(() => !group.gameObject.activeSelf, 3));
		return group;
	}

	[Fact]
	public void MetBreakableSegmentBreaksWithASoundAndItsGroupPassesTheCheck()
	{
		PlayerController player = Game();
		Smash();
		Assert.False(player.IsGameOver());
		Assert.Contains("[audio] play obstacle_break", printed.ToString());
	}

	[Fact]
	public void BreakingIsSilentWhileSoundIsOff()
	{
		Home();
		Run("tap SoundTap", "tap PlayTap", "wait 0.1");
		Smash();
		Assert.DoesNotContain("[audio] play obstacle_break", printed.ToString());
	}

	[Fact]
	public void UnbrokenGroupAtTheCheckEndsTheGame()
	{
		PlayerController player = Game();
		// With no steering, the first unbroken group reaches the check and ends the game.
		Assert.True(Until(player.IsGameOver, 20));
		Run("wait 4");
		string screen = Host.Show();
		int max = PlayerPrefs.GetInt("maxScore");
		Assert.True(max > 0);
		// The labels come in this order, and the shown score equals the saved best.
		Assert.Contains("label: Game Over\nlabel: Your Score\nlabel: " + max + "\nlabel: Max Score: " + max + "\n", screen);
		// After the end the speed is 0, all three trails are off and fbPanel sits at y -130.
		Assert.Equal(0, PlayerController.playerSpeed);
		Assert.False(player.transform.GetChild(3).GetComponent<TrailRenderer>().enabled);
		Assert.False(player.transform.GetChild(4).GetComponent<TrailRenderer>().enabled);
		Assert.False(GameObject.Find("player_dummy").transform.GetChild(0).GetComponent<TrailRenderer>().enabled);
		Assert.Equal(-130, GameObject.Find("fbPanel").transform.localPosition.y, 0);
	}

	[Fact]
	public void ScoreLabelCountsTheDistance()
	{
		Game();
		Run("wait 3");
		int score = Find<PlayerDummy>("player_dummy").GetScore();
		// Three seconds give 17 to 19, about 6 a second, and the score label shows the same
		// number.
		Assert.InRange(score, 17, 19);
		Assert.Equal(score.ToString(), Find<UILabel>("score").text);
	}

	[Fact]
	public void GameSpeedsUpEvery60Seconds()
	{
		Game();
		// Turning the pool off leaves nothing that could end the game during the minute.
		GameObject.Find("ObstaclePool").SetActive(false);
		Run("wait 59.5");
		// The speed is still 0.2 just before 60 s and 0.22 just after.
		Assert.Equal(0.2f, PlayerController.playerSpeed, 3);
		Run("wait 1");
		Assert.Equal(0.22f, PlayerController.playerSpeed, 3);
	}
}
