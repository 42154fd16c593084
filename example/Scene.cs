// Scene 0 and the prefabs, built in code as the engine's scene file would hold them (that file is not
// here): the objects the scripts look up by name, their components, and the public fields wired as
// the engine's inspector would. The art is blank. shared/SCENE.md lists what it holds.
using UnityEngine;

public static class Scene
{
	// The walker's stops, as Omino.cs gives them for days 1 to 14.
	static readonly float[] stops = { 0.045f, 0.12f, 0.197f, 0.265f, 0.307f, 0.405f, 0.455f, 0.545f, 0.585f, 0.665f, 0.745f, 0.832f, 0.89f, 0.97f };

	// The walker's path runs straight down the town, so a parameter p lies at this height.
	static float PathY(float p) => 140 - 280 * p;

	// Where the building of game i stands, on alternate sides of the path.
	static Vector3 Building(int i) => new Vector3(i % 2 == 0 ? -18 : 18, PathY(stops[i]), 0);

	static GameObject Make(string name, Transform parent, Vector3 at, bool rendered = true)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = at;
		if (rendered)
			go.AddComponent<Renderer>();
		return go;
	}

	static Texture2D Blank(string name) => new Texture2D(1, 1) { name = name };

	static AudioSource Sound(GameObject go, AudioClip clip = null)
	{
		var source = go.AddComponent<AudioSource>();
		source.playOnAwake = false;
		source.clip = clip ?? (AudioClip)Resources.Load("Sounds/click");
		return source;
	}

	static Spline Path(string name, Transform parent, params Vector3[] nodes)
	{
		var path = Make(name, parent, Vector3.zero, false).AddComponent<Spline>();
		for (int i = 0; i < nodes.Length; i++)
			Make(name + "Node" + i, path.transform, nodes[i], false);
		return path;
	}

	static GameObject Follower(string name, Transform parent, Spline path, bool rendered = true)
	{
		var go = Make(name, parent, Vector3.zero, rendered);
		go.AddComponent<SplineAnimator>().spline = path;
		return go;
	}

	static GameObject Prefab(string name)
	{
		var go = Make(name, null, Vector3.zero);
		Host.RegisterPrefab("Animations/" + name, go);
		return go;
	}

	public static void Build()
	{
		var cameraObject = Make("Main Camera", null, new Vector3(0, 0, -100), false);
		cameraObject.AddComponent<Camera>().orthographicSize = 55f * Screen.height / Screen.width;

		var gamelogic = Make("Gamelogic", null, Vector3.zero, false);
		var loadTest = gamelogic.AddComponent<LoadTest>();
		Sound(gamelogic, new AudioClip { name = "music" }).volume = 0;
		gamelogic.AddComponent<FadeIn>();

		// The town: CalendarScroller keeps its height between -55 and 55 and its x at 0.
		var block = Make("CalendarBlock", null, new Vector3(0, -55, 0), false);
		var scroller = block.AddComponent<CalendarScroller>();
		scroller.canScrollX = false;
		scroller.canScrollY = false;
		var town = block.transform;
		var front = Make("PARALLAX_Front", town, new Vector3(0, 0, -4), false);
		front.AddComponent<Patrallax>().multiplier = 0.5f;
		var top = Make("PARALLAX_Top", town, new Vector3(0, 0, -6), false);
		top.AddComponent<Patrallax>();
		Make("RitaglioRed", top.transform, Vector3.zero);

		// The 14 calendar cells: the tile in front, its building's icon behind it, the day label.
		var tiles = new Casella[14];
		for (int day = 1; day <= 14; day++)
		{
			var cell = Make("Data" + day, town, Building(day - 1), false).transform;
			var icon = Make("CubeInside" + (day - 1), cell, new Vector3(0, 0, 12));
			icon.renderer.enabled = false;
			icon.AddComponent<Applicazione>().gamenumber = day - 1;
			var tile = Make("Casella" + day, cell, Vector3.zero);
			tile.transform.localScale = new Vector3(4.7f, 4.7f, 4.7f);
			tiles[day - 1] = tile.AddComponent<Casella>();
			tiles[day - 1].giornoCasella = day;
			tiles[day - 1].cubeInside = icon;
			tiles[day - 1].cross = Make("Cross", tile.transform, new Vector3(0, 0, -1));
			tiles[day - 1].cross.renderer.enabled = false;
			tile.AddComponent<HeartPulse>();
			Sound(tile);
			Make("Text", cell, new Vector3(0, -4, -1), false).AddComponent<TextMesh>().text = day.ToString();
		}

		// The walker on its path through the 14 stops.
		var nodes = new Vector3[stops.Length + 2];
		for (int i = 0; i < nodes.Length; i++)
			nodes[i] = new Vector3(0, PathY(i == 0 ? 0 : i > stops.Length ? 1 : stops[i - 1]), -2);
		var walkerPath = Path("OminoPath", town, nodes);
		var omino = Follower("Omino", town, walkerPath, false);
		omino.AddComponent<Omino>().PathSpline = walkerPath;
		Sound(omino);
		Make("Sprite", omino.transform, Vector3.zero);
		var walking = Make("SpriteAnimated", omino.transform, Vector3.zero);
		walking.renderer.enabled = false;
		walking.AddComponent<OminoAnim>().frames = new[] { Blank("omino_walk_1"), Blank("omino_walk_2") };
		Make("SpriteKiss", omino.transform, Vector3.zero).renderer.enabled = false;
		Sound(Make("SoundEmitter", town, Vector3.zero, false));

		// What the 14 animations move, each by its building.
		Vector3 By(int game, float dx, float dy) => Building(game) + new Vector3(Building(game).x < 0 ? -dx : dx, dy, 1);
		Make("Carousel3D", town, By(0, 12, 0));
		Make("CarouselInner", town, By(0, 12, 2));
		Make("SmokeEmitter", town, By(1, 10, 8), false);
		Make("Vulcano", town, By(3, 12, 0));
		Make("VulcanoGenerator", town, By(3, 12, 8), false);
		foreach (var (bird, dy) in new[] { ("UccellinoBlu", 0f), ("UccellinoArancio", 3f) })
		{
			var flight = Path(bird + "Path", town, By(4, 10, dy), By(4, 40, dy + 40));
			var flying = Follower(bird + "_FOLLOW", town, flight);
			flying.renderer.enabled = false;
			flying.AddComponent<AutoAlign>();
			Make(bird + "_STOP", town, By(4, 10, dy));
		}
		Make("GioielleriaEmitter", town, By(5, 10, 5), false);
		Make("BalloonEmitter", town, By(6, 10, 5), false);
		var fish = Follower("Pesce_OBJ", town, Path("PescePath", town, By(7, 5, -4), By(7, 25, -4)));
		Make("Pesce", fish.transform, new Vector3(0, 0.9f, 0.08f));
		var florist = Make("Fioraio", town, By(8, 10, 0), false).transform;
		for (int i = 1; i <= 3; i++)
		{
			Make("Lampione" + i, Make("Lamp" + i, florist, new Vector3(4 * i, 6, 0), false).transform, Vector3.zero).transform.localEulerAngles = new Vector3(0, 180, 0);
			Make("Fiori" + i, florist, new Vector3(4 * i, -12, 0)).transform.localEulerAngles = new Vector3(0, 180, 0);
		}
		Make("FontanaEmitter", Make("Fontana", town, By(10, 10, 0)).transform, new Vector3(0, 6, 0), false);
		Make("Cartello", town, By(11, 10, 0));
		foreach (var (swan, side) in new[] { ("CignoSX", -1), ("CignoDX", 1) })
			Follower(swan + "_FOLLOW", town, Path(swan + "Path", town, By(12, 12 + 10 * side, 0), By(12, 12 + 2 * side, 0)));
		Make("Cigno_CUORE", town, By(12, 12, 4)).renderer.enabled = false;
		Make("Ragazza", town, By(13, 10, 0));
		Make("RagazzaSpawn", town, By(13, 10, 6), false);

		var signFull = Make("CartelloFull", town, new Vector3(0, 150, 1));
		signFull.AddComponent<SpinCarousel>();
		var signLimited = Make("CartelloLimited", town, new Vector3(0, 150, 1));
		var title = Make("Title", town, new Vector3(0, 160, -1), false);
		title.AddComponent<TextMesh>().text = "Title";
		title.AddComponent<TextPulse>();

		// The game card, its big screenshot, and the panels kept behind the town until shown.
		var card = Make("ModalWindow0", null, new Vector3(0.8f, 2.5f, 15));
		var gameName = Make("GameName", card.transform, new Vector3(0, 30, -1), false).AddComponent<TextMesh>();
		gameName.gameObject.AddComponent<CutTitle>();
		var screenshot = Make("Screenshot", card.transform, new Vector3(0, 0, -1));
		screenshot.AddComponent<ScreenshotBtn>();
		var closeButton = Make("CloseBtn", card.transform, new Vector3(30, 40, -1));
		var close = closeButton.AddComponent<CloseBtn>();
		Sound(closeButton);
		var download = Make("DownloadBtn", card.transform, new Vector3(0, -40, -1));
		download.AddComponent<DownloadBtn>();
		Sound(download);
		var loading = Make("LoadingImage", card.transform, new Vector3(0, 0, -2));
		loading.renderer.enabled = false;
		loading.AddComponent<Loading>();
		var big = Make("BigScreenshot", null, new Vector3(0, 0, 50));
		big.AddComponent<ScreenshotCloseBtn>();
		(close.mesh_gamename, close.mesh_screenshot, close.mesh_closebtn, close.mesh_downloadbtn, close.mesh_modalwindow, close.mesh_bigscreenshot, close.loadingimage) =
			(gameName, screenshot, closeButton, download, card, big, loading);

		Make("ErrorScreen", null, new Vector3(0, 0, 36)).AddComponent<ErrorScreen>();
		var notice = Make("CasellaScreen", null, new Vector3(0.8f, 0.85f, 15));
		notice.AddComponent<InfoCloseBtn>().mesh_modalwindow = notice;
		Sound(notice);

		var info = Make("InfoModal", null, new Vector3(0.8f, 0.85f, 15));
		info.AddComponent<InfoCloseBtn>().mesh_modalwindow = info;
		Sound(info);
		var infoText = Make("InfoText", info.transform, new Vector3(0, 20, -1), false);
		infoText.AddComponent<TextMesh>().text = "A new game every day until Valentine's Day!";
		var locale = infoText.AddComponent<TextLocale>();
		(locale.text_IT, locale.text_ES, locale.text_DE, locale.text_FR) =
			("Un nuovo gioco ogni giorno fino a San Valentino!", "¡Un juego nuevo cada día hasta San Valentín!", "Jeden Tag ein neues Spiel bis zum Valentinstag!", "Un nouveau jeu chaque jour jusqu'à la Saint-Valentin!");
		var infoImage = Make("InfoImage", info.transform, new Vector3(0, -20, -1));
		infoImage.renderer.material.mainTexture = Blank("info_EN");
		var images = infoImage.AddComponent<ImageLocale>();
		(images.tex_IT, images.tex_ES, images.tex_DE, images.tex_FR) = (Blank("info_IT"), Blank("info_ES"), Blank("info_DE"), Blank("info_FR"));

		var infoButton = Make("InfoButton", null, new Vector3(45, 80, -10));
		infoButton.AddComponent<InfoButton>().mesh_infomodal = info;
		Sound(infoButton);
		var facebook = Make("FacebookButton", null, new Vector3(-45, 80, -10));
		facebook.AddComponent<FacebookButton>();
		Sound(facebook);
		var rating = Make("RatingButton", null, new Vector3(-30, 80, -10));
		rating.AddComponent<RatingButton>();
		Sound(rating);
		var sharing = Make("SharingButton", null, new Vector3(-15, 80, -10));
		sharing.AddComponent<SharingButton>();
		Sound(sharing);

		var downloadBar = Make("DownloadBar", null, Vector3.zero);
		var reviewText = Make("ReviewText", null, Vector3.zero, false);
		reviewText.AddComponent<TextMesh>().text = "Rate us!";
		var tickerBar = Make("TickerBar", null, new Vector3(0, 85, -20), false);
		var ticker = Make("Ticker", tickerBar.transform, new Vector3(16, 0, -1));
		ticker.AddComponent<TextMesh>().text = "And now... The best Valentine's Day Calendar user reviews!";
		var scrolling = ticker.AddComponent<ScrollingTxt>();
		(scrolling.parentObj, scrolling.cam) = (tickerBar, cameraObject.camera);

		Make("Splash", null, new Vector3(0, 0, -90), false).AddComponent<SplashFade>().splashAndroid = new Texture2D(480, 800) { name = "splash_android" };
		Make("TestCube", null, new Vector3(50, -85, -10)).AddComponent<TestCube>();
		Make("AppStoreBadge", null, new Vector3(0, -85, -10)).AddComponent<DestroyDependent>().destroyOnAndroid = true;

		(loadTest.caselle, loadTest.downloadbar, loadTest.reviewtext) = (tiles, downloadBar, reviewText);

		var catalogue = cameraObject.AddComponent<JsonSample>();
		catalogue.app_name = new string[14];
		catalogue.app_url = new string[14];
		catalogue.img_url = new string[14];
		catalogue.screenshot_url = new string[14];
		catalogue.screenshot_orient = new string[14];
		catalogue.app_protocol = new string[14];
		catalogue.package_name = new string[14];
		catalogue.ifa_key = new string[14];
		catalogue.img_material = new GameObject[14];
		catalogue.atlasDataa = new Texture2D[14];
		(catalogue.cartello_full, catalogue.cartello_limited, catalogue.caselle, catalogue.loadingTex) = (signFull, signLimited, tiles, Blank("loading"));
		(catalogue.mesh_gamename, catalogue.mesh_screenshot, catalogue.mesh_closebtn, catalogue.mesh_downloadbtn, catalogue.mesh_modalwindow, catalogue.mesh_bigscreenshot) =
			(gameName, screenshot, closeButton, download, card, big);
		(catalogue.loadingimage, catalogue.gamelogic) = (loading, gamelogic);

		foreach (var heart in new[] { "PREFAB_UnlockHeart", "PREFAB_VulcanoCuorePiccolo", "PREFAB_VulcanoCuoreGrande" })
			Prefab(heart).AddComponent<ITEM_VolcanoHeart>();
		foreach (var flower in new[] { "PREFAB_FioreViola", "PREFAB_FioreBianco", "PREFAB_FioreRosa" })
			Prefab(flower).AddComponent<ITEM_Fiore>();
		var drop = Prefab("PREFAB_Goccia");
		drop.AddComponent<ITEM_WaterDrop>();
		Sound(drop, (AudioClip)Resources.Load("Sounds/spruzzo"));
		var balloon = Prefab("PREFAB_Palloncino");
		balloon.AddComponent<ITEM_Palloncino>().filo = Make("Filo", balloon.transform, new Vector3(0, -2, 0));
		foreach (var plain in new[] { "PREFAB_Sparkle1", "PREFAB_Sparkle2", "PREFAB_Fumo" })
			Prefab(plain);
	}
}
