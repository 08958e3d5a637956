/*
 * Moves the object in a loop through mPosArray[0], [1] and [2], spending 100 frames easing toward
 * each before switching to the next. The array needs at least three entries.
 */
using UnityEngine;

public class Fly : MonoBehaviour
{
    public GameObject[] mPosArray;
    private int mIndex;
    private int mFrame;
    void Start()
    {
    }

    void Update()
    {
        if (mIndex == 0)
        {
            mFrame ++;
            // Lerp by Time.deltaTime covers a fraction of the remaining gap each frame, about 1/60
            // at 60 fps. Motion slows near the target and may stop short when the 100 frames end.
            transform.position = Vector3.Lerp(transform.position, mPosArray[0].transform.position, Time.deltaTime);
            if (mFrame >= 100)
            {
                mIndex = 1;
                mFrame = 0;
            }
        }  
        else if (mIndex == 1)
        {
            
            mFrame ++;
            transform.position = Vector3.Lerp(transform.position, mPosArray[1].transform.position, Time.deltaTime);
            if (mFrame >= 100)
            {
                mIndex = 2;
                mFrame = 0;
            }
        }
        else if (mIndex == 2)
        {
            
            mFrame ++;
            transform.position = Vector3.Lerp(transform.position, mPosArray[2].transform.position, Time.deltaTime);
            if (mFrame >= 100)
            {
                mIndex = 0;
                mFrame = 0;
            }
        }
        
    }
}
