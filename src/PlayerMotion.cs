/*
 * Turns one player's input axes into a facing direction and a velocity. update reads the axes for
 * player 1 or player 2, picks one of four directions and shows the matching sprite child.
 * applyMotion later moves the Rigidbody's horizontal velocity toward the input direction.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerMotion
{
	public Directions m_Dir = Directions.Right;
    private Vector3 VelocityIwa;

    public Vector2 LastInputDir;

    public Vector2 CurrentInputDir;

    public float Damping;
    public float Velocity;
	public float wolfVelocity;

	public float m_Mult = 1;


	[SerializeField]
	private GameObject[] m_SpriteDir;
			
	


    public void update(bool forceZeroVelocity, bool isP2=false, float mult = 1f)
    {
		m_Mult = mult;
        if (!forceZeroVelocity)
        {
            // Player 1 reads Horizontal/Vertical, replaced by the P1 axes when more than one
            // joystick is connected. Player 2 reads the P2 axes, replaced by the P1 axes when
            // exactly one joystick is connected.
            if (!isP2)
            {
                CurrentInputDir.x = Input.GetAxis("Horizontal");
                CurrentInputDir.y = Input.GetAxis("Vertical");
                if(Input.GetJoystickNames().Length > 1)
                {
                    CurrentInputDir.x = Input.GetAxis("HorizontalP1");
                    CurrentInputDir.y = Input.GetAxis("VerticalP1");
                }
            }
            else
            {
                CurrentInputDir.x = Input.GetAxis("HorizontalP2");
                CurrentInputDir.y = Input.GetAxis("VerticalP2");
                    
                if (Input.GetJoystickNames().Length == 1)
                {
                    CurrentInputDir.x = Input.GetAxis("HorizontalP1");
                    CurrentInputDir.y = Input.GetAxis("VerticalP1");
                }
            }
        }
        else
        {
            CurrentInputDir = Vector3.zero;
        }

		// Example: input (0.3, 0.7) fails Right because y is not below 0.5, fails Left and Down,
		// then gives Top. Input (-0.8, 0.8) matches no branch and stays NULL, so facing is
		// unchanged. Inputs under 0.1 on both axes also leave it unchanged.
		Directions mNewDir = Directions.NULL;
		if (Mathf.Abs(CurrentInputDir.x) > 0.1f || Mathf.Abs(CurrentInputDir.y) > 0.1f) {
			if (CurrentInputDir.x > 0 && CurrentInputDir.y < 0.5f && CurrentInputDir.y > -0.5f) {
				mNewDir = Directions.Right;
			} else if (CurrentInputDir.x <= 0 && CurrentInputDir.y <= 0.5f && CurrentInputDir.y >= -0.5f) {
				mNewDir = Directions.Left;
			} else if (CurrentInputDir.y < 0 && CurrentInputDir.x < 0.5f && CurrentInputDir.x > -0.5f) {
				mNewDir = Directions.Down;
			} else if (CurrentInputDir.y >= 0 && CurrentInputDir.x < 0.5f && CurrentInputDir.x > -0.5f) {
				mNewDir = Directions.Top;
			} 
		}

		SetDir (mNewDir);
    }

	/// <summary>
	/// m_SpriteDir is indexed by the enum value, so its order must match Directions. NULL and the
	/// current direction are ignored, which avoids toggling renderers every frame.
	/// </summary>
	public void SetDir(Directions dir)
	{
		if (dir != m_Dir && dir != Directions.NULL) {
			m_Dir = dir;
			foreach(GameObject child in m_SpriteDir)
			{
				child.GetComponent<Renderer> ().enabled = false;
			}
			m_SpriteDir [(int)m_Dir].GetComponent<Renderer> ().enabled = true;
		}
	}

	/// <summary>
	/// The input is normalized, so any non-zero stick input aims at full speed and diagonals are
	/// not faster. Damping is the Lerp factor: 1 snaps to the target and 0 keeps the old velocity.
	/// The y velocity is left as it was.
	/// </summary>
	public void applyMotion(Rigidbody body, bool isWolf)
    {
        VelocityIwa = body.velocity;

		float usedVelocity = Velocity;
		if (isWolf) {
			usedVelocity = wolfVelocity;
		}

		VelocityIwa.x = Mathf.Lerp(VelocityIwa.x, (usedVelocity * CurrentInputDir.normalized.x ) * m_Mult, Damping);
		VelocityIwa.z = Mathf.Lerp(VelocityIwa.z, (usedVelocity * CurrentInputDir.normalized.y ) * m_Mult, Damping);

        body.velocity = VelocityIwa;
    }
}
