/*
 * Builds in code every object the game's scripts look up and fills their public fields, then adds
 * ad and back-key commands and a state report for show. Build runs in sections. Templates come
 * first, because the helpers parent to Templates and copy the anim_ fields. Camera effects,
 * sounds, storage, ads, the play area, the UI, the cursor and the controllers follow. StateControl
 * is added early, but its fields are assigned near the end, once every object they point at
 * exists. Buttons are registered last by name, and Press clicks the first registered one whose
 * object is shown.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Heyzap;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The game's scene: every object the scripts read, wired as their fields, Find, GetComponent and
/// GetChild calls need. Templates sit under one inactive holder, so Instantiate gives active copies.
/// </summary>
public class GameScene : Scene {
    public StateControl State_Control;
    public PlayerController Player_Controller;
    public CreateSwingers Swingers;
    public SpawnPowerUp Power_Ups;
    public SpawnObstacles Obstacles;
    public InitializeAds Ads;
    public GameObject Music, Templates, Tutorials, Countdown, New_High_Score, Continue_Button, Cursor_Object, Finger, Bounce_Effect;
    public AudioSource Death_Sound, Warning_Sound;

    /// <summary>
    /// Animation templates, set at the top of Build before Swinger and Player run, since those
    /// helpers copy them into component fields when they create an object.
    /// </summary>
    GameObject anim_Pick_Up, anim_Spawn, anim_Swinger_Death, anim_Fly_Off, anim_Boundary, anim_Bounce, anim_Obstacle;

    public override void Build() {
        // This holder must exist before Anim and Pickup, which parent their templates to it; if it
        // were null those templates would sit at the root, active.
        Templates = Obj("Templates", active: false);
        anim_Pick_Up = Anim("PickUpAnim");
        anim_Spawn = Anim("SpawnAnim");
        anim_Swinger_Death = Anim("SwingerDeathAnim");
        anim_Fly_Off = Anim("FlyOffAnim");
        anim_Boundary = Anim("BoundaryDeathAnim");
        anim_Bounce = Anim("BounceAnim");
        anim_Obstacle = Anim("ObstacleAnim");
        // ClickAnim is kept only in this local and handed to CursorControl in the cursor section.
        GameObject click = Anim("ClickAnim");
        // This template swinger is the one CreateSwingers and RestartGame are given; the swinger
        // the run starts on is a separate object built in the play area.
        GameObject swinger = Swinger("Swinger", Templates, 0f, 0f);
        GameObject player_Prefab = Player("Player", Templates, 0f, 0f);
        // The last argument is the number of part children: PowerDown gets PowerDownPart1 to
        // PowerDownPart4, the vortex pickup and the obstacle two each, PowerUp and the flipper
        // none.
        GameObject power_Up = Pickup("PowerUp", "PowerUp", 0);
        Add<RotateWithTime>(power_Up, r => r.frequency = 90f);
        GameObject power_Down = Pickup("PowerDown", "PowerDown", 4);
        Add<WarningPowerDown>(power_Down, w => w.time_Warning = 1f);
        GameObject vortex = Pickup("VortexPickup", "PowerUpVortex", 2);
        Add<WarningVortex>(vortex, w => w.time_Warning = 1f);
        GameObject flipper = Pickup("FlipperPickup", "PowerUpFlipper", 0);
        Add<RotateWithTime>(flipper, r => r.frequency = -90f);
        GameObject obstacle = Pickup("Obstacle", "Obstacle", 2);
        // Pickup gives every template a collider radius of 0.3; the obstacle's is raised to 0.6
        // afterwards.
        obstacle.GetComponent<CircleCollider2D>().radius = 0.6f;
        Add<DestroyByScore>(obstacle, d => { d.death_Score = 4; d.score_Warning = 2; d.anim = anim_Obstacle; });

        // Camera and its effects.
        GameObject cam = Obj("Main Camera", tag: "MainCamera");
        cam.transform.position = new Vector3(0f, 0f, -10f);
        // 8.5 is half of 17, the area_Height given to PlayerController and the height of the wall
        // colliders; at the default 600x1020 screen, 17 × 600 / 1020 = 10, the area_Width.
        Camera = Add<Camera>(cam, c => c.orthographicSize = 8.5f);
        Add<CameraControll>(cam);
        Add<Blur>(cam);
        Add<UnityStandardAssets.ImageEffects.Vortex>(cam);
        // Motion blur and colour curves start disabled; State reports whether each is on.
        Add<MotionBlur>(cam, m => m.enabled = false);
        Add<ColorCorrectionCurves>(cam, c => c.enabled = false);
        // The 0.5 is set before BloomFlashControl is added, and that component's Start reads it as
        // the resting intensity. A flash then begins at 0.5 + 1 = 1.5 and falls linearly back to
        // 0.5 over 0.5 s, reaching 1.0 at 0.25 s.
        Add<Bloom>(cam, b => b.bloomIntensity = 0.5f);
        // With four colours, IncrementColor wraps modulo 4, so the fourth step after a reset
        // returns to index 0.
        Add<BackgroundControl>(cam, b => b.color_List = new List<Color> { new Color(0.1f, 0.1f, 0.2f), new Color(0.2f, 0.1f, 0.25f), new Color(0.1f, 0.2f, 0.2f), new Color(0.25f, 0.15f, 0.1f) });
        Add<BloomFlashControl>(cam, b => { b.flash_Time = 0.5f; b.flash_Amount = 1f; });

        // Sounds and music.
        Music = Obj("Music");
        // Track is Music's only child; State reads it with GetChild(0) for mute and pitch, and
        // VortexControl and FlipControl get it as their music.
        GameObject track = Obj("Track", Music);
        Add<AudioSource>(track);
        Warning_Sound = Add<AudioSource>(Obj("WarningSound"));
        GameObject sounds = Obj("Sounds");
        // Local helper: each sound is its own child of Sounds holding one AudioSource.
        AudioSource Sound(string name) => Add<AudioSource>(Obj(name, sounds));
        AudioSource swing_Sound = Sound("SwingerSound"), swing_Sound_2 = Sound("SwingerSound2"), up_Sound = Sound("PowerUpSound"), down_Sound = Sound("PowerDownSound"), bounce_Sound = Sound("BounceSound");
        Death_Sound = Sound("DeathSound");
        Add<VortexControl>(cam, v => { v.amplitude = 90f; v.frequency = 1f; v.duration = 1f; v.music = track; });
        Add<FlipControl>(cam, f => { f.frequency = 1f; f.duration = 1f; f.flip_Speed = 360f; f.music = track; });

        // Storage, ads and the state machine.
        GameObject data = Obj("DataStorage");
        Add<PlayerDataStorage>(data);
        GameObject state = Obj("StateControl");
        State_Control = Add<StateControl>(state);
        GameObject ads = Obj("Ads");
        // state_Control gets the StateControl GameObject, not the component kept in State_Control;
        // EndScreenUI and PlayerController are given the same object.
        Ads = Add<InitializeAds>(ads, a => { a.ad_Pause_Time = 1f; a.reward_Pause_Time = 1f; a.state_Control = state; a.show_Reward_Ad = true; a.show_GameOver_Ad = true; });

        // The play area.
        GameObject swinger_List = Obj("Swingers");
        GameObject start_Swinger = Swinger("Swinger", swinger_List, 0f, 0f);
        // These eight swinger start points are followed by four power-up start points, all
        // children of Swingers. The marks array keeps them in that order, so slots 0 to 7 and 8 to
        // 11 can be handed to CreateSwingers.
        Vector2[] swinger_Marks = { new Vector2(0f, 3f), new Vector2(-2.6f, 4.5f), new Vector2(-2.6f, 1.5f), new Vector2(2.6f, 4.5f), new Vector2(2.6f, 1.5f), new Vector2(-2.6f, -2f), new Vector2(2.6f, -2f), new Vector2(0f, -3.5f) };
        GameObject[] marks = new GameObject[12];
        for (int i = 0; i < 8; i++) marks[i] = Obj("SwingerStart" + (i + 1), swinger_List, swinger_Marks[i].x, swinger_Marks[i].y);
        Vector2[] power_Marks = { new Vector2(0f, 1.2f), new Vector2(1f, 3f), new Vector2(-2.6f, 5.5f), new Vector2(-2.6f, 0.5f) };
        for (int i = 0; i < 4; i++) marks[8 + i] = Obj("PowerUpStart" + (i + 1), swinger_List, power_Marks[i].x, power_Marks[i].y);
        // The live player, separate from the player_Prefab template, starts at (-1.5, 0), left of
        // the start swinger at the origin.
        GameObject player = Player("Player", null, -1.5f, 0f);
        GameObject power_Ups = Obj("PowerUps");
        GameObject obstacle_List = Obj("Obstacles");
        GameObject collect_Line = Obj("CollectLine");
        Add<LineRenderer>(collect_Line);
        Add<CapsuleCollider2D>(collect_Line);
        GameObject selector = Obj("Selector");
        Add<SpriteRenderer>(selector);
        GameObject trajectory = Obj("Trajectory");
        Add<SpriteRenderer>(trajectory);
        GameObject warning_Fill = Obj("WarningFill");
        Add<SpriteRenderer>(warning_Fill);
        Add<WarningFlash>(warning_Fill, w => { w.freq = 10f; w.amp = 1f; });
        // Created inactive; PlayerController gets it as anim_Bounce_Vur.
        Bounce_Effect = Obj("BounceEffect", active: false);
        Add<SpriteRenderer>(Bounce_Effect);
        foreach ((string name, float x) in new[] { ("WallLeft", -4.9f), ("WallRight", 4.9f) }) {
            GameObject wall = Obj(name, null, x, 0f);
            // Each wall is a trigger 17 units tall, the full area height, placed at x ±4.9, just
            // inside the 10-unit width.
            Add<CapsuleCollider2D>(wall, c => { c.isTrigger = true; c.size = new Vector2(0.2f, 17f); });
            Add<WallCollision>(wall, w => { w.anim_Bounce = anim_Bounce; w.sound_Bounce = bounce_Sound; });
        }
        foreach ((string name, float y) in new[] { ("BoundaryTop", 8.4f), ("BoundaryBottom", -8.4f) }) {
            GameObject boundary = Obj(name, null, 0f, y, "Boundary");
            // The 90-degree turn lays the capsule along x, so its 50-unit length runs across the
            // screen.
            boundary.transform.localEulerAngles = new Vector3(0f, 0f, 90f);
            // Reaches well past the walls, so leaving the screen above or below ends the run wherever the player is.
            Add<CapsuleCollider2D>(boundary, c => { c.isTrigger = true; c.size = new Vector2(0.2f, 50f); });
        }

        // The UI.
        GameObject canvas = Obj("Canvas");
        GameObject in_Game = Obj("InGameUI", canvas);
        GameObject score = Label("Score", in_Game, "0");
        // ScoreShade has empty text, so show prints only its name and position.
        Label("ScoreShade", score, "");
        Add<ScoreAnim>(score, s => { s.anim_Time = 0.3f; s.anim_Size = 0.3f; s.color_Inc = new Color(0.4f, 1f, 0.4f); s.color_Norm = Color.white; s.color_Dic = new Color(1f, 0.3f, 0.3f); });
        GameObject pause = Label("PauseButton", in_Game, "||");
        GameObject mute_Game = Obj("MuteButton", in_Game);
        Add<Image>(mute_Game);
        GameObject freeze = Label("FreezeButton", in_Game, "freeze");
        // The freeze button has its own PauseGame and its own button entry, apart from the pause
        // button that calls StateControl.togglePause.
        PauseGame pause_Game = Add<PauseGame>(freeze);
        GameObject start = Obj("StartScreen", canvas);
        // HighScore, StartScore, RunScore and EndHighScore each hold their number in a child named
        // Value.
        GameObject high = Obj("HighScore", start);
        Label("Value", high, "0");
        Add<StartScreenUI>(start, s => { s.score_High = high; s.data_Storage = data; });
        GameObject start_Score = Obj("StartScore", start);
        Label("Value", start_Score, "0");
        GameObject play = Label("PlayButton", start, "Play");
        GameObject mute_Start = Obj("MuteButton", start);
        Add<Image>(mute_Start);
        GameObject start_Tutorial = Obj("StartTutorial", canvas);
        Label("Text", start_Tutorial, "Tap a swinger to grab it; sweep the power-ups with the line");
        GameObject tutorial_Play = Label("TutorialPlayButton", start_Tutorial, "Play");
        Tutorials = Obj("Tutorials", canvas);
        // One hidden panel is made for each StateControl.Tutorial name, and every OK button is
        // registered under the same name, ok. "press ok" clicks the first one whose panel is shown
        // and does nothing while all of them are hidden.
        foreach (string name in System.Enum.GetNames(typeof(StateControl.Tutorial))) {
            GameObject panel = Obj(name, Tutorials, active: false);
            GameObject ok = Label("OkButton", panel, "OK");
            Label("Text", panel, "Tutorial: " + name);
            Add<PlayButtonDelay>(panel);
            Button("ok", ok, () => State_Control.deactivateTutorial());
        }
        // Hidden at start, because Label passes active false on to Obj.
        Countdown = Label("Countdown", canvas, "", false);
        Add<CountdownUnPause>(Countdown);
        GameObject end = Obj("EndScreen", canvas);
        GameObject run_Score = Obj("RunScore", end);
        Label("Value", run_Score, "0");
        GameObject end_High = Obj("EndHighScore", end);
        Label("Value", end_High, "0");
        New_High_Score = Label("NewHighScore", end, "New high score!");
        Continue_Button = Label("ContinueButton", end, "Continue");
        // Continue gets an Image besides its Text. It goes to EndScreenUI, and pressing it calls
        // Ads.ShowRewardAd, which the ad command then ends.
        Add<Image>(Continue_Button);
        GameObject replay = Label("ReplayButton", end, "Replay");
        GameObject menu = Label("MenuButton", end, "Menu");
        Add<EndScreenUI>(end, e => { e.score_Current = run_Score; e.score_High = end_High; e.message_High_Score = New_High_Score; e.data_Storage = data; e.continue_Button = Continue_Button; e.state_Control = state; });
        Add<MuteMusic>(Music, m => { m.warning_Sound = Warning_Sound.gameObject; m.button_1 = mute_Game; m.button_2 = mute_Start; m.sprite_On = new Sprite { name = "SoundOff" }; m.sprite_Off = new Sprite { name = "SoundOn" }; });

        // The cursor.
        Cursor_Object = Obj("Cursor");
        Finger = Obj("Finger", Cursor_Object);
        Add<SpriteRenderer>(Finger);
        // cursor is the very object carrying this CursorControl, and camera_Main here is the
        // camera GameObject, while PlayerController gets the Camera component.
        Add<CursorControl>(Cursor_Object, c => { c.cursor = Cursor_Object; c.camera_Main = cam; c.click = click; c.finger = Finger; c.anim_time = 0.3f; c.anim_Size = 0.2f; });

        // The game's controllers.
        GameObject controller = Obj("GameController");
        Player_Controller = Add<PlayerController>(controller, p => {
            // swinger_Current starts on the swinger in the play area, not on the template.
            p.swinger_Current = start_Swinger; p.player = player; p.rotation_Vel = 2.5f; p.swinger_List = swinger_List; p.selector = selector;
            p.anim_Death_FlyOff = anim_Fly_Off; p.obstacle_List = obstacle_List; p.area_Width = 10f; p.area_Height = 17f; p.distance_Select = 0.8f;
            p.camera_Main = Camera; p.collect_Line = collect_Line; p.collect_Line_Width = 0.45f; p.score_Text = score;
            // The 3, 0.25 and 1.5 here are the same numbers each swinger's DestroyAfterClick gets
            // in Swinger.
            p.rotation_Vel_Inc = 0.3f; p.rotation_Vel_Max = 4f; p.swinger_Death_Time = 3f; p.swinger_Death_Time_Dic = 0.25f; p.swinger_Death_Time_Min = 1.5f;
            p.inverse_Angle_Max = 180f; p.inverse_Angle_Min = 90f; p.warning_Fill = warning_Fill; p.player_Prefab = player_Prefab;
            p.sound_Swinger = swing_Sound; p.sound_Swinger_2 = swing_Sound_2; p.state_Controller = state; p.trajectory = trajectory;
            p.time_Bounce = 1.5f; p.bounce_Increase = 1.5f; p.player_Color_Bounce = new Color(1f, 0.5f, 0f); p.anim_Bounce_Vur = Bounce_Effect;
        });
        Add<RestartGame>(controller, r => {
            // swinger_Start and player_Prefab are templates under the inactive holder, while
            // player_Start is the live player.
            r.player_Prefab = player_Prefab; r.swinger_Start = swinger; r.swinger_List = swinger_List; r.time_Restart = 1.5f; r.player_Start = player;
            r.UI_In_Game = in_Game; r.UI_End_Screen = end; r.camera_Main = cam; r.warning_Fill = warning_Fill; r.state_Control = state;
            r.death_Audio_Clip = new AudioClip { name = "Death" }; r.death_Audio_Sorce = Death_Sound; r.music = Music;
        });
        Swingers = Add<CreateSwingers>(swinger_List, c => {
            // The spawn ranges x -4..4 and y -7..7 lie inside the walls at ±4.9 and the boundaries
            // at ±8.4.
            c.amount_Max = 12; c.distance_Min = 2f; c.width_Vec = new Vector2(-4f, 4f); c.height_Vec = new Vector2(-7f, 7f);
            c.swinger_New = swinger; c.anim_Spawn_Swinger = anim_Spawn; c.game_Controller = controller;
            c.swinger_Start_1 = marks[0]; c.swinger_Start_2 = marks[1]; c.swinger_Start_3 = marks[2]; c.swinger_Start_4 = marks[3];
            c.swinger_Start_5 = marks[4]; c.swinger_Start_6 = marks[5]; c.swinger_Start_7 = marks[6]; c.swinger_Start_8 = marks[7];
            c.powerUp_Start_1 = marks[8]; c.powerUp_Start_2 = marks[9]; c.powerUp_Start_3 = marks[10]; c.powerUp_Start_4 = marks[11];
            c.powerUp_List = power_Ups; c.powerUp_Prefab = power_Up;
        });
        // The counts bring the tutorials in the order of StateControl.Tutorial: Swinger (score past 4), the vortex
        // at the 3rd spawned power-up, power-downs every 5th, the first obstacle at the 10th pickup, the flipper at the 12th spawn.
        Power_Ups = Add<SpawnPowerUp>(power_Ups, s => {
            s.spawn_Time = 1f; s.power_Up_Obj = power_Up; s.power_Down_Obj = power_Down; s.power_Up_Vortex_Obj = vortex; s.power_Up_Flipper_Obj = flipper;
            s.width_Bounds = new Vector2(-4f, 4f); s.height_Bounds = new Vector2(-7f, 7f); s.count_Max = 5;
            // The chained assignments give each current and starting count the same value.
            s.count_Vortex_Max = s.count_Vortex_Max_Start = 3; s.count_Flipper_Max = s.count_Flipper_Max_Start = 12; s.total_Power_Down_Count = 2;
            s.stateController = state; s.swinger_List = swinger_List;
        });
        // Obstacles get a narrower range than swingers and power-ups: x -3.5..3.5 and y -6..6.
        Obstacles = Add<SpawnObstacles>(obstacle_List, s => { s.obstacle_Obj = obstacle; s.width_Bounds = new Vector2(-3.5f, 3.5f); s.height_Bounds = new Vector2(-6f, 6f); s.count_Max = 10; s.stateController = state; });
        Add<CollectPowerUp>(collect_Line, c => { c.anim_Pick_Up = anim_Pick_Up; c.obst_List = obstacle_List; c.audio_Power_Up = up_Sound; c.audio_Power_Down = down_Sound; c.score_Text = score; c.camera_Main = cam; c.swinger_List = swinger_List; });
        // These fields are filled here rather than in an Add lambda, because the UI, controller
        // and spawner objects did not exist when StateControl was added; Runner.Start steps the
        // engine only after Build returns.
        State_Control.camera_Main = cam; State_Control.UI_In_Game = in_Game; State_Control.UI_End_Screen = end; State_Control.UI_Start_Screen = start;
        State_Control.UI_Tutorial_Screen = start_Tutorial; State_Control.tutorial_List = Tutorials; State_Control.game_Controller = controller;
        State_Control.swinger_List = swinger_List; State_Control.UI_Start_Score = start_Score; State_Control.data_Storage = data; State_Control.music = Music;
        State_Control.countDown = Countdown; State_Control.warningFill = warning_Fill; State_Control.ads_Control = ads;

        // Button names need not be unique; play, tutorial-play and replay all call PlayGame, each
        // usable only while its own label is shown.
        Button("play", play, State_Control.PlayGame);
        Button("tutorial-play", tutorial_Play, State_Control.PlayGame);
        Button("pause", pause, State_Control.togglePause);
        Button("freeze", freeze, pause_Game.TogglePause);
        // There are two mute entries under one name, and Press tries them in this order: the
        // in-game button wins when both are shown, otherwise the start screen's is used.
        Button("mute", mute_Game, Music.GetComponent<MuteMusic>().ToggleMute);
        Button("mute", mute_Start, Music.GetComponent<MuteMusic>().ToggleMute);
        Button("replay", replay, State_Control.PlayGame);
        Button("menu", menu, State_Control.GoMainMenu);
        Button("continue", Continue_Button, Ads.ShowRewardAd);
    }

    /// <summary>
    /// Each animation template gets a SpriteRenderer and a DestroyByTime with a 0.5 s life, under
    /// the inactive holder.
    /// </summary>
    GameObject Anim(string name) {
        GameObject go = Obj(name, Templates);
        Add<SpriteRenderer>(go);
        Add<DestroyByTime>(go, d => d.time_Life = 0.5f);
        return go;
    }

    /// <summary>
    /// Obj sets world positions, so Count and Ring sit on the swinger at (x, y); Count starts
    /// hidden.
    /// </summary>
    GameObject Swinger(string name, GameObject parent, float x, float y) {
        GameObject go = Obj(name, parent, x, y, "Swinger");
        Add<SpriteRenderer>(go);
        Add<DestroyAfterClick>(go, d => { d.death_Time = 3f; d.death_Time_Dic = 0.25f; d.death_Time_Warn = 1.5f; d.anim_Swinger_Death = anim_Swinger_Death; });
        GameObject count = Obj("Count", go, x, y, active: false);
        Add<TextMesh>(count);
        Add<MeshRenderer>(count);
        Add<SpriteRenderer>(Obj("Ring", go, x, y));
        return go;
    }

    /// <summary>
    /// Unlike the walls, boundaries and pickups, this collider is not a trigger.
    /// </summary>
    GameObject Player(string name, GameObject parent, float x, float y) {
        GameObject go = Obj(name, parent, x, y, "Player");
        Add<CircleCollider2D>(go, c => c.radius = 0.25f);
        Add<DestroyByCollisionBoundary>(go, d => { d.anim_Death_Boundary = anim_Boundary; d.anim_Bounce = anim_Bounce; });
        Add<SpriteRenderer>(Obj("Sprite", go, x, y));
        return go;
    }

    /// <summary>
    /// The part children stay at the origin, like the template itself.
    /// </summary>
    GameObject Pickup(string name, string tag, int children) {
        GameObject go = Obj(name, Templates, tag: tag);
        Add<CircleCollider2D>(go, c => { c.isTrigger = true; c.radius = 0.3f; });
        Add<SpriteRenderer>(go);
        for (int i = 0; i < children; i++) Add<SpriteRenderer>(Obj(name + "Part" + (i + 1), go));
        return go;
    }

    public override string Command(string[] w) {
        // The reply follows the bool that Finish returns; on false the engine is not stepped.
        if (w[0] == "ad" && (w[1] == "complete" || w[1] == "close")) {
            if (!HZIncentivizedAd.Finish(w[1] == "complete")) return "no rewarded ad is on screen";
            Engine.Step();
            return w[1] == "complete" ? "the rewarded ad was watched to the end" : "the rewarded ad was closed early";
        }
        if (w[0] == "key" && w[1] == "escape") {
            // Escape is held across exactly one step and released before the next.
            Input.Hold(KeyCode.Escape, true);
            Engine.Step();
            Input.Hold(KeyCode.Escape, false);
            // The extra step lets the frame after the release run; it is skipped once the game has
            // asked to quit, and Program then stops reading commands.
            if (!Application.quitRequested) Engine.Step();
            return "back key pressed";
        }
        return null;
    }

    public override string State() {
        GameObject cam = Camera.gameObject;
        string On(bool b) => b ? "on" : "off";
        string Yes(bool b) => b ? "yes" : "no";
        // Runner.Start sets persistentDataPath to the data directory, so this is the save file
        // inside it.
        string file = Path.Combine(Application.persistentDataPath, "PlayerData.dat");
        StringBuilder sb = new StringBuilder();
        sb.AppendLine("state: " + State_Control.state_Current + ", time scale " + F(Time.timeScale) + ", score " + Player_Controller.score_Current);
        sb.AppendLine("camera: blur " + On(cam.GetComponent<Blur>().enabled) + ", vortex angle " + F(cam.GetComponent<UnityStandardAssets.ImageEffects.Vortex>().angle)
            + ", flip angle " + F(cam.transform.localEulerAngles.z) + ", motion blur " + On(cam.GetComponent<MotionBlur>().enabled)
            + ", colour curves " + On(cam.GetComponent<ColorCorrectionCurves>().enabled) + ", bloom " + F(cam.GetComponent<Bloom>().bloomIntensity)
            + ", background " + Camera.backgroundColor + ", viewport " + Camera.rect);
        // GetChild(0) is Track, the AudioSource the music plays through.
        sb.AppendLine("music: " + On(Music.activeInHierarchy) + (Music.transform.GetChild(0).GetComponent<AudioSource>().mute ? ", muted" : ", not muted")
            + ", pitch " + F(Music.transform.GetChild(0).GetComponent<AudioSource>().pitch));
        sb.AppendLine("ads: banner " + (HZBannerAd.position ?? "none") + ", shown [" + string.Join(", ", HeyzapAds.shown) + "], on screen " + (HeyzapAds.onScreen ?? "none")
            + ", available: video " + Yes(HZVideoAd.IsAvailable()) + ", interstitial " + Yes(HZInterstitialAd.IsAvailable()) + ", rewarded " + Yes(HZIncentivizedAd.IsAvailable()));
        // The file's contents are printed as read, without parsing.
        sb.Append("saved: " + (File.Exists(file) ? File.ReadAllText(file) : "no file"));
        return sb.ToString();
    }
}
