/*
 * Sets each LevelItem under this object from the saved LEVELID, which defaults to 1. Numbers below
 * it show as passed, the equal one as current and higher ones as locked. For example, LEVELID 3
 * gives levels 1 and 2 passed, 3 current and 4 onward locked.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour 
{
    LevelItem[] mLevelItemArray;
	// Use this for initialization
	void Start () 
	{
        int iCurLevelID = PlayerPrefs.GetInt("LEVELID", 1);
        mLevelItemArray = base.GetComponentsInChildren<LevelItem>();
        for(int i = 0;i < mLevelItemArray.Length;i++)
        {
            if (mLevelItemArray[i].mNumber <= iCurLevelID)
            {
                if (iCurLevelID == mLevelItemArray[i].mNumber)
                {
                    mLevelItemArray[i].SetSelected();
                }
                else
                {
                    mLevelItemArray[i].SetPass();
                }
            }
            else
            {
                mLevelItemArray[i].SetLock();
            }
        }
	}
}
