using UnityEngine;

/// <summary>
/// On mouse release, spawns a shot as a child of this object and fires it up and to the left.
/// </summary>
public class RoleFire : MonoBehaviour 
{
	public GameObject mFire;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
        if (Input.GetMouseButtonUp(0))
        {
			GameObject fireObj = (GameObject)Instantiate(mFire);
			if(fireObj != null)
			{
                fireObj.transform.parent = transform;
                fireObj.transform.localPosition = Vector3.zero;

                fireObj.GetComponent<Bullet>().Fire(new Vector2(-1, 1));
			}
        }
	}
}
