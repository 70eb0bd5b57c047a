/*
 * Serializable helper that shows either the wolf sprite or the human sprite and drives its
 * animator from an input vector. getDir turns the vector into one of four directions or NULL.
 * onUpdate plays the matching walk clip, flips the sprite horizontally for Right and freezes both
 * animators when there is no input.
 */
using UnityEngine;

[System.Serializable]
public class PLayerSpriteManager
{
	
	public SpriteRenderer mWolfSprite;
	public SpriteRenderer mHumanSprite;
	
	public Animator mWolfAnimimator;
	public Animator mHumanAnimator;


	public void onUpdate(Transform transform, Vector3 InputDir, bool isWolf)
	{
		Directions direction = getDir(InputDir);
		// With no clear direction, the current X scale is kept, cast to int. Any clear direction
		// starts at 1 and Right changes it to -1, so moving Left after Right sets the scale back
		// to 1.
		int spriteDir = direction == Directions.NULL ? (int)transform.localScale.x : 1;

		if(isWolf)	
		{
			mWolfSprite.enabled = true;
			mHumanSprite.enabled = false;			
			if(direction == Directions.Top)
			{
				mWolfAnimimator.Play("walkUp");
			}
			else if(direction == Directions.Left)
			{
				mWolfAnimimator.Play("walkSide");
			}
			else if(direction == Directions.Right)
			{	
				spriteDir = -1;
				mWolfAnimimator.Play("walkSide");
			}
			else if(direction == Directions.Down)
			{
				mWolfAnimimator.Play("walkDown");
			}
		}				
		else
		{									
			mWolfSprite.enabled = false;
			mHumanSprite.enabled = true;

			if(direction == Directions.Top)
			{
				mHumanAnimator.Play("walkUp");
			}
			else if(direction == Directions.Left)
			{
				mHumanAnimator.Play("walkSide");
			}
			else if(direction == Directions.Right)
			{
				spriteDir = -1;
				mHumanAnimator.Play("walkSide");
			}
			else if(direction == Directions.Down)
			{
				mHumanAnimator.Play("walkDown");
			}	
		}

		// With no input the clip pauses on its current frame. The scale is written only while
		// there is input.
		if(InputDir == Vector3.zero)
		{	
			mWolfAnimimator.speed = 0;
			mHumanAnimator.speed = 0;
		}			
		 else 
		{	
			mWolfAnimimator.speed = 1;
			mHumanAnimator.speed = 1;							
			transform.localScale = new Vector3(spriteDir, transform.localScale.y, transform.localScale.z);
		}
	}

	public Directions getDir(Vector3 CurrentInputDir)
	{
		Directions m_PlayerDirection = Directions.NULL;				
		// If both axes are within 0.1, the direction stays NULL.
		if((Mathf.Abs(CurrentInputDir.x) > 0.1f) || (Mathf.Abs(CurrentInputDir.y) > 0.1f))
		{
			// Vertical wins when X is within ±0.5, horizontal when Y is; a wider diagonal gives NULL
			// and keeps the facing.
			if(CurrentInputDir.y < 0 && CurrentInputDir.x < 0.5f && CurrentInputDir.x > -0.5f)
			{
				m_PlayerDirection = Directions.Down;							
			}
			else if(CurrentInputDir.y >= 0 && CurrentInputDir.x < 0.5f && CurrentInputDir.x > -0.5f)
			{
				m_PlayerDirection = Directions.Top;
			}								
			else if(CurrentInputDir.x > 0 && CurrentInputDir.y < 0.5f && CurrentInputDir.y > -0.5f)
			{
				m_PlayerDirection = Directions.Right;						
			}								
			else if(CurrentInputDir.x <= 0 && CurrentInputDir.y <= 0.5f && CurrentInputDir.y >= -0.5f)
			{
				m_PlayerDirection = Directions.Left;
			}
		}

		return m_PlayerDirection;
	}
}
