/*
 * Drives the Home scene through the Play base: it loads the scene, clicks named buttons and reads
 * objects back to check several things. These are music mute from saved prefs, level states from
 * saved progress, level loading, the share intent printed to output, camera size and the cannon
 * sway. PlayerPrefs and Screen.width are global, so a test sets them before Load and puts shared
 * values back afterwards.
 */
using UnityEngine;
using Xunit;

public class HomeTests : Play
{
    [Fact]
    public void HomeMutesMusicAsSavedAndTestModeClearsPrefs()
    {
        PlayerPrefs.SetInt("MUSIC", 1);
        Load("Home");
        Assert.True(Find<Camera>().GetComponent<AudioSource>().mute);

        // The callback sets bTest on the freshly loaded canvas, and the asserts depend on it: the
        // saved MUSIC value is wiped, so the music is no longer muted.
        Load("Home", () => Find<HomeCanvas>().bTest = true);
        Assert.Empty(PlayerPrefs.saved);
        Assert.False(Find<Camera>().GetComponent<AudioSource>().mute);
    }

    [Fact]
    public void LevelSelectShowsPassedCurrentAndLockedLevelsAndGoesBack()
    {
        // With LEVELID 2 saved, level 1 shows as passed, level 2 as the current one and level 3 as
        // locked.
        PlayerPrefs.SetInt("LEVELID", 2);
        Load("Home");
        Click("Play");
        Assert.Null(Named("PlayPanel"));
        Assert.True(Named("Level1").GetComponent<LevelItem>().mPass.activeSelf);
        Assert.True(Named("Level2").GetComponent<LevelItem>().mSelected.activeSelf);
        Assert.True(Named("Level3").GetComponent<LevelItem>().mLock.activeSelf);
        Assert.True(Named("Level3").GetComponent<LevelItem>().mIsLock);

        Click("Back");
        Assert.NotNull(Named("PlayPanel"));
        Assert.Null(Named("LevelPanel"));
    }

    [Fact]
    public void UnlockedLevelLoadsAndLockedOneDoesNothing()
    {
        Load("Home");
        Click("Play");
        // With no progress saved only Level1 is open, so clicking Level2 leaves the scene on Home.
        Click("Level2");
        Assert.Equal("Home", Scene);

        Click("Level1");
        Assert.Equal("Level_1", Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("SEL_LEVELID", 0));
    }

    [Fact]
    public void ShareHandsTheIntentToTheActivity()
    {
        Load("Home");
        HomeCanvas home = Find<HomeCanvas>();
        string output = Output(() => Click("Share"));
        Assert.Contains("currentActivity.startActivity: setAction(android.content.Intent.ACTION_SEND); setType(text/plain)", output);
        Assert.Contains($"putExtra(android.content.Intent.EXTRA_TEXT, {home.mShareURL})", output);
        Assert.Contains($"putExtra(android.content.Intent.EXTRA_SUBJECT, {home.mShareTitle})", output);
    }

    [Fact]
    public void CameraFitsTheScreen()
    {
        // At width 1440 the size is 3.2 * 1080 / 1440 * 16 / 9 = 4.2667, against 3.2 at the
        // default 1920. The finally restores 1920 because the width is shared by every later test.
        Screen.width = 1440;
        try
        {
            Load("Home");
            Assert.Equal(3.2f * 1080 / 1440 * 16 / 9, Find<Camera>().orthographicSize, 4);
        }
        finally
        {
            Screen.width = 1920;
        }
    }

    [Fact]
    public void HomeCannonsSwayBothWays()
    {
        Load("Home");
        Engine.Run(0.06f);
        // Five sways of 16 frames in 1.6 s make a frame 0.02 s, so this is three frames.
        // eulerAngles wraps into 0 to 360, so 359.8 is -0.2 and the two cannons turn opposite
        // ways.
        float gun = Named("Cannon").transform.eulerAngles.z;
        Assert.Equal(0.2f, gun, 3);
        Assert.Equal(359.8f, Named("AICannon").transform.eulerAngles.z, 3);
        // Five whole sways of 16 frames end where they began.
        Engine.Run(1.6f);
        Assert.Equal(gun, Named("Cannon").transform.eulerAngles.z, 3);
        Assert.Equal(359.8f, Named("AICannon").transform.eulerAngles.z, 3);
        // The state here equals the one after the first 0.06 s, so a smaller angle now shows that
        // the sway has turned back.
        Engine.Run(0.06f);
        Assert.True(Named("Cannon").transform.eulerAngles.z < gun);
    }
}
