// The host's part: builds in code the scenes that the engine would load from its scene files.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("Home", BuildHome);
        for (int i = 1; i <= 3; i++)
        {
            Engine.RegisterScene("Level_" + i, BuildLevel);
        }
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static Button MakeButton(string name, Transform parent) => Make(name, parent).AddComponent<Button>();
    static Image MakeImage(string name, Transform parent) => Make(name, parent).AddComponent<Image>();

    static void MakeCamera()
    {
        GameObject camera = Make("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        camera.AddComponent<CameraScale>();
        Make("EventSystem").AddComponent<EventSystem>();
    }

    static void BuildHome()
    {
        MakeCamera();
        HomeCanvas home = Make("HomeCanvas").AddComponent<HomeCanvas>();
        home.mShareTitle = "Bouncing cannons";
        home.mShareURL = "https://example.com/share";
        home.mPlayPanel = Make("PlayPanel", home.transform);
        home.mPlayButton = MakeButton("Play", home.mPlayPanel.transform);
        home.mFeedbackButton = MakeButton("Share", home.mPlayPanel.transform);
        Make("Cannon", home.mPlayPanel.transform, -3, -2).AddComponent<GunRotateScript>();
        Make("AICannon", home.mPlayPanel.transform, 3, -2).AddComponent<AIGunRotate>();

        home.mLevelPanel = Make("LevelPanel", home.transform);
        home.mBackButton = MakeButton("Back", home.mLevelPanel.transform);
        GameObject levels = Make("Levels", home.mLevelPanel.transform);
        levels.AddComponent<LevelManager>();
        for (int i = 1; i <= 3; i++)
        {
            GameObject level = Make("Level" + i, levels.transform, 2 * i - 4, 0);
            LevelItem item = level.AddComponent<LevelItem>();
            item.mNumber = i;
            item.mButton = level.AddComponent<Button>();
            item.mSelected = MakeImage("Selected", level.transform).gameObject;
            item.mLock = MakeImage("Lock", level.transform).gameObject;
            item.mPass = MakeImage("Pass", level.transform).gameObject;
            item.mNumber1 = MakeImage("Number1", level.transform).gameObject;
            item.mNumber2 = MakeImage("Number2", level.transform).gameObject;
        }
        home.mLevelPanel.SetActive(false);
    }

    // A box collider, with a sprite when it is seen.
    static GameObject MakeBox(string name, string tag, float x, float y, float width, float height, Transform parent = null)
    {
        GameObject box = Make(name, parent, x, y);
        box.tag = tag;
        box.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        box.AddComponent<SpriteRenderer>();
        return box;
    }

    static GameObject MakePrefab(string name, float size)
    {
        GameObject prefab = GameObject.Prefab(name);
        prefab.AddComponent<SpriteRenderer>();
        prefab.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
        prefab.AddComponent<AudioSource>();
        return prefab;
    }

    // A role under its holder: a child collider tagged AIPlayer points back at it, and the arm
    // holds ShootPoint and, further along, FirePoint, beyond the role's own collider.
    static T MakeRole<T>(string name, int id, float x, float y, float armAngle, float reach, out Transform arm, out GameObject shootPoint, out GameObject firePoint) where T : RoleBase, new()
    {
        GameObject holder = Make(name + "Holder", null, x, y);
        T role = Make(name, holder.transform).AddComponent<T>();
        role.mID = id;
        role.gameObject.AddComponent<SpriteRenderer>();
        role.gameObject.AddComponent<AudioSource>();
        MakeBox(name + "Body", "AIPlayer", 0, 0, 0.8f, 0.8f, role.transform).AddComponent<RoleCheck>().mMainTrans = role.transform;
        arm = Make("Arm", role.transform, 0, 0.2f).transform;
        arm.localRotation = Quaternion.Euler(0, 0, armAngle);
        arm.gameObject.AddComponent<SpriteRenderer>();
        shootPoint = Make("ShootPoint", arm, 0.5f, 0);
        firePoint = Make("FirePoint", arm, reach, 0);
        return role;
    }

    static void BuildLevel()
    {
        MakeCamera();
        Make("InputTouch").AddComponent<InputTouch>();

        GameObject hit = GameObject.Prefab("HitParticle");
        GameObject death = GameObject.Prefab("DeathParticle");
        death.AddComponent<ParticlControl>();
        GameObject sparks = Make("Sparks", death.transform);
        sparks.AddComponent<MeshRenderer>();
        sparks.AddComponent<MeshFilter>();

        GameObject shotPrefab = MakePrefab("Shot", 0.2f);
        ProjectileScript shot = shotPrefab.AddComponent<ProjectileScript>();
        shot.rig = shotPrefab.AddComponent<Rigidbody2D>();
        shot.mHitWallParticleEffect = hit;
        shot.mDeathParticleEffect = death;

        RoleControlScript player = MakeRole<RoleControlScript>("Player", 0, -4.5f, 0, 0, 1,  out Transform arm, out GameObject shootPoint, out GameObject firePoint);
        player.mLocalPlayer = true;
        player.mArm = arm;
        player.mFire = shotPrefab;
        player.mShootPoint = shootPoint;
        player.mFirePoint = firePoint;
        MakeBox("PlayerLedge", "Untagged", -4.6f, -0.5f, 2.2f, 0.2f);

        GameManager game = Make("GameManager").AddComponent<GameManager>();
        game.mEmemyCount = 2;
        game.mRoleBaseArray = new RoleBase[] { player, null, null };
        // The first computer role stands on the floor with a weak cannon, the second on a ledge as
        // high as the player's with one as strong as the player's.
        float[][] computers = { new[] { 4.5f, -2.8f, 0.8f }, new[] { 4.5f, 0.9f, 1 } };
        for (int i = 1; i <= 2; i++)
        {
            float[] place = computers[i - 1];
            AIRoleControl computer = MakeRole<AIRoleControl>("Computer" + i, i, place[0], place[1], 180, place[2], out arm, out shootPoint, out firePoint);
            computer.mArm = arm;
            computer.mFire = shotPrefab;
            computer.mShootPoint = shootPoint;
            computer.mFirePoint = firePoint;
            game.mRoleBaseArray[i] = computer;
        }
        MakeBox("ComputerLedge", "Untagged", 4.6f, 0.4f, 2.2f, 0.2f);

        // Walls close the field: floor, left, ceiling and right, each 1 unit thick.
        ColorManagerScript colors = Make("ColorManager").AddComponent<ColorManagerScript>();
        float[][] walls = { new[] { 0, -3.7f, 12.4f, 1 }, new[] { -6.2f, 0, 1, 7.4f }, new[] { 0, 3.7f, 12.4f, 1 }, new[] { 6.2f, 0, 1, 7.4f } };
        Texture2D green = (Texture2D)Resources.Load("wall_1"), red = (Texture2D)Resources.Load("wall_2");
        colors.mWallScript = new WallScript[walls.Length];
        for (int i = 0; i < walls.Length; i++)
        {
            GameObject wall = MakeBox("Wall" + i, "Wall", walls[i][0], walls[i][1], walls[i][2], walls[i][3]);
            WallScript script = wall.AddComponent<WallScript>();
            script.iIndex = i;
            script.iCurID = i == 0 || i == 3 ? 0 : 1;
            script.mSpriteWall = wall.GetComponent<SpriteRenderer>();
            script.mSpriteWall.sprite = Sprite.Create(script.iCurID == 0 ? green : red, new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
            colors.mWallScript[i] = script;
        }

        GameObject brokenBox = MakeBox("BrokenBox", "BrokenBox", 0, -1.9f, 0.6f, 0.6f);
        brokenBox.AddComponent<BrokenItem>().mDisAppearPar = hit;
        brokenBox.AddComponent<AudioSource>();
        MakeBox("BrokenBoxDisappear", "BrokenBoxDisappear", -1, -0.9f, 0.6f, 0.6f);

        ChainBroken chain = Make("Chain", null, -2, 2.2f).AddComponent<ChainBroken>();
        chain.mCircleCollider2D = chain.gameObject.AddComponent<CircleCollider2D>();
        chain.mCircleCollider2D.radius = 0.3f;
        chain.mBoxCollider2D = chain.gameObject.AddComponent<BoxCollider2D>();
        chain.mBoxCollider2D.enabled = false;
        MakeBox("Link", "Chain", 0, 0.85f, 0.2f, 0.8f, chain.transform).AddComponent<HingeJoint2D>();

        GameObject box = MakeBox("Box", "Untagged", 2, 1.5f, 0.6f, 0.6f);
        box.AddComponent<Rigidbody2D>().gravityScale = 0;
        box.AddComponent<BoxScript>();

        Fly fly = Make("Fly", null, 0, 1).AddComponent<Fly>();
        fly.mPosArray = new[] { Make("Waypoint0", null, -2, 1.5f), Make("Waypoint1", null, 0, 2.5f), Make("Waypoint2", null, 2, 1.5f) };
        fly.gameObject.AddComponent<SpriteRenderer>();
        Make("Spinner", null, -2.5f, 2.5f).AddComponent<RotateScript>();

        GameObject bullet = MakePrefab("Bullet", 0.2f);
        Bullet bulletScript = bullet.AddComponent<Bullet>();
        bulletScript.rig = bullet.AddComponent<Rigidbody2D>();
        bulletScript.rig.gravityScale = 0;
        bulletScript.hitParticleEffect = hit;
        GameObject mouseCannon = Make("MouseCannon", null, 1, -2.9f);
        mouseCannon.AddComponent<RoleFire>().mFire = bullet;
        Transform mouseArm = Make("MouseArm", mouseCannon.transform).transform;
        mouseArm.localRotation = Quaternion.Euler(0, 0, 180);
        mouseArm.gameObject.AddComponent<SpriteRenderer>();
        mouseCannon.AddComponent<RoleInputControl>().mArm = mouseArm;

        GameObject canvas = Make("GameCanvas");
        game.mBackButton = MakeButton("Pause", canvas.transform);

        ResultCanvas result = Make("ResultCanvas").AddComponent<ResultCanvas>();
        result.mWon = Make("Won", result.transform);
        result.mBackBtn = MakeButton("Back", result.mWon.transform);
        result.mNextBtn = MakeButton("Next", result.mWon.transform);
        result.mRetry = MakeButton("Retry", result.mWon.transform);
        result.mLose = Make("Lose", result.transform);
        result.mLoseBackBtn = MakeButton("Back", result.mLose.transform);
        result.mLoseRetry = MakeButton("Retry", result.mLose.transform);
        result.mAudioSourceSuccess = Make("SuccessSound", result.transform).AddComponent<AudioSource>();
        result.mAudioSourceFail = Make("FailSound", result.transform).AddComponent<AudioSource>();
        game.mResultCanvas = result.gameObject;
        result.gameObject.SetActive(false);

        PsuseCanvas pause = Make("PauseCanvas").AddComponent<PsuseCanvas>();
        pause.mSoundBtn = MakeButton("Sound", pause.transform);
        pause.mMusicBtn = MakeButton("Music", pause.transform);
        pause.mHomeBtn = MakeButton("Home", pause.transform);
        pause.mContinueBtn = MakeButton("Continue", pause.transform);
        pause.mSoundOnImage = MakeImage("SoundOn", pause.transform);
        pause.mSoundOffImage = MakeImage("SoundOff", pause.transform);
        pause.mMusicOnImage = MakeImage("MusicOn", pause.transform);
        pause.mMusicOffImage = MakeImage("MusicOff", pause.transform);
        game.mPauseCanvas = pause.gameObject;
        pause.gameObject.SetActive(false);
    }
}
