/*
 * Moves and resolves a fired shot. Fire sets its velocity, FixedUpdate holds its horizontal speed,
 * and each collision either ends the shot or counts as a bounce. Ending hits act on the box, chain
 * or character struck, have GameManager drop this shot's entry by mID and destroy the shot.
 * AI-tagged hits can also end the match. Other hits play a sound and a spark until the bounce
 * limit is reached.
 */
using UnityEngine;

public class ProjectileScript : MonoBehaviour
{
    // 可弹次数
    public int mMaxBounces = 10;

    public GameObject mHitWallParticleEffect;

    public GameObject mDeathParticleEffect;

    /// <summary>
    /// Key under which the shooter registered this shot with GameManager; the shooter sets it
    /// before calling Fire.
    /// </summary>
    public int mID;
    // 速度
    public float mSpeed = 20;
    //外部刚体
    public Rigidbody2D rig;
    //弹起次数
    int mBounces = 0;
    //是否发射
    bool bFrie = false;
    // 游戏管理器
    GameManager mGameManager;

    // 音效
    AudioSource mAudioSource;

    // 保持速度缓存，解决边缘发射速度变慢
    float fFixV = 0;
    // Use this for initialization
    void Start()
    {
        mGameManager = GameObject.FindObjectOfType<GameManager>() as GameManager;
        mAudioSource = GetComponent<AudioSource>() as AudioSource;
    }
    //发射，仅在发射点执行一次
    public void Fire(Vector2 v)
    {
        bFrie = true;
        rig.velocity = v * mSpeed;
        fFixV = rig.velocity.x;
    }
    void FixedUpdate()
    {
        // Keeps the horizontal speed at the launch magnitude while letting bounces flip its
        // direction. Launched at x = 5, a wall that turns x into -3 makes Sign give -1, so x is
        // reset to -5. Launched at x = -5 and now moving at 3, the negated sign is -1, and -1 × -5
        // gives 5. Before Fire, fFixV is 0, so x is held at 0.
        float fValue = 0;
        if (fFixV>0)
        {
            fValue = Mathf.Sign(rig.velocity.x);
        }
        else
        {
            fValue = Mathf.Sign(rig.velocity.x) * -1;
        }

            rig.velocity = new Vector2(fValue * fFixV, rig.velocity.y);
    }
    void OnCollisionEnter2D(Collision2D col)
    {        
        // Every collision counts; a hit that destroys the projectile returns before the bounce
        // limit below.
        mBounces++;
        // Breakable box: the box plays its break, a disappear effect spawns at the shot, the box
        // is removed after one second, and the shot ends.
        if (col.gameObject.tag.Equals("BrokenBox"))
        {
            if (col.gameObject.GetComponent<BrokenItem>() != null)
            {
                col.gameObject.GetComponent<BrokenItem>().Play();

                GameObject mDisAppearParticleObj = (GameObject)Instantiate(col.gameObject.GetComponent<BrokenItem>().mDisAppearPar, transform.position, Quaternion.identity);
                Destroy(mDisAppearParticleObj, 1f);
            }

            Destroy(col.gameObject, 1f);

            mGameManager.RemoveProjectileDic(GetComponent<ProjectileScript>().mID);
            Destroy(gameObject);
            return;
        }
        else if (col.gameObject.tag.Equals("BrokenBoxDisappear"))
        {
            // This box type is removed at once, but the shot keeps flying and the hit counts as a
            // bounce.
            GameObject hitWallObj = (GameObject)Instantiate(mHitWallParticleEffect, transform.position, Quaternion.identity);
            Destroy(hitWallObj, 1f);
            Destroy(col.gameObject);
        }
        else if (col.gameObject.tag.Equals("Chain"))
        {
            //防止BUG
            if (col.gameObject.transform.parent != null)
            {
                // Breaks the chain through its parent only when it has one; the shot ends either
                // way.
                col.gameObject.transform.parent.GetComponent<ChainBroken>().Broken();
            }

            GameObject hitWallObj = (GameObject)Instantiate(mHitWallParticleEffect, transform.position, Quaternion.identity);
            Destroy(hitWallObj, 1f);

            mGameManager.RemoveProjectileDic(GetComponent<ProjectileScript>().mID);
            Destroy(gameObject);
            return;
        }
        else if (col.gameObject.tag.Equals("Player"))
        {
            // The collider may sit on the character root or on a child. From a child, RoleBase is
            // looked up in the parents and the parent becomes the target. Only a non-local
            // character is destroyed, with the death effect placed at its parent's position. The
            // shot ends whether or not anything was destroyed.
            GameObject playerObj = null;
            if (col.gameObject.GetComponent<RoleBase>() == null)
            {
                if (col.gameObject.GetComponentInParent<RoleBase>().mLocalPlayer == false)
                {
                    playerObj = col.gameObject.transform.parent.gameObject;
                }
            }
            else
            {
                col.gameObject.GetComponent<RoleBase>().mHp = 0;
                if (col.gameObject.GetComponent<RoleBase>().mLocalPlayer == false)
                {
                    playerObj = col.gameObject;
                }
            }

            if (playerObj != null)
            {
                GameObject mDeathObj = (GameObject)Instantiate(mDeathParticleEffect, playerObj.transform.parent.transform.position, Quaternion.identity);

                Destroy(playerObj);
            }

            mGameManager.RemoveProjectileDic(GetComponent<ProjectileScript>().mID);
            Destroy(gameObject);
            return;
        }
        else if (col.gameObject.tag.Equals("AIPlayer"))
        {
            // The RoleCheck's mMainTrans is the character destroyed below. Hitting the local
            // player loses the match.
            GameObject playerObj = col.gameObject.GetComponent<RoleCheck>().mMainTrans.gameObject;

            if (col.gameObject.GetComponent<RoleCheck>().mMainTrans.GetComponent<RoleBase>().mLocalPlayer)
            {
                mGameManager.mGameOver = true;
                mGameManager.mIsWin = false;
                Debug.Log("LOSS");
            }
            else
            {
                // 判断敌方AI是否全部死亡
                AIRoleControl[] aIRoleControlArray = GameObject.FindObjectsOfType<AIRoleControl>();
                // The search above runs before the target is destroyed, so the count still
                // includes any AIRoleControl on it. A count of exactly 1 ends the match as a win.
                if (aIRoleControlArray != null)
                {
                    Debug.Log("aIRoleControlArray Length : " + aIRoleControlArray.Length);
                    if (aIRoleControlArray.Length == 1)
                    {
                        mGameManager.mGameOver = true;
                        mGameManager.mIsWin = true;
                        Debug.Log("WIN");
                    }
                }
            }

            GameObject mDeathObj = (GameObject)Instantiate(mDeathParticleEffect, playerObj.transform.parent.transform.position, Quaternion.identity);

            Destroy(playerObj);

            mGameManager.RemoveProjectileDic(GetComponent<ProjectileScript>().mID);
            Destroy(gameObject);

            // Shows the win or loss screen whenever mGameOver is set after this hit.
            if (mGameManager.mGameOver)
            {
                mGameManager.ShowResult(mGameManager.mIsWin);
            }
            return;
        }
        else
        {
            // Any other tag counts as a plain bounce: an impact sound plays if the shot has an
            // AudioSource, and a short-lived hit effect appears.
            if (mAudioSource != null)
            {
                mAudioSource.Play();
            }

            GameObject hitWallObj = (GameObject)Instantiate(mHitWallParticleEffect, transform.position, Quaternion.identity);
            Destroy(hitWallObj, 0.5f);
        }

        // With the default mMaxBounces of 10, the tenth collision that did not already end the
        // shot removes it with a final hit effect.
        if (mBounces >= mMaxBounces)
        {
            GameObject hitWallObj = (GameObject)Instantiate(mHitWallParticleEffect, transform.position, Quaternion.identity);
            Destroy(hitWallObj, 1f);

            
            mGameManager.RemoveProjectileDic(GetComponent<ProjectileScript>().mID);
            Destroy(gameObject);
        }
    }
}
