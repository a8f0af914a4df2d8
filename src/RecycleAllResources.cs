/*
 * Keeps pools of inactive copies of prefabs so gameplay can take objects and return them instead
 * of creating and destroying them. Start clones each prefab it uses a fixed number of times, parks
 * every clone deactivated at (0,-500,0), and files it in RecycleResouces_Dic under a string key.
 * GetAPrefabResource takes the first clone from a key's list, moves it, activates it and sends it
 * reset messages chosen from substrings of its name. RecycleInsResource deactivates a clone, parks
 * it again, and appends it to the list named by the clone's name minus its last seven characters.
 * Instance and the dictionary exist only after Start has run, so other scripts must not call
 * either method before then.
 */
using UnityEngine;
using System.Collections.Generic;

public class RecycleAllResources : MonoBehaviour {
	/// <summary>
	/// Prefab sources for the pools, assigned in the Inspector. Start passes the ones it uses
	/// straight to Instantiate without a null check. An unassigned one makes that Instantiate call
	/// fail, which ends Start before the pools after it are filled.
	/// </summary>
	public GameObject Spark_Coin;
	public GameObject Coin_Silver;
	public GameObject Coin_Gold;
	public GameObject HitEffect;
	public GameObject FeiDie;
	public GameObject EnemyCar_Tank;
	public GameObject EnemyCar_Bus;
	public GameObject EnemyCar_HuoChe;
	public GameObject EnemyCar_KaChe;
	public GameObject Car_Normal_A;
	public GameObject Car_Normal_B;
	public GameObject Car_Normal_C;
	public GameObject Car_Normal_D;
	public GameObject Car_MianBaoChe_A;
	public GameObject Car_MianBaoChe_B;
	public GameObject Car_JingChe;
	public GameObject Car_JingCheSmart;
	public GameObject Car_ShiXiChe;
	public GameObject YunShi;
	public GameObject YunShi_Blue;
	public GameObject Explode_EnemyTank1;
	public GameObject Explode_EnemyTank2;
	public GameObject Explode_Bus;
	public GameObject Explode_HuoChe;
	public GameObject Explode_JingChe;
	public GameObject Explode_KaChe1;
	public GameObject Explode_KaChe2;
	public GameObject Explode_MianBaoChe_A;
	public GameObject Explode_MianBaoChe_A2;
	public GameObject Explode_MianBaoChe_B;
	public GameObject Explode_MianBaoChe_B2;
	public GameObject Explode_Normal_A;
	public GameObject Explode_Normal_A2;
	public GameObject Explode_Normal_B;
	public GameObject Explode_Normal_B2;
	public GameObject Explode_Normal_C;
	public GameObject Explode_Normal_C2;
	public GameObject Explode_Normal_D;
	public GameObject Explode_Normal_D2;
	public GameObject Explode_ShiXiChe1;
	public GameObject Explode_ShiXiChe2;
	public GameObject Explode_YunChaoChe_A;
	public GameObject Explode_YunChaoChe_B;
	public GameObject Explode_ItemCar;
	public GameObject EnemyCar_YunChaoChe;
	public GameObject EnemyCar_YunChaoCheSmart;
	/// <summary>
	/// Maps a pool key to the clones that are currently free. A list shrinks when
	/// GetAPrefabResource hands out a clone and grows when RecycleInsResource takes one back. Its
	/// Count is therefore the number still available, not the pool's original size.
	/// </summary>
	public Dictionary<string,List<GameObject>>RecycleResouces_Dic;
	/// <summary>
	/// Assigned in Start, not at declaration, so it stays null until this component's Start has
	/// run. If several of these components exist, the last one whose Start runs is the one stored
	/// here.
	/// </summary>
	public static RecycleAllResources Instance=null;
	
