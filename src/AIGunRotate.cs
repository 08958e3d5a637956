/*
 * Rocks the object around its z axis every frame. The counter climbs to 4 while the object turns
 * -0.05 degrees per frame, then falls to -4 while it turns back, so the swing spans ±0.2 degrees
 * around the start.
 */
using UnityEngine;

public class AIGunRotate : MonoBehaviour {

    private float mCurAngles;
    private float mStepAngles = -0.05f;
    private float mMaxAngles = 4;
    
    private bool bAdd = true;
    void Start() {

    }
    void Update() {
        if (mCurAngles < mMaxAngles && bAdd)
        {
            mCurAngles++;
            transform.Rotate(Vector3.forward, mStepAngles);
        }
        else
        {
            bAdd = false;
            mCurAngles--;
            transform.Rotate(Vector3.forward, -mStepAngles);
            if (mCurAngles <= -mMaxAngles)
            {
                bAdd = true;
            }
        }
    }
}
