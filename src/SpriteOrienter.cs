/*
 * Chooses a side, up or down sprite from which horizontal axis of a speed vector dominates.
 * Example: (0, 0, 0) matches no branch and keeps the current sprite. When x and z have the same
 * magnitude, z's sign decides.
 */
using System;
using UnityEngine;

[Serializable]
public class SpriteOrienter {

	public SpriteRenderer m_Renderer;

    public Sprite m_SpriteUp;
    public Sprite m_SpriteDown;
    public Sprite m_SpriteSide;

    public void updateSprite(Vector3 Speed)
    {
        if (Speed.x * Speed.x > Speed.z*Speed.z)
        {
            m_Renderer.sprite = m_SpriteSide;
        }
        else if (Speed.z > 0)
        {
            m_Renderer.sprite = m_SpriteUp;
        }
        else if (Speed.z < 0)
        {
            m_Renderer.sprite = m_SpriteDown;
        }
    }
}
