/*
 * The four scenes in build order, as the editor would have saved them: each object with the
 * scripts, inspector values and button listeners that the game's code expects. Every button
 * carries Clickable.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Advertise;
using Dordevel.Purchasing;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code, wiring scripts to each other through named fields. The
/// order of the AddScene calls in Register is the build order, so Engine.Start loads Loading first.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Both flags are read only when a builder runs, which happens when the scene loads, not at
    /// registration.
    /// </summary>
    private static bool sDebuggable;
    private static bool sClearSettings;

    public static void Register(bool debuggable, bool clearSettings)
    {
        // These must be set before Engine.Start, since the Loading and Menu builders read them at
        // load time.
        sDebuggable = debuggable;
        sClearSettings = clearSettings;
        // Each scene's index is its position here: Loading 0, Menu 1, Game 2, Test 3.
        // Engine.SceneIndex finds a scene by the name given here.
        Engine.AddScene("Loading", Loading);
        Engine.AddScene("Menu", Menu);
        Engine.AddScene("Game", Game);
        Engine.AddScene("Test", Test);
    }

    private static void Loading()
    {
        var loading = Node("Loading");
        Add<LoadingSceneController>(loading, ("clearSettings", sClearSettings));
        Add<AdManager>(loading, ("bannerId", "banner-unit"), ("fullScreenBannerId", "interstitial-unit"), ("unityAdId", "unity-game"));
        Add<Purchaser>(loading);
        Add<Sounder>(loading);
    }

    private static void Menu()
    {
        var controllers = Node("MenuController");
        // The MenuController instance is kept so that its methods can serve as button listeners
        // and its BalanceButton can be assigned below.
        var menu = Add<MenuController>(controllers, ("isDebuggable", sDebuggable));
        Add<BackTracker>(controllers);
        var ui = Add<MenuUIController>(controllers);
        Add<ShopController>(controllers);

        var canvas = Node("Canvas");
        var main = Node("MainPanel", canvas);
        var play = Node("Play", main);
        Add<LocalizedImage>(play, ("spriteKey", "play_btn"));
        // Press adds the Button, its listeners and a Clickable to the same node.
        Press<Button>(play, ui.OnPlayButttonClick);
        // Press returns the Button, so its gameObject becomes the parent of the localized label.
        Label("Label", Press<Button>(Node("MoreGames", main), menu.OnMoreGames).gameObject, "more_games");
        var noAds = Press<Button>(Node("NoAds", main), ui.ShowAdPurchaseDialog).gameObject;
        Label("Label", noAds, "ad");
        // BalanceButton is assigned directly rather than through Set, so it must be accessible
        // from here.
        menu.BalanceButton = Press<Button>(Node("Balance", main), menu.OnBalanceGame).gameObject;

        // The panel starts inactive. While a scene is building, Engine.Activate does nothing, and
        // Build wakes only objects active in the hierarchy, so the scripts under this panel get no
        // Awake or OnEnable until the panel is shown.
        var choose = Node("ChoosePanel", canvas, false);
        var modeButtons = new List<SwitchButton>();
        // This makes one button per GameMode value: _define.modesCount is 4 and GameMode has four
        // members, so i = 0 gives ONE_MAN and i = 3 gives FOUR_PEOPLE.
        for (int i = 0; i < _define.modesCount; i++)
        {
            var node = Node("Mode" + (i + 1), choose);
            var image = Add<Image>(node);
            var cost = Node("Cost", node);
            var mode = Add<ModeButton>(node, ("mode", (GameMode)i), ("costField", cost), ("costValue", Add<Text>(Node("Value", cost))));
            // The lambda captures mode, which is a fresh variable on every pass. Capturing i
            // instead would give every button i's final value, 4.
            var button = Press<SwitchButton>(node, () => ui.SwitchModeButtonClick(mode));
            // The switch button drives the same Image that was added to this node, so its two
            // sprites replace that image's sprite.
            button.image = image;
            // Set searches base types as well, so these two fields can be declared on SwitchButton
            // or on any of its bases.
            Set(button, ("generalState", new Sprite { name = "mode" }), ("pressedState", new Sprite { name = "mode_selected" }));
            modeButtons.Add(button);
        }
        Label("Label", Press<Button>(Node("Go", choose), menu.OnPlayGame).gameObject, "go");
        var stars = Add<Text>(Node("Stars", choose));

        var tint = Node("Tint", canvas, false);
        Add<Image>(tint);
        // The helper creates an inactive dialog whose "Text" child, a LocalizedText with an empty
        // key, becomes the dialog's selfText.
        var alert = AlertDialog<AlertDialog>("AlertDialog", canvas, "");
        // In the Menu scene, both dialogs' buttons also hide the dialog and the tint. The Game
        // scene's alert gets only OnOkClick.
        Press<Button>(Node("Ok", alert.gameObject), alert.OnOkClick, alert.Hide, () => ui.SetTintPanelVisibility(false));
        var offer = AlertDialog<AlertDialog>("ChooseDialog", canvas, "");
        Press<Button>(Node("Ok", offer.gameObject), offer.OnOkClick, offer.Hide, () => ui.SetTintPanelVisibility(false));
        Press<Button>(Node("Cancel", offer.gameObject), offer.OnCancelClick, offer.Hide, () => ui.SetTintPanelVisibility(false));

        // Set assigns these by field name at any access level. Each name must match a field on
        // MenuUIController or on one of its bases.
        Set(ui, ("menuPanel", main), ("choosePanel", choose), ("tint", tint), ("modeButtons", modeButtons), ("adPurchaseButton", noAds),
            ("simpleAlertDialog", alert), ("chooseAlertDialog", offer), ("playerStarsLabel", stars));
    }

    private static void Game()
    {
        Add<HitController>(Node("HitController"));

        var road = Node("Road");
        // There are two road parts, and the second starts at z = 40, the same point as spawnPoint.
        // deathPoint lies the same distance behind, at z = -40.
        var parts = new[] { Node("Road1", road), Node("Road2", road) }.Select(p => p.transform).ToArray();
        parts[1].localPosition = new Vector3(0f, 0f, 40f);
        // Each name must match a RoadController field exactly, spelling included, because Set
        // looks fields up by name.
        Add<RoadController>(road, ("spawnPoint", new Vector3(0f, 0f, 40f)), ("deathPoint", new Vector3(0f, 0f, -40f)), ("roadParts", parts),
            ("minRoadSpeed", 0.1f), ("maxRoadSpeed", 0.5f), ("accelerRatio", 0.5f), ("skeedRatio", 0.5f), ("isAccelerable", true));

        var ui = Node("UI");
        var gameUI = Add<GameUIController>(ui);
        var healthUI = Add<HealthUIController>(ui);
        // There are four bars, one per passenger slot. bars[i] goes to Passenger i's Healther
        // below, and HealthUIController gets their objects.
        var bars = new ImageSlider[4];
        for (int i = 0; i < bars.Length; i++)
        {
            var bar = Node("Health" + (i + 1), ui);
            Add<Image>(bar);
            var fill = Node("Fill", bar);
            // Right after this, the fill's RectTransform gets a size of 100 by 10. Because its
            // height is above 0, Host.Screen prints this width.
            Add<Image>(fill);
            ((RectTransform)fill.transform).sizeDelta = new Vector2(100f, 10f);
            // Both fields take Transforms, not Images: the bar node and its Fill child.
            bars[i] = Add<ImageSlider>(bar, ("backGround", bar.transform), ("fillImage", fill.transform));
        }
        Set(healthUI, ("healthBars", bars.Select(b => b.gameObject).ToArray()));

        var achive = Node("AchiveDialog", ui);
        var achiveView = Add<AchiveDialog>(achive, ("achiveText", Label("Text", achive, "")));

        var advert = AlertDialog<AdDialog>("AdDialog", ui, "watch_ad");
        var timer = Node("Timer", advert.gameObject);
        // The timer counts 5 and is built under the dialog's own Timer node, with a Circle image
        // and a Count text.
        Set(advert, ("timer", Add<ImageTimer>(timer, ("timerImage", Add<Image>(Node("Circle", timer))), ("timerText", Add<Text>(Node("Count", timer))), ("time", 5))));
        Press<Button>(Node("Watch", advert.gameObject), advert.OnOkClick);
        Press<Button>(Node("NoThanks", advert.gameObject), advert.OnCancelClick);

        // The result dialog starts inactive, with its labels and buttons under it.
        var result = Node("ResultDialog", ui, false);
        var resultView = Add<ResultDialog>(result, ("starsLabelText", Label("StarsLabel", result, "reward")),
            ("starsPerLevelEmpty", Add<Image>(Node("StarsEmpty", result))), ("starsPerLevelFilled", Add<Image>(Node("StarsFilled", result))),
            ("damageLabel", Label("DamageLabel", result, "result_dmg")), ("damagePerLevel", Add<Text>(Node("Damage", result))));
        Press<Button>(Node("Replay", result), resultView.OnOkClick);
        Press<Button>(Node("Menu", result), resultView.OnCancelClick);
        Press<Button>(Node("Share", result), resultView.OnShareButtonClick);

        // Unlike the Menu scene's alert, this one's Ok button calls only OnOkClick, and this scene
        // has no tint.
        var alert = AlertDialog<AlertDialog>("AlertDialog", ui, "");
        Press<Button>(Node("Ok", alert.gameObject), alert.OnOkClick);
        Set(gameUI, ("achiveView", achiveView), ("advertDialog", advert), ("resultDialog", resultView), ("alertDialog", alert));

        var tutorial = Node("Tutorial");
        var arrow = Node("Arrow", tutorial, false);
        Add<Image>(arrow).sprite = new Sprite { name = "arrow" };
        var counter = Label("Counter", tutorial, "");
        // The counter is deactivated after creation. During the build this only clears its active
        // flag, so its label is not woken.
        counter.gameObject.SetActive(false);
        Add<TutorialController>(tutorial, ("arrow", Add<Animator>(arrow)), ("counterLabel", counter), ("counterValue", 3));

        var car = Node("Car");
        car.tag = _define.carTag;
        // The mesh order is default, right, left, back, front, and the fields below use indices 0
        // through 4 in that order.
        var meshes = new[] { "car", "car_right_hit", "car_left_hit", "car_back_hit", "car_front_hit" }.Select(n => new Mesh { name = n }).ToArray();
        Add<MeshReplacer>(car, ("meshFilter", Add<MeshFilter>(car)), ("defaultMesh", meshes[0]), ("rightHitMesh", meshes[1]), ("leftHitMesh", meshes[2]),
            ("backHitMesh", meshes[3]), ("forwardHitMesh", meshes[4]));
        Add<AudioSource>(car, ("clip", Resources.Load<AudioClip>("Audio/car3")), ("loop", true), ("playOnAwake", false));
        var carObj = Add<Car>(car);
        var saloon = Node("Saloon", car);
        saloon.tag = _define.saloonTag;
        // The Saloon collider sits on a child of the car and carries _define.saloonTag.
        Add<Collider>(saloon);
        var passengers = new Passenger[4];
        for (int i = 0; i < passengers.Length; i++)
        {
            var passenger = Node("Passenger" + (i + 1), car);
            Add<Animator>(passenger);
            Add<Healther>(passenger, ("bar", bars[i]));
            var hips = Node("Hips", passenger);
            // Select's index becomes the PartType, so the names must keep the enum's order: Spine
            // is SPINE (0) and RightLeg is RIGHT_LEG (5).
            var bodyParts = new[] { "Spine", "Head", "LeftArm", "RightArm", "LeftLeg", "RightLeg" }.Select((name, type) =>
            {
                var part = Node(name, hips);
                Add<Collider>(part);
                return Add<BodyPart>(part, ("type", (PartType)type));
            }).ToArray();
            // The Rigidbody on Hips is the parent of every body-part collider. Engine.Physics
            // sends OnCollisionEnter to each collider under a pushed body, so each BodyPart script
            // of this passenger receives the crash. Blood starts inactive.
            passengers[i] = Add<Passenger>(passenger, ("hipsBone", Add<Rigidbody>(hips)), ("bodyParts", bodyParts), ("blood", Node("Blood", passenger, false)));
        }

        var controller = Node("GameController");
        // The road controller is fetched from the Road node built earlier in this method, so Road
        // must be created before this line.
        Add<GameController>(controller, ("carObj", carObj), ("passObjs", passengers), ("road", road.GetComponent<RoadController>()));
        Add<BackTracker>(controller);
    }

    private static void Test()
    {
        var balance = Node("Balance");
        var controller = Add<BalanceController>(balance, ("dataText", Add<Text>(Node("Data", balance))), ("labelText", Add<Text>(Node("Label", balance))));
        // mPlayButton is assigned directly, so this field must be accessible from here.
        controller.mPlayButton = Press<Button>(Node("Play", balance), controller.Play).gameObject;
        Press<Button>(Node("Back", balance), controller.OnBackToMenu);
    }

    /// <summary>
    /// The parent is attached before SetActive, so an inactive parent leaves the node inactive in
    /// the hierarchy.
    /// </summary>
    private static GameObject Node(string name, GameObject parent = null, bool active = true)
    {
        var node = new GameObject(name);
        if (parent != null)
            node.transform.parent = parent.transform;
        node.SetActive(active);
        return node;
    }

    /// <summary>
    /// During a build, Engine.Added does not wake a new component. Build wakes the components only
    /// after the builder returns, so every field set here and later in the builder is in place
    /// before Awake runs.
    /// </summary>
    private static T Add<T>(GameObject node, params (string field, object value)[] values) where T : Component, new()
    {
        var component = node.AddComponent<T>();
        Set(component, values);
        return component;
    }

    /// <summary>Sets inspector values at any access level, as the editor's serializer does.</summary>
    private static void Set(object target, params (string field, object value)[] values)
    {
        // For each name, the search starts at the runtime type and climbs base types until one
        // declares the field. If no type in the chain declares it, the climb reaches null and the
        // next GetField call throws a NullReferenceException.
        foreach (var (field, value) in values)
        {
            var type = target.GetType();
            while (type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) == null)
                type = type.BaseType;
            type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).SetValue(target, value);
        }
    }

    private static LocalizedText Label(string name, GameObject parent, string key)
    {
        // Every label is its own child node holding a LocalizedText with the given key.
        return Add<LocalizedText>(Node(name, parent), ("key", key));
    }

    private static T Press<T>(GameObject node, params UnityAction[] onClick) where T : Button, new()
    {
        var button = Add<T>(node);
        foreach (var listener in onClick)
            button.onClick.AddListener(listener);
        // Every button gets a Clickable next to it.
        Add<Clickable>(node);
        return button;
    }

    /// <summary>
    /// The constraint names global::AlertDialog because this method's own name hides the type.
    /// </summary>
    private static T AlertDialog<T>(string name, GameObject parent, string key) where T : global::AlertDialog, new()
    {
        // The dialog node always starts inactive, whatever the caller needs.
        var node = Node(name, parent, false);
        return Add<T>(node, ("selfText", Label("Text", node, key)));
    }
}
