// The world and interface jobs: outside services, menu helpers, map, world tools and debug helpers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test drives the game through Cmd text commands and then checks object state, the Screen()
/// dump and captured output. Tests that use the network fix Application.reachabilityOverride before
/// loading.
/// </summary>
public class WorldTests : GameTest
{
    /// <summary>A web server on 127.0.0.1 sending a 64x32 PNG header; /bad* fails, and /flaky.png the first time.</summary>
    sealed class Web : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly List<string> requests = new List<string>();
        public readonly string Url;

        public Web()
        {
            // Binding to port 0 lets the OS pick a free loopback port. The probe is stopped at
            // once so that HttpListener can take that port under the same URL.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            listener.Prefixes.Add(Url);
            listener.Start();
            // Serves requests on a background task until Dispose closes the listener. After that,
            // GetContextAsync throws, and the catch ends the loop.
            Task.Run(async () =>
            {
                byte[] png = { 0x89, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 64, 0, 0, 0, 32 };
                while (true)
                {
                    HttpListenerContext c;
                    try { c = await listener.GetContextAsync(); } catch { return; }
                    string path = c.Request.Url.AbsolutePath;
                    lock (requests) requests.Add(path);
                    // Paths starting with /bad always get 404, and every other path except the
                    // first /flaky.png gets 200. The same byte body is written whatever the
                    // status, so only the code tells success from failure.
                    c.Response.StatusCode = path.StartsWith("/bad") ? 404 : path == "/flaky.png" && Seen().Count(r => r == path) == 1 ? 500 : 200;
                    c.Response.OutputStream.Write(png, 0, png.Length);
                    c.Response.Close();
                }
            });
        }

