/*
 * Plays the game through Example.Main, feeding it commands from a string and capturing standard
 * output, then checks scene objects, player prefs and the logged lines. Play starts a fresh run by
 * putting every static field of the game, engine and host assemblies back to its class-load value,
 * and points the HTTP proxy at a host started once for the class. More continues the same run.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text.RegularExpressions;
using BigGustave;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game, the engine and the host keep static state, as in one run of the app.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job, through the example's scene and commands, reading the objects and what the
/// stand-ins logged.
/// </summary>
public class GameTests
{
	/// <summary>
	/// This initialiser runs before launch is read, and the host keeps serving for every test.
	/// </summary>
	static int hostPort = AdHost.Start();
	const string Throw = "press Bottle\nmove 0 2\nrelease Bottle\n";

	// The static fields of the game, the engine and the host as the app starts.
	static (FieldInfo, object)[] launch = new[] { typeof(Banner), typeof(GameObject), typeof(Example) }
		.SelectMany(t => t.Assembly.GetTypes()).Where(t => !t.Name.StartsWith("<") && !t.ContainsGenericParameters)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToArray();

	// A new run of the app: static state starts over, with new objects; with the host down, nothing answers.
	static string Play(string commands, bool hostUp = true) {
		// Nulls, value types and strings are restored as recorded. Any other object is replaced by
		// a new instance of the field's declared type, so lists, dictionaries and singletons are
		// not carried over from the last run. Each such type needs a public parameterless
		// constructor.
		foreach ((FieldInfo field, object value) in launch)
			field.SetValue(null, value == null || value is ValueType || value is string ? value : Activator.CreateInstance(field.FieldType));
		// WWW requests go through this proxy, so with the host up their URLs are answered from its
		// www folder.
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + (hostUp ? hostPort : 1));
		return More(commands);
	}

	// More commands in the same run.
	static string More(string commands) {
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		// Main reads until this reader runs out, so it returns after the last command; the scene,
		// prefs and pointer persist until the next Play.
		Console.SetIn(new StringReader(commands));
		Example.Main(new string[0]);
		return log.ToString();
	}

	static T Get<T>(string name) {
		return GameObject.Find(name).GetComponent<T>();
	}

	static int Count(string log, string line) {
		// Counts literal, non-overlapping matches; escaping stops brackets and dots in the line
		// from acting as pattern syntax.
		return Regex.Matches(log, Regex.Escape(line)).Count;
	}

	[Fact]
	public void ThrowingTheBottle() {
		string log = Play(Throw + "frames 3");
		Assert.Equal(1, Count(log, "Bottle: force (0, 200)"));
		Assert.Equal(1, Count(log, "Bottle: torque 780"));
		Assert.Contains("Scene 1 loaded", More("land upright"));
		Assert.Equal("1", Get<Text>("Score").text);
		Assert.Equal("1", Get<Text>("MaxScore").text);
		Assert.Equal(1, PlayerPrefs.GetInt("maxScore"));
		// The force is the drag's length, wherever the press starts: here at y 2.
		Assert.Contains("Bottle: force (0, 200)", More(Throw + "land tipped"));
		Assert.Equal("0", Get<Text>("Score").text);
		Assert.Equal("1", Get<Text>("MaxScore").text);
	}

	[Fact]
	public void ThrowingTheBottleCases() {
		// A landing before the release counts for nothing.
		Assert.DoesNotContain("NTHROWN", Play("press Bottle\nmove 0 2\nland upright"));
		Assert.Equal("0", Get<Text>("Score").text);
		// A press held for maxCumulativeDraggingTime frames releases by itself.
		Assert.Contains("Bottle: force (0, 200)", More("frames 60"));
		// The 5th throw loads scene 7 once; the 10th shows an interstitial, then reloads.
		string throws = string.Concat(Enumerable.Repeat(Throw + "land upright\n", 4));
		// Four throws, a Start tap, then a fifth throw; only the log after "NTHROWN: 5" is checked
		// for the scene 7 load.
		string log = Play(throws + "tap Start\n" + Throw + "land upright");
		Assert.Equal(1, Count(log.Split("NTHROWN: 5")[1], "Scene 7 loaded"));
		Assert.Equal(2, PlayerPrefs.GetInt("lastLevel"));
		// Five more throws bring the run's count to 10.
		string tenth = More(throws + Throw + "land upright\nframes 2").Split("NTHROWN: 10")[1];
		Assert.Contains("Scene 7 loaded", tenth.Split("Trying to load interstitials...")[1]);
		Assert.DoesNotContain("NTHROWN", tenth);
		Assert.Contains("Scene 2 loaded", More("key Escape"));
	}

	[Fact]
	public void ChoosingTheDrink() {
		// The fourth Next comes back to water, and Back from there goes to beer, then cola.
		Play("frames 1");
		foreach (string drink in new[] { "monster", "cola", "beer", "water" }) {
			More("tap Next");
			Assert.Equal(drink, Get<SpriteRenderer>("Selector").sprite.name);
		}
		foreach (string drink in new[] { "beer", "cola" }) {
			More("tap Back");
			Assert.Equal(drink, Get<SpriteRenderer>("Selector").sprite.name);
		}
	}

	[Theory]
	[InlineData(0, 3)]
	[InlineData(1, 6)]
	[InlineData(2, 5)]
	[InlineData(3, 4)]
	public void PlayLoadsTheDrinksScene(int nexts, int scene) {
		string log = Play(string.Concat(Enumerable.Repeat("tap Next\n", nexts)) + "tap Play");
		// Scene 0 is built by the first frame and scene 1 can load before the tap, so lines for
		// those two scenes are skipped.
		Assert.EndsWith("Scene " + scene + " loaded", log.Split("\n", StringSplitOptions.RemoveEmptyEntries).First(l => l.EndsWith(" loaded") && !l.StartsWith("Scene 0") && !l.StartsWith("Scene 1")));
	}

	[Fact]
	public void SceneButtons() {
		Assert.Contains("Scene 2 loaded", Play("tap Start"));
		Assert.Contains("Scene 2 loaded", More("tap Reset"));
	}

	[Fact]
	public void AdsFallBackFromAudienceNetworkToAdMob() {
		string log = Play("ads audience fill\nframes 1");
		Assert.Contains("Audience Network: banner shown at y 1870", log);
		Assert.Contains("Facebook: SDK initialised", log);
		Assert.Contains("Facebook: app activated\nFacebook: event fb_mobile_activate_app 1", log);
		Assert.Contains("Audience Network: interstitial shown", More("button Banner ShowInterstitialChain"));
		log = Play("ads admob fill\nframes 1");
		Assert.Contains("AdMob: banner defaultBanner shown, SmartBanner at BOTTOM_CENTER", log);
		Assert.DoesNotContain("Audience Network: banner shown", log);
		Assert.Contains("AdMob: interstitial shown", More("button Banner ShowInterstitialChain"));
		// The Reset frame ends by sending OnDestroy to the old scene's components. Only that
		// scene's Banner is changed by the next line; Build sets the flag back to true on the
		// rebuilt one.
		Assert.DoesNotContain("removed", More("tap Reset"));
		Get<Banner>("Banner").dontDestroyOnReset = false;
		Assert.Contains("AdMob: banner defaultBanner removed", More("tap Reset"));
		// One AdMob handler, however many scenes Audience Network failed in.
		Assert.Equal(1, Count(More("button Banner ShowInterstitialChain"), "handler onAdmobEvent---onAdClosed"));
	}

	[Fact]
	public void CrossPromotion() {
		string log = Play("tap Start\nframes 1");
		string[] apps = { "puzzle", "racing", "cards" };
		for (int i = 1; i <= 3; i++) {
			// For i = 1, 2, 3 this gives 64, 96 and 128. A Sprite with no name prints its
			// texture's width x height, which LoadImageIntoTexture takes from the served PNG.
			string size = 32 + 32 * i + "x" + (32 + 32 * i);
			Assert.Equal(size, Get<SpriteRenderer>("Icon" + i).sprite.ToString());
			Assert.Equal(size, Get<Image>("ExitIcon" + i).sprite.ToString());
			Assert.Equal("market://details?id=com.example." + apps[i - 1], Get<WebLauncher>("Icon" + i).URL);
			Assert.Equal("market://details?id=com.example." + apps[i - 1], Get<WebLauncher>("ExitIcon" + i).URL);
		}
		Assert.Equal(1, Count(log, "Scene 1 loaded"));
		More("key Escape");
		Assert.True(GameObject.Find("ExitDialog").activeSelf);
		Assert.False(GameObject.Find("Start").activeSelf);
		More("button Crossad exitButtonClickedNo");
		Assert.False(GameObject.Find("ExitDialog").activeSelf);
		Assert.True(GameObject.Find("Start").activeSelf);
		More("key Escape");
		// The receiver's name is built from the calls made: GetStatic of currentActivity on
		// UnityPlayer answers an object with that name, and a bool true prints as True.
		Assert.Contains("Android: com.unity3d.player.UnityPlayer.currentActivity.moveTaskToBack(True)", More("button Crossad exitButtonClickedYes"));
		Assert.False(GameObject.Find("ExitDialog").activeSelf);
		Assert.True(GameObject.Find("Start").activeSelf);
	}

	[Fact]
	public void CrossPromotionWithTheHostDown() {
		Assert.DoesNotContain("Scene 1", Play("key Escape", false));
		Assert.Null(Get<SpriteRenderer>("Icon1").sprite);
		Assert.False(GameObject.Find("ExitDialog").activeSelf);
		Assert.True(GameObject.Find("ExitDialogNoIcons").activeSelf);
		Assert.False(GameObject.Find("Start").activeSelf);
	}

	[Fact]
	public void StoreLinks() {
		Assert.Contains("Application: open URL market://details?id=com.example.racing", Play("tap Icon2"));
		Assert.DoesNotContain("open URL", Play("tap Icon2", false));
	}

	[Fact]
	public void SharingAScreenshot() {
		// The size is set before the first frame, so the screenshot is 90 by 160, and EncodeToPNG
		// writes a PNG of that size.
		string log = Play("screen 90 160\ntap Share");
		string file = Regex.Match(log, @"Uri\.parse\(file://(.*)\)").Groups[1].Value;
		Assert.Equal(Application.persistentDataPath, Path.GetDirectoryName(file));
		Png png = Png.Open(File.ReadAllBytes(file), (PngOpenerSettings)null);
		Assert.Equal((90, 160), (png.Width, png.Height));
		Assert.Equal("image/png", Regex.Matches(log, @"setType\((.*)\)").Last().Groups[1].Value);
		// The key prints as null because any Android answer other than an AndroidJavaObject is the
		// type's default value.
		Assert.Equal(2, Count(log, "putExtra(null, My best throw!)"));
		Assert.Contains("currentActivity.startActivity(android.content.Intent)", log);
	}

	[Fact]
	public void CameraAspect() {
		// 900/1800 gives 0.5, and 0.5 / 0.5625 (9/16) gives a height of 0.889, centred by y = (1 −
		// 0.889) / 2 = 0.056.
		Play("screen 900 1800\nframes 1");
		Rect rect = Camera.main.rect;
		Assert.Equal((0, 1), (rect.x, rect.width));
		Assert.Equal(0.889, rect.height, 3);
		Assert.Equal(0.056, rect.y, 3);
		// 900/1200 gives 0.75, which is wider than 0.5625, so the width is 0.5625 / 0.75 = 0.75
		// and x = (1 − 0.75) / 2 = 0.125.
		Play("screen 900 1200\nframes 1");
		rect = Camera.main.rect;
		Assert.Equal((0, 1), (rect.y, rect.height));
		Assert.Equal(0.75, rect.width, 3);
		Assert.Equal(0.125, rect.x, 3);
	}
}
