using UnityEngine;

/// <summary>
/// Moves a road piece LoopCount pieces ahead once it falls behind the camera, so a few pieces make
/// an endless road.
/// </summary>
public class EndlessRoad : MonoBehaviour
{
				public int LoopCount ;//LoopCount of the Track
				public float OneLoopLength = 5.16f;
				public float OffsetX = -2.0f;
				private Camera mainCamera ;
				// Use this for initialization
				void Start ()
				{
								mainCamera = Camera.main ;
				}

				// Update is called once per frame
				void Update ()
				{
								// With OneLoopLength 5.16 and OffsetX -2, a piece jumps when its x
								// is below camera x - 7.16.
								if (transform.position.x < mainCamera.transform.position.x - OneLoopLength + OffsetX) {
												transform.position += Vector3.right * OneLoopLength * LoopCount ;
								}
				}

}
