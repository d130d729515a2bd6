// The game's three scenes, as code: what the editor's scene files would hold, one builder a level
// in the build list's order. Each reference and child index that a script reads is made here.
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// The index is the level number: Host.Start sets Engine.levels to this array and Reset(0) runs
	/// Splash, so Home is level 1 and Game level 2.
	/// </summary>
	public static readonly System.Action[] levels = { Splash, Home, Game };
	/// <summary>
	/// The skin's place here is its skin number: playerMat and the skins scroll bar's step count
	/// both come from this array.
	/// </summary>
	static readonly string[] skins = { "skin_red", "skin_blue", "skin_green" };
	/// <summary>
	/// Place i picks skyBoxes[i], ambientColors[i] and fogColors[i] in Home, and its sprite is
	/// child i of the scroll view.
	/// </summary>
	static readonly string[] places = { "Space", "Desert", "Ocean" };

	/// <summary>
	/// The parent is set before localPosition, so at is measured from the parent; activeness is set
	/// last, once the object is placed.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, Vector3 at = default, bool active = true)
	{
		var o = new GameObject(name);
		o.transform.parent = parent;
		o.transform.localPosition = at;
		o.SetActive(active);
		return o;
	}

	/// <summary>
	/// A button sprite also gets a UIButton with the same sprite name; Host's show lists such
	/// buttons when their state is Disabled.
	/// </summary>
	static GameObject Sprite(string name, Transform parent, string sprite, bool button = false, bool active = true)
	{
		GameObject o = Make(name, parent, default, active);
		o.AddComponent<UISprite>().spriteName = sprite;
		if (button)
			o.AddComponent<UIButton>().normalSprite = sprite;
		return o;
	}

	static GameObject Label(string name, Transform parent, string text, bool active)
	{
		GameObject o = Make(name, parent, default, active);
		o.AddComponent<UILabel>().text = text;
		return o;
	}

	/// <summary>
	/// Each name becomes an opaque white material, in order, so a name's place in the list is its
	/// material index.
	/// </summary>
	static T Painted<T>(GameObject o, params string[] materials) where T : Renderer, new()
	{
		T renderer = o.AddComponent<T>();
		renderer.materials = System.Array.ConvertAll(materials, m => new Material(m, new Color(1, 1, 1, 1)));
		return renderer;
	}

	static BoxCollider Trigger(GameObject o, Vector3 size)
	{
		BoxCollider box = o.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = true;
		return box;
	}

	/// <summary>
	/// Camera.main finds only a camera tagged MainCamera; the others keep Untagged.
	/// </summary>
	static Camera MakeCamera(string name, Vector3 at, string tag = "Untagged")
	{
		GameObject o = Make(name, null, at);
		o.tag = tag;
		return o.AddComponent<Camera>();
	}

	/// <summary>Level 0: the splash button, the music that lasts across levels, the game manager.</summary>
	public static void Splash()
	{
		Make("splash").AddComponent<LevelLoad>().LevelName = "home";
		// The AudioSource and its clip go on before DontDestroy, whose Awake fetches that source
		// with GetComponent and may play it at once.
		GameObject music = Make("DontDestroy");
		music.AddComponent<AudioSource>().clip = new AudioClip("bg_music");
		music.AddComponent<DontDestroy>();
		Make("GameManager").AddComponent<GameManager>();
	}

	/// <summary>The player: children 0 ball, 1 body, 2 ring, 3 and 4 trails, 5 and 6 sparks.</summary>
	static PlayerController Player(Camera input, bool game)
	{
		GameObject player = Make("player", null, new Vector3(0, 0, -6));
		player.AddComponent<AudioSource>();
		// Child 0, 2.5 below the player's centre, the same radius as the obstacle segments that
		// Group builds.
		GameObject ball = Make("ball", player.transform, new Vector3(0, -2.5f, 0));
		// Only the game's ball is tagged Player and gets a trigger; the home ball has no collider.
		if (game)
		{
			ball.tag = "Player";
			Trigger(ball, new Vector3(0.8f, 0.8f, 0.8f));
		}
		Make("body", player.transform);
		Make("ring", player.transform);
		// Children 3 and 4, each with materials trail and skin_red; material 1 is the one
		// EnvironmentManager swaps and Host reads.
		for (int i = 0; i < 2; i++)
			Painted<TrailRenderer>(Make("trail", player.transform), "trail", skins[0]);
		// Children 5 and 6, made inactive.
		for (int i = 0; i < 2; i++)
			Make("spark", player.transform, default, false).AddComponent<ParticleSystem>();
		PlayerController controller = player.AddComponent<PlayerController>();
		controller.clips = new[] { new AudioClip("obstacle_break"), new AudioClip("stone_hit") };
		// One material per skin in skins order, so EnvironmentChange(e) picks skin e: e = 2 gives
		// skin_green.
		controller.playerMat = System.Array.ConvertAll(skins, s => new Material(s, new Color(1, 1, 1, 1)));
		controller.inputCamera = input;
		return controller;
	}

	static GameObject Tile(string name, float shade)
	{
		GameObject tile = Make(name);
		// Shade 1 makes the white tile and 0 the black; the tile is handed to Engine.Prefab, and
		// what that returns goes to the pool.
		tile.AddComponent<Renderer>().material = new Material(name, new Color(shade, shade, shade, 1));
		tile.AddComponent<PlaneColor>();
		return Engine.Prefab(tile);
	}

	static void Track(bool home)
	{
		BgPool pool = Make("BgPool").AddComponent<BgPool>();
		pool._home = home;
		// The chained assignment gives both fields one tile, so the home and the six-field entries
		// share the same white and black prefabs.
		pool.type_wh_home = pool.type_wh_6 = Tile("tile_white", 1);
		pool.type_bl_home = pool.type_bl_6 = Tile("tile_black", 0);
	}

	/// <summary>What both levels' interface holds: the manager and the labels of the game's end.</summary>
	static UIManager Interface(PlayerController player, bool game)
	{
		GameObject root = Make("UI Root");
		UIManager ui = root.AddComponent<UIManager>();
		ui.CID = 10001;
		ui.PID = 2001;
		ui.audioListener = root.AddComponent<AudioListener>();
		ui.playerController = player;
		// The score label is active only in the game; the four end labels below all start
		// inactive.
		ui.scoreUIL = Label("score", root.transform, "0", game).GetComponent<UILabel>();
		ui.game_over = Label("game_over", root.transform, "Game Over", false);
		ui.yourScore = Label("your_score", root.transform, "Your Score", false);
		ui.yourScoreData = Label("your_score_data", root.transform, "", false);
		ui.maxScoreOb = Label("max_score", root.transform, "", false);
		// The menu starts active and empty; each level adds its own buttons to it.
		ui.menu = Make("menu", root.transform);
		return ui;
	}

	/// <summary>Level 1: the home screen, its player, track, menus, help pages and the pickers.</summary>
	public static void Home()
	{
		// This camera at the origin becomes the player's inputCamera, so it has to exist before
		// Player is called.
		Camera input = MakeCamera("UI Camera", Vector3.zero);
		PlayerController player = Player(input, false);
		Camera main = MakeCamera("Main Camera", new Vector3(0, 1, -14), "MainCamera");
		main.gameObject.AddComponent<Skybox>();
		main.gameObject.AddComponent<EnvironmentManager>().playerController = player;
		Track(true);
		Make("Cube", null, new Vector3(0, 0, 12)).AddComponent<CubeScript>().speed = 2;

		UIManager ui = Interface(player, false);
		Transform root = ui.transform, menu = ui.menu.transform;
		ui.playBtn = Sprite("Play", menu, "Play", true);
		ui.fbConnect = Sprite("FBLogin", menu, "FBConnect", true);
		ui.leaderboard = Sprite("Leaderboard", menu, "Leaderboard", true);
		Sprite("Achievements", menu, "Achievements", true);
		ui.optionContainer = Make("options", root);
		foreach (string option in new[] { "Options", "Help", "Info", "MusicOn", "SoundOn", "RateIt" })
			Sprite(option, ui.optionContainer.transform, option, true);
		// The exit popup starts hidden while its button shows; info starts hidden too.
		ui.exit = Sprite("exit", root, "ExitPopup", false, false);
		ui.exit_button = Sprite("exit_button", root, "ExitButton", true);
		ui.info = Sprite("info", root, "Info", false, false);

		ui.help_popup = Make("help_popup", root, default, false);
		// Eleven pages, help_0 to help_10, each fully transparent; their order is their child
		// index.
		for (int i = 0; i <= 10; i++)
			Make("help_" + i, ui.help_popup.transform).AddComponent<UI2DSprite>().alpha = 0;
		// GetChild(1) is help_1, so the hand and its collider sit under the second page.
		Make("hand", ui.help_popup.transform.GetChild(1)).AddComponent<BoxCollider>();

		GameObject view = Make("Scroll View", root);
		ui.skyBoxes = new Material[places.Length];
		ui.ambientColors = new Color[places.Length];
		ui.fogColors = new Color[places.Length];
		for (int i = 0; i < places.Length; i++)
		{
			// Each place sprite gets a collider, so Host's click command can name it and find
			// something to hit.
			Sprite(places[i], view.transform, places[i]).AddComponent<BoxCollider>();
			ui.skyBoxes[i] = new Material("sky_" + places[i], new Color(1, 1, 1, 1));
			// For i = 2 the ambient colour is (0.4, 0.3, 0.4) and the fog colour (0.5, 0.2, 0.6).
			ui.ambientColors[i] = new Color(0.2f * i, 0.3f, 0.4f, 1);
			ui.fogColors[i] = new Color(0.5f, 0.1f * i, 0.6f, 1);
		}
		// The selection mark starts under child 0, the Space sprite.
		ui.select_sprite = Sprite("select", view.transform.GetChild(0), "Selected");
		ui.uiScrollBar = Make("skins", root).AddComponent<UIScrollBar>();
		// Three steps, one for each skin.
		ui.uiScrollBar.numberOfSteps = skins.Length;
	}

	/// <summary>A pooled group: segments at radius 2.5, each with two faces, a solid part and, if breakable, pieces.</summary>
	static void Group(Transform pool, int segments, bool stone)
	{
		GameObject group = Make(stone ? "stone_group" : "group", pool);
		// Stone groups are told apart by this tag, which Host's show also reads.
		group.tag = stone ? "obstacle_stone" : "Untagged";
		group.AddComponent<Animator>();
		group.AddComponent<Rigidbody>().isKinematic = true;
		Trigger(group, new Vector3(0.5f, 0.5f, 0.5f));
		group.AddComponent<Parent_Obstacle>();
		for (int s = 0; s < segments; s++)
		{
			// Segment 1 sits at y 2.5 and every other segment at y -2.5, so a two-segment group
			// has one segment below and one above.
			GameObject segment = Make("segment", group.transform, new Vector3(0, s == 1 ? 2.5f : -2.5f, 0));
			Painted<Renderer>(segment, "segment");
			Trigger(segment, new Vector3(0.9f, 0.9f, 0.4f));
			// Opacity is attached switched off.
			segment.AddComponent<Opacity>().enabled = false;
			Painted<Renderer>(Make("face", segment.transform), "face");
			Painted<Renderer>(Make("edge", segment.transform), "edge");
			Make("solid", segment.transform);
			// Only breakable groups get a pieces child with three kinematic rigidbodies under each
			// segment.
			if (!stone)
			{
				GameObject pieces = Make("pieces", segment.transform);
				for (int p = 0; p < 3; p++)
					Make("piece", pieces.transform).AddComponent<Rigidbody>().isKinematic = true;
			}
		}
	}

	static GameObject Pool<T>(string name, int count, int breakable, int segments) where T : MonoBehaviour, new()
	{
		GameObject pool = Make(name);
		// Every pool made here gets levelCount 1.
		pool.AddComponent<BaseScript>().levelCount = 1;
		pool.AddComponent<T>();
		// Groups from index breakable on are stone: Pool with count 35 and breakable 20 gives 20
		// breakable groups, then 15 stone ones.
		for (int i = 0; i < count; i++)
			Group(pool.transform, segments, i >= breakable);
		return pool;
	}

	/// <summary>An ObstacleScript obstacle, kept inactive for SolidObstaclePool to copy.</summary>
	static GameObject Solid(bool stone)
	{
		GameObject obstacle = Make(stone ? "solid_stone" : "solid_obstacle", null, default, false);
		obstacle.tag = stone ? "obstacle_stone" : "obstacle_obj";
		Trigger(obstacle, new Vector3(0.9f, 0.9f, 0.4f));
		obstacle.AddComponent<ObstacleScript>();
		// A stone is one object with a non-kinematic Rigidbody; a breakable one has four parts, of
		// which part_2 and part_3 hold two kinematic pieces each.
		if (stone)
			obstacle.AddComponent<Rigidbody>();
		else
			for (int c = 0; c < 4; c++)
			{
				GameObject child = Make("part_" + c, obstacle.transform);
				if (c >= 2)
					for (int p = 0; p < 2; p++)
						Make("piece", child.transform).AddComponent<Rigidbody>().isKinematic = true;
			}
		// Built inactive above, then passed through Engine.Prefab like the tiles.
		return Engine.Prefab(obstacle);
	}

	/// <summary>Level 2: the game, with its player, cameras, obstacle pools, check, track and interface.</summary>
	public static void Game()
	{
		Camera input = MakeCamera("UI Camera", Vector3.zero);
		PlayerController player = Player(input, true);
		// A second object with two trails, which the second camera follows in place of the player.
		GameObject dummy = Make("player_dummy");
		for (int i = 0; i < 2; i++)
			Make("trail", dummy.transform).AddComponent<TrailRenderer>();
		player.playerDummy = dummy.AddComponent<PlayerDummy>();
		player.playerDummy.player = player.transform;

		Camera main = MakeCamera("Main Camera", new Vector3(0, 1, -14), "MainCamera");
		for (int i = 0; i < 3; i++)
			Make("effect_" + i, main.transform).AddComponent<ParticleSystem>();
		CameraController cameraController = main.gameObject.AddComponent<CameraController>();
		cameraController.target = player.gameObject;
		// Left Untagged, so Camera.main still finds Main Camera.
		player.secondryCamera = MakeCamera("Second Camera", new Vector3(0, 1, -14));
		SecondryCamera second = player.secondryCamera.gameObject.AddComponent<SecondryCamera>();
		second.target = dummy.transform;
		second.mainCamera = main.transform;

		UIManager ui = Interface(player, true);
		player.uIManager = ui;
		foreach (string button in new[] { "Retry", "Back", "Next" })
			Sprite(button, ui.menu.transform, button, true);
		// The share panel starts 600 below the root, with its three buttons inactive.
		ui.fbPanel = Make("fbPanel", ui.transform, new Vector3(0, -600, 0));
		foreach (string button in new[] { "FBShare", "FBInvite", "FBLike" })
			Sprite(button, ui.fbPanel.transform, button, true, false);

		// 35 groups of 2 segments, the first 20 breakable; the 3, 4 and 6 pools below hold 30
		// groups each, 15 of them breakable.
		ObstaclePool obstacles = Pool<ObstaclePool>("ObstaclePool", 35, 20, 2).GetComponent<ObstaclePool>();
		obstacles.playerController = player;
		obstacles.cameraController = cameraController;
		obstacles.phaseUIL = Label("phase", ui.transform, "", true).GetComponent<UILabel>();
		obstacles.lighting = Make("lighting");
		obstacles.spark = Make("spark").AddComponent<ParticleSystem>();
		// A template of three inactive sparks, passed through Engine.Prefab and handed to the
		// obstacle pool.
		GameObject sparks = Make("SparkPool");
		sparks.AddComponent<SparkPool>();
		for (int i = 0; i < 3; i++)
			Make("spark", sparks.transform, default, false).AddComponent<ParticleSystem>();
		obstacles.sparkPool = Engine.Prefab(sparks);
		obstacles.pool3 = Pool<ObstaclePool_3>("ObstaclePool_3", 30, 15, 3);
		obstacles.pool4 = Pool<ObstaclePool_4>("ObstaclePool_4", 30, 15, 4);
		obstacles.pool6 = Pool<ObstaclePool_6>("ObstaclePool_6", 30, 15, 6);

		// 1.5 units behind the player at z -6, as a wide, thin trigger.
		GameObject check = Make("obstacle_check", null, new Vector3(0, 0, -7.5f));
		check.tag = "obstacle_check";
		check.AddComponent<ObstacleCheck>().playerController = player;
		Trigger(check, new Vector3(20, 20, 0.5f));
		// A deep trigger far ahead of the player, at z 30.
		GameObject planes = Make("bottom_planes", null, new Vector3(0, 0, 30));
		planes.tag = "bottom_planes";
		Trigger(planes, new Vector3(20, 20, 4));

		Track(false);
		SolidObstaclePool solids = Make("SolidObstaclePool").AddComponent<SolidObstaclePool>();
		// Index 0 is the breakable template and index 1 the stone one.
		solids.obstacles = new[] { Solid(false), Solid(true) };
		solids.noOfObjects = 3;
		Make("Tornado", null, new Vector3(8, 0, 20)).AddComponent<Tornado>().angle = 90;
		Make("ObstacleObject", null, new Vector3(-8, 0, 20)).AddComponent<ObstacleObject>();
	}
}
