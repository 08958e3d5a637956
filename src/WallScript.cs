/*
 * Swaps a wall sprite between two textures loaded from Resources and tracks which one is shown in
 * iCurID: 0 for "wall_1", 1 for "wall_2". ReColor toggles between them; SetGreen and SetRed force
 * one.
 */
using UnityEngine;

public class WallScript : MonoBehaviour 
{

    public SpriteRenderer mSpriteWall;
    public int iCurID = 0;
    public int iIndex = 0;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ReColor()
    {
        if (iCurID == 0)
        {
            iCurID = 1;
            Texture2D tex2d = (Texture2D)Resources.Load("wall_2");
            // Each swap builds a new Sprite from the loaded texture, reusing the current sprite's
            // texture rectangle and a centred pivot.
            Sprite sprite = Sprite.Create(tex2d, mSpriteWall.sprite.textureRect, new Vector2(0.5f, 0.5f));
            mSpriteWall.sprite = sprite;
        }
        else
        {
            iCurID = 0;
            Texture2D tex2d = (Texture2D)Resources.Load("wall_1");
            Sprite sprite = Sprite.Create(tex2d, mSpriteWall.sprite.textureRect, new Vector2(0.5f, 0.5f));
            mSpriteWall.sprite = sprite;
        }
    }

    /// <summary>
    /// Does the same as ReColor does from state 1, whatever the current state.
    /// </summary>
    public void SetGreen()
    {
        iCurID = 0;
        Texture2D tex2d = (Texture2D)Resources.Load("wall_1");
        Sprite sprite = Sprite.Create(tex2d, mSpriteWall.sprite.textureRect, new Vector2(0.5f, 0.5f));
        mSpriteWall.sprite = sprite;
    }

    public void SetRed()
    {
        iCurID = 1;
        Texture2D tex2d = (Texture2D)Resources.Load("wall_2");
        Sprite sprite = Sprite.Create(tex2d, mSpriteWall.sprite.textureRect, new Vector2(0.5f, 0.5f));
        mSpriteWall.sprite = sprite;
    }

}