        /// <summary>
        /// Returns a copy taken under the lock, so callers can count or index it while the server
        /// task keeps appending.
        /// </summary>
        public string[] Seen() { lock (requests) return requests.ToArray(); }
        public void Dispose() { listener.Close(); }
    }

    /// <summary>Runs frames until the condition holds, for at most 10 s of real time.</summary>
    void Until(Func<bool> condition)
    {
        // Each pass advances the game by one short wait and then sleeps 2 ms of real time, so work
        // finished on the server task gets a chance to land. The deadline is wall-clock time, not
        // game time.
        for (DateTime end = DateTime.Now.AddSeconds(10); !condition() && DateTime.Now < end; Thread.Sleep(2)) Cmd("wait 0.02");
        Assert.True(condition());
    }

    /// <summary>
    /// Vector3 == in Unity compares within a small tolerance, so float rounding in the map formulas
    /// does not fail the check. The message shows both values when it does fail.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) { Assert.True(expected == actual, expected + " != " + actual); }
    /// <summary>
    /// Builds one crosspromo JSON entry whose link and icon both point at the local server.
    /// </summary>
    static string Entry(Web web, string link, string icon) { return "{\"url\":\"" + web.Url + link + "\",\"icon\":\"" + web.Url + icon + "\"}"; }

    [Fact]
    public void CrosspromoLoadsEntriesWithAWorkingLinkAndTheirIcons()
    {
        // Forces the reachability check to report a network, so loading does not wait.
        Application.reachabilityOverride = NetworkReachability.ReachableViaLocalAreaNetwork;
        var ready = new List<string>();
        CrosspromoLoader.OnNewItemIsReady = ready.Add;
        using (var web = new Web())
        {
            string good = Entry(web, "game", "icon.png"), bad = Entry(web, "bad", "icon2.png");
            string id = CrosspromoLoader.MD5Hash(good), badId = CrosspromoLoader.MD5Hash(bad);
            // The third entry has a link but no icon field. The expected request list shows it
            // causes no request at all. The bad entry's icon is never asked for, because its link
            // failed first.
            Cmd("click CrosspromoLoader LoadCrosspromo [" + good + "," + bad + ",{\"url\":\"" + web.Url + "no-icon\"}]");
            Until(() => web.Seen().Length == 3);
            Assert.Equal(new[] { "/game", "/icon.png", "/bad" }, web.Seen());
            // Only the entry whose link and icon both loaded fires OnNewItemIsReady.
            Assert.Equal(new[] { id }, ready);
            Assert.Contains(id, CrosspromoLoader.ItemsID);
            Assert.DoesNotContain(badId, CrosspromoLoader.ItemsID);
            Assert.Equal(id, CrosspromoLoader.GetSprite(id).name);
            // The sprite spans the whole image the server sent, 64 by 32, named after the entry
            // hash.
            Assert.Equal(new Rect(0, 0, 64, 32), CrosspromoLoader.GetSprite(id).rect);
            // A failed entry is left out of ItemsID, but GetUrl still returns its link. An unknown
            // hash gives null.
            Assert.Equal(web.Url + "bad", CrosspromoLoader.GetUrl(badId));
                Assert.Null(CrosspromoLoader.GetUrl("unknown"));

            // A repeat is skipped; the next pass tries again only the entry whose link failed.
            Cmd("click CrosspromoLoader LoadCrosspromo [" + good + "]");
            Until(() => web.Seen().Length == 4);
            Assert.Equal("/bad", web.Seen()[3]);
        }
        // Clears the static callback, so later tests do not add to this test's list.
        CrosspromoLoader.OnNewItemIsReady = null;
        NoErrors();
    }

    [Fact]
    public void CrosspromoWaitsForTheNetworkAndRetriesAFailedIcon()
    {
        Application.reachabilityOverride = NetworkReachability.NotReachable;
        using (var web = new Web())
        {
            string flaky = Entry(web, "flaky", "flaky.png");
            Cmd("click CrosspromoLoader LoadCrosspromo [" + flaky + "]");
            // A direct call alongside the queued command; with the network off, neither may reach
            // the server.
            CrosspromoLoader.LoadCrosspromo("");
            // Twelve seconds of game time pass, and then 200 ms of real time, so any request the
            // loader had started would be seen before the empty check.
            Cmd("wait 12");
            Thread.Sleep(200);
            Assert.Empty(web.Seen());
            Application.reachabilityOverride = NetworkReachability.ReachableViaCarrierDataNetwork;
            Until(() => CrosspromoLoader.ItemsID.Contains(CrosspromoLoader.MD5Hash(flaky)));
            // The icon's first 500 makes the loader repeat the whole entry, link first and then
            // icon. That gives the four-request order, and the item is ready only after the second
            // icon request.
            Assert.Equal(new[] { "/flaky", "/flaky.png", "/flaky", "/flaky.png" }, web.Seen().Where(r => r.StartsWith("/flaky")));
        }
    }

    [Fact]
    public void NetworkKeepsItsFirstObjectAcrossScenesAndReportsReachability()
    {
        MELTALOR.Network first = MELTALOR.Network.Instance;
        StartGame();
        Cmd("load menu");
        Cmd("wait 0.1");
        // After the menu scene loads, exactly one Network object exists, and it is the one made
        // first, so the scene's copy did not replace it.
        Assert.Same(first, UnityEngine.Object.FindObjectsOfType<MELTALOR.Network>().Single());
        Assert.Same(first, MELTALOR.Network.Instance);
        Application.reachabilityOverride = NetworkReachability.NotReachable;
        // IsConnected follows the reachability value: false for NotReachable, true for carrier
        // data.
        Assert.False(MELTALOR.Network.IsConnected());
        Application.reachabilityOverride = NetworkReachability.ReachableViaCarrierDataNetwork;
        Assert.True(MELTALOR.Network.IsConnected());
        NoErrors();
    }

    [Fact]
    public void LinkButtonsOpenTheirAddressesAndTheRewardAddsScores()
    {
        Assert.Contains("MainMenu/BtnPrivacyPolicy: [button]", Screen());
        Assert.Contains("MainMenu/BtnYouTube: [button]", Screen());
        Cmd("click BtnPrivacyPolicy onClick");
        Cmd("click BtnYouTube onClick");
        Cmd("click BtnChannel onClick");
        // The three link buttons log OpenURL lines in click order. Carriage returns are removed so
        // the multi-line match works on any platform.
        Assert.Contains("OpenURL https://example.com/privacy\nOpenURL https://www.youtube.com/\nOpenURL https://www.youtube.com/channel/", output.ToString().Replace("\r", ""));

        GameScene s = StartGame();
        Cmd("click BtnReward onClick");
        // One reward click takes scores from the new game's start to 150, and the Scores text
        // shows the same value.
        Assert.Equal(150, s.gc.scores);
        Assert.Contains("Scores: text=\"150\"", Screen());
        Cmd("click GBNHZshow Show");
        // GBNHZshow's Show only prints a message in this build.
        Assert.Contains("an ad would show here (none is shown)", output.ToString());
        NoErrors();
    }

    [Fact]
    public void MenuHelpersShowButtonsWhileAMenuIsOpenSpreadThemAndReadSwipes()
    {
        // The x of -160 at width 1280 becomes -120 at width 960: -160 × 960 / 1280 = -120. So the
        // button's spread scales with screen width.
        Assert.Equal(-160, Get("BtnPrivacyPolicy").transform.position.x, 3);
        UnityEngine.Screen.width = 960;
        // The finally restores width 1280 even if the command throws, so other tests see the usual
        // screen size.
        try { Cmd("press U"); }
        finally { UnityEngine.Screen.width = 1280; }
        Assert.Equal(-120, Get("BtnPrivacyPolicy").transform.position.x, 3);

        GameScene s = StartGame();
        // BtnReward is hidden in play until a menu opens.
        Assert.DoesNotContain("BtnReward", Screen());
        Cmd("click BtnInventory onClick");
        Assert.Contains("Canvas/BtnReward: [button]", Screen());
        // With the box panel open and the inventory closed, the button stays active. It hides only
        // when both are closed.
        s.boxPanel.gameObject.SetActive(true);
        s.inventory.gameObject.SetActive(false);
        Assert.True(Get("BtnReward").activeSelf);
        s.boxPanel.gameObject.SetActive(false);
        Assert.False(Get("BtnReward").activeSelf);

        s.gc.ScreenLose.SetActive(true);
        // The lose screen's extra buttons appear only after a frame runs.
        Cmd("wait 0.02");
        Assert.Contains("Canvas/BtnChannel: [button]\nCanvas/BtnPolicy: [button]", Screen().Replace("\r", ""));
        s.gc.ScreenLose.SetActive(false);
        Cmd("wait 0.02");
        Assert.DoesNotContain("BtnPolicy", Screen());

        // The first four swipes each move 300 px mostly along one axis, with y growing upward. The
        // last moves 100 px along both axes. The expected log has just four lines, so the diagonal
        // swipe logs nothing.
        foreach (string swipe in new[] { "100 100 400 120", "400 100 100 120", "100 100 120 400", "100 400 120 100", "100 100 200 200" })
            Cmd("swipe " + swipe);
        Assert.Equal(new[] { "Right Swipe", "Left Swipe", "Up Swipe", "Down Swipe" }, output.ToString().Split('\n').Select(l => l.Trim()).Where(l => l.EndsWith(" Swipe")));
        NoErrors();
    }

    [Fact]
    public void MapPlacesThePlayerAndStationMarkers()
    {
        StartGame();
        // Marker x comes from world z and marker y from world x. For the player at (10, 1, 20): x
        // = 20 × -0.54473686 - 88 ≈ -98.895, and y = 10 × 0.54210526 + 43.5 ≈ 48.921.
        const float kx = -0.54473686f, ky = 0.54210526f, cx = -88f, cy = 43.5f;
        Cmd("move FPSController 10 1 20");
        Near(new Vector3(20 * kx + cx, 10 * ky + cy, 0), Get("PlayerMarker").transform.localPosition);
        Cmd("move station 30 0 -10");
        Near(new Vector3(-10 * kx + cx, 30 * ky + cy, 0), Get("StationMarker").transform.localPosition);
        // Both station markers follow the single station object.
        Near(new Vector3(-10 * kx + cx, 30 * ky + cy, 0), Get("StationMarker2").transform.localPosition);

        // Opening the map again places the markers in OnEnable, as Update does.
        Get("Map").SetActive(false);
        Cmd("move station 5 0 40");
        Get("Map").SetActive(true);
        // No frame runs between SetActive(true) and this check, so the placement comes from
        // enabling the map.
        Near(new Vector3(40 * kx + cx, 5 * ky + cy, 0), Get("StationMarker").transform.localPosition);
        Near(new Vector3(40 * kx + cx, 5 * ky + cy, 0), Get("StationMarker2").transform.localPosition);
        Get("PlayerMarker").GetComponent<MapaPosition>().pltr = null;
        Cmd("wait 0.02");
        // Once pltr is cleared, the next frame parks the marker at (90000, 90000).
        Assert.Equal(new Vector3(90000, 90000, 0), Get("PlayerMarker").transform.localPosition);
        NoErrors();
    }

    [Fact]
    public void WalkingShowsNearBushesHidesTheGateAndThePortalSwitchesIsland()
    {
        GameScene s = StartGame();
        Assert.True(Get("Bush0").activeSelf);
        Assert.False(Get("Bush2").activeSelf);
        // At x = 150, two frames of waiting swap which bushes are shown: the one near the start
        // hides and the far one appears.
        Cmd("move FPSController 150 1 0");
        Cmd("wait 0.04");
        Assert.False(Get("Bush0").activeSelf);
        Assert.True(Get("Bush2").activeSelf);

        Cmd("move DoorLeaf 80 1 80");
        // Moving the door leaf to this spot hides the gate at once, with no frame run.
        Assert.False(Get("Gate").activeSelf);

        Cmd("move FPSController -120 1 -120");
        // Stepping on the portal stores the island number and the player's x in PlayerPrefs. It
        // loads a new scene right away, since Current has already changed.
        Assert.Equal(1, PlayerPrefs.GetInt("NuberOfIsland"));
        Assert.Equal(-120, PlayerPrefs.GetInt("PPX"));
        Assert.NotSame(s, GameScene.Current);
        Cmd("wait 0.1");
        // After the load, the player stands at the saved x and z with y set to 2.
        Assert.Equal(new Vector3(-120, 2, -120), GameScene.Current.player.transform.position);
        Cmd("move FPSController -120 1 -120");
        // Using the portal on the other island switches the stored number back to 0.
        Assert.Equal(0, PlayerPrefs.GetInt("NuberOfIsland"));
        NoErrors();
    }

    [Fact]
    public void SoundsPlayAfterTheirDelays()
    {
        StartGame();
        AudioSource birds = Get("Birds").GetComponent<AudioSource>(), jungle = Get("Jungle").GetComponent<AudioSource>();
        // The birds source plays a clip chosen from its RandomSound list. It starts within the
        // first second.
        Assert.Contains(birds.clip, Get("Birds").GetComponent<RandomSound>().sounds);
        Assert.False(birds.isPlaying);
        Cmd("wait 1");
        Assert.True(birds.isPlaying);
        Cmd("move FPSController 120 1 120");
        Cmd("wait 9.9");
        // The jungle sound is still silent 9.9 s after the player moves here, and it plays by the
        // 90 s check that follows.
        Assert.False(jungle.isPlaying);
        Cmd("wait 90");
        Assert.True(jungle.isPlaying);
    }

    [Fact]
    public void TerrainTexturingFadesEarlierLayersByHeightAndSlope()
    {
        StartGame();
        var bump = new Texture2D(4, 4);
        // Three layers, in list order. The first is full strength at every height. The second
        // rises with height. The third rises with slope and sets a color.
        TerrainTexturing.GenerateTexture(new List<TTexture>
        {
            new TTexture { index = 0, heightCurve = new AnimationCurve(new Keyframe(0, 1)), useBump = true, bumpmap = bump },
            new TTexture { index = 0, heightCurve = AnimationCurve.Linear(0, 0, 1, 1) },
            new TTexture { index = 1, angleCurve = AnimationCurve.Linear(0, 0, 1, 1), color = Color.gray },
        });
        float[,,] map = Terrain.activeTerrain.terrainData.GetAlphamaps(0, 0, 16, 16);
        // Alphamaps are indexed [z, x, layer]. At this texel only the first layer shows.
        Assert.Equal(new[] { 1f, 0f, 0f }, new[] { map[3, 2, 0], map[3, 2, 1], map[3, 2, 2] });
        for (int z = 0; z < 16; z++)
            for (int x = 0; x < 16; x++) Assert.Equal(1f, map[z, x, 0] + map[z, x, 1] + map[z, x, 2], 4);
        // Here the later height and slope layers have faded the first layer out.
        Assert.True(map[3, 15, 0] < 0.01f && map[3, 15, 1] > 0.2f && map[3, 15, 2] > 0.5f);
        // Shader globals are numbered by list position: the third entry's color lands in _Color2,
        // and the first entry's bump map in _Bump0.
        Assert.Equal(Color.gray, Shader.GetGlobalColor("_Color2"));
        Assert.Same(bump, Shader.GetGlobalTexture("_Bump0"));
    }

    [Fact]
    public void WorldToolsChangeWhatTheirCodeSays()
    {
        GameScene s = StartGame();
        // A fixed seed makes the loot roll repeatable.
        UnityEngine.Random.InitState(6);
        WaterLoot box = UnityEngine.Object.Instantiate(Get("WaterBox").GetComponent<WaterLoot>());
        Cmd("wait 0.02");
        Assert.Equal(3, box.whatToLoot.Length);
        // After one frame, the copy has rolled three loot slots, at least one of them nonzero.
        // Every nonzero slot is an item that is used or eaten.
        Assert.Contains(box.whatToLoot, l => l.count > 0);
        foreach (CraftingIngredient loot in box.whatToLoot.Where(l => l.count > 0))
            Assert.Contains(s.items.itemsDictionary[loot.type].usingType, new[] { ItemUsingType.Use, ItemUsingType.Eat });
        Cmd("click WaterBarrel LootCountDecrese");
        // Unity objects turn false once destroyed. The barrel survives one decrement and is gone
        // after the second.
        Assert.True(Get("WaterBarrel"));
        Cmd("click WaterBarrel LootCountDecrese");
        Assert.Null(GameObject.Find("WaterBarrel"));

        Assert.Equal(new[] { "PalmTree", "PalmTree", "PalmTree" }, Get("Forest").transform.Cast<Transform>().Select(t => t.name));
        Transform[] rocks = Get("Rocks").transform.Cast<Transform>().ToArray();
        Assert.Equal(4, rocks.Length);
        // Every rock has a box collider of size (2, 1, 2).
        Assert.All(rocks, r => Assert.Equal(new Vector3(2, 1, 2), r.GetComponent<BoxCollider>().size));

        s.gc.SetPause(true);
        // While paused, twelve seconds pass without the dead fish being removed. After unpausing,
        // ten seconds are enough.
        Cmd("wait 12");
        Assert.True(Get("DeadFish"));
        s.gc.SetPause(false);
        Cmd("wait 10");
        Assert.Null(GameObject.Find("DeadFish"));
        NoErrors();
    }

    [Fact]
    public void DebugHelpersPickUpPanelsAddItemsAndScores()
    {
        // The click command calls the TextKey property setter directly.
        Cmd("click Title set_TextKey menu_play");
        Assert.Equal("menu_play", Get("Title").GetComponent<LANRIDORTextLocalizator>().TextKey);

        GameScene s = StartGame();
        InvTest inv = Get("InvTest").GetComponent<InvTest>();
        // InvTest's three fields point at the inventory singletons.
        Assert.Same(InventoryPanel.Instance, inv.ipBase);
        Assert.Same(InventoryBackpack.Instance, inv.ipBack);
        Assert.Same(InventoryEquipped.Instance, inv.ipEq);

        Cmd("click BtnAddItems onClick");
        // BtnAddItems puts exactly one of each of these eleven item types into the backpack.
        foreach (string t in "Wood Stone Iron Bottle Campfire AnimalSkin Charcoal Flint Fiber FirstAidAdd WallSection".Split())
            Assert.Equal(1, InventoryBackpack.Instance.itemsDictionary[Enum.Parse<ItemType>(t)].count);
        Cmd("press P");
        // Pressing P sets scores to 1000000 and updates the Scores text.
        Assert.Equal(1000000, s.gc.scores);
        Assert.Contains("Scores: text=\"1000000\"", Screen());
        Cmd("click BtnInventory onClick");
        // Opening the inventory lists a Water item in the backpack.
        Assert.Contains("Backpack/WaterInventoryItem(Clone)/Name: text=\"Water\"", Screen());
        NoErrors();
    }
}
