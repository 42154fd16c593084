using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

/// <summary>One test for each job in shared/JOBS.md, in its order.</summary>
public class JobTests : GameTest
{
	/// <summary>
	/// Counts literal matches in everything printed since the test began, because Regex.Escape
	/// turns the text into a plain pattern.
	/// </summary>
	int Count(string text) => Regex.Matches(Printed, Regex.Escape(text)).Count;

	[Fact]
	public void StartUpPlacesTheBarsFadesInAndFollowsTheLanguage()
	{
		// Set before Host.Start so the game reads Italian from its very first frame.
		Environment.SetEnvironmentVariable("SYSTEM_LANGUAGE", "Italian");
		Host.Start(480, 960);
		Assert.Contains("[analytics] Sistema | Applicazione avviata", Printed);
		Assert.Equal(32, Logic.threshold);
		Assert.Equal(Find<TextLocale>("InfoText").text_IT, Find<TextMesh>("InfoText").text);
		Assert.Equal(Find<ImageLocale>("InfoImage").tex_IT, Find("InfoImage").renderer.material.mainTexture);

		Host.Run(0.3f);
		Assert.Contains("| Ogni giorno è pieno d'amore", Printed);
		var camera = Find<Camera>("Main Camera");
		// The points (240, 0) and (240, 960) are the middle of the bottom and top edges of a 480
		// by 960 screen. The bar must sit on the bottom edge, and the review text must sit 24
		// units below the top edge.
		Assert.Equal(camera.ScreenToWorldPoint(new Vector3(240, 0, 0)).y, Find("DownloadBar").transform.position.y, 3);
		Assert.Equal(Find("ModalWindow0").transform, Find("DownloadBar").transform.parent);
		Assert.Equal(camera.ScreenToWorldPoint(new Vector3(240, 960, 0)).y - 24, Find("ReviewText").transform.position.y, 3);
		Assert.Null(Find("AppStoreBadge"));
		Assert.False(Town.canScrollY);

		// After 6.3 seconds the splash is gone, scrolling is allowed, and the music has reached
		// 0.7 volume.
		Host.Run(6);
		Assert.Null(Find("Splash"));
		Assert.True(Town.canScrollY);
		Assert.Equal(0.7f, Find("Gamelogic").audio.volume);
	}

	[Fact]
	public void CatalogueFillsTheGamesIconsNotificationsAndMusic()
	{
		// The stub hands this value back as the android id. Game index 2's link must carry it as
		// aff_sub, while game 0's link must not.
		Environment.SetEnvironmentVariable("ANDROID_ID", "device42");
		Start();
		Assert.Equal("Sweet Bakery", Catalogue.app_name[2]);
		Assert.Equal("http://store.example/details?id=com.example.game3&aff_sub=device42", Catalogue.app_url[2]);
		Assert.Equal("http://store.example/details?id=com.example.game1", Catalogue.app_url[0]);
		Assert.Equal("L", Catalogue.screenshot_orient[1]);
		Assert.Equal("com.example.game14", Catalogue.package_name[13]);
		Assert.NotNull(Find("CartelloFull"));
		Assert.Null(Find("CartelloLimited"));
		for (int i = 0; i < 14; i++)
			Assert.Equal("icon" + (i + 1), Find("CubeInside" + i).renderer.sharedMaterial.mainTexture.name);
		var now = DateTime.Now;
		// Counts the 15:50 notifications for 1 to 14 February of this year that are still ahead,
		// plus 14 more. For example, at noon on 10 February, days 10 to 14 remain, so 5 + 14 = 19
		// notification lines are expected.
		int future = Enumerable.Range(1, 14).Count(day => new DateTime(now.Year, 2, day, 15, 50, 0) > now) + 14;
		Assert.Equal(future, Count("[notifications] in "));

		// The music timeline: it plays once within the first second, stops once by 20 seconds, and
		// plays a second time by 32 seconds.
		Host.Run(1);
		Assert.Equal(1, Count("[audio] Gamelogic plays music"));
		Host.Run(19);
		Assert.Equal(1, Count("[audio] Gamelogic stops"));
		Host.Run(12);
		Assert.Equal(2, Count("[audio] Gamelogic plays music"));
	}

