/*
 * Checks the level scenes through the Play base: LoadLevel, Shoot, ShootBullet and Touch set up a
 * turn or a hit, then GameManager and scene objects are read back. Tests cover turn passing
 * between player and computers, firing by touch and mouse, projectile and bullet hits on boxes,
 * chains, roles and walls, and the win and lose panels. They also cover pause, sound toggles and
 * moving scenery. PlayerPrefs and Time.timeScale are global, so saved values are set before the
 * level loads.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class LevelTests : Play
{
    /// <summary>
    /// All is true on an empty sequence, so a role with no sprites counts as both red and white.
    /// </summary>
    static bool IsRed(RoleBase role) => role.GetComponentsInChildren<SpriteRenderer>().All(s => s.color.g == 0);
    static bool IsWhite(RoleBase role) => role.GetComponentsInChildren<SpriteRenderer>().All(s => s.color.g == 1);

    [Fact]
    public void ComputerTakesItsTurnAndPassesItOn()
    {
        Load("Level_1");
        GameManager game = Find<GameManager>();
        // Only the role whose mID equals mAttackID is tinted red; every other role stays white.
        Assert.All(game.mRoleBaseArray, r => Assert.True(r.mID == game.mAttackID ? IsRed(r) : IsWhite(r)));

        game = LoadLevel(1);
        var computer = (AIRoleControl)game.mRoleBaseArray[1];
        int frames = 0;
        bool swept = false;
        // The && stops the count when a projectile exists, so frames is the number of frames run.
        // If no shot comes, the loop ends with frames at 311, outside the InRange below. swept
        // records that the arm dropped under 179 degrees, so the computer aimed before it fired.
        while (Find<ProjectileScript>() == null && frames++ < 310)
        {
            Engine.Frame();
            swept |= computer.mArm.eulerAngles.z < 179;
        }
        Assert.True(swept);
        Assert.InRange(frames, 49, 302);
        while (Find<ProjectileScript>() != null)
        {
            Engine.Frame();
        }
        // The turn passes one frame after the projectile is gone, moving from computer 1 to index
        // 2.
        Engine.Frame();
        Assert.Equal(2, game.mAttackID);
        Assert.True(IsRed(game.mRoleBaseArray[2]) && IsWhite(game.mRoleBaseArray[0]));
    }

    [Fact]
    public void TurnOrderWrapsToThePlayerAndSkipsTheDead()
    {
        GameManager game = LoadLevel(0);
        // There are three roles, so the turn after index 2 wraps back to the player at 0.
        game.mAttackID = 2;
        game.mAIShoot = true;
        Engine.Frame();
        Assert.Equal(0, game.mAttackID);

        game.AddProjectileDic(0, 0);
        game.mAIShoot = true;
        // This shot kills the role at index 1, so the turn passed on from the player skips it and
        // lands on 2.
        Shoot("Computer1Body", -0.6f);
        Assert.Equal(2, game.mAttackID);
    }

    [Fact]
    public void HeldLeftTouchRaisesTheArmAndRightTapFires()
    {
        LoadLevel(0);
        Transform arm = Find<RoleControlScript>().mArm;
        // x = 100 is on the left of the 1920 screen. Holding the press raises the arm to 30 and
        // then 60 degrees, and lifting it lets the arm fall to 50 in 0.2 s.
        Input.Press(100, 540);
        Engine.Run(0.62f);
        Assert.Equal(30, arm.eulerAngles.z, 3);
        Engine.Run(1);
        Assert.Equal(60, arm.eulerAngles.z, 3);
        Input.Lift(100);
        Engine.Run(0.2f);
        Assert.Equal(50, arm.eulerAngles.z, 3);

        Touch(1500, 0);
        Assert.Single(Object.FindObjectsOfType<ProjectileScript>());
        // A second tap while the first projectile is still in flight adds no new one.
        Touch(1500, 0);
        Assert.Single(Object.FindObjectsOfType<ProjectileScript>());
    }

    [Fact]
    public void NoFireOffTurn()
    {
        // Level 1 starts on the computer's turn, as the first test shows, so a right-side tap must
        // not fire.
        LoadLevel(1);
        Touch(1500, 0);
        Assert.Null(Find<ProjectileScript>());
    }

    [Fact]
    public void ShotKeepsItsHorizontalSpeedThroughBounces()
    {
        LoadLevel(0);
        Touch(1500, 0);
        Rigidbody2D body = Find<ProjectileScript>().rig;
        float launch = body.velocity.x;
        Engine.Run(1.2f);
        // The horizontal speed keeps its size and only its sign has turned, so the bounces cost it
        // no speed.
        Assert.Equal(-launch, body.velocity.x, 3);

        // A projectile that is created but not fired gains no horizontal speed from its own
        // script.
        Rigidbody2D unfired = Object.Instantiate(Find<RoleControlScript>().mFire).GetComponent<ProjectileScript>().rig;
        Engine.Frame();
        Assert.Equal(0, unfired.velocity.x);
    }

    [Fact]
    public void BrokenBoxEndsTheShotAndGoesAfterASecond()
    {
        LoadLevel(0);
        ProjectileScript shot = Shoot("BrokenBox", -0.6f);
        // After Destroy, Unity's overloaded == reports the object as null, while Assert.Null would
        // still see a live C# reference. The same holds for the other == null checks here.
        Assert.True(shot == null);
        Assert.True(Find<BrokenItem>().GetComponent<AudioSource>().isPlaying);
        Assert.NotNull(Named("HitParticle"));
        Engine.Run(1);
        Assert.Null(Named("BrokenBox"));
    }

    [Fact]
    public void DisappearingBoxGoesAndTheShotGoesOn()
    {
        LoadLevel(0);
        ProjectileScript shot = Shoot("BrokenBoxDisappear", -0.6f);
        Assert.Null(Named("BrokenBoxDisappear"));
        Assert.True(shot != null && shot.rig.velocity.x < 0);
    }

    [Fact]
    public void ChainBreaksAndEndsTheShot()
    {
        LoadLevel(0);
        ChainBroken chain = Find<ChainBroken>();
        ProjectileScript shot = Shoot("Link", -0.6f);
        Assert.True(shot == null);
        // Breaking the chain sets the first hinge's breakForce to 0, turns its circle collider off
        // and leaves the box collider on.
        Assert.Equal(0, chain.GetComponentsInChildren<HingeJoint2D>()[0].breakForce);
        Assert.False(chain.mCircleCollider2D.enabled);
        Assert.True(chain.mBoxCollider2D.enabled);
    }

    [Fact]
    public void ComputerHitDiesWithItsEffectAtItsHolder()
    {
        GameManager game = LoadLevel(0);
        Shoot("Computer1Body", -0.6f);
        Assert.True(game.mRoleBaseArray[1] == null);
        Assert.Equal(Named("Computer1Holder").transform.position.x, Named("DeathParticle").transform.position.x);
        // Computer2 is still alive, so the game goes on and no projectile is left in play.
        Assert.False(game.mGameOver);
        Assert.False(game.HasProjectile());
    }

    [Fact]
    public void PlayerTaggedRoleLosesItsHpAndIsDestroyed()
    {
        GameManager game = LoadLevel(0);
        RoleBase computer = game.mRoleBaseArray[2];
        // Retagging Computer2 as Player and giving it a 0.8 box makes the shot land on the role
        // object itself, which takes the hit path for Player-tagged roles.
        computer.tag = "Player";
        computer.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
        Shoot("Computer2", -0.6f);
        Assert.Equal(0, computer.mHp);
        Assert.True(computer == null);
        Assert.NotNull(Named("DeathParticle"));

        game = LoadLevel(0);
        RoleBase player = game.mRoleBaseArray[0];
        player.tag = "Player";
        player.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
        ProjectileScript shot = null;
        // Output captures what is printed during the shot; the player's own shot must be removed
        // without printing an error and without harming the player.
        Assert.DoesNotContain("Error", Output(() => shot = Shoot("Player", 0.6f)));
        Assert.True(shot == null && player != null);
    }

    [Fact]
    public void OtherHitsPlaySoundAndBounceUntilMaxBounces()
    {
        LoadLevel(0);
        ProjectileScript shot = Shoot("Wall3", -1.1f);
        Assert.True(shot.GetComponent<AudioSource>().isPlaying);
        Assert.True(shot.rig.velocity.x < 0);
        Assert.NotNull(Named("HitParticle"));

        LoadLevel(0);
        shot = Shoot("Wall3", -2.5f);
        // With mMaxBounces at 1, the next wall hit within 0.2 s ends the shot.
        shot.mMaxBounces = 1;
        Engine.Run(0.2f);
        Assert.True(shot == null);
    }

    [Fact]
    public void LastComputerKilledWinsAndPlayerKilledLoses()
    {
        LoadLevel(0);
        Shoot("Computer1Body", -0.6f);
        // No result panel appears while one computer is still alive.
        Assert.Null(Named("ResultCanvas"));
        Shoot("Computer2Body", -0.6f);
        Assert.True(Named("Won") != null && Named("Lose") == null);
        Assert.True(Named("SuccessSound").GetComponent<AudioSource>().isPlaying);
        Assert.Null(Named("Pause"));

        LoadLevel(0);
        Shoot("PlayerBody", 0.6f);
        Assert.True(Named("Lose") != null && Named("Won") == null);
        Assert.True(Named("FailSound").GetComponent<AudioSource>().isPlaying);
        Assert.False(Named("SuccessSound").GetComponent<AudioSource>().isPlaying);
        Assert.Null(Named("Pause"));
    }

    [Fact]
    public void NextSavesAndLoadsTheNextLevel()
    {
        LoadLevel(0);
        Shoot("Computer1Body", -0.6f);
        Shoot("Computer2Body", -0.6f);
        Click("Next");
        Assert.Equal("Level_2", Scene);
        // Winning level 1 stores 2 as both the reached level and the selected one before Level_2
        // loads.
        Assert.Equal(2, PlayerPrefs.GetInt("LEVELID", 0));
        Assert.Equal(2, PlayerPrefs.GetInt("SEL_LEVELID", 0));
    }

    [Fact]
    public void RetryReloadsTheSelectedLevelAndBackGoesHome()
    {
        // Retry reads SEL_LEVELID, so it loads Level_3 even though the level played was loaded by
        // index 0.
        PlayerPrefs.SetInt("SEL_LEVELID", 3);
        LoadLevel(0);
        Shoot("PlayerBody", 0.6f);
        Click("Retry");
        Assert.Equal("Level_3", Scene);

        LoadLevel(0);
        Shoot("PlayerBody", 0.6f);
        Click("Back");
        Assert.Equal("Home", Scene);
    }

    [Fact]
    public void PauseStopsTimeUntilContinueAndHomeRestoresIt()
    {
        LoadLevel(0);
        Vector3 fly = Named("Fly").transform.position;
        Click("Pause");
        Engine.Run(0.5f);
        Assert.Equal(0, Time.timeScale);
        // With timeScale at 0 the Fly object does not move during the half second.
        Assert.Equal(fly, Named("Fly").transform.position);
        Click("Continue");
        Assert.Null(Named("PauseCanvas"));
        Assert.Equal(1, Time.timeScale);

        Click("Pause");
        Click("Home");
        // Leaving through Home must put timeScale back to 1, or the Home scene would load frozen.
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("Home", Scene);
    }

    [Fact]
    public void SoundAndMusicTogglesMuteAsSaved()
    {
        LoadLevel(0);
        AudioSource music = Find<Camera>().GetComponent<AudioSource>();
        Click("Pause");
        Click("Sound");
        // SOUND set to 1 means muted: the role's audio mutes while the camera music is untouched.
        // MUSIC is saved and toggled on its own.
        Assert.Equal(1, PlayerPrefs.GetInt("SOUND", 0));
        Assert.True(Named("SoundOff") != null && Named("SoundOn") == null);
        Assert.True(Find<RoleControlScript>().GetComponent<AudioSource>().mute);
        Assert.False(music.mute);

        Click("Music");
        Assert.Equal(1, PlayerPrefs.GetInt("MUSIC", 0));
        Assert.True(music.mute && Named("MusicOff") != null);

        Click("Sound");
        Assert.Equal(0, PlayerPrefs.GetInt("SOUND", 1));
        Assert.False(Find<RoleControlScript>().GetComponent<AudioSource>().mute);
        Assert.True(music.mute);
    }

    [Fact]
    public void MouseCannonAimsAndEachReleaseFiresABullet()
    {
        LoadLevel(0);
        Transform arm = Find<RoleInputControl>().mArm;
        Input.SetMouse(true);
        Engine.Run(0.2f);
        // Holding the mouse aims the arm to 170 degrees within 0.2 s. On release a Bullet is
        // parented to RoleFire and moves left and up, and the arm goes on turning to 176.
        Assert.Equal(170, arm.eulerAngles.z, 3);
        Input.SetMouse(false);
        Engine.Frame();
        Bullet bullet = Find<Bullet>();
        Assert.Same(Find<RoleFire>().transform, bullet.transform.parent);
        Assert.True(bullet.rig.velocity.x < 0 && bullet.rig.velocity.y > 0);
        Engine.Run(0.1f);
        Assert.Equal(176, arm.eulerAngles.z, 3);
    }

    [Fact]
    public void BulletKeepsSpeedAndBreaksBoxes()
    {
        LoadLevel(0);
        // The bullet starts 1.5 units left of the box and heads right; its speed is 20 after one
        // frame, with a unit direction, and stays there until it breaks the box.
        Bullet bullet = ShootBullet(Named("BrokenBox").transform.position + new Vector3(-1.5f, 0, 0), new Vector2(1, 0));
        Engine.Frame();
        Assert.Equal(20, bullet.rig.velocity.magnitude, 3);
        Engine.Run(0.2f);
        Assert.True(bullet == null);
        Assert.Null(Named("BrokenBox"));
        Assert.NotNull(Named("HitParticle"));

        bullet = ShootBullet(Named("BrokenBoxDisappear").transform.position + new Vector3(-1.5f, 0, 0), new Vector2(1, 0));
        Engine.Run(0.2f);
        Assert.Null(Named("BrokenBoxDisappear"));
        // A box that disappears is removed while the bullet goes on.
        Assert.True(bullet != null);
    }

    [Fact]
    public void BulletOnARedWallRecoloursAndWrapsFromTheLast()
    {
        LoadLevel(0);
        WallScript[] walls = Find<ColorManagerScript>().mWallScript;
        Bullet bullet = ShootBullet(new Vector3(0, 2.5f, 0), new Vector2(0, 1));
        Engine.Run(0.2f);
        Assert.True(bullet == null);
        // iCurID 1 shows texture wall_2 and 0 shows wall_1, as the recolour test below confirms.
        // The first hit leaves walls 0 and 1 at 1.
        Assert.Equal(new[] { 1, 1, 0, 0 }, walls.Select(w => w.iCurID));

        walls[3].SetRed();
        ShootBullet(new Vector3(5, 0, 0), new Vector2(1, 0));
        Engine.Run(0.2f);
        // Hitting the red last wall wraps to wall 0, which turns back to 0 and wall_1.
        Assert.Equal(new[] { 0, 1, 1, 0 }, walls.Select(w => w.iCurID));
        Assert.Equal("wall_1", walls[0].mSpriteWall.sprite.texture.name);
        Assert.Equal("wall_2", walls[1].mSpriteWall.sprite.texture.name);
    }

    [Fact]
    public void WallRecolourSwapsTheTextureInTheSameRect()
    {
        LoadLevel(0);
        WallScript wall = Named("Wall0").GetComponent<WallScript>();
        Rect rect = wall.mSpriteWall.sprite.textureRect;
        wall.ReColor();
        Assert.Equal(1, wall.iCurID);
        Assert.Equal("wall_2", wall.mSpriteWall.sprite.texture.name);
        // ReColor swaps only the texture; the sprite keeps the same textureRect, and a second call
        // restores wall_1.
        Assert.Equal(rect, wall.mSpriteWall.sprite.textureRect);
        wall.ReColor();
        Assert.Equal("wall_1", wall.mSpriteWall.sprite.texture.name);
    }

    [Fact]
    public void SceneryMoves()
    {
        LoadLevel(0);
        Transform fly = Named("Fly").transform;
        float spin = Angle("Spinner");
        Engine.Run(2);
        // The Spinner turns 200 degrees in 2 s, that is 100 per second, taken modulo 360 because
        // eulerAngles wraps.
        Assert.Equal((spin + 200) % 360, Angle("Spinner"), 3);
        Assert.True(fly.position.x < 0);
        Engine.Run(2);
        // Over six seconds Fly moves left of 0, then above 1.3, then right of 0.
        Assert.True(fly.position.y > 1.3f);
        Engine.Run(2);
        Assert.True(fly.position.x > 0);
    }

    [Fact]
    public void DeathEffectSortsItsParticles()
    {
        LoadLevel(0);
        Shoot("Computer1Body", -0.6f);
        MeshRenderer sparks = Named("DeathParticle").GetComponentsInChildren<MeshRenderer>()[0];
        Assert.Equal(100, sparks.sortingOrder);
        // Queue 3000 is Unity's transparent render queue, and sorting order 100 draws the sparks
        // over the sprites.
        Assert.Equal(3000, sparks.material.renderQueue);
    }

    [Fact]
    public void BoxScriptListsItsNeighboursWithoutFault()
    {
        LoadLevel(0);
        Vector3 box = Named("Box").transform.position;
        // The box must stay where it was and print no error while it runs for a second.
        Assert.DoesNotContain("Error", Output(() => Engine.Run(1)));
        Assert.Equal(box, Named("Box").transform.position);
    }
}
