/*
 * Runs a turn-based match in which the roles in mRoleBaseArray take turns by mID, from 0 to
 * mEmemyCount. Start picks the attacker (at random unless mRandomAttackID is set), tints it,
 * starts an AI attack if needed and applies the mute setting. Touch events from InputTouch are
 * forwarded to the local RoleControlScript. Update passes the turn to the next living role only
 * after mAIShoot is set and mProjectileDic is empty, and then starts that role's AI attack.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class GameManager : MonoBehaviour {
   
    public RoleBase[] mRoleBaseArray;

    private bool mHasProjectile = false;

    public bool mRandomAttackID = false;
    /// <summary>
    /// Holds the current turn. Roles whose mID equals it are tinted as attacking and, if they are
    /// AI, start their attack.
    /// </summary>
    public int mAttackID = 0;
    private bool mBeginGame;
    public bool mGameOver;
    public bool mIsWin = false;
    /// <summary>
    /// Keyed by shooter ID. While any entry exists, HasProjectile is true and turns do not advance.
    /// </summary>
    private Dictionary<int, int> mProjectileDic = new Dictionary<int, int>();
    public int mEmemyCount = 3;
    public int mLevelID = 1;
    public bool mAIShoot;
    public Button mBackButton;
    public GameObject mResultCanvas;
    public GameObject mPauseCanvas;
    public int mDeathCount;
    void Start () {
        mGameOver = false;
        mIsWin = false;
        mDeathCount = 0;
        mLevelID = PlayerPrefs.GetInt("LEVELID", 1);
        mBackButton.onClick.AddListener(HandleBackEvent);
        mProjectileDic.Clear();

        if (!mRandomAttackID)
        {
            // The int overload excludes its upper bound, so the + 1 makes mEmemyCount itself a
            // possible pick; with 3 the result is 0 to 3.
            mAttackID = Random.Range(0, mEmemyCount + 1);
        }

        SetAttStatus(mAttackID);
        
        BeginGame();
        // Any stored MUSIC value above 0 mutes the camera's AudioSource; the default of 0 leaves
        // it on.
        bool bMute = PlayerPrefs.GetInt("MUSIC", 0) > 0 ? true : false;
        Camera cam = GameObject.FindObjectOfType<Camera>();
        AudioSource audioSource = cam.GetComponent<AudioSource>();
        if (bMute)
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

    public void ShowResult(bool isWin)
    {

        mBackButton.gameObject.SetActive(false);
        mResultCanvas.gameObject.SetActive(true);
        mResultCanvas.GetComponent<ResultCanvas>().Show(isWin);
    }

    void HandleBackEvent()
    {
        // A time scale of 0 freezes physics and time-based motion until something restores it.
        Time.timeScale = 0;
        mPauseCanvas.SetActive(true);
    }

    public void AddProjectileDic(int iID, int iValue)
    {
        // The first registration for an ID wins and later ones are ignored, so a single Remove
        // clears it.
        if (!mProjectileDic.ContainsKey(iID))
        {
            mProjectileDic.Add(iID, iValue);
        }
    }

    public void RemoveProjectileDic(int iID)
    {
        mProjectileDic.Remove(iID);
    }

    /// <summary>
    /// Only a non-local role whose mID matches mAttackID is told to attack; on the local player's
    /// turn nothing starts here.
    /// </summary>
    private void BeginGame()
    {
        mBeginGame = true;
        for (int i = 0; i < mRoleBaseArray.Length;i ++)
        {
            if (mRoleBaseArray[i].mLocalPlayer == false && mRoleBaseArray[i].mID == mAttackID)
            {
                mRoleBaseArray[i].AIAttack(AI_Type.AI_Type_0);
            }
        }
    }

    public void SetAttStatus(int iID)
    {
        for(int i = 0; i < mRoleBaseArray.Length;i ++)
        {
            if(mRoleBaseArray[i] != null && mRoleBaseArray[i].mHp > 0)
            {
                if(mRoleBaseArray[i].mID == iID)
                {
                    mRoleBaseArray[i].SetAttackStatus(true);
                }
                else
                {
                    mRoleBaseArray[i].SetAttackStatus(false);
                }
            }
        }
    }

    void OnEnable()
    {
        // The events are static, so these handlers are removed again in OnDisable.
        InputTouch.OnTouchLeft += OnTouchLeft;
        InputTouch.OnTouchRight += OnTouchRight;
    }

    void OnDisable()
    {
        InputTouch.OnTouchLeft -= OnTouchLeft;
        InputTouch.OnTouchRight -= OnTouchRight;
    }

    private void OnTouchLeft(int iPress)
    {
        for(int i = 0; i < mRoleBaseArray.Length; i ++)
        {
            if(mRoleBaseArray[i].mLocalPlayer == true)
            {
                RoleControlScript roleControl = mRoleBaseArray[i]  as RoleControlScript;
                if (roleControl != null)
                {
                    // iPress is the InputTouch phase code: 0 for press, 1 for held, 2 for
                    // released.
                    roleControl.MoveUp(iPress);
                }
            }
        }
    }
    private void OnTouchRight(int iPress)
    {
        for (int i = 0; i < mRoleBaseArray.Length; i++)
        {
            if (mRoleBaseArray[i].mLocalPlayer == true)
            {
                RoleControlScript roleControl = mRoleBaseArray[i] as RoleControlScript;
                // Fires only on press code 0, so holding a finger on the right half shoots once.
                if (roleControl != null && iPress == 0)
                {
                    roleControl.Fire();
                }
            }
        }
    }
    public bool HasProjectile()
    {
        if(mProjectileDic.Count > 0)
        {
            return true;
        }
        return false;
    }

    public bool IsTurn(int iID)
    {
        if(iID == mAttackID)
        {
            return true;
        }
        return false;
    }
    void CheckGameFinish()
    {
        // A local player with 0 hit points sets a loss. When the count of dead enemies reaches
        // mEmemyCount, the result becomes a win, even if the player also died.
        mGameOver = false;
        int count = 0;
        for(int i = 0; i < mRoleBaseArray.Length; i ++)
        {
            if(mRoleBaseArray[i] != null && mRoleBaseArray[i].mLocalPlayer == true && mRoleBaseArray[i].mHp == 0)
            {
                mGameOver = true;
                mIsWin = false;
            }
            else if(mRoleBaseArray[i].mLocalPlayer == false && mRoleBaseArray[i].mHp == 0)
            {
                count ++;
            }
        }
        if (count == mEmemyCount)
        {
            mGameOver = true;
            mIsWin = true;
        }
    }

    /// <summary>
    /// Returns true when no living role has this ID, including an ID that no role uses.
    /// </summary>
    public bool IsDeath(int iID)
    {
        for(int i = 0; i < mRoleBaseArray.Length;i ++)
        {
            if(mRoleBaseArray[i] != null && mRoleBaseArray[i].mID == iID && mRoleBaseArray[i].mHp > 0)
            {
                return false;
            }
        }
        return true;
    }
    void Update()
    {
        // Example with mEmemyCount 3: from mAttackID 3 the turn wraps to 0, and if role 0 is dead
        // the loop moves on to 1.
        if(!mGameOver && mBeginGame && !HasProjectile()&& mAIShoot)
        {
            
            if(mAttackID < mEmemyCount)
            {
                mAttackID++;
            }
            else
            {
                mAttackID = 0;
            }
            //if the role is death, then get the next one
            while(IsDeath(mAttackID))
            {
                if(mAttackID < mEmemyCount)
                {
                    mAttackID++;
                }
                else
                {
                    mAttackID = 0;
                }
            }

            SetAttStatus(mAttackID);

           
            for (int i = 0; i < mRoleBaseArray.Length; i++)
            {
                if (mRoleBaseArray[i] != null && mRoleBaseArray[i].mID == mAttackID && mRoleBaseArray[i].mLocalPlayer == false)
                {
                    // BeginGame rescans all roles and starts the attack of the AI role that now
                    // holds the turn.
                    BeginGame();
                }
            }

            mAIShoot = false;
        }
    }



   


}
