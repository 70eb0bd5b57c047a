/*
 * Builds a fan-shaped mesh each frame from rays cast in a full circle against layer 12, each
 * ending at its hit or at m_CastDist. The last vertex is the centre, and triangles join
 * consecutive edge vertices to it, with one closing triangle. The arrays come from the inspector,
 * and newTriangles needs 3 × (vertex count − 1) entries.
 */
using UnityEngine;

public class TestLight : MonoBehaviour {
	public  Vector3	[]newVertices;
	public	Vector2[]	newUV;
	public	int[]		newTriangles;

	public	float		m_CastDist = 5;

	// Use this for initialization
	void Start ()
	{
		Mesh	mesh = new Mesh ();
		GetComponent<MeshFilter>().mesh = mesh;

		for (int i = 0 ; i < newVertices.Length ; ++i)
		{
			newVertices[i] = transform.InverseTransformPoint (transform.position);
		}

	}

	// Update is called once per frame
	void Update ()
	{
		Vector3	pos = transform.position;
		float	current = 0;
		RaycastHit	hit;
		// The N − 1 rays are spread evenly over 2π; 5 vertices give rays at 0°, 90°, 180° and
		// 270°.
		for (int i = 0; i < newVertices.Length - 1 ; ++i)
		{
			Vector3	dir = new Vector3 (Mathf.Cos(current), 0, Mathf.Sin(current));
			if (Physics.Raycast(new Ray(pos, dir), out hit, m_CastDist, 1 << 12))
			{
				newVertices[i] = transform.InverseTransformPoint(hit.point);
				// U is the fraction of the cast distance reached: a hit at 2 of 5 units gives 0.4,
				// and a miss gives 1.
				newUV[i] = new Vector2(Vector3.Distance(transform.InverseTransformPoint(pos), newVertices[i]) / m_CastDist, 0.5f);
			} else {
				newVertices[i] = transform.InverseTransformPoint(transform.position + dir * m_CastDist);
				newUV[i] = new Vector2(1.0f, 0.5f);
			}
			current += 2 * Mathf.PI / (newVertices.Length - 1);
		}

		newVertices [newVertices.Length - 1] = transform.InverseTransformPoint (transform.position);
		newUV [newVertices.Length - 1] = new Vector2 (0, 0);
		int j = 0;
		int t = 0;

		while (j < newVertices.Length - 2 ) {
			newTriangles [t] = j;
			j++;
			t++;
			newTriangles [t] = j;
			t++;
			newTriangles [t] = newVertices.Length - 1;
			t++;
		}
		// The closing triangle joins the last edge vertex back to vertex 0.
		newTriangles [t] = j;
		t++;
		newTriangles [t] = 0;
		t++;
		newTriangles [t] = newVertices.Length - 1;

		Mesh	mesh = GetComponent<MeshFilter> ().mesh;
		mesh.Clear ();
		mesh.vertices = newVertices;
		mesh.uv = newUV;
		mesh.triangles = newTriangles;
	}
}