	[Fact]
	public void WithoutTheServerTheErrorScreenComesInFrontAndATapReloadsTheLevel()
	{
		// Points downloads at loopback port 1, where the requests are expected to fail, so the
		// catalogue never loads.
		Environment.SetEnvironmentVariable("WWW_HOST", "127.0.0.1:1");
		Start();
		Assert.True(Find("ErrorScreen").transform.position.z < 0);
		var before = Find("Gamelogic");
		Assert.True(Host.Tap("ErrorScreen"));
		// The old Gamelogic reference now tests false through the stub's bool operator. A fresh
		// Gamelogic exists, and the startup message has been printed twice.
		Assert.False(before);
		Assert.True(Find("Gamelogic"));
		Assert.Equal(2, Count("Applicazione avviata"));
	}

	[Fact]
	public void ATileUnlockedTodayOpensAndClicksItsBuildingALockedOneShowsTheNotice()
	{
		Start();
		var scale = Find("Casella14").transform.localScale;
		Host.Step();
		// Only x and y are compared. The tile's scale must change from one frame to the next.
		Assert.NotEqual((scale.x, scale.y), (Find("Casella14").transform.localScale.x, Find("Casella14").transform.localScale.y));
		var now = DateTime.Now;
		Host.Tap("Casella14");
		// The outcome depends on today's date. From 14 February onward, the tap opens the tile and
		// shows its building. Before that date, the notice screen comes forward to z -21, and a
		// tap sends it back to 15.
		if (now.Month > 2 || now.Month == 2 && now.Day >= 14)
		{
			Assert.Equal(7, Find("PARALLAX_Top").transform.childCount);
			Assert.True(Find("CubeInside13").renderer.enabled);
			Host.Run(1.4f);
			Assert.False(Logic.isWalking);
			Host.Run(0.2f);
			Assert.True(Logic.isWalking);
			// Quitting and starting again checks that the unlocked building is still shown on the
			// next run.
			Host.Quit();
			Start();
			Assert.True(Find("CubeInside13").renderer.enabled);
		}
		else
		{
			Assert.Equal(-21, Find("CasellaScreen").transform.position.z);
			Host.Tap("CasellaScreen");
			Assert.Equal(15, Find("CasellaScreen").transform.position.z);
		}
	}

	[Fact]
	public void TappingAShownIconWalksTheWalkerToItsStopAndAddsItsAnimation()
	{
		// The third tile is saved as unlocked, so CubeInside2 is shown and can be tapped once the
		// splash has ended.
		Saved(("casella3", 1));
		Start(7);
		Host.Tap("CubeInside2");
		Assert.Equal(Find("CubeInside2").transform.position.x, Find("RitaglioRed").transform.position.x, 3);
		Assert.True(Logic.isWalking && Town.followTarget);
		Assert.True(Find("Omino/SpriteAnimated").renderer.enabled);

		Assert.True(Until(() => Find<ANIM_Bakery>("SoundEmitter") != null, 10));
		var walker = Find("Omino").transform;
		// The expected local y is 140 - 280 × 0.197 = 84.84, within 0.5, and the world y is -15,
		// within 1.
		Assert.Equal(140 - 280 * 0.197, walker.localPosition.y, 0.5);
		Assert.Equal(-15, walker.position.y, 1.0);
		Assert.True(Find("Omino/Sprite").renderer.enabled);
		Assert.False(Find("Omino/SpriteAnimated").renderer.enabled);
		Assert.Contains("[audio] Omino plays footstep_0", Printed);
	}

	[Fact]
	public void EachOfTheFourteenAnimationsPlaysPutsItsSceneBackAndOpensItsGame()
	{
		Start();
		for (int game = 0; game < 14; game++)
		{
			// The walker counts as standing at the building already, so it arrives at once.
			Find<Omino>("Omino").gotoDay = game + 1;
			Find<Applicazione>("CubeInside" + game).ClickActions();
			// Waits until the game's CheckApp flag is 1 and SoundEmitter no longer has a
			// behaviour, meaning the animation has finished. The message names the game index that
			// timed out.
			Assert.True(Until(() => ObscuredPrefs.GetInt("CheckApp" + game) == 1 && Find<MonoBehaviour>("SoundEmitter") == null, 10), "game " + game);
			Assert.Equal(game, Catalogue.selected_game_number);
			Assert.Equal((1f, 1f), (Find("SoundEmitter").audio.volume, Find("SoundEmitter").audio.pitch));
		}
		// After all fourteen animations, the scene must be back in its resting state: flowers and
		// lamps turned to 180, stop birds and the walker sprite shown, follow birds and kiss
		// hidden, the swan heart fully opaque, the fish spline reset, music at full volume, and
		// the wedding sound played only once.
		foreach (var name in new[] { "Fioraio/Fiori1", "Fioraio/Fiori3", "Lamp1/Lampione1", "Lamp3/Lampione3" })
			Assert.Equal(180, Find(name).transform.localEulerAngles.y, 2);
		foreach (var name in new[] { "UccellinoBlu_STOP", "UccellinoArancio_STOP", "Omino/Sprite" })
			Assert.True(Find(name).renderer.enabled);
		foreach (var name in new[] { "UccellinoBlu_FOLLOW", "UccellinoArancio_FOLLOW", "Cigno_CUORE", "Omino/SpriteKiss" })
			Assert.False(Find(name).renderer.enabled);
		Assert.Equal(1, Find("Cigno_CUORE").renderer.material.color.a);
		Assert.Equal(0, Find<SplineAnimator>("Pesce_OBJ").passedTime);
		Assert.Equal(1, Find("Gamelogic").audio.volume);
		Assert.Equal(1, Count("plays wedding_01"));
	}

