/*
 * Unity component whose Start and Update callbacks currently do nothing.
 */
using UnityEngine;

public class playerRotationController : MonoBehaviour {
	
	void Start () {

	}
	
	void Update () {
	
	}

}
