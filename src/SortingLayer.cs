using UnityEngine;

public class SortingLayer : MonoBehaviour {
	public int sortingOrder = 1000;
	public string sortingLayerName = "AlwaysAbove";

	// Use this for initialization
	void Awake () {
		GetComponent<Renderer>().sortingOrder = sortingOrder;
		GetComponent<Renderer>().sortingLayerName = sortingLayerName;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
