/*
 * Rocks the object around its z axis, starting in the opposite direction to AIGunRotate. The
 * counter climbs to 4 while the object turns +0.05 degrees per frame, then falls to -4 while it
 * turns back, a swing of ±0.2 degrees.
 */
using UnityEngine;

public class GunRotateScript : MonoBehaviour {

    
    private float mCurAngles ;
    private float mStepAngles  = 0.05f;
   
    private float mMaxAngles  = 4;

    
    private bool bAdd = true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (mCurAngles < mMaxAngles && bAdd)
        {
            mCurAngles ++;
            transform.Rotate(Vector3.forward, mStepAngles);
        }
        else
        {
            bAdd = false;
            mCurAngles--;
            transform.Rotate(Vector3.forward, -mStepAngles);
            if (mCurAngles <= - mMaxAngles)
            {
                bAdd = true;
            }


        }
	}
}
