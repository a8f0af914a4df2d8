/*
 * Moves a falling object toward a ground shadow that runs forward along x at about the car's
 * speed. When the object reaches the shadow's height, it spawns the YunShiExplode prefab and
 * recycles its parent, while the trailer's particle energy is halved. The target is the camera
 * rig's CameraSmoothFollow.CurrentFollow. ResetYunShi restores pose, collider and trailer for
 * reuse and repeats Start's targeting.
 */
using System;
using UnityEngine;

public class YunShi : MonoBehaviour
{
	public Transform Target;

	public Vector3 Offset;

	/// <summary>
	/// Offset x is drawn between these x values and z between these z values. y is always 0.
	/// </summary>
	public Vector3 OffsetRangeFrom = new Vector3(0f, 0f, -0.42f);

	public Vector3 OffsetRange = new Vector3(2f, 0f, 0.42f);

	public GameObject YunShiExplode;

	public Transform TargetShadow;

	public Collider YunShiCollider;

	public ParticleEmitter Trailer;

	public float Speed = 1f;

	public float TargetSpeed = 2.2f;

	public float TargetSpeedFloat = 0.4f;

	private float genExplode;

	private bool isExploded;

	public void ResetYunShi()
	{
		this.TargetShadow.localPosition = new Vector3(-0.9626f, 0.05f, -0.006f);
		this.TargetShadow.localScale = new Vector3(0.192f, 0.6f, 0.42f);
		base.transform.localPosition = new Vector3(0f, 0f, 0f);
		this.YunShiCollider.enabled = true;
		this.YunShiCollider.transform.localPosition = new Vector3(0f, 0f, 0f);
		this.YunShiCollider.transform.localRotation = Quaternion.Euler(-46f, 0f, 0f);
		if (this.Trailer != null)
		{
			// Energy is restored to 10 because the fall-out halves it every frame.
			this.Trailer.minEnergy = 10f;
			this.Trailer.maxEnergy = 10f;
		}
		this.Offset = new Vector3(UnityEngine.Random.Range(this.OffsetRangeFrom.x, this.OffsetRange.x), 0f, UnityEngine.Random.Range(this.OffsetRangeFrom.z, this.OffsetRange.z));
		// Both early returns leave Target, TargetSpeed, genExplode and isExploded as they were.
		if (Camera.main.transform.parent.GetComponent<CameraSmoothFollow>().CurrentFollow == null)
		{
			return;
		}
		GameObject follow = Camera.main.transform.parent.GetComponent<CameraSmoothFollow>().CurrentFollow.gameObject;
		if (follow == null)
		{
			return;
		}
		this.Target = follow.transform;
		this.TargetShadow.position = new Vector3(this.Target.position.x + this.Offset.x, 0.05f, this.Offset.z);
		// Speed is at least 1.5 plus up to TargetSpeedFloat. For example, car speed 1 gives 1.5 to
		// 1.9.
		this.TargetSpeed = Mathf.Max(1.5f, GlobalGameData.CurrentCarObject.Speed.x) + UnityEngine.Random.Range(0f, this.TargetSpeedFloat);
		base.Invoke("LaterSound", 0.5f);
		this.genExplode = 0f;
		this.isExploded = false;
	}

	private void Start()
	{
		// Same targeting as ResetYunShi, without resetting the pose.
		this.Offset = new Vector3(UnityEngine.Random.Range(this.OffsetRangeFrom.x, this.OffsetRange.x), 0f, UnityEngine.Random.Range(this.OffsetRangeFrom.z, this.OffsetRange.z));
		if (Camera.main.transform.parent.GetComponent<CameraSmoothFollow>().CurrentFollow == null)
		{
			return;
		}
		GameObject follow = Camera.main.transform.parent.GetComponent<CameraSmoothFollow>().CurrentFollow.gameObject;
		if (follow == null)
		{
			return;
		}
		this.Target = follow.transform;
		this.TargetShadow.position = new Vector3(this.Target.position.x + this.Offset.x, 0.05f, this.Offset.z);
		this.TargetSpeed = Mathf.Max(1.5f, GlobalGameData.CurrentCarObject.Speed.x) + UnityEngine.Random.Range(0f, this.TargetSpeedFloat);
		base.Invoke("LaterSound", 0.5f);
	}

	private void LaterSound()
	{
		AudioManager.Instance.PlaySound("YunShiPassBy");
	}

	private void Update()
	{
		// After impact, the trailer's energy is halved every frame once the 0.1 second genExplode
		// countdown has run out.
		if (this.isExploded)
		{
			if (this.genExplode > 0f)
			{
				this.genExplode -= Time.deltaTime;
			}
			if (this.genExplode <= 0f && this.Trailer != null)
			{
				this.Trailer.minEnergy *= 0.5f;
				this.Trailer.maxEnergy *= 0.5f;
			}
			return;
		}
		// Recomputed every frame so the shadow keeps pace with the car's current speed.
		this.TargetSpeed = Mathf.Max(1.5f, GlobalGameData.CurrentCarObject.Speed.x) + UnityEngine.Random.Range(0f, this.TargetSpeedFloat);
		this.TargetShadow.position = new Vector3(this.TargetShadow.position.x + this.TargetSpeed * Time.deltaTime, 0.05f, this.Offset.z);
		// x is snapped to the shadow first, so the move toward the shadow acts mainly in y and z,
		// at Speed units per second.
		base.transform.position = new Vector3(this.TargetShadow.position.x, base.transform.position.y, base.transform.position.z);
		base.transform.position += (this.TargetShadow.position - base.transform.position).normalized * this.Speed * Time.deltaTime;
		// The collider is enabled once the height is at most three times the shadow's (0.15).
		if (base.transform.position.y <= this.TargetShadow.position.y * 3f && !this.YunShiCollider.enabled)
		{
			this.YunShiCollider.enabled = true;
		}
		// Impact is when the height comes within 0.01 of the shadow. The explode prefab spawns
		// only on the first such frame.
		if (base.transform.position.y - 0.01f <= this.TargetShadow.position.y)
		{
			this.genExplode = 0.1f;
			if (!this.isExploded)
			{
				this.isExploded = true;
				Transform explode = UnityEngine.Object.Instantiate(this.YunShiExplode, base.transform.position, Quaternion.identity).transform;
				explode.eulerAngles = new Vector3(0f, UnityEngine.Random.Range(0, 360), 0f);
			}
			if (this.Trailer != null)
			{
				this.Trailer.minEnergy *= 0.5f;
				this.Trailer.maxEnergy *= 0.5f;
			}
			// Recycles the parent, so this object must sit under a parent.
			RecycleAllResources.Instance.RecycleInsResource(base.transform.parent.gameObject);
		}
		else
		{
			// Scale is 0.1 plus 0.05 divided by the height, so a height of 1 gives 0.15 and a
			// height of 0.1 gives 0.6.
			float shadowScale = 0.1f + this.TargetShadow.position.y / base.transform.position.y;
			this.TargetShadow.localScale = new Vector3(shadowScale, shadowScale, shadowScale);
		}
	}
}
