/*
 * Reset recolors the walls after a hit. The wall whose iIndex matches turns green along with the
 * next one, and all others turn red.
 */
using UnityEngine;

public class ColorManagerScript : MonoBehaviour {

    public WallScript[] mWallScript;
    void Start()
    {

    }

    void Update()
    {

    }

    public void Reset(int iIndex)
    {
        bool bSpecial = false;
        // When the hit index is the last array position, the pair wraps around: that wall and
        // element 0 turn green. With four walls, Reset(1) turns walls 1 and 2 green, and Reset(3)
        // turns wall 3 and element 0 green.
        if(iIndex == mWallScript.Length - 1)
        {
            bSpecial = true;
        }

        for (int i = 0; i < mWallScript.Length; i++)
        {
            if (!bSpecial)
            {
                if (mWallScript[i].iIndex == iIndex || iIndex + 1 == mWallScript[i].iIndex)
                {
                    mWallScript[i].SetGreen();
                }
                else
                {
                    mWallScript[i].SetRed();
                }
            }
            else
            {
                if(mWallScript[i].iIndex == iIndex || i==0)
                {
                    mWallScript[i].SetGreen();
                }
                else
                {
                    mWallScript[i].SetRed();
                }
            }
            

        }
    }
}
