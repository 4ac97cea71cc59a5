// The game scene's survival parts: the bed, the water effects, the weather, the days survived and the HUD helpers.
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using static Scenes;

public partial class GameScene
{
    partial void AddSurvivalScene()
    {
        // The game starts above water: what UnderwaterCamera switches on at a dive starts off.
        UnderwaterCamera under = pd.underwaterCamera;
        under.WaterDown.SetActive(false);
        pd.goBarOxygen.SetActive(false);
        under.fogColorUnder = new Color(0.1f, 0.3f, 0.4f, 1);
        under.fogColorOver = new Color(0.7f, 0.8f, 0.9f, 1);
        under.splash = AudioClip.Create("splash", 22050, 1, 44100, false);
        camera.gameObject.AddComponent<BloomOptimized>().enabled = false;

        // Sleep: the bed shows the sleep button (Sleeping on the bed, bedSleep on the player).
        GameObject bed = Obj("Bed", new Vector3(8, 0.5f, 0), world);
        bed.tag = "bed";
        Box(bed, new Vector3(2, 1, 3), true);
        gc.bbed = bed.AddComponent<Sleeping>();
        player.AddComponent<bedSleep>();
        gc.textSleeping.AddComponent<LoadingAnim>().texts = new[] { "Sleeping.", "Sleeping..", "Sleeping..." };

        // Water: below height 0 energy, then health, drain and the water sound replaces the steps.
        Image faderRed = Img("FaderRed", canvas);
        faderRed.color = new Color(1, 0, 0, 0);
        WaterFX fx = player.AddComponent<WaterFX>();
        fx.tr = player.transform;
        fx.sndWaterFX = Sound("sndWaterFX", player.transform);
        fx.sndWaterFX.volume = 0;
        fx.sndSteps = Sound("sndSteps", player.transform);
        fx.sndDamage = Sound("sndWaterDamage", player.transform);
        fx.faderRed = faderRed.gameObject.AddComponent<Faderr>();

        // Weather: rain spells over the camera, a falling drop, bubbles on a random timer.
        GameObject weather = Obj("Weather", world);
        Rain rain = weather.AddComponent<Rain>();
        rain.trCamera = camera.transform;
        rain.prain = Add<ParticleSystem>("RainParticles", weather.transform);
        rain.prain2 = Add<ParticleSystem>("RainSplashes", weather.transform);
        rain.aus = weather.AddComponent<AudioSource>();
        weather.AddComponent<RandomRain>();
        Obj("RainDrop", new Vector3(0, 10, 0), weather.transform).AddComponent<RainP>();
        Obj("Bubbles", new Vector3(5, -21, 5), world, typeof(ParticleSystem)).AddComponent<REmitter>();

        // HUD: days survived on the lose screen, the stats grid in the inventory, a phrase, a resource bar.
        Label("TextSurvived", gc.ScreenLose.transform).gameObject.AddComponent<TextDaySurvival>().days = dayNight;
        InfoGrid info = Panel("InfoGrid", inventory).AddComponent<InfoGrid>();
        info.Health = Label("Health", info.transform);
        info.Energy = Label("Energy", info.transform);
        info.Food = Label("Food", info.transform);
        info.Oxygen = Label("Oxygen", info.transform);
        info.Gold = Label("Gold", info.transform);
        playing.Find("BtnInventory").GetComponent<Button>().onClick.AddListener(info.UpdateStats);
        Label("HistoryPhrase", canvas, "Day one on the island: find water, food and a bed").gameObject.AddComponent<HistoryPhraseRemove>();
        HealthBarResources res = Panel("ResourceBar", playing).AddComponent<HealthBarResources>();
        res.ind = Img("Indicator", res.transform);
        res.bar = res.ind.gameObject;
        res.text = Label("Text", res.transform, "Resource");
    }
}
