// Stand-in for NGUI's UISprite (no registry serves NGUI): keeps the sprite name that code and the player read; no atlas is drawn.
using UnityEngine;

public class UISprite : UIBasicSprite
{
    string mSpriteName;

    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}
