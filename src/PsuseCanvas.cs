/*
 * Pause panel. Start wires its four buttons and shows the saved sound and music states. The sound
 * and music buttons flip those saved flags and mute audio to match. Home and continue leave the
 * pause by setting Time.timeScale back to 1. In both saved keys, a value above 0 means off.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PsuseCanvas : MonoBehaviour 
{
    // 声音按钮
    public Button mSoundBtn;
    // 音乐按钮
    public Button mMusicBtn;

    // 主页按钮
    public Button mHomeBtn;
    // 继续按钮
    public Button mContinueBtn;


    // 声音开图片
    public Image mSoundOnImage;
    // 声音关图片
    public Image mSoundOffImage;

    // 音乐开图片
    public Image mMusicOnImage;
    // 音乐关图片
    public Image mMusicOffImage;

    // Use this for initialization
    void Start () 
    {
        mSoundBtn.onClick.RemoveListener(HandleSoundEvent);
        mSoundBtn.onClick.AddListener(HandleSoundEvent);

        mMusicBtn.onClick.RemoveListener(HandleMusicEvent);
        mMusicBtn.onClick.AddListener(HandleMusicEvent);


        mHomeBtn.onClick.RemoveListener(HandleHomeEvent);
        mHomeBtn.onClick.AddListener(HandleHomeEvent);

        mContinueBtn.onClick.RemoveListener(HandleContinueEvent);
        mContinueBtn.onClick.AddListener(HandleContinueEvent);

        // Only the icons follow SOUND here. Music, below, also mutes or unmutes the camera's
        // AudioSource.
        bool bSound = PlayerPrefs.GetInt("SOUND", 0) > 0;
        if (bSound)
        {
            mSoundOnImage.gameObject.SetActive(false);
            mSoundOffImage.gameObject.SetActive(true);
        }
        else
        {
            mSoundOnImage.gameObject.SetActive(true);
            mSoundOffImage.gameObject.SetActive(false);

        }

        bool bMusic = PlayerPrefs.GetInt("MUSIC", 0) > 0;
        Camera cameral = FindObjectOfType<Camera>() as Camera;
        AudioSource audioSource = cameral.GetComponent<AudioSource>() as AudioSource;
        if (bMusic)
        {
            mMusicOnImage.gameObject.SetActive(false);
            mMusicOffImage.gameObject.SetActive(true);
            if (audioSource !=null)
            {
                audioSource.mute=true;
            }
        }
        else
        {
            mMusicOnImage.gameObject.SetActive(true);
            mMusicOffImage.gameObject.SetActive(false);
            if (audioSource != null)
            {
                audioSource.mute = false;
            }

        }
    }

    // 声音事件
    void HandleSoundEvent()
    {
        // Flips SOUND and mutes or unmutes every AudioSource in the scene, and that includes the
        // camera's music source.
        bool bSound = PlayerPrefs.GetInt("SOUND", 0) > 0;
        AudioSource[] audioSources = FindObjectsOfType<AudioSource>() as AudioSource[];

        if (bSound)
        {
            // SOUND above 0 means sound was off, so this branch turns it back on: it saves 0,
            // shows the on icon and unmutes all sources.
            PlayerPrefs.SetInt("SOUND", 0);
            mSoundOnImage.gameObject.SetActive(true);
            mSoundOffImage.gameObject.SetActive(false);

            for(int i = 0;i < audioSources.Length;i++)
            {
                audioSources[i].mute = false;
            }
        }
        else
        {
            PlayerPrefs.SetInt("SOUND", 1);
            mSoundOnImage.gameObject.SetActive(false);
            mSoundOffImage.gameObject.SetActive(true);

            for (int i = 0; i < audioSources.Length; i++)
            {
                audioSources[i].mute = true;
            }
        }


        // Re-applies the MUSIC flag to the camera's source after the loop. Toggling sound effects
        // therefore leaves music muted while it is switched off and playing while it is on.
        bool bMusic = PlayerPrefs.GetInt("MUSIC", 0) > 0;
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

    // 音乐事件
    void HandleMusicEvent()
    {
        // The music toggle changes only the camera's AudioSource; other sources keep their SOUND
        // state.
        bool bMusic = PlayerPrefs.GetInt("MUSIC", 0) > 0;
        Camera cameral = FindObjectOfType<Camera>() as Camera;
        AudioSource audioSource = cameral.GetComponent<AudioSource>() as AudioSource;
        Debug.Log(bMusic);
        if (bMusic)
        {
            PlayerPrefs.SetInt("MUSIC", 0);
            mMusicOnImage.gameObject.SetActive(true);
            mMusicOffImage.gameObject.SetActive(false);
            if (audioSource != null)
            {
                audioSource.mute = false;
            }
        }
        else
        {
            PlayerPrefs.SetInt("MUSIC", 1);
            mMusicOnImage.gameObject.SetActive(false);
            mMusicOffImage.gameObject.SetActive(true);
            if (audioSource != null)
            {
                audioSource.mute = true;
            }
        }
    }

    // 回到主页
    void HandleHomeEvent()
    {
        // timeScale is global and persists across scene loads, so it is set back to 1 before the
        // Home scene loads.
        Time.timeScale = 1;
        SceneManager.LoadSceneAsync("Home");
    }

    // 继续游戏
    void HandleContinueEvent()
    {
        // Hiding the panel and setting timeScale to 1 resumes play in the current scene.
        gameObject.SetActive(false);

        Time.timeScale = 1;
    }
}
