/*
 * Drives an AI role's turn. MoveGun sets flags that make Update swing mArm up and down, and starts
 * a coroutine. After the given delay, WaitTime fires a bullet and sets mAIShoot so GameManager can
 * move the turn on. Frie registers the shot with GameManager, spawns mFire at mFirePoint and
 * passes Fire the vector from mShootPoint to mFirePoint. Once WaitTime clears the flags, Update
 * lowers the arm one step per frame back to rest.
 */
using UnityEngine;
using System.Collections;

public class AIRoleControl : RoleBase
{
    public float mStep = -1f;
    private float mCurStep;
    public float mMaxAngle = 60;
    public Transform mArm;
    public GameObject mFire;
    public GameObject mFirePoint;
    public GameObject mShootPoint;
   
    private bool mBegin;
    private GameManager mGameManager;
    private Vector3 mDirection;
    private AudioSource mAudioSource;

    private bool mBeginMove;
    void Start()
    {
        mGameManager = FindObjectOfType<GameManager>();
        mDirection = Vector3.right;

        mAudioSource = GetComponent<AudioSource>();
    }

    public void Frie()
    {
        // Registering mID makes GameManager.HasProjectile true, which holds back its turn change
        // until the entry is removed; a repeat registration for the same ID is ignored.
        mGameManager.AddProjectileDic(mID, mID);
        GameObject bulletObj = Instantiate(mFire);
        if (bulletObj != null)
        {
            if (mAudioSource != null)
            {
                mAudioSource.Play();
            }
            bulletObj.transform.position = mFirePoint.transform.position;//Use current gun position as the position of the instantiated bullet
            bulletObj.transform.localPosition = new Vector3(bulletObj.transform.localPosition.x, bulletObj.transform.localPosition.y,-1);//Override the z axis to -1
            bulletObj.GetComponent<ProjectileScript>().mID = mID;
            // The vector's length is the distance between the two points, not a unit length.
            bulletObj.GetComponent<ProjectileScript>().Fire((mFirePoint.transform.position - mShootPoint.transform.position));
        }
    }

    public void MoveGun(float fTime)
    {
        mBeginMove = true;
        mBegin = true;
        //标识是否按下
        mPress = true;


       
        StartCoroutine(WaitTime(fTime));

    }



    private bool mPress;
    IEnumerator WaitTime(float fTime)
    {
         yield return new WaitForSeconds(fTime);
         Frie();
        // Set only after firing, and the turn still waits for the projectile entry to be cleared
        // before moving on.
        mGameManager.mAIShoot = true;
        mBeginMove = false;
        mBegin = false;
        mPress = false;
    }

   

    private float mAddStep;
    void Update()
    {

        if (!mBeginMove)
        {
            if (!mBegin && mCurStep > 0)
            {
                mCurStep--;
                mArm.Rotate(Vector3.forward, -mStep);
                mDirection = mArm.rotation * Vector3.right;
            }
            return;
        }

        // While moving, the arm rises one mStep per frame until mCurStep reaches mMaxAngle (60
        // frames by default). It then falls back to 0 and rises again, until WaitTime clears
        // mBeginMove.
        if(mBegin && mPress)
        {
            if (mCurStep < mMaxAngle)
            {
                mCurStep++;
                mArm.Rotate(Vector3.forward, mStep);
                mDirection = mArm.rotation * Vector3.right;
            }
            else
            {
                mPress = false;
            }
        }
        
        if (!mPress)
        {
            mBegin = false;
        }
        
        
        if (!mBegin && mCurStep > 0)
        {
            
            mCurStep--;
            mArm.Rotate(Vector3.forward, -mStep);
           
            mDirection = mArm.rotation * Vector3.right;
           
        }
        else
        {
           
            //当变大后回归后，变为true，重新开始变大
            mBegin = true;
            mPress = true;
        }
    }
}
