/*
 * Holds EnemyCarList, which Start replaces with a new empty list.
 */
using UnityEngine;
using System.Collections.Generic ;
public class EnemyManager : MonoBehaviour
{
				public List<GameObject>EnemyCarList;
				void Start ()
				{
								EnemyCarList = new List<GameObject> () ;

				}


}
