// Builds the level prefabs (Resources "level_1".."level_3", and "level_4".."level_60" as
// placeholders that repeat those three designs in turn), the preview images, the player cube, the
// props and the direction picker, with the inspector values the game's scripts read. Tiles stand
// at whole x,z (world) and are named "x_z"; the cube rolls one tile a step.
using UnityEngine;

static class Levels
{
    public static void Register()
    {
        System.Func<string, GameObject>[] designs = { Level1, Level2, Level3 };
        for (int i = 1; i <= 60; i++)
        {
            Driver.RegisterResource("images/" + i, Build.Texture("images/" + i));
            Driver.RegisterResource("level_" + i, Driver.Prefab(() => designs[(i - 1) % 3]("level_" + i)));
        }
    }

    /// <summary>Level 1: one turn to the right. The tutorial level.</summary>
    static GameObject Level1(string name)
    {
        levelInformation info = Level(name, 0, 0, Vector3.forward, 0);
        info.ChangeDirectionPropCount = 1;
        Tile(info.transform, ".", 0, 0);
        Tile(info.transform, ".", 0, 1);
        Tile(Close(info), ".", 0, 2);
        Tile(info.transform, "O", 0, 3);
        Tile(info.transform, ".", 1, 2);
        Tile(info.transform, ".", 2, 2);
        Tile(info.transform, "E", 3, 2);
        Help(info, "changeDirection", 1, "changeDirection_right", 0, 2, 90);
        return info.gameObject;
    }

    /// <summary>Level 2: a side-step off a one-step lane, then a jump over a hole.</summary>
    static GameObject Level2(string name)
    {
        levelInformation info = Level(name, 0, 0, Vector3.forward, 0);
        info.noChangeDirectionPropCount = 1;
        info.jumpPropCount = 2;
        Tile(info.transform, ".", 0, 0);
        Tile(info.transform, "1", 0, 1);
        Tile(Close(info), ".", 0, 2);
        Tile(info.transform, "O", 0, 3);
        Tile(info.transform, ".", 1, 2);
        Tile(info.transform, "n", 1, 3);
        Tile(Close(info), ".", 1, 4);
        Tile(info.transform, "O", 1, 5);
        Tile(Close(info), ".", 1, 6);
        Tile(info.transform, "E", 1, 7);
        Help(info, "noChangeDirection", 2, "noChangeDirection_right", 0, 2, 90);
        GameObject up = Help(info, "jump", 4, "jump", 1, 4, 45);
        GameObject down = Help(info, "jump", 4, "jump", 1, 6, 45);
        up.GetComponent<propControl>().jumpTO = new Vector3(1, 0.5f, 6);
        up.GetComponent<propControl>().target = down;
        down.GetComponent<propControl>().jumpTO = new Vector3(1, 0.5f, 4);
        down.GetComponent<propControl>().target = up;
        return info.gameObject;
    }

    /// <summary>Level 3: a split sends a second cube onto the red trigger, which makes the
    /// transparent wood solid (and across an exit that only the first cube can use); two whirls
    /// turn the cube to the exit.</summary>
    static GameObject Level3(string name)
    {
        levelInformation info = Level(name, 0, 0, Vector3.right, 90);
        info.splitPropCount = 1;
        info.clockWiseWhirlPropCount = 1;
        info.antiClockWiseWhirlPropCount = 1;
        Tile(info.transform, ".", 0, 0);
        Tile(Close(info), ".", 1, 0);
        Tile(info.transform, ".", 2, 0);
        info.m_toming = new[] { Tile(info.transform, "T", 3, 0) };
        Tile(Close(info), ".", 4, 0);
        Tile(info.transform, "O", 5, 0);
        info.m_triggerRed = new[] { Tile(info.transform, "R", 1, 1) };
        Tile(info.transform, "E", 1, 2);
        Tile(info.transform, "O", 1, 3);
        Tile(info.transform, ".", 4, -1);
        Tile(Close(info), ".", 4, -2);
        Tile(info.transform, "O", 4, -3);
        Tile(info.transform, "E", 5, -2);
        Help(info, "split", 3, "split_forward", 1, 0, 0);
        Help(info, "clockWiseWhirl", 6, "clockWiseWhirl", 4, 0, 90);
        Help(info, "anticlockWiseWhirl", 5, "antiClockWiseWhirl", 4, -2, 90);
        return info.gameObject;
    }

    static levelInformation Level(string name, int x, int z, Vector3 forward, float yaw)
    {
        levelInformation info = Build.Obj(name).AddComponent<levelInformation>();
        info.entrancePosition = new Vector3(x, 0.5f, z);
        info.entranceRotation = new Vector3(0, yaw, 0);
        info._forward = forward;
        info.m_triggerRed = new GameObject[0];
        info.m_toming = new GameObject[0];
        Build.Inactive(Build.Obj("help", info.transform));
        Build.Obj("close", info.transform);
        return info;
    }

