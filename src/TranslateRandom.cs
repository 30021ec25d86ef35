/*
 * Shifts the object once at Start by random x and z offsets, each within ±_offsetMax, in its local
 * space. Update does nothing.
 */
using UnityEngine;

public class TranslateRandom : MonoBehaviour 
{
    [SerializeField]
    private float _offsetMax = 1f;
    
	void Start () 
    {
        var x =  Random.Range(-_offsetMax, _offsetMax);
        var z = Random.Range(-_offsetMax, _offsetMax);
        transform.Translate(x, 0, z);
	}
	
	void Update () 
    {
	    
	}
}
