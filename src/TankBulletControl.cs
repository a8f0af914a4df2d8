/*
 * Moves a bullet body only through forces passed in SetForce. Once its y drops below 0, or when
 * Explode is called, it spawns the explosion prefab at the bullet's position and destroys its
 * whole object.
 */
using UnityEngine;

public class TankBulletControl : MonoBehaviour {
	
	public Rigidbody BulletObj;
	public GameObject BulletExplode;
	
	// Update is called once per frame
	void Update () {
	
		if(BulletObj.transform.position.y < 0) {
		
			Instantiate(BulletExplode, BulletObj.transform.position , Quaternion.identity);
			
			Destroy(this.gameObject);
		}
	}
	
	
	public void SetForce(Vector3 force) {
		
		BulletObj.AddForce(force);
		
	}
	
	public void Explode() {
		
		Instantiate(BulletExplode, BulletObj.transform.position , Quaternion.identity);
			
			Destroy(this.gameObject);
		
	}
	
	void OnCollisionEnter(Collision other) {
		
	}
	
	
}
