using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game scene from the game's own classes, as the engine loads it: every object is made
/// and its inspector fields set while its root is inactive, then the roots wake in order, so that
/// each Awake and Start finds what it reads.
/// </summary>
public static class GameScene
{
    static readonly List<GameObject> roots = new List<GameObject>();

    static GameObject Node(string name, Transform parent = null, params Type[] types)
    {
        var go = new GameObject(name, types);
        if (parent == null)
        {
            go.SetActive(false);
            roots.Add(go);
        }
        else go.transform.SetParent(parent, false);
        return go;
    }

    static GameObject Prefab(string name)
    {
        var go = new GameObject(name);
        EngineHost.MarkPrefab(go);
        return go;
    }

    /// <summary>Adds a component and sets its fields from name and value pairs.</summary>
    static T Add<T>(GameObject go, params object[] fields) where T : Component
    {
        var c = go.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2) EngineHost.SetField(c, (string)fields[i], fields[i + 1]);
        return c;
    }

    static Text Label(string name, Transform parent) { return Node(name, parent, typeof(RectTransform)).AddComponent<Text>(); }

    static Image Picture(string name, Transform parent) { return Node(name, parent, typeof(RectTransform)).AddComponent<Image>(); }

    static Button Press(string name, Transform parent = null) { return Node(name, parent, typeof(RectTransform)).AddComponent<Button>(); }

    static GameObject BallPrefab()
    {
        var ball = Prefab("Ball");
        ball.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        ball.AddComponent<SphereCollider>();
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<MeshRenderer>();
        ball.AddComponent<BallController>();
        return ball;
    }

    /// <summary>The disc's radius is 1.2, inside the ring of pre-placed balls at 1.41.</summary>
    static GameObject StagePrefab()
    {
        var stage = Prefab("Stage");
        var target = Node("Target", stage.transform);
        target.transform.localScale = new Vector3(2.4f, 2.4f, 2.4f);
        target.AddComponent<MeshRenderer>();
        target.AddComponent<SphereCollider>();
        target.AddComponent<Rigidbody>().isKinematic = true;
        var target2 = Node("Target2", stage.transform);
        Add<StageData>(stage,
            "autoRotation", target.AddComponent<AutoRotationForKinematic>(),
            "autoRotation2", target2.AddComponent<AutoRotationForKinematic>());
        return stage;
    }

    static GameObject SkinButtonPrefab()
    {
        var button = Prefab("BallSkinButton");
        button.AddComponent<Button>();
        var ballUI = Node("BallUI", button.transform);
        Add<BallSkinButton>(button,
            "ballImage", Picture("BallImage", ballUI.transform),
            "ballValueText", Label("BallValue", button.transform),
            "priceText", Label("Price", button.transform),
            "lockImage", Picture("LockImage", button.transform),
            "ballUI", ballUI);
        return button;
    }

    static GameObject DebugButtonPrefab()
    {
        var button = Prefab("DebugButton");
        button.AddComponent<Button>();
        Add<DebugButton>(button, "DebugButtonText", Label("Label", button.transform));
        return button;
    }

    static Material Sky(string name)
    {
        var sky = new Material(Shader.Find("Skybox/Gradient")) { name = name };
        sky.SetColor("_Color1", Color.white);
        sky.SetColor("_Color2", new Color(0.3f, 0.6f, 1f));
        return sky;
    }

    /// <summary>Loads the scene into the engine's world and wakes it.</summary>
    public static void Load()
    {
        roots.Clear();
        EngineHost.RegisterLayer("StuckArrow");
        var ballShader = EngineHost.RegisterShader("Standard");
        EngineHost.RegisterShader("Skybox/Gradient");
        for (int i = 1; i <= 10; i++)
        {
            EngineHost.RegisterResource("Materials/Ball/Ball" + i, new Material(ballShader) { name = "Ball" + i });
            EngineHost.RegisterResource("Images/Skin/Ball" + i, new Sprite { name = "Ball" + i });
        }
        EngineHost.RegisterResource("Prefabs/Skin/BallSkinButton", SkinButtonPrefab());
        var ballPrefab = BallPrefab();
        var stagePrefab = StagePrefab();
        var debugButtonPrefab = DebugButtonPrefab();

        var context = Node("GameContext");
        var gameData = Node("GameData").AddComponent<GameData>();
        Add<SaveDataManager>(Node("SaveDataManager"), "gameData", gameData);
        var debugCanvas = Node("DebugCanvas");
        Add<DebugManager>(Node("DebugManager"), "debugMenu", debugCanvas);
        Node("StateManager").AddComponent<StateManager>();
        Node("TouchManager").AddComponent<TouchManager>();
        Node("AdManager").AddComponent<AdManager>();
        var appLovin = Node("ApplovinAdsContinueReward").AddComponent<AppLovinAdsManager>();
        var unityAds = Node("UnityAdsManager").AddComponent<UnityAdsManager>();
        var targetColor = Node("TargetColorController").AddComponent<TargetColorController>();
        var stageLogic = Add<StageLogic>(Node("StageLogic"), "gameData", gameData);
        var progress = Node("StageProgressUI", null, typeof(RectTransform));
        var stageProgressUI = Add<StageProgressUI>(progress, "gameData", gameData, "stageLogic", stageLogic,
            "currentStage", Label("CurrentStage", progress.transform), "nextStage", Label("NextStage", progress.transform),
            "gaugeImage", Picture("Gauge", progress.transform), "beginGaugeImage", Picture("GaugeBegin", progress.transform),
            "endGaugeImage", Picture("GaugeEnd", progress.transform), "remainNumText", Label("RemainNum", progress.transform));
        var stageRoot = Node("StageRoot");
        var ballRoot = Node("BallRoot");
        var stageCreator = Add<StageCreator>(Node("StageCreator"), "stages", new[] { stagePrefab }, "stageRoot", stageRoot,
            "ballRoot", ballRoot, "arrowPrefab", ballPrefab, "targetColorController", targetColor, "gameData", gameData);
        var stageController = Add<StageController>(Node("StageController"), "stageCreator", stageCreator,
            "targetColorController", targetColor);
        var ballSkinController = Node("BallSkinController").AddComponent<BallSkinController>();
        var ballSpawner = Add<BallSpawner>(Node("BallSpawner"), "ballPrefab", new[] { ballPrefab },
            "ballSkinController", ballSkinController, "parentObject", ballRoot.transform, "targetColorController", targetColor);
        EngineHost.SetField(ballSkinController, "targetColorController", targetColor);
        var ballShooter = Add<BallShooter>(Node("BallShooter"), "ballSpawner", ballSpawner, "gameData", gameData);
        Add<AutoBallSpawner>(Node("AutoBallSpawner"), "ballSpawner", ballSpawner, "gameData", gameData);
        var visual = Add<VisualController>(Node("VisualController"), "skybox", new[] { Sky("Skybox") },
            "colorSkyBox", Sky("ColorSkybox"), "stageLogic", stageLogic);
        var calculator = Add<WelcomeBackCalculator>(Node("WelcomeBackCalculator"), "gameData", gameData);
        var camera = Node("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();

        var title = Node("TitleView", null, typeof(RectTransform));
        var titleView = Add<TitleView>(title, "highScore", Label("HighScore", title.transform),
            "skinButton", Press("SkinButton", title.transform));
        var store = Node("StoreView", null, typeof(RectTransform));
        var storeView = Add<StoreView>(store, "coinNum", Label("CoinNum", store.transform),
            "backButton", Press("BackButton", store.transform), "gameData", gameData,
            "Content", Node("Content", store.transform, typeof(RectTransform)), "ballSkinController", ballSkinController);
        var welcome = Node("WelcomeBackView", null, typeof(RectTransform));
        var doubleButton = Press("CollectDoubleButton", welcome.transform);
        var welcomeBackView = Add<WelcomeBackView>(welcome, "collectButton", Press("CollectButton", welcome.transform),
            "collectDoubleButton", doubleButton, "collectDoubleButtonText", Label("CollectDoubleButtonText", doubleButton.transform),
            "earnedCoinText", Label("EarnedCoin", welcome.transform));
        var menuButton = Press("DebugMenuButton");
        Add<DebugView>(debugCanvas, "debugCanvas", debugCanvas, "backButton", Press("DebugBackButton", debugCanvas.transform),
            "debugButton", menuButton, "debugMenuButtonPrefab", debugButtonPrefab,
            "debugModeText", Label("DebugModeText", debugCanvas.transform),
            "Content", Node("DebugContent", debugCanvas.transform, typeof(RectTransform)));
        Add<DebugMenuButton>(menuButton.gameObject, "debugCanvas", debugCanvas, "debugButton", menuButton);
        var version = Node("VersionText", null, typeof(RectTransform));
        Add<DebugVersionText>(version, "versionText", version.AddComponent<Text>());
        var privacy = Press("PrivacyPolicyButton");
        Add<PrivacyPolicyButton>(privacy.gameObject, "privacyPolicyButton", privacy);

        var presenter = Add<GamePresenter>(Node("GamePresenter"), "gameData", gameData, "stageController", stageController,
            "ballShooter", ballShooter, "visualController", visual, "titleView", titleView, "storeView", storeView,
            "welcomeBackView", welcomeBackView, "welcomeBackCalculator", calculator,
            "appLovinAdsManager", appLovin, "unityAdsManager", unityAds);
        EngineHost.SetField(storeView, "gamePresenter", presenter);
        EngineHost.SetField(stageController, "gamePresenter", presenter);

        Add<GameContext>(context, "ballController", ballPrefab, "gameData", gameData, "gamePresenter", presenter,
            "stageProgressUI", stageProgressUI, "stageLogic", stageLogic, "stageController", stageController,
            "ballSpawner", ballSpawner, "ballShooter", ballShooter, "targetParent", stageRoot,
            "targetColorController", targetColor, "privacyPolicyButton", privacy.gameObject);

        // The store and the welcome-back dialog stay hidden until the presenter opens them.
        foreach (var root in roots)
            if (root != store && root != welcome) root.SetActive(true);
    }
}
