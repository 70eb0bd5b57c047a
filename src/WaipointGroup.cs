using UnityEngine;

/// <summary>
/// The points a GuardPatrol walks, in order.
/// </summary>
public class WaipointGroup : MonoBehaviour {
	public Transform[] mWaypoints;
}
