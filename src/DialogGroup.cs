/*
 * Shows one object of m_Dialogs at a time, starting with the first in Awake. GoToNext advances and
 * reports whether more remain, and with m_HideAfterTime the group deactivates itself a delay after
 * each enable.
 */
using UnityEngine;

public class DialogGroup : MonoBehaviour {
	public	GameObject[]		m_Dialogs;
	int	m_CurIndex = 0;
	public	bool	m_HideAfterTime;
	public	float	m_HideAfterTimeDelay = 3f;
	public	float	m_CURHideAfterTimeDelay = 3f;

	public	bool	GoToNext()
	{
		// With 3 dialogs, the first call shows index 1 and returns true, the second shows index 2
		// and returns false, and later calls keep showing index 2.
		bool toReturn = true;
		if (m_CurIndex < m_Dialogs.Length - 1)
			++m_CurIndex;
		if (m_CurIndex == m_Dialogs.Length - 1)
			toReturn = false;

		for (int i = 0; i < m_Dialogs.Length; ++i)
		{
			m_Dialogs[i].SetActive(false);
		}

		m_Dialogs [m_CurIndex].SetActive (true);

		return toReturn;
	}

	void	Awake()
	{
		for (int i = 0; i < m_Dialogs.Length; ++i)
		{
			m_Dialogs[i].SetActive(false);
		}
		
		m_Dialogs [m_CurIndex].SetActive (true);
	}

	void OnEnable()
	{
		m_CURHideAfterTimeDelay = m_HideAfterTimeDelay;
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (m_HideAfterTime)
		{
			m_CURHideAfterTimeDelay -= Time.deltaTime;
			if (m_CURHideAfterTimeDelay <= 0)
			{
				gameObject.SetActive(false);
			}
		}
	}
}
