/*
 * On Start, picks a random velocity that is mostly upward (1.6 to 2 in y) and plays a sound. Each
 * frame it then pulls y velocity down by Gravity and moves the object, so it follows a simple arc.
 */
using System;
using UnityEngine;

public class YunShiExplode : MonoBehaviour
{
	private Vector3 OrigSpeed;

	public float MinX = -0.2f;

	public float MaxX = 0.2f;

	public float MinY = 1.6f;

	public float MaxY = 2f;

	public float MinZ = -0.2f;

	public float MaxZ = 0.2f;

	public float Gravity = 4f;

	private void Start()
	{
		this.OrigSpeed = new Vector3(UnityEngine.Random.Range(this.MinX, this.MaxX), UnityEngine.Random.Range(this.MinY, this.MaxY), UnityEngine.Random.Range(this.MinZ, this.MaxZ));
		AudioManager.Instance.PlaySound("YunShiExplode");
	}

	private void Update()
	{
		this.OrigSpeed.y = this.OrigSpeed.y - Time.deltaTime * this.Gravity;
		base.transform.position += this.OrigSpeed * Time.deltaTime;
	}
}
