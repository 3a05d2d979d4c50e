/*
 * Plays whole rounds through Host and checks the score, the wheel, the sounds, the saved counters
 * and the ads. The helpers share the test's state: Step advances one frame and counts it in frame,
 * NextCircle takes the newest circle clone not yet in seen and records its drop frame in drops,
 * and Drop colours that circle to match the wheel piece under it or not, then steps until the
 * circle is gone or the round ends. PlayToTheEnd waits for old circles to go, starts a round,
 * loses it with the first circle and waits for GoButton.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Launch;

public class RoundTests {
	static string[] pieces = { "colorWheelY", "colorWheelR", "colorWheelG", "colorWheelB" };

	HashSet<GameObject> seen = new HashSet<GameObject>();
	List<int> drops = new List<int>();
	int frame;

	/// <summary>
	/// One frame; a test that waits for ten minutes of play waits for what won't come.
	/// </summary>
	void Step() {
		Host.Frames(1);
		Assert.True(++frame < 36000);
	}

	/// <summary>
	/// Waits for the next circle to be dropped, and a frame more for it to take its colour.
	/// </summary>
	GameObject NextCircle() {
		GameObject next;
		while ((next = Engine.roots.LastOrDefault(g => g.name == "fallingCircle(Clone)" && !seen.Contains(g))) == null) Step();
		seen.Add(next);
		drops.Add(frame);
		Step();
		return next;
	}

	/// <summary>
	/// Gives the next circle the colour of the piece it falls on, or another, and lets it land.
	/// </summary>
	GameObject Drop(bool match) {
		GameObject circle = NextCircle();
		float x = circle.transform.position.x;
		// The piece under the circle is the highest of the pieces within 0.9 units of its x. A
		// mismatch uses blue on a red piece and red on any other, so it always differs.
		Color under = pieces.Select(p => GameObject.Find(p)).Where(p => System.Math.Abs(p.transform.position.x - x) < 0.9f)
				.OrderByDescending(p => p.transform.position.y).First().GetComponent<SpriteRenderer>().color;
		circle.GetComponent<SpriteRenderer>().color = match ? under : (under == Color.red ? Color.blue : Color.red);
		while (circle && Gameplay.gameOn) Step();
		return circle;
	}

	/// <summary>
	/// Lets the circles of the last round go, so that none meets the wheel of the next.
	/// </summary>
	void ClearCircles() {
		while (Engine.roots.Any(g => g.name == "fallingCircle(Clone)")) Step();
	}

	void PlayToTheEnd(string start) {
		ClearCircles();
		Host.Click(start);
		Drop(false);
		while (!Shown("GoButton")) Step();
	}

	[Fact]
	public void ARoundScoresSpinsAndEnds() {
		Fresh();
		Host.Click("Back");
		Host.Click("PlayNow");
		Host.Frames(1);
		Assert.True(Gameplay.gameOn);
		Transform wheel = GameObject.Find("colorWheel").transform;
		Log();
		Host.Click("SpinLeft");
		Host.Frames(1);
		// After one frame SpinLeft has turned the wheel to 60; SpinRight then brings it to 135
		// within six frames, and the two spins print one whoosh line between them.
		Assert.Equal(60, wheel.localEulerAngles.z, 3);
		Host.Click("SpinRight");
		Host.Frames(6);
		Assert.Equal(135, wheel.localEulerAngles.z, 3);
		Assert.Single(Log().Split('\n'), l => l.Contains("whoosh"));

		Drop(true);
		Assert.Equal(1, Gameplay.playerScore);
		Assert.Equal("1", GameObject.Find("score").GetComponent<TextMesh>().text);
		Assert.Contains("successJump", Log());

		// top is the piece's local position before the loss; after GoButton starts the next round,
		// the piece is back there and stays there for 30 frames.
		Vector3 top = GameObject.Find("colorWheelR").transform.localPosition;
		Drop(false);
		Assert.False(Gameplay.gameOn);
		Assert.Contains("sound: fail", Log());
		Assert.Equal(1, PlayerPrefs.GetInt("Best Score"));
		Assert.Equal(1, PlayerPrefs.GetInt("Games Played"));
		// GoButton and BackFromGame appear between 0.45 and 0.55 seconds after the loss, and by
		// then colorWheelR is below y 0.
		Host.Wait(0.45f);
		Assert.False(Shown("GoButton"));
		Host.Wait(0.1f);
		Assert.True(Shown("GoButton") && Shown("BackFromGame"));
		Assert.True(GameObject.Find("colorWheelR").transform.position.y < 0);

		PlayToTheEnd("GoButton");
		// A second loss with a score of 0 keeps Best Score at 1 and brings Games Played to 2.
		Assert.Equal(1, PlayerPrefs.GetInt("Best Score"));
		Assert.Equal(2, PlayerPrefs.GetInt("Games Played"));
		ClearCircles();
		Host.Click("GoButton");
		Host.Frames(1);
		Assert.Equal(top, GameObject.Find("colorWheelR").transform.localPosition);
		Host.Frames(30);
		Assert.Equal(top, GameObject.Find("colorWheelR").transform.localPosition);
		Drop(false);
		Host.Wait(0.6f);
		Log();
		Host.Click("BackFromGame");
		Host.Frames(2);
		Assert.True(Shown("PlayNow"));
		Assert.Contains("banner: hidden", Log());
	}

	[Fact]
	public void CirclesDropInTheMiddleUntilFiveThenInThreeColumns() {
		Fresh();
		Host.Click("Back");
		Host.Click("PlayNow");
		while (Gameplay.playerScore < 5) Assert.Equal(0, Drop(true).transform.position.x);
		for (int i = 2; i < 5; i++) Assert.True(drops[i] - drops[i - 1] < drops[i - 1] - drops[i - 2]);
		HashSet<float> columns = new HashSet<float>();
		// After that, ten drops use only the columns -1.5, 0 and 1.5, and more than one of them.
		for (int i = 0; i < 10; i++) columns.Add(Drop(true).transform.position.x);
		Assert.Subset(new HashSet<float> { -1.5f, 0, 1.5f }, columns);
		Assert.True(columns.Count > 1);
	}

	[Fact]
	public void TheEighthFinishedRoundShowsTheInterstitialUnlessAdsWereBought() {
		Fresh();
		Host.Click("Back");
		PlayToTheEnd("PlayNow");
		// Seven finished rounds leave showAd at 7 with no interstitial; the eighth shows it and
		// resets showAd to 0. With removeads bought, setting showAd to 7 by hand still brings no
		// interstitial.
		for (int round = 2; round <= 7; round++) PlayToTheEnd("GoButton");
		Assert.Equal(7, PlayerPrefs.GetInt("showAd"));
		Assert.DoesNotContain("interstitial: shown", Log());
		PlayToTheEnd("GoButton");
		Assert.Contains("interstitial: shown", Log());
		Assert.Equal(0, PlayerPrefs.GetInt("showAd"));

		Reset(true);
		Unibiller.RecordPurchase("removeads");
		Start();
		SaveManager.showAd = 7;
		Host.Click("Back");
		PlayToTheEnd("PlayNow");
		Assert.DoesNotContain("interstitial", Log());
	}

	[Fact]
	public void PlayGamesHearsOfScoresAndSpinsOnlyWhileOn() {
		Fresh();
		// With Play Games turned on from the first menu, a spin reports the spins achievement and
		// reaching 5 reports the score-5 one; the second launch is on a new phone with it off, and
		// the same play prints no Play Games line.
		Host.Click("GPlusToggle");
		Host.Click("PlayNow");
		Log();
		Host.Click("SpinLeft");
		Host.Frames(7);
		Assert.Contains("ACHIEVEMENT_ID_SPINS up 1", Log());
		while (Gameplay.playerScore < 5) Drop(true);
		Assert.Contains("ACHIEVEMENT_ID_SCORE_5", Log());

		Fresh();
		Host.Click("Back");
		Host.Click("PlayNow");
		Host.Click("SpinLeft");
		while (Gameplay.playerScore < 5) Drop(true);
		Drop(false);
		Assert.DoesNotContain("Play Games:", Log());
	}
}
