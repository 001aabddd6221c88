// Stand-ins for the ad service (AdsHandler) and the banner ad plugin (AdmobAd), not ad networks: each
// call is counted and printed with the game time.
using System;
using UnityEngine;

public class AdsHandler
{
    public static readonly AdsHandler Instance = new AdsHandler();
    public int loads;

    public void LoadAd()
    {
        loads++;
        Console.WriteLine("LoadAd at " + GameClock.time + " s");
    }
}

public class AdmobAd
{
    private static readonly AdmobAd instance = new AdmobAd();
    public int bannersDestroyed;

    public static AdmobAd Instance()
    {
        return instance;
    }

    public void DestroyBannerAd()
    {
        bannersDestroyed++;
        Console.WriteLine("DestroyBannerAd at " + GameClock.time + " s");
    }
}
