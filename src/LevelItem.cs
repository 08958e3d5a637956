/*
 * One button on the level-select grid. LevelManager puts it in one of three states: locked, passed
 * or current. Each state sets mIsLock and shows a different mix of the lock, pass, selected and
 * number objects. Clicking an unlocked item saves its number and loads that level's scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelItem : MonoBehaviour 
{
	// 按钮
	public Button mButton;

	// 选中时的图片
	public GameObject mSelected;

	// 锁住时的图片
	public GameObject mLock;

    // 通过
    public GameObject mPass;

	// 关数1
	public GameObject mNumber1;
	// 关数2
	public GameObject mNumber2;

	// 关卡号码
	public int mNumber;

    // 是否锁住
    public bool mIsLock = true;

	// Use this for initialization
	void Start () 
	{
		mButton.onClick.RemoveListener(HandleLevelClickEvent);
		mButton.onClick.AddListener(HandleLevelClickEvent);
	}

    // 关卡点击事件
    void HandleLevelClickEvent()
    {
        // Locked items ignore clicks. SEL_LEVELID is what the result screen's retry reloads. The
        // scene name is built from the number, so item 7 loads "Level_7".
        if (mIsLock == false)
        {
            PlayerPrefs.SetInt("SEL_LEVELID", mNumber);
            SceneManager.LoadSceneAsync("Level_" + mNumber);
        }
    }

    // 设置为选中
    public void SetSelected()
    {
        // Every child object is null-checked, so an item may leave any of them unassigned. The
        // current state hides the lock and pass images and shows the selected marker and both
        // digits.
        mIsLock = false;
        if (mLock != null)
        {
            mLock.SetActive(false);
        }

        if (mPass != null)
        {
            mPass.SetActive(false);
        }

        if (mSelected != null)
        {
            mSelected.SetActive(true);
        }

        if (mNumber1 != null)
        {
            mNumber1.SetActive(true);
        }

        if (mNumber2 != null)
        {
            mNumber2.SetActive(true);
        }
    }

    // 设置为通过
    public void SetPass()
    {
        mIsLock = false;
        if (mLock != null)
        {
            mLock.SetActive(false);
        }

        if (mPass != null)
        {
            mPass.SetActive(true);
        }

        if (mSelected != null)
        {
            mSelected.SetActive(false);
        }

        if (mNumber1 != null)
        {
            mNumber1.SetActive(true);
        }

        if (mNumber2 != null)
        {
            mNumber2.SetActive(true);
        }
    }


    // 设置为锁住
    public void SetLock()
    {
        // The locked state also hides the digits, so only the lock image is left.
        mIsLock = true;
        if (mLock != null)
        {
            mLock.SetActive(true);
        }

        if (mPass != null)
        {
            mPass.SetActive(false);
        }

        if (mSelected != null)
        {
            mSelected.SetActive(false);
        }

        if (mNumber1 != null)
        {
            mNumber1.SetActive(false);
        }

        if (mNumber2 != null)
        {
            mNumber2.SetActive(false);
        }
    }
}
