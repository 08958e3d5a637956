/*
 * Aims mArm with the mouse. Holding the left button turns it by mStep (-1 degree) per frame, up to
 * mMaxStep steps, and releasing turns it back one step per frame to rest; a right click only logs.
 */
using UnityEngine;

public class RoleInputControl : MonoBehaviour {

    public Transform mArm;
    public float mMaxStep = 60;
    private float mStep = -1f;
    private float mCurStep;
    private bool mBegin;
  
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            mBegin = true;
        }
        if (mBegin && Input.GetMouseButton(0) && mCurStep < mMaxStep)
        {
            mCurStep++;
            mArm.Rotate(Vector3.forward, mStep);
        }
        if (Input.GetMouseButtonUp(0))
        {
            mBegin = false;
        }

        if (!mBegin && mCurStep > 0)
        {
            mCurStep--;
            mArm.Rotate(Vector3.forward, -mStep);
        }

        if (Input.GetMouseButtonDown(1))
        {
            Debug.Log("Fire!!!");
        }
    }
}