    static Transform Close(levelInformation info)
    {
        return info.transform.Find("close");
    }

    /// <summary>A tile: "." plain, "n" noClickWood, "1" one-step, "O" hole, "E" exit, "R" red
    /// trigger, "T" transparent wood.</summary>
    public static GameObject Tile(Transform parent, string kind, int x, int z)
    {
        GameObject tile = Build.Obj(x + "_" + z, parent, x, 0, z);
        Build.Box(tile);
        if (kind != "O") tile.AddComponent<MeshRenderer>().material = new Material { name = "wood" };
        if (kind == "." || kind == "n" || kind == "1") tile.AddComponent<modelOnMouseDown>();
        switch (kind)
        {
            case "n": tile.tag = "noClickWood"; break;
            case "O": tile.tag = "fallWood"; break;
            case "E": tile.tag = "exit"; break;
            case "1":
                tile.tag = "oneStep";
                GameObject piece = Build.Obj("fall", tile.transform);
                piece.AddComponent<MeshRenderer>();
                TweenPosition drop = Build.Tween<TweenPosition>(piece, 1);
                drop.to = new Vector3(0, -5, 0);
                drop.onFinished.Add(new EventDelegate(piece.AddComponent<destroySelf>(), "fallDestroy"));
                tile.AddComponent<oneStep>().child = piece;
                break;
            case "R":
                tile.tag = "triggerRed";
                tile.AddComponent<triggerRed>()._red = Build.Obj("red", tile.transform);
                break;
            case "T":
                tile.tag = "fallWood";
                tomingControl glass = tile.AddComponent<tomingControl>();
                glass._toming = tile.GetComponent<MeshRenderer>().material = new Material { name = "transparent" };
                glass._toming1 = new Material { name = "solid" };
                break;
        }
        return tile;
    }

    /// <summary>A prop of the hint, shown on a closed tile when a hint is spent.</summary>
    static GameObject Help(levelInformation info, string name, int propID, string tag, int x, int z, float yaw)
    {
        GameObject prop = Build.Obj(name, info.transform.Find("help"), x, 0, z);
        prop.tag = tag;
        prop.transform.localEulerAngles = new Vector3(0, yaw, 0);
        Build.Box(prop);
        prop.AddComponent<VirtualDirection>().propID = propID;
        prop.AddComponent<propControl>();
        return prop;
    }

    public static GameObject PropPrefab(string name, int propID)
    {
        return Driver.Prefab(() =>
        {
            GameObject prop = Build.Obj(name);
            if (propID >= 4) prop.tag = propID == 4 ? "jump" : propID == 5 ? "antiClockWiseWhirl" : "clockWiseWhirl";
            Build.Box(prop);
            prop.AddComponent<MeshRenderer>();
            prop.AddComponent<VirtualDirection>().propID = propID;
            prop.AddComponent<propControl>();
            return prop;
        });
    }

    /// <summary>The player cube: it rolls on while its child's Animator plays one clip a tile.</summary>
    public static GameObject Player(string name)
    {
        return Driver.Prefab(() =>
        {
            GameObject cube = Build.Obj(name);
            Build.Box(cube, 0.5f);
            cube.AddComponent<Rigidbody>();
            playerTranslate mover = cube.AddComponent<playerTranslate>();
            mover.ts = new TweenScale[3];
            string[] ends = { "tweenScaleEnd", "animationStart", "showSuccess" };
            for (int i = 0; i < 3; i++)
            {
                mover.ts[i] = Build.Tween<TweenScale>(cube, i == 2 ? 0.5f : 0.3f);
                mover.ts[i].from = i == 1 ? Vector3.zero : new Vector3(1, 1, 1);
                mover.ts[i].to = i == 1 ? new Vector3(1, 1, 1) : Vector3.zero;
                mover.ts[i].onFinished.Add(new EventDelegate(mover, ends[i]));
            }
            GameObject body = Build.Obj("cube", cube.transform);
            Animator animator = body.AddComponent<Animator>();
            animator.clips.Add(new AnimationClip { name = "CubeForwardAnimation", length = 0.25f, endEvent = "ForwardAnimationEND" });
            animator.clips.Add(new AnimationClip { name = "leftMove", length = 0.25f, endEvent = "leftAnimationEND" });
            animator.clips.Add(new AnimationClip { name = "CubeFall", length = 1 });
            body.AddComponent<cubeControl>();
            return cube;
        });
    }

    /// <summary>The direction picker, parked off the board, with an arrow one unit each way.</summary>
    public static GameObject Picker()
    {
        GameObject picker = Build.Obj("VirtualDirectionKey", null, -27, 2.6f, 49.5f);
        Build.Box(Build.Obj("forward", picker.transform, 0, 0, 1));
        Build.Box(Build.Obj("hind", picker.transform, 0, 0, -1));
        Build.Box(Build.Obj("left", picker.transform, -1, 0, 0));
        Build.Box(Build.Obj("right", picker.transform, 1, 0, 0));
        return picker;
    }
}
