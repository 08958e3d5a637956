/*
 * End-of-level panel. Show wires the buttons and reveals the won or lose group, playing its sound.
 * The buttons then reload the level saved in SEL_LEVELID, return to the Home scene, or advance to
 * the next level and save progress.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ResultCanvas : MonoBehaviour 
{
    // 返回按钮
    public Button mBackBtn;

    public Button mNextBtn;

    public Button mRetry;

    public Button mLoseBackBtn;

    public Button mLoseRetry;

    // 胜利
    public GameObject mWon;

    // 失败
    public GameObject mLose;

    // 音乐
    public AudioSource mAudioSourceFail;

    // 音乐
    public AudioSource mAudioSourceSuccess;
    GameManager mGameManager;
    // Use this for initialization
    void Start () 
    {
       mGameManager = GameObject.FindObjectOfType<GameManager>() as GameManager;
    }
	
    // 显示结果
    public void Show(bool bWin)
    {
        // Listeners are attached in Show, each removed first, so repeated Show calls leave one
        // listener per button. The won and lose groups share the back and retry handlers.
        mBackBtn.onClick.RemoveListener(HandleBackEvent);
        mBackBtn.onClick.AddListener(HandleBackEvent);

        mLoseBackBtn.onClick.RemoveListener(HandleBackEvent);
        mLoseBackBtn.onClick.AddListener(HandleBackEvent);

        mNextBtn.onClick.RemoveListener(HandleNextEvent);
        mNextBtn.onClick.AddListener(HandleNextEvent);

        mRetry.onClick.RemoveListener(HandleRetryEvent);
        mRetry.onClick.AddListener(HandleRetryEvent);

        mLoseRetry.onClick.RemoveListener(HandleRetryEvent);
        mLoseRetry.onClick.AddListener(HandleRetryEvent);

        if (bWin)
        {

            if (mAudioSourceSuccess != null)
            {
                mAudioSourceSuccess.Play();
            }

            mLose.SetActive(false);
            mWon.SetActive(true);
        }
        else
        {
            if (mAudioSourceFail != null)
            {
                mAudioSourceFail.Play();
            }

            mLose.SetActive(true);
            mWon.SetActive(false);
        }
    }

    // 重新开始
    void HandleRetryEvent()
    {
        SceneManager.LoadSceneAsync("Level_" + PlayerPrefs.GetInt("SEL_LEVELID", 1));
    }

    // 返回按钮
    void HandleBackEvent()
    {
        SceneManager.LoadSceneAsync("Home");
    }

    // 下一关按钮
    void HandleNextEvent()
    {
        // Advances the level ID held by GameManager. It saves the new ID as LEVELID, the highest
        // unlocked level read by the level list, and as SEL_LEVELID, the level used by retry. From
        // level 3 this saves 4 and loads "Level_4".
        mGameManager.mLevelID++;
        

        PlayerPrefs.SetInt("LEVELID", mGameManager.mLevelID);
        PlayerPrefs.SetInt("SEL_LEVELID", mGameManager.mLevelID);
        SceneManager.LoadSceneAsync("Level_" + mGameManager.mLevelID);
    }
}