	[Fact]
	public void TheGameCardShowsTheGameOpensItsLinkAndScreenshotAndCloses()
	{
		Start();
		Logic.isWalking = true;
		Catalogue.selected_game_number = 11;
		// Opens the card for index 11, which is the twelfth game, com.example.game12. Opening the
		// card alone must set CheckApp11 to 1.
		Catalogue.TEST();
		Host.Step(2);
		Assert.Equal(-22, Find("ModalWindow0").transform.position.z);
		Assert.Equal("Love Letters: The Great ...", Find<TextMesh>("GameName").text);
		Assert.Equal("landscape", Find("Screenshot").renderer.sharedMaterial.mainTexture.name);
		Assert.Equal(270, Find("Screenshot").transform.localEulerAngles.z, 1);
		Assert.Equal(1, ObscuredPrefs.GetInt("CheckApp11"));

		Host.Tap("DownloadBtn");
		// The trailing newline checks that the link ends at the package id, with no suffix
		// appended.
		Assert.Contains("[OpenURL] http://store.example/details?id=com.example.game12\n", Printed);
		Host.Tap("Screenshot");
		Assert.Equal(-30, Find("BigScreenshot").transform.position.z);
		Host.Tap("CloseBtn");
		Assert.Equal(-22, Find("ModalWindow0").transform.position.z);
		Host.Tap("BigScreenshot");
		Assert.Equal(50, Find("BigScreenshot").transform.position.z);
		Host.Key(KeyCode.Escape);
		Host.Step();
		Assert.Equal(15, Find("ModalWindow0").transform.position.z);
		// Escape must close the card and also clear both the walking and the camera-follow state
		// that the test forced on.
		Assert.False(Logic.isWalking || Town.followTarget);
	}

	[Fact]
	public void DraggingMovesTheTownWhichCoastsIsPulledBackAndTilts()
	{
		Start(7);
		var town = Find("CalendarBlock").transform;
		var start = town.position.y;
		Host.Drag(0, 200);
		Host.Step(11);
		var released = town.position.y;
		// Expects a rise of 9 × 20 × 2 × orthographicSize / 800 after the drag and release. For
		// example, with an orthographicSize of 5, the rise is 360 × 5 / 800 = 2.25 units.
		Assert.Equal(start + 9 * 20 * 2 * Find<Camera>("Main Camera").orthographicSize / 800, released, 0.5);
		Host.Step();
		var step = town.position.y - released;
		Host.Step();
		// The second coasting frame must move the town the same way as the first, but no further,
		// so the coast slows down without reversing.
		Assert.InRange(town.position.y - released - step, 0, step);

		// A long drag carries the town above 80. Within five seconds it must settle back to 55,
		// and a wheel scroll must then move it below 54.
		Host.Drag(0, 1000);
		Host.Step(11);
		Assert.True(town.position.y > 80);
		Host.Run(5);
		Assert.Equal(55, town.position.y, 0.5);
		Host.Scroll(1);
		Host.Run(1);
		Assert.True(town.position.y < 54);

		Host.Tilt(0.5f, -1);
		Host.Run(1);
		Assert.Equal(0.5, Find("PARALLAX_Top").transform.localPosition.x, 0.05);
		// Speeding up the bird must flip its x scale to -1 within 0.2 seconds.
		Find<SplineAnimator>("UccellinoBlu_FOLLOW").speed = 0.35f;
		Host.Run(0.2f);
		Assert.Equal(-1, Find("UccellinoBlu_FOLLOW").transform.localScale.x);
	}

