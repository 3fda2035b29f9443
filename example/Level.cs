// The host's part: builds the game's scenes in code, as the engine would load them from the scene files.
// Sizes and places are plain numbers for a phone's portrait screen, 10 units high.
using System.Reflection;
using UnityEngine;

public static class Level
{
    public const int GroundLayer = 8;
    public const int UILayer = 5;

    // The blank scene that the game starts with: it loads level 0.
    public static void Blank()
    {
        new GameObject("Blank").AddComponent<BlankSceneScript>();
    }

    public static void Level0()
    {
        GameObject cam = Make("Main Camera", null, 0f, 0f, -10f, 0f, 0f, "MainCamera");
        cam.AddComponent<Camera>();
        CameraRunnerScript runner = cam.AddComponent<CameraRunnerScript>();
        HUDScript hud = cam.AddComponent<HUDScript>();
        cam.AddComponent<UserInputScript>();
        cam.AddComponent<GoogleAdsScript>();
        cam.AddComponent<PlayerPrefManager>();

        Make("GroundSpawner", cam.transform, 8f, -2.9f, 10f, 0f, 0f, "GroundSpawner").AddComponent<GroundSpawn>().obj =
            new[] { Engine.MakePrefab(Ground("Ground")), Engine.MakePrefab(ObstacleGround()), Engine.MakePrefab(Flying()) };

        // Behind the camera, tiles that have passed go back to their pools; below the ground, a fall ends the run.
        GameObject destroyer = Make("Destroyer", cam.transform, 0f, 0f, 10f, 0f, 0f);
        destroyer.AddComponent<Rigidbody2D>().isKinematic = true;
        Box(destroyer, 1f, 20f, true).offset = new Vector2(-12.5f, 0f);
        Box(destroyer, 40f, 1f, true).offset = new Vector2(0f, -7f);
        destroyer.AddComponent<DestroyerScript>();

        var gc = Make("GameController", null, 0f, 0f, 0f, 0f, 0f, "GC").AddComponent<GameControllerScript>();
        gc.leadershipbtn = Button("Leaderboard", cam, 0f, 0f);
        gc.achievementbtn = Button("Achievement", cam, 0f, 0f);
        gc.ratebtn = Button("Rate", cam, 2.3f, 4.4f);
        gc.sharebtn_fb = Button("Facebook", cam, 0f, 0f);
        gc.sharebtn_twitter = Button("Twitter", cam, 0f, 0f);
        gc.background = Make("Background", cam.transform, 0f, 0f, 20f, 5.7f, 10f);
        gc.background.AddComponent<BGScrollerScript>().speed = 0.002f;
        gc.princess = Make("Princess", cam.transform, -0.5f, -1.8f, 10f, 0.6f, 1.2f);
        gc.speechbubble = Make("SpeechBubble", cam.transform, -1.5f, 0f, 9f, 1.6f, 0.8f);
        gc.instruction_jump = Make("InstructionJump", cam.transform, 0f, 0f, 10f, 1.6f, 0.8f);
        gc.instruction_roll = Make("InstructionRoll", cam.transform, 0f, 0f, 10f, 1.6f, 0.8f);
        gc.bgMusicGM = Make("Music", null, 0f, 0f, 0f, 0f, 0f);
        gc.bgMusicGM.AddComponent<AudioSource>().Play();
        gc.titleGraphic = Texture("Title", 0.5f, 0.7f);
        gc.tapToBegin = Texture("TapToBegin", 0.5f, 0.45f);
        gc.tapToRestart = Texture("TapToRestart", 0.5f, 0.45f);
        gc.levelup = Texture("LevelUp", 0.5f, 0.6f);
        gc.currentScoreText = Text("Score", 0.5f, 0.88f);
        gc.ding = Clip("ding");
        gc.point = Clip("point");
        gc.gameoverSound = Clip("gameover");
        gc.gamestartSound = Clip("gamestart");
        gc.levelupSound = Clip("levelup");

        hud.gameovertext = Texture("GameOver", 0f, 0f);
        hud.newbestText = Texture("NewBest", 0f, 0f);
        hud.finalscore = Text("FinalScore", 0f, 0f);
        hud.hiscoretext = Text("Hiscore", 0.03f, 0.97f);
        hud.newbestSound = Clip("newbest");

        GameObject whiteflash = Make("WhiteFlash", null, 0.5f, 0.5f, 0f, 0f, 0f);
        whiteflash.AddComponent<GUITexture>().enabled = false;

        gc.player = Make("Hero", null, -2f, -1.8f, 0f, 0.6f, 1.2f, "Player");
        runner.player = gc.player.transform;
        gc.player.AddComponent<Rigidbody2D>().gravityScale = 4f;
        Box(gc.player, 0.6f, 1.2f, false);
        gc.player.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController { name = "noob" };
        PlatformerCharacter2D hero = gc.player.AddComponent<PlatformerCharacter2D>();
        typeof(PlatformerCharacter2D).GetField("whatIsGround", BindingFlags.Instance | BindingFlags.NonPublic)
            .SetValue(hero, (LayerMask)(1 << GroundLayer));
        hero.jumpSound = Clip("jump");
        hero.rollSound = Clip("roll");
        hero.apprentice = Look("apprentice");
        hero.knight = Look("knight");
        hero.yellow = Look("yellow");
        hero.purple = Look("purple");
        hero.brown = Look("brown");
        hero.blue = Look("blue");
        hero.master = Look("master");
        hero.grandmaster = Look("grandmaster");
        hero.gray = Look("gray");
        hero.god = Look("god");
        hero.whiteflashGM = whiteflash;
        Platformer2DUserControl control = gc.player.AddComponent<Platformer2DUserControl>();
        control.minSwipeDistX = control.minSwipeDistY = 50f;
        Make("GroundCheck", gc.player.transform, 0f, -0.6f, 0f, 0f, 0f);
        Make("CeilingCheck", gc.player.transform, 0f, 0.6f, 0f, 0f, 0f);
    }

