using UnityEngine;

/// <summary>
/// Brings the camera toward its target on the ground plane each frame, keeping its own height.
/// Door sets the target and may snap the camera there first.
/// </summary>
public class CamFollowPlayer : MonoBehaviour {
	public Transform m_Target;
	public float m_Speed = 5f;

	// Update is called once per frame
	void Update () {
		if (m_Target != null) {
			Vector3 targetPos = new Vector3 (m_Target.position.x, transform.position.y, m_Target.position.z);
			transform.position = Vector3.Lerp (transform.position, targetPos, m_Speed * Time.deltaTime);
		}
	}
}
