// Unity's part: the level configuration and one builder per scene, holding the objects and the
// inspector values that the scripts read.
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using MadLevelManager;
using TDTK;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builders run inside Engine.Load, which awakes the behaviours they add only after the builder
/// returns, so the fields set right after each Add are in place when Awake runs.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// These are added to the configuration as group "Endless" after the ten levels and 99 gear
    /// maps, so they are its last five entries.
    /// </summary>
    public static readonly string[] Endless = { "Endless Easy", "Endless Nomal", "Endless Medium", "Endless Hard", "Endless Hell" };

    public static void Register()
    {
        // Order matters: MadLevelProfile treats only the first entry, "Level 01", as unlocked by
        // default, and GetNextLevelName takes the following name in the same group. ToString("00")
        // turns 7 into "07".
        MadLevel.configuration = Enumerable.Range(1, 10).Select(i => ("Level " + i.ToString("00"), "Level Group"))
            .Concat(Enumerable.Range(1, 99).Select(i => ("GearMap " + i.ToString("00"), "GearWorld")))
            .Concat(Endless.Select(name => (name, "Endless"))).ToList();
        Engine.RegisterScene("Start", Start);
        Engine.RegisterScene("LevelSelect", LevelSelect);
        Engine.RegisterScene("GearWorld", GearWorld);
        Engine.RegisterScene("Upgrade", Upgrade);
        Engine.RegisterScene("Loading", () => Add<StartLoading>("StartLoading"));
        // Every configured name, 10 + 99 + 5 = 114 in all, becomes a scene built by the same Level
        // builder.
        foreach (var level in MadLevel.configuration) Engine.RegisterScene(level.name, Level);
    }

    /// <summary>
    /// Passing active false keeps the object and its children out of Awake, Update and Show until
    /// SetActive(true) is called on it.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// AddComponent gives the component the object's name, so this name is also what Program's
    /// commands and Engine.Find match.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Obj(name, parent).AddComponent<T>();
    static Text Label(string name, GameObject parent) => Obj(name, parent).AddComponent<Text>();
    /// <summary>
    /// Adds a second component to c's object, so one name reaches both. A Button added this way
    /// makes Program check interactable before calling methods on that object.
    /// </summary>
    static T With<T>(Component c) where T : Component, new() => c.gameObject.AddComponent<T>();

    static void Start()
    {
        var config = Add<LevelConfig>("LevelConfig");
        // Ten entries of (3 + 4i, 2 + i) for i from 0: the first is (3, 2), the last (39, 11).
        config.ListConfig = Enumerable.Range(0, 10).Select(i => new Vector2(3 + 4 * i, 2 + i)).ToList();
        config.EndlessConfig = Enumerable.Range(1, 5).Select(i => new Vector2(10 * i, 5 * i)).ToList();
        var loading = Add<LoadingScene>("LoadingScene");
        // warpLoading starts inactive, so LoadingText under it is hidden from Show until
        // warpLoading is activated.
        loading.warpLoading = Obj("warpLoading", loading.gameObject, false);
        loading.LoadingText = Label("LoadingText", loading.warpLoading);
        var music = Add<BgMusic>("BgMusic");
        music.Music = With<AudioSource>(music);
        Add<GoogleControl>("GoogleControl");
        Add<LvManager>("LvManager");
        Add<AdsStart>("AdsStart");
        Add<FirstRun>("FirstRun");
        Add<NavControl>("NavControl");
        var audio = Add<MyAudioControl>("MyAudioControl");
        audio.MusicOn = Obj("MusicOn", audio.gameObject);
        audio.MusicOff = Obj("MusicOff", audio.gameObject);
        audio.SoundOn = Obj("SoundOn", audio.gameObject);
        audio.SoundOff = Obj("SoundOff", audio.gameObject);
        var playNow = Add<PlayNowControl>("PlayNowControl");
        playNow.MapTxt = With<Text>(playNow);
        var quests = Add<QuestControl>("QuestControl");
        quests.NumgearTxt = Label("NumgearTxt", quests.gameObject);
        quests.CollectText = Obj("CollectText", quests.gameObject);
        // Three quests with QuestID 0 to 2, each object holding QuestItem and a Button, with
        // Reward, Done and Go children named after it, such as Quest1Reward.
        quests.questItems = Enumerable.Range(0, 3).Select(i =>
        {
            var quest = Add<QuestItem>("Quest" + i, quests.gameObject);
            quest.QuestID = i;
            quest.QuestBtn = With<Button>(quest);
            quest.GearReward = Label("Quest" + i + "Reward", quest.gameObject);
            quest.DoneStatus = Obj("Quest" + i + "Done", quest.gameObject);
            quest.GoImage = Obj("Quest" + i + "Go", quest.gameObject);
            return quest;
        }).ToList();
        var packs = Add<LimitPackShop>("LimitPackShop");
        packs.ListPack = Enumerable.Range(0, 5).Select(i => Obj("Pack" + i, packs.gameObject)).ToList();
        Add<LimitPopup>("LimitPopup");
        var packEnd = Add<PackEnd>("PackEnd");
        packEnd.PriceText = With<Text>(packEnd);
        var cash = Add<CashShopIap>("CashShopIap");
        // Four items with ItemShopID 0 to 3 and IapId gear_pack_1 to gear_pack_4;
        // CashShopIap.BuyBtn finds an item by its ItemShopID and buys its IapId.
        cash.ListItem = Enumerable.Range(0, 4).Select(i =>
        {
            var item = Add<NewShopItem>("ShopItem" + i, cash.gameObject);
            item.ItemShopID = i;
            item.IapId = "gear_pack_" + (i + 1);
            return item;
        }).ToList();
    }

    static void LevelSelect()
    {
        var control = Add<MyLvControl>("MyLvControl");
        control._bar = With<ScrollRect>(control);
        control.QuickText = Label("QuickText", control.gameObject);
        // One item per "Level Group" name, in configuration order.
        control.ListItem = MadLevel.GetAllLevelNames(MadLevel.Type.Level, "Level Group").Select(level =>
        {
            // Substring(6) drops "Level ": "Level 07" gives LevelItem07, whose children are
            // LevelItem07Star1 and so on.
            string name = "LevelItem" + level.Substring(6);
            var item = Add<MyLevelItem>(name, control.gameObject);
            item.ItemBtn = With<Button>(item);
            item.TweenMove = item.Tweenclick = With<DOTweenAnimation>(item);
            item.Star1 = Obj(name + "Star1", item.gameObject);
            item.Star2 = Obj(name + "Star2", item.gameObject);
            item.Star3 = Obj(name + "Star3", item.gameObject);
            item.LockObject = Obj(name + "Lock", item.gameObject);
            item.LevelText = Label(name + "Text", item.gameObject);
            return item;
        }).ToList();
        Add<NavControl>("NavControl");
    }

    static void GearWorld()
    {
        var control = Add<GearWorldControl>("GearWorldControl");
        control._bar = With<ScrollRect>(control);
        // GearItem01 to GearItem99, one per gear map: i = 1 gives LvGear 110, LvHp 3 and LvShield
        // 2, and i = 99 gives 1090, 101 and 100.
        control.ListItem = Enumerable.Range(1, 99).Select(i =>
        {
            string name = "GearItem" + i.ToString("00");
            var item = Add<GearWorldItem>(name, control.gameObject);
            item.LvGear = 100 + 10 * i;
            item.LvHp = 2 + i;
            item.LvShield = 1 + i;
            item.ItemBtn = With<Button>(item);
            item.Tweener1 = item.TweenerScale = With<DOTweenAnimation>(item);
            item.Flag = Obj(name + "Flag", item.gameObject);
            item.MainObject = Obj(name + "Main", item.gameObject);
            item.LevelText = Label(name + "Text", item.gameObject);
            return item;
        }).ToList();
        Add<NavControl>("NavControl");
    }

    static void Upgrade()
    {
        var shop = Add<ShopControl>("ShopControl");
        shop._scroll = With<ScrollRect>(shop);
        shop.CoinText = Label("CoinText", shop.gameObject);
        // Eight tabs, Tab0 to Tab7, each with a Button and an active hover child.
        shop.NavList = Enumerable.Range(0, 8).Select(i =>
        {
            var tab = Add<ShopList>("Tab" + i, shop.gameObject);
            tab._button = With<Button>(tab);
            tab.hoverItem = Obj("Tab" + i + "Hover", tab.gameObject);
            return tab;
        }).ToList();
        // Eight tower entries, Tower0 to Tower7, each with a Button and level, price and damage
        // labels.
        shop.ContentList = Enumerable.Range(0, 8).Select(i =>
        {
            var tower = Add<TowerShop>("Tower" + i, shop.gameObject);
            tower.Btn1 = With<Button>(tower);
            tower.LvText = Label("Tower" + i + "Lv", tower.gameObject);
            tower.PriceText1 = Label("Tower" + i + "Price", tower.gameObject);
            tower.DamageTxt = Label("Tower" + i + "Damage", tower.gameObject);
            return tower;
        }).ToList();
        Add<NavControl>("NavControl");
    }

    static void Level()
    {
        var spawn = Add<SpawnManager>("SpawnManager");
        // Runner and Tank start inactive, so they are never awoken and Show does not list them;
        // the sub waves only refer to them.
        GameObject runner = Obj("Runner", spawn.gameObject, false), tank = Obj("Tank", spawn.gameObject, false);
        GameObject path = Obj("Path", spawn.gameObject);
        // For wave i the runner gets HP 100 + 50i, the tank HP 300 + 100i and shield 20 + 10i, and
        // the first resource gain is 15 + 5i: wave 2 gives 200, 500, 40 and 25.
        spawn.waveList = Enumerable.Range(0, 3).Select(i => new Wave
        {
            rscGainList = new List<int> { 15 + 5 * i, 5 },
            subWaveList = new List<SubWave>
            {
                new SubWave { unit = runner, path = path, overrideHP = 100 + 50 * i, overrideShield = 0, overrideMoveSpd = 3 },
                new SubWave { unit = tank, path = path, overrideHP = 300 + 100 * i, overrideShield = 20 + 10 * i, overrideMoveSpd = 1.5f },
            },
        }).ToList();
        // Two settings: i = 1 gives HP minValue 100 with incMultiplier 0.5, shield 10 with 0.2,
        // and speed 2. i = 2 doubles those four values and gives speed 3, and devMultiplier stays
        // 0.
        spawn.waveGenerator.unitSettingList = Enumerable.Range(1, 2).Select(i => new ProceduralUnitSetting
        {
            HP = new ProceduralVariable { minValue = 100 * i, incMultiplier = 0.5f * i },
            shield = new ProceduralVariable { minValue = 10 * i, incMultiplier = 0.2f * i },
            speed = new ProceduralVariable { minValue = 1 + i },
        }).ToList();
        Add<GameControl>("GameControl");
        Add<WaveCheck>("WaveCheck");

        var canvas = Add<VictoryCanvas>("VictoryCanvas");
        GameObject root = canvas.gameObject;
        // All five canvases start inactive, so the labels under them are hidden from Show until
        // one is activated.
        canvas.VicCanvas = Obj("VicCanvas", root, false);
        canvas.GearCanvas = Obj("GearCanvas", root, false);
        canvas.EndLessCanvas = Obj("EndLessCanvas", root, false);
        canvas.LoseCanvas = Obj("LoseCanvas", root, false);
        canvas.PauseCanvas = Obj("PauseCanvas", root, false);
        // The stars are inactive themselves, so activating VicCanvas alone leaves all three
        // hidden.
        canvas.StarList = Enumerable.Range(1, 3).Select(i => Obj("Star" + i, canvas.VicCanvas, false)).ToList();
        canvas.RewardText = Label("RewardText", canvas.VicCanvas);
        canvas.LevelText = Label("LevelText", canvas.VicCanvas);
        canvas.LevelTextlose = Label("LevelTextlose", canvas.LoseCanvas);
        canvas.LevelTextGear = Label("LevelTextGear", canvas.GearCanvas);
        canvas.currentWave = Label("currentWave", canvas.EndLessCanvas);
        canvas.bestWave = Label("bestWave", canvas.EndLessCanvas);
        canvas.gearReward = Label("gearReward", canvas.EndLessCanvas);
        // AdsText and X2Obj hang directly under the root and start active.
        canvas.AdsText = Obj("AdsText", root);
        canvas.X2Obj = Obj("X2Obj", root);

        var map = Add<ReOrder>("Map");
        // Tiles Tile0 to Tile2 under Map sit at x 0, 1 and 2 with z 0.5, 1.2 and 2.
        float[] depths = { 0.5f, 1.2f, 2f };
        for (int i = 0; i < depths.Length; i++)
            Add<SpriteRenderer>("Tile" + i, map.gameObject).transform.position = new Vector3(i, 0, depths[i]);
        // Creep has only its Transform, at (4, 2, 0), and is handed to the Shadow object's
        // ShadowCreep as FatherShadow.
        var creep = Obj("Creep");
        creep.transform.position = new Vector3(4, 2, 0);
        Add<ShadowCreep>("Shadow").FatherShadow = creep;
        Add<MainTowerLevel>("MainTowerLevel");
    }
}
