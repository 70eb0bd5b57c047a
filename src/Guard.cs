/*
 * Each frame reads the player's transform again and sends this object's NavMeshAgent straight
 * toward it.
 */
using UnityEngine;

public class Guard : MonoBehaviour
{
	private Transform m_Target;
	private NavMeshAgent m_NavMesh;
	
		
	void Start()
	{
		m_NavMesh =  GetComponent<NavMeshAgent>();
	}
	
	void Update ()
	{
		
        m_Target = Player.INSTANCE.transform;
        m_NavMesh.SetDestination(m_Target.position);
    }
}
