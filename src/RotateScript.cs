using UnityEngine;

public class RotateScript : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Turns 2 degrees every frame, so the speed depends on frame rate.
		transform.Rotate(Vector3.forward,2f);
	}
}
