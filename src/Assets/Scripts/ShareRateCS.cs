/*
 * Handles the more, other, rate and share buttons. On Android, each store button builds an
 * ACTION_VIEW intent with a store-page URI and starts it through the current Unity activity. On
 * iOS, the rate and other buttons open an itms-apps URL. Sharing runs as a coroutine: it captures
 * the screen at double resolution, waits, then sends the image and text through an ACTION_SEND
 * chooser. isProcessing blocks overlapping shares until OnApplicationFocus reports, through
 * isFocus, that the app has focus again.
 */
using System.Collections;
using System.IO;
using UnityEngine;

public class ShareRateCS : MonoBehaviour
{
    /// <summary>
    /// Stays true for the whole share coroutine, so clicks in that time start nothing.
    /// </summary>
    private bool isProcessing;
    /// <summary>
    /// Holds the last value from OnApplicationFocus, which the share coroutine polls.
    /// </summary>
    private bool isFocus;

    /// <summary>
    /// Appended to the itms-apps URL by OnOtherButtonClick and OnRateButtonClick.
    /// </summary>
    private string iosAppId = "YOUR_IOS_APP_ID";
    private string iosShareTitle = "分享的标题29分";
    private string iosShareLink = "http://www.baidu.com";

    /// <summary>
    /// Package id whose store details page OnOtherButtonClick opens.
    /// </summary>
    private string androidPackageNameOther = "com.example.spinningball";

    //Spinning Ball
    private string androidPackageName = "com.example.spinningball";

    /// <summary>
    /// Title shown on the Android share chooser.
    /// </summary>
    private string androidShareTitle = "Spinning Ball";
    private string androidShareText = "Spinning Ball";

    /// <summary>
    /// Store page URI that OnMoreButtonClick opens.
    /// </summary>
    private string googlePlayAPPS = "https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID";

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    //安卓 go to promote android platform
    public void OnMoreButtonClick()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer) { } else if (Application.platform == RuntimePlatform.Android)
        {
            //native android open store page
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            // ACTION_VIEW lets Android pick whichever installed app handles the URI.
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_VIEW"));

            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", googlePlayAPPS);

            intentObject.Call<AndroidJavaObject>("setData", uriObject);

            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            // startActivity needs an Activity, so the intent is launched from Unity's current
            // activity.
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

            AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject,
                string.Empty);
            currentActivity.Call("startActivity", intentObject);
        }
    }
    //安卓

    public void OnOtherButtonClick()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // The itms-apps scheme opens the App Store app directly rather than a browser.
            string url = "itms-apps://itunes.apple.com/app/id" + iosAppId;
            Application.OpenURL(url);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            //native android open store page
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_VIEW"));

            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            // The details URI is built by appending the package id to the store path.
            AndroidJavaObject uriObject =
                uriClass.CallStatic<AndroidJavaObject>("parse",
                    "https://play.google.com/store/apps/details?id=" + androidPackageNameOther);

            intentObject.Call<AndroidJavaObject>("setData", uriObject);

            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

            AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject,
                string.Empty);
            currentActivity.Call("startActivity", intentObject);
        }
    }

    public void OnRateButtonClick()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            string url = "itms-apps://itunes.apple.com/app/id" + iosAppId;
            Application.OpenURL(url);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            //native android open store page
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_VIEW"));

            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            // Same intent flow as OnOtherButtonClick, but for androidPackageName.
            AndroidJavaObject uriObject =
                uriClass.CallStatic<AndroidJavaObject>("parse",
                    "https://play.google.com/store/apps/details?id=" + androidPackageName);

            intentObject.Call<AndroidJavaObject>("setData", uriObject);

            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

            AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject,
                string.Empty);
            currentActivity.Call("startActivity", intentObject);
        }
    }

    public void OnShareButtonClick()
    {
        // This check and the flag set at the start of the coroutine allow only one share at a
        // time.
        if (!isProcessing)
        {
            StartCoroutine(ShareScreenshot());
        }
    }


    private IEnumerator ShareScreenshot()
    {
        string destination = string.Empty;
        isProcessing = true;
        // Waiting for the end of the frame captures the fully rendered frame.
        yield return new WaitForEndOfFrame();

        try
        {
            // A supersize of 2 captures at twice the screen resolution. On a device, a relative
            // file name is written under persistentDataPath, which the next line matches.
            ScreenCapture.CaptureScreenshot("screenshot.png", 2);

            destination = Path.Combine(Application.persistentDataPath, "screenshot.png");
        }
        catch (IOException)
        {
            Debug.Log("IO转化的不是一个int型数据");
        }

        // The file is written after the call returns, so this wait lets it exist before it is
        // shared.
        yield return new WaitForSeconds(0.3f);

        // In the editor, the Android intent is skipped and the coroutine goes straight to the
        // focus wait.
        if (!Application.isEditor)
        {
            try
            {
                //native android share screenshot
                AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
                AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
                intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

                AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
                AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);

                // EXTRA_STREAM attaches the image, and EXTRA_TEXT adds the message text.
                intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"),
                    uriObject);
                intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"),
                    androidShareText);
                intentObject.Call<AndroidJavaObject>("setType", "image/jpeg");

                AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

                AndroidJavaObject jChooser =
                    intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, androidShareTitle);
                // Starting the chooser lets the user choose the target app each time.
                currentActivity.Call("startActivity", jChooser);
            }
            catch (IOException)
            {
                Debug.Log("IO转化的不是一个int型数据");
            }

            // Gives the share sheet time to take focus before the focus wait starts.
            yield return new WaitForSeconds(1f);
        }

        // Resumes once the app regains focus, meaning the user has left the share target, and only
        // then clears isProcessing.
        yield return new WaitUntil(() => isFocus == true);
        isProcessing = false;
    }

    private void OnApplicationFocus(bool focus)
    {
        isFocus = focus;
    }
}