	public GamingState state;
	// Use this for initialization
	void Start () {	
		Instance=this;
		// A new dictionary is built on each Start. Every key below goes in through Add, which
		// throws on a repeated key, so each key string in this method must differ from all the
		// others.
		RecycleResouces_Dic=new Dictionary<string, List<GameObject>>();
		
		// Each block follows the same pattern: add an empty list under a key, fetch it back, then
		// instantiate the prefab N times into it (here N is 10). Callers of GetAPrefabResource
		// pass this key. RecycleInsResource instead derives the key from the clone's name, so a
		// clone returns to this list only if its prefab's name equals the key.
		RecycleResouces_Dic.Add("Sparks",new List<GameObject>());
		// The indexer returns the same list object just stored, so adding clones through this
		// local variable fills the pool itself.
		List<GameObject> list_sparks=RecycleResouces_Dic["Sparks"];
		for(int i=0;i<10;i++){
			// Clones start at (0,-500,0), the same parking position RecycleInsResource uses, so
			// every idle clone sits at one fixed spot.
			GameObject obj=(GameObject)Instantiate(Spark_Coin,new Vector3(0,-500,0),Quaternion.identity);
			// Deactivating the clone and all its children stops its scripts, rendering and physics
			// until GetAPrefabResource reactivates it.
			obj.SetActiveRecursively(false);
			list_sparks.Add(obj);
		}
		
		RecycleResouces_Dic.Add("CoinSilver",new List<GameObject>());
		List<GameObject> list_silver=RecycleResouces_Dic["CoinSilver"];
		for(int i=0;i<15;i++){
			GameObject obj=(GameObject)Instantiate(Coin_Silver,new Vector3(0,-500,0),Quaternion.identity);
			obj.SetActiveRecursively(false);
			list_silver.Add(obj);
		}	
		
		
		RecycleResouces_Dic.Add("FeiDie",new List<GameObject>());
		List<GameObject> list_feidie=RecycleResouces_Dic["FeiDie"];
		// A pool of one. Once its single clone is handed out, GetAPrefabResource returns null for
		// this key until the clone is recycled.
		for(int i=0;i<1;i++){
			GameObject obj=(GameObject)Instantiate(FeiDie,new Vector3(0,-500,0),Quaternion.identity);
			obj.SetActiveRecursively(false);
			list_feidie.Add(obj);
		}	
		
		
		RecycleResouces_Dic.Add("HitEffect",new List<GameObject>());
		List<GameObject> list_hiteffect=RecycleResouces_Dic["HitEffect"];
		for(int i=0;i<8;i++){
			GameObject obj=(GameObject)Instantiate(HitEffect,new Vector3(0,-500,0),Quaternion.identity);
			obj.SetActiveRecursively(false);
			list_hiteffect.Add(obj);
		}
		
		RecycleResouces_Dic.Add("Car_EnemyTank",new List<GameObject>());
		List<GameObject> list_enemytank=RecycleResouces_Dic["Car_EnemyTank"];
		// Pool sizes differ per key: 13 here, 5 for Car_Bus, 4 for each Car_Normal key. Nothing
		// ever instantiates more clones later, so each count is the most objects of that key that
		// can be out at the same time.
		for(int i=0;i<13;i++){
			GameObject obj=(GameObject)Instantiate(EnemyCar_Tank,new Vector3(0,-500,0),Quaternion.identity);
			obj.SetActiveRecursively(false);
			list_enemytank.Add(obj);
		}	
		
		RecycleResouces_Dic.Add("Car_Bus",new List<GameObject>());
		List<GameObject> list_bus=RecycleResouces_Dic["Car_Bus"];
		for(int i=0;i<5;i++){
			GameObject obj=(GameObject)Instantiate(EnemyCar_Bus,new Vector3(0,-500,0),Quaternion.identity);
			obj.SetActiveRecursively(false);
			list_bus.Add(obj);
		}																								
		
		RecycleResouces_Dic.Add("Car_HuoChe",new List<GameObject>());
		List<GameObject> list_huoche=RecycleResouces_Dic["Car_HuoChe"];
		for(int i=0;i<7;i++){
			GameObject obj=(GameObject)Instantiate(EnemyCar_HuoChe,new Vector3(0,-500,0),Quaternion.identity);
			obj.SetActiveRecursively(false);
			list_huoche.Add(obj);
		}
		
		
		RecycleResouces_Dic.Add("Car_YunChaoChe",new List<GameObject>());
		List<GameObject> list_yunchaoche=RecycleResouces_Dic["Car_YunChaoChe"];
		for(int i=0;i<5;i++){
			GameObject obj=(GameObject)Instantiate(EnemyCar_YunChaoChe,new Vector3(0,-500,0),Quaternion.identity);
			obj.SetActiveRecursively(false);
			list_yunchaoche.Add(obj);
		}
		
		
		RecycleResouces_Dic.Add("Car_YunChaoCheSmart",new List<GameObject>());
		List<GameObject> list_yunchaoche_smart=RecycleResouces_Dic["Car_YunChaoCheSmart"];
		for(int i=0;i<5;i++){
			GameObject obj=(GameObject)Instantiate(EnemyCar_YunChaoCheSmart,new Vector3(0,-500,0),Quaternion.identity);
			obj.SetActiveRecursively(false);
			list_yunchaoche_smart.Add(obj);
		}
		
		
		
		RecycleResouces_Dic.Add("Car_KaChe",new List<GameObject>());
		List<GameObject> list_kache=RecycleResouces_Dic["Car_KaChe"];
		for(int i=0;i<5;i++){
			GameObject obj=(GameObject)Instantiate(EnemyCar_KaChe,new Vector3(0,-500,0),Quaternion.identity);
			obj.SetActiveRecursively(false);
			list_kache.Add(obj);
		}
		
		
		RecycleResouces_Dic.Add("Car_Normal_A",new List<GameObject>());
		List<GameObject> list_normal_a=RecycleResouces_Dic["Car_Normal_A"];
		for(int i=0;i<4;i++){
			GameObject obj=(GameObject)Instantiate(Car_Normal_A,new Vector3(0,-500,0),Quaternion.identity);
			obj.SetActiveRecursively(false);
			list_normal_a.Add(obj);
		}
		
		RecycleResouces_Dic.Add("Car_Normal_B",new List<GameObject>());
		List<GameObject> list_normal_b=RecycleResouces_Dic["Car_Normal_B"];
		for(int i=0;i<4;i++){
			GameObject obj=(GameObject)Instantiate(Car_Normal_B,new Vector3(0,-500,0),Quaternion.identity);
			obj.SetActiveRecursively(false);
			list_normal_b.Add(obj);
		}
		
		
		RecycleResouces_Dic.Add("Car_Normal_C",new List<GameObject>());
		List<GameObject> list_normal_c=RecycleResouces_Dic["Car_Normal_C"];
		for(int i=0;i<4;i++){
			GameObject obj=(GameObject)Instantiate(Car_Normal_C,new Vector3(0,-500,0),Quaternion.identity);
			obj.SetActiveRecursively(false);
			list_normal_c.Add(obj);
		}
		
		
		RecycleResouces_Dic.Add("Car_Normal_D",new List<GameObject>());
		List<GameObject> list_normal_d=RecycleResouces_Dic["Car_Normal_D"];
		for(int i=0;i<4;i++){
			GameObject obj=(GameObject)Instantiate(Car_Normal_D,new Vector3(0,-500,0),Quaternion.identity);
			obj.SetActiveRecursively(false);
			list_normal_d.Add(obj);
		}
		
		
		
		RecycleResouces_Dic.Add("Car_MianBaoChe_A",new List<GameObject>());
		List<GameObject> list_mianbaoche_a=RecycleResouces_Dic["Car_MianBaoChe_A"];
		for(int i=0;i<8;i++){
			GameObject obj=(GameObject)Instantiate(Car_MianBaoChe_A,new Vector3(0,-500,0),Quaternion.identity);
			obj.SetActiveRecursively(false);
			list_mianbaoche_a.Add(obj);
		}
		
		
		RecycleResouces_Dic.Add("Car_MianBaoChe_B",new List<GameObject>());
		List<GameObject> list_mianbaoche_b=RecycleResouces_Dic["Car_MianBaoChe_B"];
		for(int i=0;i<8;i++){
			GameObject obj=(GameObject)Instantiate(Car_MianBaoChe_B,new Vector3(0,-500,0),Quaternion.identity);
			obj.SetActiveRecursively(false);
			list_mianbaoche_b.Add(obj);
		}
		
		

		
		RecycleResouces_Dic.Add("Car_JingChe",new List<GameObject>());
		List<GameObject> list_jingche=RecycleResouces_Dic["Car_JingChe"];
		for(int i=0;i<5;i++){
			GameObject obj=(GameObject)Instantiate(Car_JingChe,new Vector3(0,-500,0),Quaternion.identity);
			obj.SetActiveRecursively(false);
			list_jingche.Add(obj);
		}
		
		
		RecycleResouces_Dic.Add("Car_JingCheSmart",new List<GameObject>());
		List<GameObject> list_jingche_smart=RecycleResouces_Dic["Car_JingCheSmart"];
		for(int i=0;i<5;i++){
			GameObject obj=(GameObject)Instantiate(Car_JingCheSmart,new Vector3(0,-500,0),Quaternion.identity);
			obj.SetActiveRecursively(false);
			list_jingche_smart.Add(obj);
		}
		
		
		RecycleResouces_Dic.Add("Car_ShiXiChe",new List<GameObject>());
		List<GameObject> list_shixiche=RecycleResouces_Dic["Car_ShiXiChe"];
		for(int i=0;i<5;i++){
			GameObject obj=(GameObject)Instantiate(Car_ShiXiChe,new Vector3(0,-500,0),Quaternion.identity);
			obj.SetActiveRecursively(false);
			list_shixiche.Add(obj);
		}
		
				
		
		// Both lists are created before the loop so that one loop of 5 fills them in step, leaving
		// each key with 5 clones.
		RecycleResouces_Dic.Add("YunShi",new List<GameObject>());
		List<GameObject> list_yunshi=RecycleResouces_Dic["YunShi"];
		
		RecycleResouces_Dic.Add("YunShi_Blue",new List<GameObject>());
		List<GameObject> list_yunshi_blue=RecycleResouces_Dic["YunShi_Blue"];
		
		
		for(int i=0;i<5;i++){
			GameObject obj=(GameObject)Instantiate(YunShi,new Vector3(0,-500,0),Quaternion.identity);
			obj.SetActiveRecursively(false);
			list_yunshi.Add(obj);
			
			
			GameObject obj_blue=(GameObject)Instantiate(YunShi_Blue,new Vector3(0,-500,0),Quaternion.identity);
			obj_blue.SetActiveRecursively(false);
			list_yunshi_blue.Add(obj_blue);
		}	
		
		
		RecycleResouces_Dic.Add("CoinGold",new List<GameObject>());
		List<GameObject> list_gold=RecycleResouces_Dic["CoinGold"];
		for(int i=0;i<15;i++){
			GameObject obj=(GameObject)Instantiate(Coin_Gold,new Vector3(0,-500,0),Quaternion.identity);
			obj.SetActiveRecursively(false);
			list_gold.Add(obj);
		}
				
		
		
		// One loop of 8 fills both paired keys, so each ends up with 8 clones.
		RecycleResouces_Dic.Add("Explode_EnemyTank1",new List<GameObject>());
		RecycleResouces_Dic.Add("Explode_EnemyTank2",new List<GameObject>());
		List<GameObject> list_explode_enemytank1=RecycleResouces_Dic["Explode_EnemyTank1"];
		List<GameObject> list_explode_enemytank2=RecycleResouces_Dic["Explode_EnemyTank2"];
		for(int i=0;i<8;i++){
			GameObject obj_explode_enemytank1=(GameObject)Instantiate(Explode_EnemyTank1,new Vector3(0,-500,0),Quaternion.identity);
			GameObject obj_explode_enemytank2=(GameObject)Instantiate(Explode_EnemyTank2,new Vector3(0,-500,0),Quaternion.identity);
			obj_explode_enemytank1.SetActiveRecursively(false);
			obj_explode_enemytank2.SetActiveRecursively(false);
			list_explode_enemytank1.Add(obj_explode_enemytank1);
			list_explode_enemytank2.Add(obj_explode_enemytank2);
		}
		
		
		// Four keys share one loop of 5, giving 5 clones each, 20 objects in total.
		RecycleResouces_Dic.Add("Explode_Bus",new List<GameObject>());
		RecycleResouces_Dic.Add("Explode_HuoChe",new List<GameObject>());
		RecycleResouces_Dic.Add("Explode_KaChe1",new List<GameObject>());
		RecycleResouces_Dic.Add("Explode_KaChe2",new List<GameObject>());
		List<GameObject> list_explode_bus=RecycleResouces_Dic["Explode_Bus"];
		List<GameObject> list_explode_huoche=RecycleResouces_Dic["Explode_HuoChe"];
		List<GameObject> list_explode_kache1=RecycleResouces_Dic["Explode_KaChe1"];
		List<GameObject> list_explode_kache2=RecycleResouces_Dic["Explode_KaChe2"];
		for(int i=0;i<5;i++){
			GameObject obj_explode_bus=(GameObject)Instantiate(Explode_Bus,new Vector3(0,-500,0),Quaternion.identity);
			GameObject obj_explode_huoche=(GameObject)Instantiate(Explode_HuoChe,new Vector3(0,-500,0),Quaternion.identity);
			GameObject obj_explode_kache1=(GameObject)Instantiate(Explode_KaChe1,new Vector3(0,-500,0),Quaternion.identity);
			GameObject obj_explode_kache2=(GameObject)Instantiate(Explode_KaChe2,new Vector3(0,-500,0),Quaternion.identity);
			obj_explode_bus.SetActiveRecursively(false);
			obj_explode_huoche.SetActiveRecursively(false);
			obj_explode_kache1.SetActiveRecursively(false);
			obj_explode_kache2.SetActiveRecursively(false);
			list_explode_bus.Add(obj_explode_bus);
			list_explode_huoche.Add(obj_explode_huoche);
			list_explode_kache1.Add(obj_explode_kache1);
			list_explode_kache2.Add(obj_explode_kache2);
		}
		
		
		// Seventeen keys are registered, fetched and filled by one loop of 5, which creates 85
		// clones. Adding a key to this group needs its Add, its fetch, its Instantiate, its
		// deactivation and its list Add, all kept in step.
		RecycleResouces_Dic.Add("Explode_JingChe",new List<GameObject>());
		RecycleResouces_Dic.Add("Explode_MianBaoChe_A",new List<GameObject>());
		RecycleResouces_Dic.Add("Explode_MianBaoChe_A2",new List<GameObject>());
		RecycleResouces_Dic.Add("Explode_MianBaoChe_B",new List<GameObject>());
		RecycleResouces_Dic.Add("Explode_MianBaoChe_B2",new List<GameObject>());
		RecycleResouces_Dic.Add("Explode_Normal_A",new List<GameObject>());
		RecycleResouces_Dic.Add("Explode_Normal_A2",new List<GameObject>());
		RecycleResouces_Dic.Add("Explode_Normal_B",new List<GameObject>());
		RecycleResouces_Dic.Add("Explode_Normal_B2",new List<GameObject>());
		RecycleResouces_Dic.Add("Explode_Normal_C",new List<GameObject>());
		RecycleResouces_Dic.Add("Explode_Normal_C2",new List<GameObject>());
		RecycleResouces_Dic.Add("Explode_Normal_D",new List<GameObject>());
		RecycleResouces_Dic.Add("Explode_Normal_D2",new List<GameObject>());
		RecycleResouces_Dic.Add("Explode_ShiXiChe1",new List<GameObject>());
		RecycleResouces_Dic.Add("Explode_ShiXiChe2",new List<GameObject>());
		RecycleResouces_Dic.Add("Explode_YunChaoChe_A",new List<GameObject>());
		RecycleResouces_Dic.Add("Explode_YunChaoChe_B",new List<GameObject>());
		List<GameObject> list_explode_jingche=RecycleResouces_Dic["Explode_JingChe"];
		List<GameObject> list_explode_mianbaoche_a=RecycleResouces_Dic["Explode_MianBaoChe_A"];
		List<GameObject> list_explode_mianbaoche_a2=RecycleResouces_Dic["Explode_MianBaoChe_A2"];
		List<GameObject> list_explode_mianbaoche_b=RecycleResouces_Dic["Explode_MianBaoChe_B"];
		List<GameObject> list_explode_mianbaoche_b2=RecycleResouces_Dic["Explode_MianBaoChe_B2"];
		List<GameObject> list_explode_normal_a=RecycleResouces_Dic["Explode_Normal_A"];
		List<GameObject> list_explode_normal_a2=RecycleResouces_Dic["Explode_Normal_A2"];
		List<GameObject> list_explode_normal_b=RecycleResouces_Dic["Explode_Normal_B"];
		List<GameObject> list_explode_normal_b2=RecycleResouces_Dic["Explode_Normal_B2"];
		List<GameObject> list_explode_normal_c=RecycleResouces_Dic["Explode_Normal_C"];
		List<GameObject> list_explode_normal_c2=RecycleResouces_Dic["Explode_Normal_C2"];
		List<GameObject> list_explode_normal_d=RecycleResouces_Dic["Explode_Normal_D"];
		List<GameObject> list_explode_normal_d2=RecycleResouces_Dic["Explode_Normal_D2"];
		List<GameObject> list_explode_shixiche1=RecycleResouces_Dic["Explode_ShiXiChe1"];
		List<GameObject> list_explode_shixiche2=RecycleResouces_Dic["Explode_ShiXiChe2"];
		List<GameObject> list_explode_yunchaoche_a=RecycleResouces_Dic["Explode_YunChaoChe_A"];
		List<GameObject> list_explode_yunchaoche_b=RecycleResouces_Dic["Explode_YunChaoChe_B"];
		for(int i=0;i<5;i++){
			GameObject obj_explode_jingche=(GameObject)Instantiate(Explode_JingChe,new Vector3(0,-500,0),Quaternion.identity);
			GameObject obj_explode_mianbaoche_a=(GameObject)Instantiate(Explode_MianBaoChe_A,new Vector3(0,-500,0),Quaternion.identity);
			GameObject obj_explode_mianbaoche_a2=(GameObject)Instantiate(Explode_MianBaoChe_A2,new Vector3(0,-500,0),Quaternion.identity);
			GameObject obj_explode_mianbaoche_b=(GameObject)Instantiate(Explode_MianBaoChe_B,new Vector3(0,-500,0),Quaternion.identity);
			GameObject obj_explode_mianbaoche_b2=(GameObject)Instantiate(Explode_MianBaoChe_B2,new Vector3(0,-500,0),Quaternion.identity);
			GameObject obj_explode_normal_a=(GameObject)Instantiate(Explode_Normal_A,new Vector3(0,-500,0),Quaternion.identity);
			GameObject obj_explode_normal_a2=(GameObject)Instantiate(Explode_Normal_A2,new Vector3(0,-500,0),Quaternion.identity);
			GameObject obj_explode_normal_b=(GameObject)Instantiate(Explode_Normal_B,new Vector3(0,-500,0),Quaternion.identity);
			GameObject obj_explode_normal_b2=(GameObject)Instantiate(Explode_Normal_B2,new Vector3(0,-500,0),Quaternion.identity);
			GameObject obj_explode_normal_c=(GameObject)Instantiate(Explode_Normal_C,new Vector3(0,-500,0),Quaternion.identity);
			GameObject obj_explode_normal_c2=(GameObject)Instantiate(Explode_Normal_C2,new Vector3(0,-500,0),Quaternion.identity);
			GameObject obj_explode_normal_d=(GameObject)Instantiate(Explode_Normal_D,new Vector3(0,-500,0),Quaternion.identity);
			GameObject obj_explode_normal_d2=(GameObject)Instantiate(Explode_Normal_D2,new Vector3(0,-500,0),Quaternion.identity);
			GameObject obj_explode_shixiche1=(GameObject)Instantiate(Explode_ShiXiChe1,new Vector3(0,-500,0),Quaternion.identity);
			GameObject obj_explode_shixiche2=(GameObject)Instantiate(Explode_ShiXiChe2,new Vector3(0,-500,0),Quaternion.identity);
			GameObject obj_explode_yunchaoche_a=(GameObject)Instantiate(Explode_YunChaoChe_A,new Vector3(0,-500,0),Quaternion.identity);
			GameObject obj_explode_yunchaoche_b=(GameObject)Instantiate(Explode_YunChaoChe_B,new Vector3(0,-500,0),Quaternion.identity);
			obj_explode_jingche.SetActiveRecursively(false);
			obj_explode_mianbaoche_a.SetActiveRecursively(false);
			obj_explode_mianbaoche_a2.SetActiveRecursively(false);
			obj_explode_mianbaoche_b.SetActiveRecursively(false);
			obj_explode_mianbaoche_b2.SetActiveRecursively(false);
			obj_explode_normal_a.SetActiveRecursively(false);
			obj_explode_normal_a2.SetActiveRecursively(false);
			obj_explode_normal_b.SetActiveRecursively(false);
			obj_explode_normal_b2.SetActiveRecursively(false);
			obj_explode_normal_c.SetActiveRecursively(false);
			obj_explode_normal_c2.SetActiveRecursively(false);
			obj_explode_normal_d.SetActiveRecursively(false);
			obj_explode_normal_d2.SetActiveRecursively(false);
			obj_explode_shixiche1.SetActiveRecursively(false);
			obj_explode_shixiche2.SetActiveRecursively(false);
			obj_explode_yunchaoche_a.SetActiveRecursively(false);
			obj_explode_yunchaoche_b.SetActiveRecursively(false);
			list_explode_jingche.Add(obj_explode_jingche);
			list_explode_mianbaoche_a.Add(obj_explode_mianbaoche_a);
			list_explode_mianbaoche_a2.Add(obj_explode_mianbaoche_a2);
			list_explode_mianbaoche_b.Add(obj_explode_mianbaoche_b);
			list_explode_mianbaoche_b2.Add(obj_explode_mianbaoche_b2);
			list_explode_normal_a.Add(obj_explode_normal_a);
			list_explode_normal_a2.Add(obj_explode_normal_a2);
			list_explode_normal_b.Add(obj_explode_normal_b);
			list_explode_normal_b2.Add(obj_explode_normal_b2);
			list_explode_normal_c.Add(obj_explode_normal_c);
			list_explode_normal_c2.Add(obj_explode_normal_c2);
			list_explode_normal_d.Add(obj_explode_normal_d);
			list_explode_normal_d2.Add(obj_explode_normal_d2);
			list_explode_shixiche1.Add(obj_explode_shixiche1);
			list_explode_shixiche2.Add(obj_explode_shixiche2);
			list_explode_yunchaoche_a.Add(obj_explode_yunchaoche_a);
			list_explode_yunchaoche_b.Add(obj_explode_yunchaoche_b);
		}
		
		
		
	}

