/*
 * An empty MonoBehaviour type with an explicit parameterless constructor and no behavior.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Projectile : MonoBehaviour {
	public Projectile(){
	}
}
