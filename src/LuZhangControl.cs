/*
 * Handles a roadblock's collisions. Every contact plays the car's hit effect at the first contact
 * point. A hit from something tagged Bullet or Laser removes the block and plays the car's
 * knock-down effect at the block's position.
 */
using UnityEngine;

public class LuZhangControl : MonoBehaviour {
    // Use this for initialization
    private void Start() {
    }

    // Update is called once per frame
    private void Update() {
    }

    private void OnCollisionEnter(Collision collision) {
      
        ContactPoint firstCollision = collision.contacts[0];
        Collider collider = firstCollision.otherCollider;
        GlobalGameData.CurrentCarObject.InitHitEffect(firstCollision.point);
        if (collider.gameObject.tag == "Bullet") {
            // The TankBulletControl is looked up two parent levels above the bullet's collider; if
            // none is found, the block still falls.
            TankBulletControl tbc = collider.transform.parent.parent.gameObject.GetComponent<TankBulletControl>();
            if (tbc != null) {
                tbc.Explode();
            }
            UnityEngine.Object.Destroy(this.gameObject);
            // Destroy takes effect at the end of the frame, so the block's position is still
            // readable here.
            GlobalGameData.CurrentCarObject.PlayLuZhangDown(this.transform.position);
        } else if (collider.gameObject.tag == "Laser") {
            UnityEngine.Object.Destroy(this.gameObject);
            GlobalGameData.CurrentCarObject.PlayLuZhangDown(this.transform.position);
        }
    }

}
