using UnityEngine;

/// <summary>
/// Fits a text mesh's text to a line budget, where each character is weighted by its visual width.
/// </summary>
public class Dialog : MonoBehaviour {
	public	TextMesh	m_TextMesh;
	public	SpriteRenderer	m_SpriteRenderer;

	public	string		m_Text = "DIALOG";
	int	m_MaxLengthOnLine = 65;

	/// <summary>
	/// Weights are 1 for i and l, 2 for j, 3 for a short list of narrow letters and 4 for
	/// everything else.
	/// </summary>
	int	GetLength(){
		int nbChar = 0;
		for (int i = 0; i < m_Text.Length; i++)
		{
			if (m_Text[i] == 'i' || m_Text[i] == 'l')//char de largeur 1
			{
				nbChar += 1;
			}
			else if (m_Text[i] == 'j')//char de largeur 2
			{
				nbChar += 2;
			}
			//caractère de largeur 3
			else if ( m_Text[i] == 't' || m_Text[i] == 'T'  || m_Text[i] == 'f'  || m_Text[i] == 'c'  || m_Text[i] == 'L'  || m_Text[i] == 'I'
			         || m_Text[i] == 'C' || m_Text[i] == 'E' || m_Text[i] == 'F')
			{
				nbChar +=3;
			}
			else // largeur 4, est le caractère de plus grande taille
			{
				nbChar +=4;
			}
		}
		return nbChar;
	}

	/// <summary>
	/// Turns the last space before the budget is reached into a newline. For example, with a budget
	/// of 65, about sixteen width-4 characters fit on each line.
	/// </summary>
	public void	SplitString()
	{
		int lastSpace = -1;
		int curLength = 0;
		for(int i = 0; i < m_Text.Length; ++i)
		{
			if (m_Text[i] == ' ')
			{
				lastSpace = i;
			}
			if (m_Text[i] == 'i' || m_Text[i] == 'l')//char de largeur 1
			{
				curLength += 1;
			}
			else if (m_Text[i] == 'j')//char de largeur 2
			{
				curLength += 2;
			}
			//caractère de largeur 3
			else if ( m_Text[i] == 't' || m_Text[i] == 'T'  || m_Text[i] == 'f'  || m_Text[i] == 'c'  || m_Text[i] == 'L'  || m_Text[i] == 'I'
			         || m_Text[i] == 'C' || m_Text[i] == 'E' || m_Text[i] == 'F')
			{
				curLength +=3;
			}
			else // largeur 4, est le caractère de plus grande taille
			{
				curLength +=4;
			}

			// A break goes only where a space was seen since the last one; a longer word is left
			// whole and the break goes at the next space.
			if (curLength >= m_MaxLengthOnLine && lastSpace >= 0)
			{
				System.Text.StringBuilder builder = new System.Text.StringBuilder (m_Text);
				builder [lastSpace] = '\n';
				m_Text = builder.ToString ();
				// Counting starts again just after the new line break. The loop's ++i moves past
				// the inserted newline.
				i = lastSpace;
				lastSpace = -1;
				curLength = 0;
			}
				
		}
	}

	void OnEnable(){
	}

	// Use this for initialization
	void Awake () {

		// The text is split before it is shown, so the text mesh gets it already wrapped.
		SplitString ();
		m_TextMesh.text = m_Text;
	}
	
	void Start () {


	}

	void Update(){
	}
}
