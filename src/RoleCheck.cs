using UnityEngine;

public class RoleCheck : MonoBehaviour {

    /// <summary>
    /// Holds a transform reference; this script has no behaviour of its own.
    /// </summary>
    public Transform mMainTrans;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
