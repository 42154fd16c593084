/*
 * Tests that drive the game through a test host and a stub server, covering tile unlocking, review
 * mode, the walker, tap and drag guards, installed-game counting, the yearly prefs wipe, and
 * failure handling for the catalogue, connection check, icons and ticker. Most tests seed saved
 * prefs or server overrides, call Start, then tap, drag, step, run or pause the host. They then
 * check scene object state, prefs, written files or server hit counts.
 */
using System;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : GameTest
{
	/// <summary>
	/// Swaps "OK" for "KO" in the served catalogue text to switch on review mode; the tests call it
	/// before Start.
	/// </summary>
	static void ReviewMode() => Server.Overrides["/product/VD2014/apps.php"] = Server.Text("product/VD2014/apps.php").Replace("\"OK\"", "\"KO\"");

	[Fact]
	public void TilesUnlockByTodaysMonthAndDay()
	{
		Start();
		// Tile N counts as unlocked in any month after February, or in February from day N on. For
		// example, on 10 February tiles 1 to 10 are active and 11 to 14 are locked; in January
		// none are.
		var now = DateTime.Now;
		for (int day = 1; day <= 14; day++)
			Assert.Equal(now.Month > 2 || now.Month == 2 && now.Day >= day, Find<Casella>("Casella" + day).attiva);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void OpenedTilesAreRestoredFromPrefsWithACrossInReviewMode(bool review)
	{
		// Tile 5 is marked opened, and cube indices run one below tile numbers. CubeInside4 shows
		// only outside review mode, where the cross shows instead, while the unopened tile's
		// CubeInside6 stays hidden.
		Saved(("casella5", 1));
		if (review)
			ReviewMode();
		Start();
		Assert.Equal(!review, Find("CubeInside4").renderer.enabled);
		Assert.Equal(review, Find("Casella5/Cross").renderer.enabled);
		Assert.Null(Find("Data5/Text"));
		Assert.False(Find("CubeInside6").renderer.enabled);
	}

	[Fact]
	public void InReviewModeATileShowsItsCrossAndItsWalkEndsWithoutACard()
	{
		ReviewMode();
		Start();
		Assert.True(Logic.reviewLock);
		Assert.NotNull(Find("CartelloLimited"));
		Assert.Null(Find("CartelloFull"));
		if (!Find<Casella>("Casella1").attiva)
			return; // locked today: the notice's path, which the tile's job test takes
		Host.Tap("Casella1");
		Assert.True(Find("Casella1/Cross").renderer.enabled);
		Assert.False(Find("CubeInside0").renderer.enabled);
		Assert.Equal(1, ObscuredPrefs.GetInt("casella1"));
		// The walk has started 0.3 s after the tap and must end within 15 s. ModalWindow0 stays
		// back at z 15 and CheckApp0 stays 0.
		Host.Run(0.3f);
		Assert.True(Logic.isWalking);
		Assert.True(Until(() => !Logic.isWalking, 15));
		Assert.Equal(15, Find("ModalWindow0").transform.position.z);
		Assert.Equal(0, ObscuredPrefs.GetInt("CheckApp0"));
	}

	[Fact]
	public void TileTapsAreIgnoredAfterADragWhileWalkingOrLockedAndResumeRechecksThem()
	{
		Start();
		// Three taps on tile 2, each under a different guard: right after a drag, while walking,
		// and while the town waits for an animation. None may open the tile or bring CasellaScreen
		// forward from z 15.
		Host.Drag(0, 100);
		Host.Step(11);
		Host.Tap("Casella2");
		Host.Step();
		Logic.isWalking = true;
		Host.Tap("Casella2");
		Logic.isWalking = false;
		Town.waitForAnimation = true;
		Host.Tap("Casella2");
		Assert.Equal(0, ObscuredPrefs.GetInt("casella2"));
		Assert.Equal(15, Find("CasellaScreen").transform.position.z);

		// Tile 4's pref is set behind the scene's back, so only the resume can make CubeInside3
		// appear.
		ObscuredPrefs.SetInt("casella4", 1);
		Host.Pause(false);
		Assert.True(Find("CubeInside3").renderer.enabled);
	}

	[Fact]
	public void TheWalkerHeadsForTheDaysStopFasterTheFurtherItIsAndStopsThere()
	{
		Start();
		var walker = Find<Omino>("Omino");
		var animator = Find<SplineAnimator>("Omino");
		// Day 15 expects the same stop as day 14.
		foreach (var (day, stop) in new[] { (0, 0f), (3, 0.197f), (14, 0.97f), (15, 0.97f) })
		{
			walker.gotoDay = day;
			walker.UpdateDestination();
			Assert.Equal(stop, walker.destination);
		}
		// Below the destination the speed is positive; past it, at 0.5, it turns negative. Back at
		// 0.4 it must reach zero within half a second, with passedTime within 0.002 of 0.4.
		walker.destination = 0.4f;
		Host.Step();
		Assert.Equal(0.09, animator.speed, 0.001);
		animator.passedTime = 0.5f;
		Host.Step(2);
		Assert.Equal(-0.0525, animator.speed, 0.001);
		animator.passedTime = 0.4f;
		Assert.True(Until(() => animator.speed == 0, 0.5f));
		Assert.Equal(0.4, animator.passedTime, 0.002);
	}

	[Fact]
	public void ADragUnderTheThresholdLeavesTheTownWhereItIs()
	{
		Start(7);
		var y = Find("CalendarBlock").transform.position.y;
		Host.Drag(0, 20);
		Host.Run(1);
		Assert.Equal(y, Find("CalendarBlock").transform.position.y);
	}

	[Fact]
	public void InReviewModeInstalledGamesAreNotCounted()
	{
		Saved(("CheckApp0", 1));
		ReviewMode();
		Start();
		// The created data folder makes game 1 look installed, yet CheckApp0 stays 1 and no
		// install record is written.
		Directory.CreateDirectory("data/data/com.example.game1");
		Host.Pause(true);
		Host.Pause(false);
		Assert.Equal(1, PlayerPrefs.GetInt("CheckApp0"));
		Assert.False(File.Exists("AppInstallate.jsonl"));
	}

	[Fact]
	public void AnInstallWhoseBackendSaveFailsIsSentAgainOnTheNextResume()
	{
		Saved(("CheckApp0", 1));
		Start();
		Directory.CreateDirectory("data/data/com.example.game1");
		// With PARSE_DIR at "offline" the save fails and CheckApp0 stays 1. After the variable is
		// cleared, the next resume raises it to 2 and writes the game's name.
		Environment.SetEnvironmentVariable("PARSE_DIR", "offline");
		Host.Pause(false);
		Host.Step(2);
		Assert.Equal(1, PlayerPrefs.GetInt("CheckApp0"));
		Environment.SetEnvironmentVariable("PARSE_DIR", null);
		Host.Pause(false);
		Assert.Equal(2, PlayerPrefs.GetInt("CheckApp0"));
		Assert.Contains("\"nome\":\"Carousel of Hearts\"", File.ReadAllText("AppInstallate.jsonl"));
	}

	[Fact]
	public void ANewYearWipesThePrefs()
	{
		// The year is stored through plain PlayerPrefs. Once startup records 2027, the opened tile
		// is gone.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetString("yearKey", "2026");
		PlayerPrefs.SetInt("casella2", 1);
		PlayerPrefs.Save();
		Start();
		Assert.Equal(0, ObscuredPrefs.GetInt("casella2"));
		Assert.Equal("2027", ObscuredPrefs.GetString("yearKey"));
	}

	[Fact]
	public void WithoutAnAndroidIdTheStoreLinkKeepsNoKey()
	{
		Start();
		Assert.Equal("http://store.example/details?id=com.example.game3", Catalogue.app_url[2]);
	}

	[Theory]
	[InlineData(null)]
	[InlineData("<html>busy</html>")]
	public void ACatalogueThatFailsOrIsNotJsonPutsTheErrorScreenInFront(string body)
	{
		// A null override and an HTML body both count as failures.
		Server.Overrides["/product/VD2014/apps.php"] = body;
		Start();
		Assert.True(Find("ErrorScreen").transform.position.z < 0);
		Assert.Null(Catalogue.app_name[0]);
	}

	[Fact]
	public void AConnectionCheckThatFailedOnceLeavesTheLaterPassingOnesAlone()
	{
		// A null override fails the root check at startup. With it removed, a pause, resume and 9
		// s must move ErrorScreen back behind.
		Server.Overrides["/"] = null;
		Start(9);
		Assert.True(Find("ErrorScreen").transform.position.z < 0);
		Server.Overrides.Remove("/");
		Host.Pause(true);
		Host.Pause(false);
		Host.Run(9);
		Assert.True(Find("ErrorScreen").transform.position.z > 0);
	}

	[Fact]
	public void AnIconThatFailsIsTriedAgainAfterTenSecondsNotEveryFrame()
	{
		// One hit after 9 s and a second by 11 s.
		Server.Overrides["/product/VD2014/icons/icon3.png"] = null;
		Start(9);
		Assert.Equal(1, Server.Hits["/product/VD2014/icons/icon3.png"]);
		Host.Run(2);
		Assert.Equal(2, Server.Hits["/product/VD2014/icons/icon3.png"]);
	}

	[Fact]
	public void JsonIsTextInMatchingOuterBrackets()
	{
		Start();
		// Surrounding whitespace is accepted; mismatched outer brackets and bare text are not.
		Assert.True(Catalogue.IsJson(" {\"year\": \"2027\"}\n"));
		Assert.True(Catalogue.IsJson("[1, 2]"));
		Assert.False(Catalogue.IsJson("{\"year\": 1]"));
		Assert.False(Catalogue.IsJson("OK"));
	}

	[Fact]
	public void TitlesOverTwentySixCharactersAreCut()
	{
		Start();
		var title = Find<TextMesh>("GameName");
		// 26 characters stay whole, while 27 become 24 plus "...".
		title.text = new string('a', 26);
		Host.Step();
		Assert.Equal(new string('a', 26), title.text);
		title.text = new string('b', 27);
		Host.Step();
		Assert.Equal(new string('b', 24) + "...", title.text);
	}

	[Theory]
	[InlineData(null)]
	[InlineData("no reviews today")]
	public void ATickerWhoseReviewsFailOrAreNotJsonIsRemoved(string body)
	{
		Server.Overrides["/product/VD2014/frasi.php"] = body;
		Start();
		Assert.Null(Find("Ticker"));
	}

	[Fact]
	public void OtherLanguagesKeepTheirOwnTextsImagesAndNotifications()
	{
		// A Japanese system language gets the English image and info text, and the printed
		// notification text.
		Environment.SetEnvironmentVariable("SYSTEM_LANGUAGE", "Japanese");
		Start();
		Assert.Equal("info_EN", Find("InfoImage").renderer.material.mainTexture.name);
		Assert.StartsWith("A new game every day", Find<TextMesh>("InfoText").text);
		Assert.Contains("| Every day's full of love", Printed);
	}
}
