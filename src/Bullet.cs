using UnityEngine;

public class Bullet : MonoBehaviour
{
    public Rigidbody2D rig;
    public GameObject hitParticleEffect;
    int bounces = 0;
    bool bFrie = false;
    void Start()
    {

    }

    public void Fire(Vector2 v)
    {
        bFrie = true;
        // The length of v sets the launch speed only until the next Update renormalises it to 20.
        rig.velocity = v * 20f;
    }

    void Update()
    {
        //keep a constant speed while bouncing
        if (bFrie)
        {
            rig.velocity = rig.velocity.normalized * 20f;
        }
    }    
    

    void OnCollisionEnter2D(Collision2D col)
    {
        //1.to count the number of bounces off walls and other objects
        bounces++;

        if (col.gameObject.CompareTag("BrokenBox"))//2.to destroy the when hitting the object with a certain tag
        {
            Debug.Log("BrokenBox");

            GameObject go = Instantiate(hitParticleEffect, transform.position, Quaternion.identity);
            Destroy(go, 1f);
            // BrokenBox destroys both box and bullet; BrokenBoxDisappear below destroys only the
            // box, so the bullet keeps flying.
            Destroy(col.gameObject);
            Destroy(gameObject);
        }
        else if (col.gameObject.CompareTag("BrokenBoxDisappear"))//2.to destroy the when hitting the object with a certain tag
        {

            Debug.Log("BrokenBoxDisappear");

            GameObject go = Instantiate(hitParticleEffect, transform.position, Quaternion.identity);
            Destroy(go, 1f);
            Destroy(col.gameObject);
        }

        
        else if (col.gameObject.CompareTag("Wall"))//2.to destroy the when hitting the object with a certain tag
        {
            Debug.Log("BrokenBoxDisappear");

            GameObject go = Instantiate(hitParticleEffect, transform.position, Quaternion.identity);
            Destroy(go, 0.3f);
            // Every Wall needs a WallScript, and a ColorManagerScript must exist in the scene when
            // iCurID is 1.
            if (col.gameObject.GetComponent<WallScript>().iCurID == 1)//if the wall hit is green wall, reset the background color and wall color
            {
                FindObjectOfType<ColorManagerScript>().Reset(col.gameObject.GetComponent<WallScript>().iIndex);
            }



            // Any wall hit ends the bullet, whether or not the colours changed.
            Destroy(gameObject);
        }
        
    }

    

    
}
