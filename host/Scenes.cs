// Builds each scene in code with the inspector values that the game's scripts read, as the Unity
// editor's scene files would. Names are those the code loads.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each builder makes a fresh UI Root holding the UI, then fills the public fields the game's
/// scripts read. World objects such as the camera and the picker are created at the root.
/// </summary>
static class Scenes
{
    public static void Register()
    {
        // These keys are the strings the game loads by, spelling included.
        Driver.RegisterScene("loading", Loading);
        Driver.RegisterScene("MainMenu", MainMenu);
        Driver.RegisterScene("SelectLevel", SelectLevel);
        Driver.RegisterScene("LinkScence", LinkScence);
        Driver.RegisterScene("playGame", PlayGame);
        // The Example scene holds nothing but one object carrying the Example component.
        Driver.RegisterScene("Example", () => Build.Obj("Example").AddComponent<Example>());
        Driver.RegisterScene("gameControl", GameControl);
        // Level prefabs and preview textures are registered alongside the scenes, so any scene can
        // load them.
        Levels.Register();
    }

    static GameObject MusicPrefab()
    {
        // The music object comes from a factory given to Driver.Prefab and is handed to the
        // loading script as music_prefab.
        return Driver.Prefab(() =>
        {
            GameObject music = Build.Obj("music");
            soundControl sound = music.AddComponent<soundControl>();
            sound.menu_background = new AudioClip { name = "menu_background" };
            sound.successClip = new AudioClip { name = "success" };
            sound.loseClip = new AudioClip { name = "lose" };
            return music;
        });
    }

    static void Loading()
    {
        Transform ui = Build.UIRoot().transform;
        loading boot = Build.Obj("loading", ui).AddComponent<loading>();
        boot.music_prefab = MusicPrefab();
        boot.gplogo = Build.Obj("gplogo", ui);
        boot.gplogo.AddComponent<UISprite>().spriteName = "gplogo";
        // Build.Tween leaves this fade disabled. Its onFinished delegate, to gpLogoend, can only
        // fire once the tween has been enabled.
        Build.Tween<TweenAlpha>(boot.gplogo, 1).onFinished.Add(new EventDelegate(boot, "gpLogoend"));
        // The second logo starts inactive. Its fade ends in loogend.
        boot.logo = Build.Inactive(Build.Obj("logo", ui));
        boot.logo.AddComponent<UISprite>().spriteName = "logo";
        Build.Tween<TweenAlpha>(boot.logo, 1).onFinished.Add(new EventDelegate(boot, "loogend"));
    }

    static GameObject OptionPanel(string name, Transform parent)
    {
        // The panel starts inactive at zero scale. Its disabled tween grows it to full size once
        // it is played.
        GameObject panel = Build.Inactive(Build.Obj(name, parent));
        panel.transform.localScale = Vector3.zero;
        TweenScale scale = Build.Tween<TweenScale>(panel, 0.3f);
        scale.from = Vector3.zero;
        scale.to = new Vector3(1, 1, 1);
        return panel;
    }

    static void MainMenu()
    {
        Transform ui = Build.UIRoot().transform;
        UIMainMenu menu = Build.Obj("UIMainMenu", ui).AddComponent<UIMainMenu>();
        Transform main = Build.Obj("mainPanel", ui).transform;
        GameObject options = OptionPanel("optionPanel", ui);
        // Index 0 is the main panel and 1 the options panel.
        menu.UI_panel = new[] { main.gameObject, options };

        Build.Obj("title", main).AddComponent<UISprite>().spriteName = "title";
        main.Find("title").gameObject.AddComponent<languageSprite>();
        // The label starts empty, and the language component carries one string per language.
        language text = Build.Label("welcome", main, "").gameObject.AddComponent<language>();
        text._default = "Guide the cube to the exit";
        text.Japanese = "キューブを出口へ導こう";
        text.Korean = "큐브를 출구로 안내하세요";
        text.French = "Guidez le cube vers la sortie";
        text.Devin = "Führe den Würfel zum Ausgang";
        text.Russian = "Приведи куб к выходу";
        text.Portuguese = "Leve o cubo até a saída";
        text.Spanish = "Lleva el cubo a la salida";

        // With no argument the button is named after its handler, so the host's "click btn_Play"
        // finds it.
        Build.Button(main, menu, "btn_Play");
        Build.Button(main, menu, "btn_Option");
        Build.Button(main, menu, "btn_Rate");
        Build.Button(main, menu, "btn_Share");
        menu.btn_removeAD = Build.Button(main, menu, "btn_RemoveADS");
        // The id is appended to the name and passed as the argument, making btn_BuyTips1 through
        // btn_BuyTips3.
        for (int id = 1; id <= 3; id++) Build.Button(main, menu, "btn_BuyTips", id);
        // Music is first and Sound second in Btns.
        menu.Btns = new[] { Build.Button(main, menu, "btn_Music"), Build.Button(main, menu, "btn_Sound") };
        Build.Button(options.transform, menu, "closeOption");

        // The IAP receiver gets the same remove-ads button object the menu holds.
        success receiver = Build.Obj("IAP", ui).AddComponent<success>();
        receiver.btn_removeAD = menu.btn_removeAD;

        GameObject eye = Build.Obj("Main Camera");
        eye.AddComponent<cameraAspect>().mainCamera = eye.AddComponent<Camera>();
        // These three objects carry the scenery components the host marks with "~".
        Scenery(ui);
    }

