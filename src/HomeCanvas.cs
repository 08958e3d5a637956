/*
 * Runs the home screen. Start wires the play, feedback and back buttons and applies the saved
 * music setting. The play and back handlers swap between the play panel and the level panel. The
 * feedback handler opens an Android send intent carrying the configured title and link.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.InteropServices;
using UnityEngine.SceneManagement;

public class HomeCanvas : MonoBehaviour 
{
    [DllImport("__Internal")]
    private static extern int do_Share(string title, string msg);

    public Button mPlayButton;
    public Button mFeedbackButton;
    public Button mBackButton;

    public GameObject mPlayPanel;
    public GameObject mLevelPanel;

    // 分享的标题和链接
    public string mShareTitle = string.Empty;
    public string mShareURL = string.Empty;
    public bool bTest = false;
    // Use this for initialization
    void Start () 
    {
        // With bTest set, every saved PlayerPref is wiped at start. That resets level progress and
        // the sound and music choices.
        if (this.bTest)
        {
            PlayerPrefs.DeleteAll();
        }
	    // Each handler is removed before it is added, so this code never leaves the same handler
	    // on a button twice.
	    mPlayButton.onClick.RemoveListener(HandlePlayClickEvent);
        mPlayButton.onClick.AddListener(HandlePlayClickEvent);

        mFeedbackButton.onClick.RemoveListener(HandleFeedbackClickEvent);
        mFeedbackButton.onClick.AddListener(HandleFeedbackClickEvent);


        mBackButton.onClick.RemoveListener(HandleBackClickEvent);
        mBackButton.onClick.AddListener(HandleBackClickEvent);

        //////////////////////////////
        /// 音乐
        bool bMusic = PlayerPrefs.GetInt("MUSIC", 0) > 0;
        // A stored MUSIC value above 0 means music is off, and the AudioSource on the first Camera
        // found is muted. A value of 0 or a missing key leaves it playing.
        Camera cameral = FindObjectOfType<Camera>() as Camera;
        AudioSource audioSource = cameral.GetComponent<AudioSource>() as AudioSource;
        if (bMusic)
        {
            if (audioSource != null)
            {
                audioSource.mute = true;
            }
        }
        else
        {
          
            if (audioSource != null)
            {
                audioSource.mute = false;
            }
        }
    }


    // 开始游戏，打开关卡界面
    void HandlePlayClickEvent()
    {
        this.mPlayPanel.SetActive(false);
        this.mLevelPanel.SetActive(true);
    }

    // 分享
    void HandleFeedbackClickEvent()
    {

        // Builds an ACTION_SEND intent through JNI with plain-text type, mShareURL as the text
        // extra and mShareTitle as the subject. It then starts the intent from Unity's current
        // activity so Android can hand it to a sending app.
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), mShareURL);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), mShareTitle);

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
    }

    // 关卡界面的返回按钮
    void HandleBackClickEvent()
    {
        this.mPlayPanel.SetActive(true);
        this.mLevelPanel.SetActive(false);
    }
}
