/*
 * A MonoBehaviour whose Start is empty; it has no behavior of its own.
 */
using UnityEngine;


public class MainMenuManager : MonoBehaviour
{
	void Start ()
    {
	    
	}
}