    static void Scenery(Transform ui)
    {
        GameObject sea = Build.Obj("background", ui);
        Material water = new Material { name = "water" };
        sea.AddComponent<MeshRenderer>().material = water;
        UVanimation flow = sea.AddComponent<UVanimation>();
        flow._uv = water;
        flow.uvAnimationRate = new Vector2(0, 0.5f);
        flow.LimitCount = 1;
        Build.Obj("sun", ui, 300, 200).AddComponent<UVrotation>()._vector3 = new Vector3(0, 0, 1);
        GameObject cloud = Build.Obj("cloud", ui, 0, -600);
        cloud.AddComponent<UISprite>().spriteName = "cloud";
        // The cloud starts 600 below centre with a drift vector of (0, -20, 0).
        cloud.AddComponent<moveSprite>()._forward = new Vector3(0, -20, 0);
    }

    static void SelectLevel()
    {
        Transform ui = Build.UIRoot().transform;
        UISelectLevel select = Build.Obj("UISelectLevel", ui).AddComponent<UISelectLevel>();
        GameObject list = Build.Obj("scrollview", ui);
        select.scrollview = list.AddComponent<UIScrollView>();
        // Sixty entries, with allLevel[i-1] holding level i's onPress child, not the level object.
        select.allLevel = new GameObject[60];
        for (int i = 1; i <= 60; i++)
        {
            // Each entry sits 74 below the last, so level 3 is at y -148.
            GameObject level = Build.Obj("level" + i, list.transform, 0, -(i - 1) * 74);
            level.AddComponent<clickLevel>().levelID = i;
            level.AddComponent<UILabel>().text = i.ToString();
            // The 0.5 red channel makes the host describe every level label as grey.
            level.GetComponent<UILabel>().color = new Color(0.5f, 0.5f, 0.5f);
            Build.Obj("lock", level.transform).AddComponent<UISprite>().spriteName = "lock";
            // onPress starts inactive, while lock is always created active.
            select.allLevel[i - 1] = Build.Inactive(Build.Obj("onPress", level.transform));
            select.allLevel[i - 1].AddComponent<UISprite>().spriteName = "onPress";
        }
        select.showImages = Build.Obj("preview", ui);
        select.ss = select.showImages.AddComponent<SpriteRenderer>();
        // The preview sprite covers the whole 64×64 texture with a centred pivot.
        select.ss.sprite = Sprite.Create(Build.Texture("preview"), new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f));
        select.uit = Build.Obj("frame", ui).AddComponent<UITexture>();
        Build.Button(ui, select, "btn_MainMenu");
        Build.Button(ui, select, "btn_PlayGame");
    }

    static void LinkScence()
    {
        Transform ui = Build.UIRoot().transform;
        linkScence link = Build.Obj("linkScence", ui).AddComponent<linkScence>();
        // The host shows this slider as "bar" with two decimals.
        link.loading = Build.Obj("loadingBar", ui).AddComponent<UISlider>();
    }

    /// <summary>
    /// Entry i pairs with propID i+1. PropPrefab tags ids 4, 5 and 6 as jump and the two whirls,
    /// matching the last three names.
    /// </summary>
    static readonly string[] propNames = { "changeDirection", "noChangeDirection", "split", "jump", "anticlockWiseWhirl", "clockWiseWhirl" };

    static void PlayGame()
    {
        Transform ui = Build.UIRoot().transform;
        UIPlayGame game = Build.Obj("UIPlayGame", ui).AddComponent<UIPlayGame>();
        UIplaygameData data = Build.Obj("UIplaygameData", ui).AddComponent<UIplaygameData>();

        GameObject options = OptionPanel("gameOptionPanel", ui);
        // The success panel starts hidden. Its pop-in is the one tween here left enabled, and it
        // calls SuccessEnd when it finishes.
        GameObject won = Build.Inactive(Build.Obj("successPanel", ui));
        TweenScale popIn = Build.Tween<TweenScale>(won, 0.3f);
        popIn.from = Vector3.zero;
        popIn.enabled = true;
        popIn.onFinished.Add(new EventDelegate(game, "SuccessEnd"));
        game.LevelLabel = Build.Label("LevelLabel", won.transform, "").gameObject;
        Build.Button(won.transform, game, "btn_NextLevel");
        Build.Button(won.transform, game, "btn_BackSelectLevel");
        GameObject pause = OptionPanel("pausePanel", ui);
        // The arguments 0 and 2 appended to these buttons equal the positions of gameOptionPanel
        // and pausePanel in _UIPanel.
        Build.Button(pause.transform, game, "btn_closeGameOption", 2);
        Build.Button(pause.transform, game, "btn_BackSelectLevel");
        // The shop waits 800 below with its collider off. Its slide runs from there to the centre.
        GameObject shop = Build.Obj("tipsShop", ui, 0, -800);
        TweenPosition slide = Build.Tween<TweenPosition>(shop, 0.3f);
        slide.from = new Vector3(0, -800, 0);
        slide.to = Vector3.zero;
        Build.Box(shop).enabled = false;
        Build.Button(shop.transform, game, "btn_BuyTips");
        Build.Button(shop.transform, game, "tweenCloseTips");
        GameObject tutorial = Build.Inactive(Build.Obj("tutorialPanel", ui));
        // The order is options, success, pause, shop, tutorial, at indices 0 to 4.
        game._UIPanel = new[] { options, won, pause, shop, tutorial };

        game.Btns = new[] { Build.Button(options.transform, game, "btn_Music"), Build.Button(options.transform, game, "btn_Sound") };
        Build.Button(options.transform, game, "btn_closeGameOption", 0);
        Build.Button(ui, game, "btn_gameOption", 0);
        Build.Button(ui, game, "btn_gameOption", 2);
        Build.Button(ui, game, "tweenOpenTips");
        game.btnRemoveAD = Build.Button(ui, game, "btn_RemoveADS");

        // The start panel slides down to -300. The stop panel starts at -300, and its tween also
        // begins there.
        GameObject starting = Build.Obj("startPanel", ui);
        TweenPosition away = Build.Tween<TweenPosition>(starting, 0.3f);
        away.to = new Vector3(0, -300, 0);
        Build.Button(starting.transform, game, "btn_StartUP");
        GameObject stopping = Build.Obj("stopPanel", ui, 0, -300);
        TweenPosition back = Build.Tween<TweenPosition>(stopping, 0.3f);
        back.from = new Vector3(0, -300, 0);
        Build.Button(stopping.transform, game, "btn_Stop");
        // Index 0 is the start panel and 1 the stop panel.
        game.btnPanel = new[] { starting, stopping };

        // Seven slots: the six prop buttons, then the light button at index 6.
        game.propBtn = new GameObject[7];
        for (int i = 0; i < 6; i++)
        {
            // The name is given explicitly, so these buttons are named "split", "jump" and so on,
            // yet each calls btn_changeDirection with its own index. They are parked at y -1000.
            GameObject button = Build.Button(propNames[i], ui, game, "btn_changeDirection", i);
            button.transform.localPosition = new Vector3(0, -1000, 0);
            Build.Tween<TweenPosition>(button, 0.2f);
            // The count label starts at "0" and is shown as, for example, "split/Label".
            Build.Label("Label", button.transform, "0");
            button.AddComponent<VirtualDirection>().propID = i + 1;
            game.propBtn[i] = button;
        }
        // Build.Button first sets normalSprite to "btn_light". It is then replaced by "light_1".
        game.btn_light = Build.Button("btn_light", ui, game, "btn_gameTips");
        game.btn_light.GetComponent<UIButton>().normalSprite = "light_1";
        game.btn_light.AddComponent<changelight>()._changeTime = 0.5f;
        data._lightLable = Build.Label("Label", game.btn_light.transform, "");
        game.propBtn[6] = game.btn_light;

        // Only the first introduction button sits on screen. The other five are parked at (1000,
        // 100, 100). The host prints their positions.
        data.btn_introduction = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            data.btn_introduction[i] = Build.Button(tutorial.transform, data, "introductionBtn_" + (i + 1));
            data.btn_introduction[i].transform.localPosition = i == 0 ? new Vector3(-420, -300, -28) : new Vector3(1000, 100, 100);
        }
        // closeTips0 starts active and closeTips1 inactive.
        data.closeTips = new[] { Build.Obj("closeTips0", tutorial.transform), Build.Inactive(Build.Obj("closeTips1", tutorial.transform)) };
        data.oneStepProp = new List<GameObject>();
        data.localPositiony = new float[0];
        // The data script gets its own player prefab, separate from the one the game spawns.
        data.animationClone = Levels.Player("animationClone");

        // The picker stays at its parked spot off the board.
        game.VirtualDirectionKey = Levels.Picker();
        game.playerPrefab = Levels.Player("animation");
        game.propPrefab = new GameObject[6];
        for (int i = 0; i < 6; i++) game.propPrefab[i] = Levels.PropPrefab(propNames[i], i + 1);
        game.players = new List<GameObject>();
        game.m_virtualPropKey = new List<GameObject>();
        game.m_linshiWhiteCube = new List<GameObject>();
        game.m_oneStep = new List<GameObject>();

        // Both receiver fields point at the play scene's remove-ads button.
        success receiver = Build.Obj("IAP", ui).AddComponent<success>();
        receiver.playGameBtn = game.btnRemoveAD;
        receiver.btn_removeAD = game.btnRemoveAD;
    }

    /// <summary>The older play controls: a start/stop pair of panels, one direction button and a picker.</summary>
    static void GameControl()
    {
        // The older controls use their own scripts, gameControl and gameUI, but the same tile,
        // player and prop builders.
        Transform ui = Build.UIRoot().transform;
        gameControl control = Build.Obj("gameControl", ui).AddComponent<gameControl>();
        gameUI controls = Build.Obj("gameUI", ui).AddComponent<gameUI>();
        control.players = new List<GameObject>();
        control.playerPrefab = Levels.Player("animation");
        control.UI_Panel = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // The start panel's tween goes to -300 and the stop panel's to +300.
            control.UI_Panel[i] = Build.Obj(i == 0 ? "startPanel" : "stopPanel", ui);
            Build.Tween<TweenPosition>(control.UI_Panel[i], 0.3f).to = new Vector3(0, i == 0 ? -300 : 300, 0);
        }
        Build.Button(control.UI_Panel[0].transform, control, "btn_Start");
        Build.Button(control.UI_Panel[1].transform, control, "btn_Stop");
        // These tiles have no parent and stand at z 40, away from any level. Since they have
        // colliders, the board still draws them.
        control.triggerRedWood = new[] { Levels.Tile(null, "R", 0, 40) };
        control.tomingWood = new[] { Levels.Tile(null, "T", 2, 40) };

        controls.btnChangeDirection = Build.Button(ui, controls, "btn_changeDirection");
        Build.Tween<TweenPosition>(controls.btnChangeDirection, 0.2f).to = new Vector3(0, 20, 0);
        controls.propPrefab = new[] { Levels.PropPrefab(propNames[0], 1) };
        controls.VirtualDirectionKey = Levels.Picker();
        // The picker moves from its parked spot to (-3, 1, 45). Each arrow gets a UIButton that
        // calls the gameUI method of the same name: forward, hind, left or right.
        controls.VirtualDirectionKey.transform.position = new Vector3(-3, 1, 45);
        foreach (Transform arrow in new List<Transform> { Find(controls, "forward"), Find(controls, "hind"), Find(controls, "left"), Find(controls, "right") })
            arrow.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(controls, arrow.name));
        // An inactive plain tile sits at the picker's x,z.
        controls.linshiWhiteCube = Levels.Tile(null, ".", -3, 45);
        controls.linshiWhiteCube.SetActive(false);
        // A prop is placed at the same spot, turned 90° about y.
        controls.virtualPropKey = (GameObject)Object.Instantiate(controls.propPrefab[0], new Vector3(-3, 0, 45), Quaternion.Euler(0, 90, 0));
        controls.m_virtualPropKey = new List<GameObject>();
        controls.m_linshiWhiteCube = new List<GameObject>();
    }

    static Transform Find(gameUI controls, string arrow)
    {
        // Transform.Find returns null when the picker has no child of that name.
        return controls.VirtualDirectionKey.transform.Find(arrow);
    }
}
