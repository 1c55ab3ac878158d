// Stand-in for 2D Toolkit, a renderer and UI kit: art is blank, so a sprite keeps only the name and
// colour it was given and an animator the clip; a tk2dUIItem raises OnClick when its object is tapped.
using UnityEngine;

public class tk2dBaseSprite : Component
{
    public string spriteName;
    public Color color = new Color(1, 1, 1, 1);

    public void SetSprite(string name) { spriteName = name; }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSlicedSprite : tk2dBaseSprite { }

public class tk2dSpriteAnimator : Component
{
    public string clip;

    public void Play(string name) { clip = name; }
}

public class tk2dUIItem : Component
{
    public event System.Action OnClick;

    public void Tap()
    {
        if (OnClick != null) OnClick();
    }
}
