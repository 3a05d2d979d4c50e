// The host's part of the scene: what the engine would load from the scene file, built in code.
// Sprites and clips are blanks named after their fields.
using UnityEngine;

/// <summary>
/// Host.Click and Host.Touching find objects by these names, so renaming an object breaks the
/// command or the input mode that looks it up.
/// </summary>
public static class Scene {

	/// <summary>
	/// GUIManager is created first, so that its Start loads the settings before the others read
	/// them. Buttons that show together never overlap.
	/// </summary>
	public static void Build(bool useTouch) {
		// Engine.Active walks the roots in the order they were made, so this order is also the
		// order in which Engine.Frame calls Start.
		GUIManager gui = new GameObject("GUIManager").AddComponent<GUIManager>();
		Gameplay play = new GameObject("Gameplay").AddComponent<Gameplay>();
		AudioManager audio = new GameObject("AudioManager").AddComponent<AudioManager>();
		InputManager input = new GameObject("InputManager").AddComponent<InputManager>();
		input.guiManager = gui;
		// Host.Touching reads this flag back from the object named InputManager to choose between
		// mouse and touch input.
		input.useTouch = useTouch;

		play.mainCamera = Make("Main Camera", null, 0, 0);
		// Host.Press turns positions into clicks through Camera.main, which is the camera tagged
		// MainCamera.
		play.mainCamera.tag = "MainCamera";
		// At z = -10 the camera stands in front of the z = 0 plane where Make puts every object.
		play.mainCamera.transform.localPosition = new Vector3(0, 0, -10);
		play.mainCamera.AddComponent<Camera>();
		GameObject background = Make("background", null, 0, 0);
		Show(background, Blank("background"));
		// Six by ten units is the 3:5 shape that the factors at the end scale from.
		background.transform.localScale = new Vector3(6, 10, 1);

		gui.mainMenu = Make("mainMenu", null, 0, 0);
		Transform menu = gui.mainMenu.transform;
		// Buttons in a row are 2 apart and rows 1 apart, while each box is 1.4 by 0.8. PlayNow at
		// y -1 spans -1.4 to -0.6 and LeaderBoards at y -2 spans -2.4 to -1.6, leaving a 0.2 gap.
		Button("PlayNow", menu, 0, -1);
		Button("Options", menu, -2, -2);
		Button("LeaderBoards", menu, 0, -2);
		Button("Achievements", menu, 2, -2);
		Button("RateThisApp", menu, -2, -3);
		Button("Twitter", menu, 0, -3);
		Button("TweetScore", menu, 2, -3);
		Button("Website", menu, 0, -4);
		gui.playerBestScoreText = Text("bestScore", menu, 0, 3);
		gui.playerBestScoreText.gameObject.AddComponent<SetBestScore>().bestScoreText = gui.playerBestScoreText;
		gui.logoChar = Make("logoChar", menu, 0, 4);
		gui.logoChar.AddComponent<SimpleRotate>().speed = 1;
		gui.hats = Pair("hats");
		// Show returns the renderer, so gui.hat is the logo's sprite slot, starting with hats0.
		gui.hat = Show(gui.logoChar, gui.hats[0]);
		// The same array goes to the falling circle prefab below, and its entries equal the wheel
		// pieces' colours exactly, as FallingCircle's exact colour test needs.
		gui.charColor = new Color[] { Color.yellow, Color.red, Color.green, Color.blue };

		gui.optionsMenu = Make("optionsMenu", null, 0, 0);
		Transform options = gui.optionsMenu.transform;
		gui.audioButton = Toggle("AudioEnabler", options, -2, 3, out gui.audioButtonTextures);
		gui.musicButton = Toggle("MusicEnabler", options, 0, 3, out gui.musicButtonTextures);
		gui.ColorBlindToggleButton = Toggle("ColorBlind", options, 2, 3, out gui.ColorBlindToggleButtonTextures);
		// A second object named GPlusToggle sits under googlePlus. GameObject.Find returns the
		// first active one in creation order, which is this one when both panels are active.
		gui.GPlusToggleButton = Toggle("GPlusToggle", options, -2, 2, out gui.GPlusToggleButtonTextures);
		gui.adsLocationButton = Toggle("AdsLocation", options, 0, 2, out gui.adsLocationButtonTextures);
		gui.noAds = Button("NoAds", options, 2, 2).transform;
		// noAdsThanks shares NoAds's spot but has neither a collider nor the Button tag.
		gui.noAdsThanks = Make("noAdsThanks", options, 2, 2).transform;
		Show(gui.noAdsThanks.gameObject, Blank("noAdsThanks"));
		Button("RestorePurchase", options, 0, 1);
		Button("BackOptions", options, 0, -4);

		gui.gameGUI = Make("gameGUI", null, 0, 0);
		Transform game = gui.gameGUI.transform;
		Transform spinLeft = Button("SpinLeft", game, -2, -4).transform;
		Transform spinRight = Button("SpinRight", game, 2, -4).transform;
		play.replayButton = Button("GoButton", game, 0, -3).gameObject;
		play.backButton = Button("BackFromGame", game, 0, -4).gameObject;
		play.playerScoreText = Text("score", game, 0, 4);
		play.scoreVisible = gui.scoreVisible = play.playerScoreText.gameObject;
		SetRenderingLayer layer = play.scoreVisible.AddComponent<SetRenderingLayer>();
		layer.sortingLayer = "UI";
		layer.sortingOrder = 5;
		play.playerHighScoreText = Text("highScore", game, 0, 3);
		play.highScoreVisible = play.playerHighScoreText.gameObject;

		gui.otherLORSADEX = Make("otherLORSADEX", null, 0, 0);
		Button("closeOtherLORSADEX", gui.otherLORSADEX.transform, 2, 4);
		gui.googlePlus = Make("googlePlus", null, 0, 0);
		Button("GPlusToggle", gui.googlePlus.transform, -1, 1);
		Button("Back", gui.googlePlus.transform, 1, 1);
		gui.rateThisApp = Make("rateThisApp", null, 0, 0);
		Button("RateThisApp2", gui.rateThisApp.transform, -1, 2);
		Button("BackRate", gui.rateThisApp.transform, 1, 2);

		// Turned 45 degrees, the pieces sit left, top, bottom and right.
		play.colorWheel = Make("colorWheel", null, 0, 0);
		// Turning the parent moves the children: yellow's local (-1.279, 1.285) turned 45 degrees
		// lands near (-1.81, 0.00).
		play.colorWheel.transform.Rotate(0, 0, 45);
		play.colorWheelY = Piece("colorWheelY", "cbYellow", play.colorWheel.transform, -1.279f, 1.285f, Color.yellow, out gui.cbYellow);
		play.colorWheelR = Piece("colorWheelR", "cbRed", play.colorWheel.transform, 1.279f, 1.285f, Color.red, out gui.cbRed);
		play.colorWheelG = Piece("colorWheelG", "cbGreen", play.colorWheel.transform, -1.279f, -1.285f, Color.green, out gui.cbGreen);
		play.colorWheelB = Piece("colorWheelB", "cbBlue", play.colorWheel.transform, 1.279f, -1.285f, Color.blue, out gui.cbBlue);
		play.spinSpeed = 15;

		// The prefab is kept out of the scene; Gameplay drops its clones.
		play.fallingCircle = Make("fallingCircle", null, 0, 0);
		Show(play.fallingCircle, Blank("circle"));
		SphereCollider trigger = play.fallingCircle.AddComponent<SphereCollider>();
		trigger.isTrigger = true;
		// Engine.Physics fires OnTriggerEnter when two centres come closer than the two radii
		// together, here 0.3 + 0.6 = 0.9 against a piece. Pairs without a trigger, such as two
		// pieces, never fire.
		trigger.radius = 0.3f;
		play.fallingCircle.AddComponent<FallingCircle>().colors = gui.charColor;
		play.fallingCircle.AddComponent<destroyAfter>();
		// Out of the roots, the prefab gets no Start or Update, is not found by Find and is not
		// printed. The clones that Instantiate makes join the roots themselves.
		Engine.roots.Remove(play.fallingCircle);

		foreach (string field in new string[] { "musicPlayer", "buttonPlayer", "ScorePlayer", "ScorePlayer2", "ScorePlayer3",
				"FailPlayer", "ExpandPopPlayer", "WhooshPlayer", "WhooshPlayer2", "WhooshPlayer3", "WhooshPlayer4",
				"WhooshPlayer5", "GameMusicPlayer" })
			typeof(AudioManager).GetField(field).SetValue(audio, Make(field, audio.transform, 0, 0).AddComponent<AudioSource>());
		audio.musicPlayer.clip = Clip("menuMusic");
		audio.GameMusicPlayer.clip = Clip("gameMusic");
		play.GameMusicPlayer = audio.GameMusicPlayer.gameObject;
		audio.menuClickClip = Clip("menuClickClip");
		audio.successJump = new AudioClip[] { Clip("successJump0"), Clip("successJump1") };
		audio.expandPop = Clip("expandPop");
		audio.fail = Clip("fail");
		audio.whoosh = new AudioClip[] { Clip("whoosh0"), Clip("whoosh1") };

		// Each factor stretches a layout made for 3:5 to the aspect it names.
		ResolutionManager fit = new GameObject("ResolutionManager").AddComponent<ResolutionManager>();
		fit.toScale = new Transform[] { background.transform };
		fit.toReposition = new Transform[] { spinLeft, spinRight };
		fit.toCenter = new Transform[] { gui.logoChar.transform };
		// Each factor is the named width over height divided by 0.6: 4:5 gives 0.8 / 0.6 = 1.333,
		// and 16:9 gives 1.778 / 0.6 = 2.963.
		fit.scale4x5 = 1.333f;
		fit.scale3x4 = 1.25f;
		fit.scale2x3 = 1.11f;
		fit.scale10x16 = 1.042f;
		fit.scale9x16 = 0.939f;
		fit.scale16x9 = 2.963f;
		fit.scale3x5 = 1f;
		fit.scaleNOOKTablet = 0.976f;
		fit.scaleNOOKTablet2 = 0.899f;
	}

