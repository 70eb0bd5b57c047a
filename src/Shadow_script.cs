using UnityEngine;


public class Shadow_script : MonoBehaviour
{

//Variables

//This enumerator determines if it casts shadows or not.
public UnityEngine.Rendering.ShadowCastingMode castShadows;
//This bool determines if it recieves shadows or not.
public bool receiveShadows;



//functions

void Start()
{
//Determines if the renderer recieves shadows or not.
GetComponent<Renderer>().shadowCastingMode = castShadows;
GetComponent<Renderer>().receiveShadows = receiveShadows;
}

void Update()
{

}

}
