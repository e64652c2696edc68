/*
 * Keeps one GameObject alive across scenes and, when a network is reachable, retries Facebook SDK
 * initialization until it succeeds, then logs a first-launch or app-activated event based on a
 * stored flag. A static call queues an Android rating dialog onto the main-thread dispatcher.
 * Public button callbacks log the result and, for high ratings, open the store listing.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Facebook.Unity;


public class AndroidAppRater : MonoBehaviour
{

    private static AndroidAppRater Instance;
	private const string TAG = "AndroidAppRater";

	//Unity activity class
	private const string unityActivityClass = "com.unity3d.player.UnityPlayer";
    private const string AppRaterClass = "AppRater";

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            // A second copy destroys its whole GameObject and returns early, so only the first
            // instance persists.
            Destroy(this.gameObject);
            return;
        }
        DontDestroyOnLoad(this.gameObject);

		this.gameObject.name = TAG;
	}

    IEnumerator Start()
    {

		if (Application.internetReachability == NetworkReachability.NotReachable) {
			yield break;
		}

		// Calls Init again every second until the SDK reports initialized, so the events below are
		// logged only after that.
		while (!FB.IsInitialized) {
			FB.Init();
			yield return new WaitForSeconds(1);
		}

		// An unset "NewUser" reads as 0, meaning first launch. It is then set to 1, so later
		// starts log ActivatedApp instead.
		if (PlayerPrefs.GetInt ("NewUser", 0) == 0) {

			XRHandler.LogFBEvent ("fb_mobile_first_app_launch", null, null);
			PlayerPrefs.SetInt ("NewUser", 1);
		} else {
			XRHandler.LogFBEvent (AppEventName.ActivatedApp, null, null);
		}
	}

    public static void ShowRateAppDialogue()
    {
        UnityMainThreadDispatcher.Instance().Enqueue(ShowNativeAlertDialog());
    }

    static IEnumerator ShowNativeAlertDialog()
    {
        AndroidJavaClass jc = new AndroidJavaClass(unityActivityClass);
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaClass jc2 = new AndroidJavaClass("in.link.mylibrary.AppRater");
        jc2.CallStatic("Show", jo, jo, "Enjoying " + Application.productName + "?", "Tap a star to rate it on the store.", "Submit", "Not Now");
        yield return null;
    }


    public void OnPositiveButtonClick(string ratingString)
    {
        // int.Parse throws on non-numeric text, so the rating must arrive as digits.
        int rating = int.Parse(ratingString);
        Debug.Log("OnPositiveButtonClick: " + rating);
        XRHandler.LogFBEvent("RATED-" + ratingString, null, null);
        // Ratings of 4 or 5 open the store page. Lower ratings are only marked as rated.
        if (rating >= 4)
        {
			PlayerPrefs.SetInt ("HasRated", 1);
			Application.OpenURL("market://details?id=" + Application.identifier);
		}
		else {
			PlayerPrefs.SetInt ("HasRated", 1);
		}

    }

    public void OnNeutralButtonClick()
    {
        XRHandler.LogFBEvent("Not Rated", null, null);
    }
}
