/*
 * Spawns a pooled silver coin at this object's position every DropCDMax seconds.
 */
using UnityEngine;

public class DropCoin : MonoBehaviour
{
				public GameObject CoinGoldObj ;
				public GameObject CoinSilverObj ;
				public float DropCDMax = 0.5f ;
				private float dropCD ;

				void Update ()
				{
								dropCD += Time.deltaTime ;
								if (dropCD >= DropCDMax) {
												// Subtracting keeps the overshoot, so the spacing
												// stays even across frames.
												dropCD -= DropCDMax ;
												RecycleAllResources.Instance.GetAPrefabResource (CoinSilverObj.name, transform.position) ;
								}
				}
}