		/// <summary>
		/// Takes the oldest free clone from the named pool, places it at position, activates it and
		/// sends it reset messages picked from its name. It returns null when that pool is empty.
		/// name must be a key added in Start, or the dictionary indexer throws
		/// KeyNotFoundException.
		/// </summary>
		public GameObject GetAPrefabResource(string name,Vector3 position){

		if(RecycleResouces_Dic[name].Count>0){
			// Taking index 0 while RecycleInsResource appends at the end makes each pool first-in,
			// first-out. With clones B1 to B5, a take returns B1 and leaves B2 to B5, and
			// recycling B1 then puts it after B5.
			GameObject obj=RecycleResouces_Dic[name][0];
			RecycleResouces_Dic[name].RemoveAt(0);
			// The position is set before activation, so components that wake on activation already
			// see the spawn point.
			obj.transform.position=position;
			obj.SetActiveRecursively(true);
			// Messages are chosen by substring tests on the clone's name, not by the pool key, so
			// they depend on the prefab's name. The tests are separate ifs, so a name matching
			// several substrings receives every matching message.
			if(obj.name.Contains("CoinGold")){
				obj.SendMessage("ResetCoin");
			}
			if(obj.name.Contains("CoinSilver")){
				obj.SendMessage("ResetCoinSilver");
			}
			if(obj.name.Contains("FeiDie")){
				obj.SendMessage("ResetFeiDie");
			}
			// Because these are substring tests, a name such as Car_JingCheSmart(Clone) matches
			// Car_JingChe and Car_YunChaoCheSmart(Clone) matches Car_YunChaoChe. Those variants
			// therefore need no entries of their own.
			if(obj.name.Contains("Car_EnemyTank")||obj.name.Contains("Car_Bus")||
				obj.name.Contains("Car_HuoChe")||obj.name.Contains("Car_YunChaoChe")||
				obj.name.Contains("Car_ShiXiChe")||obj.name.Contains("Car_KaChe")||obj.name.Contains("Car_Normal")||
				obj.name.Contains("Car_MianBaoChe")||obj.name.Contains("Car_JingChe")){
				obj.SendMessage("ResetEnemyCar");
			}
			
			// Every clone whose name contains Explode is sent ResetExplodeCar, whatever vehicle it
			// belongs to.
			if(obj.name.Contains("Explode")){
				obj.SendMessage("ResetExplodeCar");
			}
			if(obj.name.Contains("YunShi")){
				
				// This message goes only to the first YunShi component found on the object or its
				// children, not to the root's other scripts. The search runs after activation, so
				// active children are found. A name containing YunShi, such as YunShi_Blue(Clone),
				// with no such component makes this call fail on null.
				obj.GetComponentInChildren<YunShi>().SendMessage("ResetYunShi");
			}
			
			return obj;
		}
		// An empty pool yields null instead of a new clone, so callers must check the result
		// before using it.
		return null;
	}
	
	/// <summary>
	/// Returns a clone to its pool. The key is recovered from the clone's own name, so obj must
	/// still carry the name Instantiate gave it, ending in the seven-character suffix (Clone), and
	/// its prefab name must equal a key.
	/// </summary>
	public void RecycleInsResource(GameObject obj){
		// Unity names a clone after its prefab followed by (Clone), so dropping the last 7
		// characters gives the prefab name. For example, Car_Bus(Clone) has 14 characters, and
		// Substring(0,7) gives Car_Bus. A name shorter than 7 characters throws here, and a
		// renamed object yields a key the lookup below rejects.
		string in_name=obj.name.Substring(0,obj.name.Length-7);
		
		
			// Restores the state Start gave new clones: inactive, parked at (0,-500,0), with
			// identity rotation. Only these three things are reset here; the reset messages sent
			// on the next take handle the rest.
			obj.SetActiveRecursively(false);
			obj.transform.position=new Vector3(0,-500,0);
			obj.transform.rotation=Quaternion.identity;
			// The clone goes to the end of the list, so it is handed out after all clones already
			// waiting. Recycling the same object twice adds it twice, and two later takes would
			// then return that one object.
			RecycleResouces_Dic[in_name].Add(obj);
		
	}
	
	
}