	[Fact]
	public void TheInfoPanelOpensInFrontBlocksScrollingAndCloses()
	{
		Start(7);
		Host.Tap("InfoButton");
		Assert.Equal(-22, Find("InfoModal").transform.position.z);
		var y = Find("CalendarBlock").transform.position.y;
		Host.Drag(0, 200);
		Host.Step(11);
		// While the info panel is open, a drag must leave the town exactly where it was.
		Assert.Equal(y, Find("CalendarBlock").transform.position.y);
		Host.Tap("InfoModal");
		Assert.Equal(15, Find("InfoModal").transform.position.z);
		Assert.False(Town.waitForAnimation);
		// One frame passes before the panel is reopened. The Escape key must then close it again.
		Host.Step();
		Host.Tap("InfoButton");
		Host.Key(KeyCode.Escape);
		Host.Step();
		Assert.Equal(15, Find("InfoModal").transform.position.z);
	}

	[Fact]
	public void FacebookRatingAndSharingOpenTheirPagesUnlessWalkingOrDragged()
	{
		Environment.SetEnvironmentVariable("SYSTEM_LANGUAGE", "Spanish");
		Start();
		Host.Tap("FacebookButton");
		Host.Tap("RatingButton");
		Host.Tap("SharingButton");
		Assert.Equal(1, Count("[OpenURL] http://www.facebook.com/example"));
		Assert.Equal(1, Count("[rating page] https://play.google.com/store/apps/details?id="));
		Assert.Equal(1, Count("[share] ¡Obten 14 Aplicaciones gratis"));
		Logic.isWalking = true;
		Host.Tap("FacebookButton");
		Logic.isWalking = false;
		Host.Drag(0, 100);
		Host.Step(11);
		Host.Tap("RatingButton");
		Host.Tap("SharingButton");
		// A tap while walking, or right after a drag, must open nothing, so each page is still
		// counted only once.
		Assert.Equal((1, 1, 1), (Count("[OpenURL]"), Count("[rating page]"), Count("[share]")));
	}

	[Fact]
	public void TheTickerShowsTheDownloadedReviewsAsTheTextLeavesTheScreen()
	{
		Start();
		var ticker = Find<TextMesh>("Ticker");
		Assert.StartsWith("And now...", ticker.text);
		Assert.True(Until(() => !ticker.text.StartsWith("And now..."), 20));
		Assert.Equal("The sweetest calendar on my phone.", ticker.text);
		// When the text leaves the screen, the first downloaded review replaces it, and the ticker
		// restarts near x 16.
		Assert.Equal(16, ticker.transform.localPosition.x, 0.2);
	}

	[Fact]
	public void OnResumeInstalledPartnerGamesAreCountedOnce()
	{
		// The saved flags 1, 0 and 2 stand for three cases. A card that was opened now counts as a
		// fresh install and is logged. A game that was never opened counts as already present. A
		// game already counted stays silent. All three end at 2.
		Saved(("CheckApp0", 1), ("CheckApp1", 0), ("CheckApp2", 2));
		Start();
		foreach (var game in new[] { 1, 2, 3 })
			Directory.CreateDirectory("data/data/com.example.game" + game);
		// Deleting the prefs file shows that pausing writes it back.
		File.Delete("playerprefs.json");
		Host.Pause(true);
		Assert.True(File.Exists("playerprefs.json"));
		Host.Pause(false);
		Assert.Equal((2, 2, 2), (PlayerPrefs.GetInt("CheckApp0"), PlayerPrefs.GetInt("CheckApp1"), PlayerPrefs.GetInt("CheckApp2")));
		Assert.Contains("[analytics] Sistema | Il gioco Carousel of Hearts è stato appena installato", Printed);
		Assert.Contains("Pizza Love WAS ALREADY ON THE DEVICE", Printed);
		Assert.DoesNotContain("Sweet Bakery", Printed);
		Assert.Contains("\"nome\":\"Carousel of Hearts\"", File.ReadAllLines("AppInstallate.jsonl").Single());
		// A second resume must not add another install record.
		Host.Pause(false);
		Assert.Single(File.ReadAllLines("AppInstallate.jsonl"));
	}

	[Fact]
	public void F12OrTheTestCubeWipesThePrefs()
	{
		Saved(("casella1", 1));
		Start();
		Host.Key(KeyCode.F12);
		Host.Step();
		Assert.Equal(0, ObscuredPrefs.GetInt("casella1"));
		Assert.DoesNotContain("casella1", File.ReadAllText("playerprefs.json"));
		// Set without saving, so only the test cube's wipe can clear the value.
		PlayerPrefs.SetInt("casella2", 1);
		Host.Tap("TestCube");
		Assert.Equal(0, PlayerPrefs.GetInt("casella2"));
	}
}