	/// <summary>
	/// The parent is set before the position, so x and y are taken against the parent. A null
	/// parent moves the object to the end of the roots.
	/// </summary>
	static GameObject Make(string name, Transform parent, float x, float y) {
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}

	static Sprite Blank(string name) {
		return new Sprite { name = name };
	}

	static AudioClip Clip(string name) {
		return new AudioClip { name = name };
	}

	static Sprite[] Pair(string field) {
		return new Sprite[] { Blank(field + "0"), Blank(field + "1") };
	}

	static SpriteRenderer Show(GameObject g, Sprite sprite) {
		SpriteRenderer r = g.AddComponent<SpriteRenderer>();
		r.sprite = sprite;
		return r;
	}

	static TextMesh Text(string name, Transform parent, float x, float y) {
		GameObject g = Make(name, parent, x, y);
		g.AddComponent<MeshRenderer>();
		return g.AddComponent<TextMesh>();
	}

	static SpriteRenderer Button(string name, Transform panel, float x, float y) {
		GameObject g = Make(name, panel, x, y);
		g.tag = "Button";
		g.AddComponent<BoxCollider2D>().size = new Vector2(1.4f, 0.8f);
		return Show(g, Blank(name));
	}

	/// <summary>
	/// Button gives the sprite its own name, and it is replaced here by the first of the pair,
	/// named name plus 0.
	/// </summary>
	static SpriteRenderer Toggle(string name, Transform panel, float x, float y, out Sprite[] textures) {
		textures = Pair(name);
		SpriteRenderer r = Button(name, panel, x, y);
		r.sprite = textures[0];
		return r;
	}

	static GameObject Piece(string name, string markerName, Transform wheel, float x, float y, Color color, out GameObject marker) {
		GameObject piece = Make(name, wheel, x, y);
		// FallingCircle compares its own colour with this renderer's colour, found through the
		// SphereCollider below on the same object.
		Show(piece, Blank("piece")).color = color;
		piece.AddComponent<SphereCollider>().radius = 0.6f;
		Rigidbody body = piece.AddComponent<Rigidbody>();
		body.useGravity = false;
		body.drag = 5000;
		Make("trail", piece.transform, 0, 0).AddComponent<TrailRenderer>();
		// The marker sits at the piece's centre and turns with it. Build hands it to GUIManager as
		// gui.cbYellow and the like.
		marker = Make(markerName, piece.transform, 0, 0);
		Show(marker, Blank("marker"));
		return piece;
	}
}
