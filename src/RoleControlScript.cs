/*
 * Player-controlled cannon. MoveUp takes press, hold and release codes and raises the arm one
 * degree per held call, up to 60 steps. Once released, Update lowers it back one step per frame.
 * Fire launches a projectile along the barrel on this character's turn.
 */
using UnityEngine;

public class RoleControlScript : RoleBase
{
    // 炮的面部
    public Transform mArm;

    float mCurStep = 0f;

	// 预设
	public GameObject mFire;
	// 起始点
	public GameObject mFirePoint;

	public GameObject mShootPoint;

	bool mBegin = false;

	float mStep = 1f;
	float mMax = 60f;
	GameManager mGameManager;

	Vector3 mDirection = Vector3.right;

    // 音效
    AudioSource mAudioSource;
	// Use this for initialization
	void Start () 
	{
		mGameManager = GameObject.FindObjectOfType<GameManager>() as GameManager;

		mDirection = Vector3.right;

        mAudioSource = GetComponent<AudioSource>() as AudioSource;
	}

	// 向上移动
	public void  MoveUp(int iPress)
	{
		if(mGameManager.IsTurn(mID) == false)
		{
			return;
		}
		// iPress 0 starts a hold and 2 ends it. Code 1 raises the arm only while a hold is active.
		if(iPress == 0)
		{
			mBegin = true;
		}

		if(mBegin && iPress == 1 && mCurStep < mMax)
		{
			mCurStep++;
			mArm.Rotate(Vector3.forward,mStep);
			mDirection = mArm.rotation * Vector3.right;
		}

		if(iPress == 2)
		{
			mBegin = false;
		}
	}

	// 开火
	public void Fire()
	{
		if(mGameManager.IsTurn(mID) == false || mGameManager.HasProjectile())
		{
			return;
		}

		// The shot is registered with GameManager under this character's mID. ProjectileScript
		// removes that same key when the shot ends.
		mGameManager.AddProjectileDic(mID,mID);
		mGameManager.mAIShoot = true;
        GameObject fireObj = (GameObject)Instantiate(mFire);
        if (fireObj != null)
        {
            if (mAudioSource != null)
            {
                mAudioSource.Play();
            }
            fireObj.transform.position = mFirePoint.transform.position;
            fireObj.transform.localPosition = new Vector3(fireObj.transform.localPosition.x, fireObj.transform.localPosition.y, -1);
            fireObj.GetComponent<ProjectileScript>().mID = mID;
            // The direction runs from the shoot point to the fire point and is not normalised, so
            // speed scales with the distance between them. Points 0.5 units apart give a speed of
            // 10 with mSpeed 20.
            fireObj.GetComponent<ProjectileScript>().Fire(mFirePoint.transform.position - mShootPoint.transform.position);
        }
	}

	void Update()
	{
		if(mBegin == false)
		{
			if(mCurStep > 0)
			{
				mCurStep--;
				mArm.Rotate(Vector3.forward,-mStep);
				mDirection = mArm.rotation * Vector3.right;
			}
		}
	}
}
