/*
 * Copies the per-car minimum and maximum x speeds set in the Inspector into the static fields of
 * GlobalGameData. Each _1 field goes to the GlobalGameData field of the same name without the
 * suffix.
 */
using UnityEngine;

public class DebugPlayerCarSpeed : MonoBehaviour
{
				// 探测运行时，测试，临时变量（因为Enemy Car已经贴上prefab)
				public string temp="---下面为最小速度---" ;
				/// <summary>
				/// Default minimums. End and Tank sit lowest at 1.6 and Bat highest at 2.2.
				/// </summary>
				public float MinSpeedXCar7_1=2f;
				public float MinSpeedXPiLi_1=2f;
				public float MinSpeedXMuscle_1=2f;
				public float MinSpeedXFly_1=2f;
				public float MinSpeedXEnd_1=1.6f;
				public float MinSpeedXLBJN_1=2f;
				public float MinSpeedXBat_1=2.2f;
				public float MinSpeedXTank_1=1.6f;
				public float MinSpeedXLast_1=2f;
				public string temp1="---下面为最大速度---" ;
				/// <summary>
				/// Default maximums, from 4 for End up to 7 for LBJN.
				/// </summary>
				public float MaxSpeedXCar7_1=5f;
				public float MaxSpeedXPiLi_1=6;
				public float MaxSpeedXMuscle_1=4.5f;
				public float MaxSpeedXFly_1=5;
				public float MaxSpeedXEnd_1=4f;
				public float MaxSpeedXLBJN_1=7;
				public float MaxSpeedXBat_1=5.5f;
				public float MaxSpeedXTank_1=5;
				public float MaxSpeedXLast_1=5f;


				void Start ()
				{
								// This runs once in Start and overwrites whatever GlobalGameData
								// held before. Later Inspector edits made during play do not reach
								// GlobalGameData.
								GlobalGameData.MinSpeedXCar7 = MinSpeedXCar7_1;
								GlobalGameData.MinSpeedXPiLi = MinSpeedXPiLi_1;
								GlobalGameData.MinSpeedXMuscle = MinSpeedXMuscle_1;
								GlobalGameData.MinSpeedXFly = MinSpeedXFly_1;
				
								GlobalGameData.MinSpeedXEnd = MinSpeedXEnd_1;
								GlobalGameData.MinSpeedXLBJN = MinSpeedXLBJN_1;
								GlobalGameData.MinSpeedXBat = MinSpeedXBat_1;
								GlobalGameData.MinSpeedXTank = MinSpeedXTank_1;
								GlobalGameData.MinSpeedXLast = MinSpeedXLast_1;
								
								GlobalGameData.MaxSpeedXCar7 = MaxSpeedXCar7_1;
								GlobalGameData.MaxSpeedXPiLi = MaxSpeedXPiLi_1;
								GlobalGameData.MaxSpeedXMuscle = MaxSpeedXMuscle_1;
								GlobalGameData.MaxSpeedXFly = MaxSpeedXFly_1;
				
								GlobalGameData.MaxSpeedXEnd = MaxSpeedXEnd_1;
								GlobalGameData.MaxSpeedXLBJN = MaxSpeedXLBJN_1;
								GlobalGameData.MaxSpeedXBat = MaxSpeedXBat_1;
								GlobalGameData.MaxSpeedXTank = MaxSpeedXTank_1;
								GlobalGameData.MaxSpeedXLast = MaxSpeedXLast_1;

				}


}
