/*
 * Grows a trigger circle each frame and pushes every Rigidbody2D it touches away from its center,
 * then destroys itself once the circle reaches its set radius.
 */
using UnityEngine;

public class ExplosiveForce : MonoBehaviour {

	public CircleCollider2D explosiveCollider;

	public float explosionColliderRadius = 1.5f;
	
	public float explosionExpansionTime  = 0.05f;
	
	public int explosionMultiplier = 10;

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
		if(explosiveCollider.radius < explosionColliderRadius+ 0.1f)
		
		{
			// Growth is per frame, not per second. From radius 0 in steps of 0.05, it reaches 1.5
			// and is destroyed after about 30 frames.
			explosiveCollider.radius += explosionExpansionTime;
			
			if(explosiveCollider.radius >= explosionColliderRadius)
			{
				Destroy(gameObject);
			}
		}
	}
	
	void  OnTriggerEnter2D (Collider2D col )
	{
		Vector3 forceVector = col.transform.position - transform.position;

		if (col.GetComponent<Rigidbody2D> () != null) 
		{
			// The direction is normalized, so every body gets the same push strength,
			// explosionMultiplier, however far it is from the center.
			col.GetComponent<Rigidbody2D>().AddForce(forceVector.normalized * explosionMultiplier);
		}
	}
}
