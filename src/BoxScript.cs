/*
 * Each frame gathers the colliders that overlap a 1.4 by 1.4 box at the object's position, rotated
 * 90 degrees, and steps past those attached to its own Rigidbody2D.
 */
using UnityEngine;

public class BoxScript : MonoBehaviour {
    Rigidbody2D mRigidbody2D;
    /// <summary>
    /// Overlaps beyond 20 colliders are dropped.
    /// </summary>
    Collider2D[] mCacheCollider2D = new Collider2D[20];
    void Start()
    {
        mRigidbody2D = GetComponent<Rigidbody2D>();    
    }

    void Update () {
        int num = Physics2D.OverlapBoxNonAlloc(new Vector2(transform.position.x, transform.position.y), new Vector2(1.4f , 1.4f), 90, mCacheCollider2D);

        for (int i = 0; i < num; i++)
        {
            Collider2D col = mCacheCollider2D[i];
            Vector3 removal = Vector3.zero;

            if (col.attachedRigidbody == mRigidbody2D)
            {
                continue;
            }

            
        }
       
	}
   
}
