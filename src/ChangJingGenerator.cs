/*
 * Lays out an endless track along x by placing one segment at a time, each starting at curGenPosX.
 * Start creates the four normal prefabs and the cross prefab once, parked at x = -1000, and later
 * steps only move these copies. Segments then alternate: normal, cross, next normal in cyclic
 * order, cross, and so on. Each placement sets OneLoopLength, calls Initial, and pushes curGenPosX
 * past the segment so the next one starts where it ends.
 */
using UnityEngine;

public class ChangJingGenerator : MonoBehaviour
{
				/// <summary>
				/// Must hold at least four prefabs, since Start reads indices 0 to 3; any extra
				/// entries are ignored.
				/// </summary>
				public GameObject[] NormalChangJings ;
				/// <summary>
				/// 过渡区
				/// </summary>
				public GameObject CorssChangJing;
				/// <summary>
				/// The segment whose IsEnd Update polls; it is a component on one of the pooled
				/// copies or on FirstChangJing.
				/// </summary>
				private ChangJing curChangJing ;
				/// <summary>
				/// true for cross object , false for normal Object
				/// </summary>
				private bool isCross ;
				/// <summary>
				/// 在Generate point, 根据curChangJing的长度，生成新的东西在哪里。
				/// </summary>
				private float curGenPosX ;
				public float OneLoopLength = 10.34f;
				public GameObject FirstChangJing ;
				private GameObject SuiDao ;
				private GameObject[] ChangJings ;
				/// <summary>
				/// Index of the last normal segment placed. It stays 0 when FirstChangJing is used,
				/// so the first normal segment after the cross is index 1.
				/// </summary>
				private int number ;
				void Start ()
				{
								
								// 在离玩家远的地方，初始化4个正常路
								ChangJings = new GameObject[4] ;
								// Spawning far to the left keeps the pooled copies out of view
								// until Update moves them.
								ChangJings [0] = Instantiate (NormalChangJings [0], new Vector3 (-1000, NormalChangJings [0].transform.position.y, NormalChangJings [0].transform.position.z), Quaternion.identity) as GameObject ;
								ChangJings [1] = Instantiate (NormalChangJings [1], new Vector3 (-1000, NormalChangJings [1].transform.position.y, NormalChangJings [1].transform.position.z), Quaternion.identity) as GameObject ;
				
								ChangJings [2] = Instantiate (NormalChangJings [2], new Vector3 (-1000, NormalChangJings [2].transform.position.y, NormalChangJings [2].transform.position.z), Quaternion.identity) as GameObject ;
								ChangJings [3] = Instantiate (NormalChangJings [3], new Vector3 (-1000, NormalChangJings [3].transform.position.y, NormalChangJings [3].transform.position.z), Quaternion.identity) as GameObject ;
								SuiDao = Instantiate (CorssChangJing, new Vector3 (-1000, CorssChangJing.transform.position.y, CorssChangJing.transform.position.z), Quaternion.identity) as GameObject ;
								// A scene-placed FirstChangJing is used where it stands and is not
								// moved to curGenPosX.
								if (FirstChangJing != null) {
												curChangJing = FirstChangJing.GetComponent<ChangJing> () ;
								} else {
												// AUTO : 第一个类型的生成
												int i = Random.Range (0, ChangJings.Length) ;
												number = i ;
												curChangJing = ChangJings [i].GetComponent<ChangJing> () ;
												curChangJing.transform.position = new Vector3 (curGenPosX, ChangJings [i].transform.position.y, ChangJings [i].transform.position.z) ;
												
								}
				
								//FIXEDTIME : 生成curChangJing
								curChangJing.OneLoopLength = OneLoopLength ;


								curChangJing.Initial () ;
								//NEXT GENERATE POINT : 从generatePoint至生成的最后一个路块的距离，作为下次生成路块的的NextGeneratePoint.
								curGenPosX += (curChangJing.ChangJingLoopCount + 1) * OneLoopLength ;
								//AUTO : 接下来，是生成Normal的东西
				
								isCross = false ;
				}
				void Update ()
				{


								// Nothing is placed until the current segment sets IsEnd, and then
								// only one segment is placed per frame. For example, 3 loops at
								// 10.34 advance curGenPosX by 4 * 10.34 = 41.36.
								if (curChangJing.IsEnd) {
												if (!isCross) {


																SuiDao.transform.position = new Vector3 (curGenPosX, SuiDao.transform.position.y, SuiDao.transform.position.z) ;
																curChangJing = SuiDao.GetComponent<ChangJing> () ;

																//FIXEDTIME : 生成curChangJing
																curChangJing.OneLoopLength = OneLoopLength ;
																curChangJing.Initial () ;

																//NEXT GENERATE POINT : 从generatePoint至生成的最后一个路块的距离，作为下次生成路块的的NextGeneratePoint.
																curGenPosX += (curChangJing.ChangJingLoopCount + 1) * OneLoopLength ;

																isCross = true ;
												} else {
																number ++ ;
																// Wraps so the normal segments cycle 0, 1, 2, 3, 0
																// after the first.
																if (number >= ChangJings.Length) {
																				number = 0 ;
																}
																curChangJing = ChangJings [number].GetComponent<ChangJing> () ;
																curChangJing.transform.position = new Vector3 (curGenPosX, ChangJings [number].transform.position.y, ChangJings [number].transform.position.z) ;
																
																
																
																//FIXEDTIME : 生成curChangJing
																curChangJing.OneLoopLength = OneLoopLength ;
																curChangJing.Initial () ;
																//NEXT GENERATE POINT : 从generatePoint至生成的最后一个路块的距离，作为下次生成路块的的NextGeneratePoint.
																curGenPosX += (curChangJing.ChangJingLoopCount + 1) * OneLoopLength ;
																
																
																isCross = false ;
												}
				
				
								}
				}
}
