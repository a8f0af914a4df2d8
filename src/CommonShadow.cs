using UnityEngine;

/// <summary>
/// Keeps a shadow on the ground plane whatever its parent's height.
/// </summary>
public class CommonShadow : MonoBehaviour
{

				// Update is called once per frame
				void Update ()
				{
								// Runs every frame because the parent's movement would otherwise
								// lift the shadow off y = 0.
								transform.position = new Vector3 (transform.position.x, 0, transform.position.z) ;
				}
}
