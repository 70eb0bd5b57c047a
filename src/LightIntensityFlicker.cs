/*
 * Randomly drifts a Light's intensity between x (min) and y (max) of m_IntensityMinMax, reversing
 * direction at each bound.
 */
using UnityEngine;

public class LightIntensityFlicker : MonoBehaviour {
	public	Vector2 m_IntensityMinMax;
	float	m_Diff;
	public	float	m_DiffRatioPerSecMax = 5f;
	float	m_Mult = 1f;
	public	float	m_MaxRand = 2.0f;

	// Use this for initialization
	void Start () {
		m_Diff = m_IntensityMinMax.y - m_IntensityMinMax.x;
	}
	
	// Update is called once per frame
	void Update () {
		// Rate is ratio times range times a random factor up to m_MaxRand; ratio 5, range 1 and
		// factor 1 cross the range in 0.2 s.
		GetComponent<Light> ().intensity += m_DiffRatioPerSecMax * m_Diff * Time.deltaTime * Random.Range (0, m_MaxRand) * m_Mult;
		if (GetComponent<Light>().intensity > m_IntensityMinMax.y)
		{
			m_Mult = -1f;
			GetComponent<Light> ().intensity = m_IntensityMinMax.y;
		}
		if (GetComponent<Light>().intensity < m_IntensityMinMax.x)
		{
			m_Mult = 1;
			GetComponent<Light> ().intensity = m_IntensityMinMax.x;
		}
	}
}
