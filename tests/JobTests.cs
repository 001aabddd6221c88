/*
 * Tests the tile map and the ad script through the stub engine: each test builds a player or an
 * advertisement, calls Start by name, then drives frames with Engine so game time, Update and due
 * coroutines advance together. Map tests check which tiles exist under their "X{x}Y{z}" keys and
 * where they sit, 600 units apart; ad tests set the stub device's rotation and orientation first,
 * then read the ad and banner counts.
 */
using UnityEngine;
using Xunit;

// The clock, the device, the ad counts and advertisement.loadagain are shared statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MapTests
{
    private static move StartedPlayer()
    {
        move player = Engine.Player();
        Engine.Call(player, "Start");
        return player;
    }

    private static void StepTo(move player, float x, float z)
    {
        player.transform.position = new Vector3(x, 0, z);
        Engine.Frame(player);
    }

    [Fact]
    public void StartBuildsTheBlockAroundThePlayer()
    {
        move player = StartedPlayer();

        // Start alone builds a 5 by 5 block, x and z from -2 to 2, each tile a copy rather than
        // one of the models; only the z = 0 row may use tile1.
        Assert.Equal(25, player.map.Count);
        for (int x = -2; x <= 2; x++)
            for (int z = -2; z <= 2; z++)
            {
                GameObject tile = (GameObject)player.map["X" + x + "Y" + z];
                Assert.Equal(new Vector3(600 * x, 0, 600 * z), tile.transform.position);
                Assert.Contains(tile.name, z == 0 ? new[] { "tile0", "tile1" } : new[] { "tile0" });
                Assert.DoesNotContain(tile, player.modelList);
            }
    }

    [Fact]
    public void MovingToANewTileBuildsTheMissingTiles()
    {
        move player = StartedPlayer();

        // 700 lies in tile column 1, so the block moves to x -1..3 and only the five X3 tiles are
        // new: 25 + 5 = 30.
        StepTo(player, 700, 0);

        Assert.Equal(30, player.map.Count);
        for (int z = -2; z <= 2; z++)
            Assert.Equal(new Vector3(1800, 0, 600 * z), ((GameObject)player.map["X3Y" + z]).transform.position);
    }

    [Fact]
    public void TilesAlreadyBuiltAreKept()
    {
        move player = StartedPlayer();
        object home = player.map["X0Y0"];

        StepTo(player, 700, 0);
        // Stepping back builds nothing, since the block around 0 is already present, and the first
        // home tile object stays in place.
        StepTo(player, 0, 0);

        Assert.Equal(30, player.map.Count);
        Assert.Same(home, player.map["X0Y0"]);
    }

    [Fact]
    public void NegativeCoordinatesGoOneTileLower()
    {
        move player = StartedPlayer();

        // -100 falls in column -1, not 0, and 1300 in row 2; the block x -3..1, z 0..4 overlaps
        // the first in 4 × 3 = 12 tiles, so 13 are new: 25 + 13 = 38.
        StepTo(player, -100, 1300);

        Assert.Equal((-1, 2), (player.nowX, player.nowZ));
        Assert.Equal(38, player.map.Count);
        Assert.True(player.map.Contains("X-3Y4"));
    }
}

public class AdTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so the shared clock and counters are reset here
    /// before each one.
    /// </summary>
    public AdTests()
    {
        GameClock.time = 0;
        AdsHandler.Instance.loads = 0;
        AdmobAd.Instance().bannersDestroyed = 0;
    }

    private static advertisement Started(int loadtype, int rotation, int orientation)
    {
        AndroidDevice.rotation = rotation;
        AndroidDevice.orientation = orientation;
        advertisement ad = new advertisement { loadtype = loadtype };
        Engine.Call(ad, "Start");
        return ad;
    }

    [Fact]
    public void AdLoadsAfterADelayOnANaturallyPortraitDevice()
    {
        advertisement ad = Started(2, 0, 1);

        // One frame, at 0.1 s, is too early for the load; by 1 s exactly one load has happened.
        Engine.RunUntil(ad, 0.1m);
        Assert.Equal(0, AdsHandler.Instance.loads);
        Engine.RunUntil(ad, 1m);
        Assert.Equal(1, AdsHandler.Instance.loads);
    }

    [Theory]
    [InlineData(3, 0, 1)] // loadtype 3
    [InlineData(2, 0, 2)] // naturally landscape
    public void NoAdLoads(int loadtype, int rotation, int orientation)
    {
        Engine.RunUntil(Started(loadtype, rotation, orientation), 1m);

        Assert.Equal(0, AdsHandler.Instance.loads);
    }

    [Fact]
    public void BannerIsRemovedEightSecondsAfterEachFrame()
    {
        advertisement ad = Started(0, 0, 1);

        Engine.RunUntil(ad, 0.1m);
        int references = AndroidDevice.references;
        // The Android objects taken for the orientation check are expected to be released, and no
        // banner is destroyed before 8 s.
        Engine.RunUntil(ad, 8m);
        Assert.Equal(references, AndroidDevice.references);
        Assert.Equal(0, AdmobAd.Instance().bannersDestroyed);
        // Frames at 0.1 through 1.0 s each lead to one removal 8 s later, at 8.1 through 9.0 s:
        // ten in all.
        Engine.RunUntil(ad, 9m);
        Assert.Equal(10, AdmobAd.Instance().bannersDestroyed);
    }

    [Theory]
    [InlineData(0, 1, 0)] // upright, portrait: PORTRAIT
    [InlineData(2, 2, 2)] // upside down, landscape: LANDSCAPE
    [InlineData(1, 1, 2)] // turned, portrait: LANDSCAPE
    [InlineData(3, 2, 0)] // turned, landscape: PORTRAIT
    public void NaturalOrientationComesFromRotationAndConfiguration(int rotation, int orientation, int natural)
    {
        advertisement ad = new advertisement();
        AndroidDevice.rotation = rotation;
        AndroidDevice.orientation = orientation;

        // A rotation of 1 or 3 is a quarter turn, so the natural orientation is the opposite of
        // the configuration's.
        Assert.Equal(natural, ad.GetDeviceDefaultOrientation());
    }
}
