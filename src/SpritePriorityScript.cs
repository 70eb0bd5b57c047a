/*
 * Sets the sprite's sorting order from its z position so objects lower on screen draw on top.
 * Example: offset 0 and z -2.5 give order 25. Static objects compute it once in Start, others
 * every frame.
 */
using UnityEngine;

public class SpritePriorityScript : MonoBehaviour {

	public float m_offset;
	private SpriteRenderer m_SpriteRenderer;

	public bool m_IsStatic = true;

	// Use this for initialization
	void Start () {
		m_SpriteRenderer = GetComponent<SpriteRenderer> ();
		updateLayerPriority ();
	}
	
	// Update is called once per frame
	void Update () {
		if (!m_IsStatic) {
			updateLayerPriority ();
		}
	}

	void updateLayerPriority()
	{
		if (m_SpriteRenderer != null) {
			m_SpriteRenderer.sortingOrder = (int)((m_offset - transform.position.z) * 10);
		}
	}
}
