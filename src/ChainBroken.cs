/*
 * Broken lets the chain fall apart: it sets every child hinge's breakForce to 0, then turns the
 * circle collider off and the box collider on.
 */
using UnityEngine;

public class ChainBroken : MonoBehaviour {

    private HingeJoint2D[] mHingeJoint2DArray;
    public BoxCollider2D mBoxCollider2D;
    public CircleCollider2D mCircleCollider2D;
    void Start()
    {
        mHingeJoint2DArray = GetComponentsInChildren<HingeJoint2D>();
    }

    public void Broken()
    {
        for (int i = 0; i < mHingeJoint2DArray.Length; i++)
        {
            if (mHingeJoint2DArray[i] != null)
            {
                // With a limit of 0, any nonzero reaction force breaks the joint.
                mHingeJoint2DArray[i].breakForce = 0; 
            }
        }
        mCircleCollider2D.enabled = false;
        mBoxCollider2D.enabled = true;
    }
}
