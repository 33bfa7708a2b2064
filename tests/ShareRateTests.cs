/*
 * Checks the rate, store and share buttons by what they leave behind: Application.openedURL on an
 * iPhone, and on Android the recorded AndroidJavaObject calls. Viewed and Last find an intent in
 * those calls by target and method name, newest first. The share test also follows the timing: the
 * screenshot appears one frame after the click, the intent is sent within 0.4 s, and another share
 * starts nothing until OnApplicationFocus(true) arrives.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShareRateTests : World {
	[Fact]
	public void RateOnAnIPhoneOpensTheAppStorePage() {
		Application.platform = RuntimePlatform.IPhonePlayer;
		Make<ShareRateCS>("buttons").OnRateButtonClick();
		Assert.Equal("itms-apps://itunes.apple.com/app/idYOUR_IOS_APP_ID", Application.openedURL);
	}

	[Fact]
	public void StoreButtonsOnAndroidViewTheirPages() {
		Application.platform = RuntimePlatform.Android;
		ShareRateCS buttons = Make<ShareRateCS>("buttons");
		Assert.Equal("https://play.google.com/store/apps/details?id=com.example.spinningball", Viewed(buttons.OnRateButtonClick));
		Assert.Equal("https://play.google.com/store/apps/details?id=com.example.spinningball", Viewed(buttons.OnOtherButtonClick));
		Assert.Equal("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID", Viewed(buttons.OnMoreButtonClick));
	}

	// The address of the VIEW intent that the click started.
	static string Viewed(Action click) {
		AndroidJavaObject.calls.Clear();
		click();
		// A null target matches any object; startActivity's first argument is the intent.
		AndroidJavaObject intent = (AndroidJavaObject)Last(null, "startActivity")[0];
		Assert.Equal("ACTION_VIEW", Last(intent, "setAction")[0]);
		// setData gets the Uri object, and the address is the argument of the parse call that made
		// it.
		return (string)Last((AndroidJavaObject)Last(intent, "setData")[0], "parse")[0];
	}

	static object[] Last(AndroidJavaObject target, string method) {
		// Calls are searched from the most recent; no match throws and fails the test.
		return AndroidJavaObject.calls.Last(c => (target == null || c.target == target) && c.method == method).args;
	}

	[Fact]
	public void ShareSendsTheScreenshotOnceUntilTheFocusComesBack() {
		Application.platform = RuntimePlatform.Android;
		ShareRateCS buttons = Make<ShareRateCS>("buttons");
		AndroidJavaObject.calls.Clear();
		string screenshot = Path.Combine(Application.persistentDataPath, "screenshot.png");
		Directory.CreateDirectory(Application.persistentDataPath);
		// Deleted first, so File.Exists shows that this click wrote the file, one frame later.
		File.Delete(screenshot);
		buttons.OnShareButtonClick();
		Assert.False(File.Exists(screenshot));
		Engine.Frame();
		Assert.True(File.Exists(screenshot));
		Run(0.4f);
		AndroidJavaObject chooser = (AndroidJavaObject)Last(null, "startActivity")[0];
		AndroidJavaObject intent = (AndroidJavaObject)Last(chooser, "createChooser")[0];
		Assert.Equal("ACTION_SEND", Last(intent, "setAction")[0]);
		Assert.Equal("image/jpeg", Last(intent, "setType")[0]);
		object[][] extras = AndroidJavaObject.calls.Where(c => c.target == intent && c.method == "putExtra").Select(c => c.args).ToArray();
		// The putExtra calls are read in the order made: the stream first, then the text.
		Assert.Equal("EXTRA_STREAM", extras[0][0]);
		Assert.Equal("file://" + screenshot, Last((AndroidJavaObject)extras[0][1], "parse")[0]);
		Assert.Equal(new object[] { "EXTRA_TEXT", "Spinning Ball" }, extras[1]);

		Run(2f);
		buttons.OnShareButtonClick();
		Run(2f);
		Assert.Single(AndroidJavaObject.calls, c => c.method == "startActivity");
		buttons.gameObject.SendMessage("OnApplicationFocus", true);
		Engine.Frame();
		buttons.OnShareButtonClick();
		Run(0.4f);
		Assert.Equal(2, AndroidJavaObject.calls.Count(c => c.method == "startActivity"));
	}
}
