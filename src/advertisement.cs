using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Unity component whose Start may schedule an ad load, depending on loadtype and the device's
/// natural orientation, and whose Update schedules banner removal.
/// </summary>
public class advertisement : MonoBehaviour {

    /// <summary>
    /// These values match the Android Configuration orientation codes that are compared against
    /// mConfig's orientation field.
    /// </summary>
    public static int ORIENTATION_UNDEFINED = 0;
    public static int ORIENTATION_PORTRAIT = 1;
    public static int ORIENTATION_LANDSCAPE = 2;

    /// <summary>
    /// These values match the Android Surface rotation codes returned by Display.getRotation.
    /// </summary>
    public static int ROTATION_0 = 0;
    public static int ROTATION_180 = 2;
    public static int ROTATION_270 = 3;
    public static int ROTATION_90 = 1;

    /// <summary>
    /// These are the results of GetDeviceDefaultOrientation, which returns only PORTRAIT or
    /// LANDSCAPE.
    /// </summary>
    public static int PORTRAIT = 0;
    public static int PORTRAIT_UPSIDEDOWN = 1;
    public static int LANDSCAPE = 2;
    public static int LANDSCAPE_LEFT = 3;

    public int loadtype;

    /// <summary>
    /// Static, so all instances share it; Start increments it and then sets it back to 0.
    /// </summary>
    public static int loadagain = -1;
    /// <summary>
    /// Java handles are fetched on the first GetDeviceDefaultOrientation call and reused
    /// afterwards.
    /// </summary>
    private AndroidJavaObject mConfig;
    private AndroidJavaObject mWindowManager;

    // Use this for initialization
    private void Start() {
        print("ad counted");

        loadagain++;
        print("ad loaded");

        if (loadtype == 0)
        {
        }

        else if (loadtype == 1)
        {
            if (GetDeviceDefaultOrientation() > PORTRAIT) { }


        }

        else if (loadtype == 3 || GetDeviceDefaultOrientation() > PORTRAIT)
        {

        }
        else
            StartCoroutine(LoadAdAfter(0.2f));

        loadagain = 0;
    }

    // Update is called once per frame
    private void Update() {

        if (loadtype == 0)
            if (GetDeviceDefaultOrientation() == PORTRAIT)
            StartCoroutine(DestroyBannerAfter(8f));
    }

    /// <summary>
    /// Start runs this with a 0.2 s delay only when loadtype is not 0, 1 or 3 and the natural
    /// orientation is portrait.
    /// </summary>
    private IEnumerator LoadAdAfter(float delay)
    {
        yield return new WaitForSeconds(delay);
            AdsHandler.Instance.LoadAd();
    }

    private IEnumerator DestroyBannerAfter(float delay)
    {
        yield return new WaitForSeconds(delay);
        AdmobAd.Instance().DestroyBannerAd();
    }

    public int GetDeviceDefaultOrientation()
    {

        if (mWindowManager == null || mConfig == null)
        {
            using (AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity"))
            {
                mWindowManager = activity.Call<AndroidJavaObject>("getSystemService", "window");
                mConfig = activity.Call<AndroidJavaObject>("getResources").Call<AndroidJavaObject>("getConfiguration");
            }
        }

        int rotation;
        // The rotation is measured from the device's natural orientation, not from portrait.
        using (AndroidJavaObject display = mWindowManager.Call<AndroidJavaObject>("getDefaultDisplay"))
            rotation = display.Call<int>("getRotation"); // Surface.
        int orientation = mConfig.Get<int>("orientation"); // Configuration.

        // For example, rotation 1 with orientation 1 means a quarter turn shows portrait, so the
        // natural orientation is landscape.
        if (((rotation == ROTATION_0 || rotation == ROTATION_180) && orientation == ORIENTATION_LANDSCAPE) ||
             ((rotation == ROTATION_90 || rotation == ROTATION_270) && orientation == ORIENTATION_PORTRAIT))
        {
            return LANDSCAPE;
        }
        else
        {
            return PORTRAIT;
        }

    }
}
