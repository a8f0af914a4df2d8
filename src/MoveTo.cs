/*
 * Flies an item toward a target once SetTarget has been called, speeding up each frame. On
 * arrival, it passes its item type to the current car and destroys itself. If a bullet hits the
 * item first, both bodies are frozen and the parent enemy car takes damage.
 */
using UnityEngine;

public class MoveTo : MonoBehaviour 
{
    private Transform Target;
    public eItemType CurItemType;
    public Vector3 Offset = new Vector3();
    public float Speed = 6.0f;
    public float minHitDistance = 0.05f;

	// Update is called once per frame
	private void Update () 
    {
        if(Camera.main==null||!Camera.main.enabled)
        {
            return;
        }
        if (this.Target == null)
        {
            return;
        }

        Vector3 targetPosition = this.Target.position + this.Offset;
        Vector3 delta = targetPosition - this.transform.position;

        // The Speed field itself grows and is never restored, using the same growth rule as coin
        // homing.
        this.Speed += Time.deltaTime + delta.magnitude;
        if (delta.magnitude <= this.Speed * Time.deltaTime)
        {
            this.transform.position = this.Target.position;
            if (this.CurItemType != eItemType.None)
            {
                GlobalGameData.CurrentCarObject.OnGetItem(this.CurItemType);
            }
            Destroy(this.gameObject);
        }
        else
        {
            this.transform.position += delta.normalized * this.Speed * Time.deltaTime;
        }
    }

    public void SetTarget(Transform target)
    {
        // Made kinematic so physics stops acting on the body while Update moves it directly.
        this.GetComponent<Rigidbody>().isKinematic = true;

        this.Target = target;
    }

    private void OnCollisionEnter(Collision collision) 
    {
        ContactPoint firstCollision = collision.contacts[0];
        Collider collider = firstCollision.otherCollider;

        if (collider.gameObject.tag == "Bullet")
        {
            GetComponent<Rigidbody>().isKinematic = true;
            collider.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            // Only an item with a parent passes damage on. The values 55 and true are handed to
            // CheckBoxCarReduceHP as they stand.
            if (transform.parent)
                transform.parent.GetComponent<CarEnemyControl>().CheckBoxCarReduceHP(55, true);

        }
    }
}