    // A ground tile, 8.64 long as GroundSpawn lays them, on the layer that the hero stands on.
    static GameObject Ground(string name)
    {
        GameObject tile = Make(name, null, 0f, 0f, 0f, 8.64f, 1f);
        tile.layer = GroundLayer;
        Box(tile, 8.64f, 1f, false);
        return tile;
    }

    // A box on the ground to jump over; scoring counts it passed a little before the tile's middle.
    static GameObject ObstacleGround()
    {
        GameObject tile = Ground("GroundObstacle");
        Obstacle(Make("Obstacle", tile.transform, -1f, 0.8f, 0f, 0.6f, 0.6f, "Pipe"));
        return tile;
    }

    // Placed 6 above the ground's line; the bike flies just over the running hero's head.
    static GameObject Flying()
    {
        GameObject root = Make("Flying", null, 0f, 0f, 0f, 0f, 0f);
        Obstacle(Make("FlyingBike", root.transform, -1.2f, -3.85f, 0f, 0.8f, 0.6f, "Pipe")).AddComponent<FloatyScript>();
        return root;
    }

    // Tagged Pipe, so that the hero's control sees the hit too and the hero dies.
    static GameObject Obstacle(GameObject o)
    {
        Box(o, o.GetComponent<Renderer>().size.x, o.GetComponent<Renderer>().size.y, false);
        o.AddComponent<ObstacleScript>().collisionSound = Clip("hit");
        return o;
    }

    static GameObject Button(string tag, GameObject cam, float x, float y)
    {
        GameObject button = Make(tag, cam.transform, x, y, 10f, 0.8f, 0.8f, tag);
        button.layer = UILayer;
        Box(button, 0.8f, 0.8f, true);
        button.AddComponent<ButtonScript>();
        return button;
    }

    // An object at a local place; a width gives it a placeholder sprite of that size.
    static GameObject Make(string name, Transform parent, float x, float y, float z, float width, float height, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.parent = parent;
        o.transform.localPosition = new Vector3(x, y, z);
        if (width > 0f)
            o.AddComponent<Renderer>().size = new Vector2(width, height);
        return o;
    }

    static Collider2D Box(GameObject o, float width, float height, bool trigger)
    {
        Collider2D box = o.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    static GUITexture Texture(string name, float x, float y)
    {
        return Make(name, null, x, y, 0f, 0f, 0f).AddComponent<GUITexture>();
    }

    static GUIText Text(string name, float x, float y)
    {
        return Make(name, null, x, y, 0f, 0f, 0f).AddComponent<GUIText>();
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    static RuntimeAnimatorController Look(string name)
    {
        return new RuntimeAnimatorController { name = name };
    }
}
