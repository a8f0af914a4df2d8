/*
 * Manages three task slots and their saved progress. The CurTaskN and CurTaskStateN PlayerPrefs
 * keys hold the task row and the done flag for each slot. Cumulative "AllGame" tasks keep a
 * running total in PlayerPrefs and in private counters, and that total is added to the current
 * run's GlobalGameData values when checking. RealTimeCheckTask flags newly met tasks during a run.
 * CheckTask at the end saves the totals, plays each completion and schedules LaterCreateNewTaskN
 * to fill that slot with the next task index. Every check returns at once while
 * GlobalGameData.IsInGuide is set.
 */
using UnityEngine;

public class TaskManager : MonoBehaviour {

    public GameObject TaskObj;
    public Task[] Tasks;
	
	/// <summary>
	/// Row in AllTaskInfo.AllTasks for each slot, or -1 when there are no more tasks for that slot.
	/// </summary>
	public int[] CurTaskIndexes = new int[]{0,1,2};
	/// <summary>
	/// 1 once a slot's task is done; this mirrors the CurTaskState1..3 keys.
	/// </summary>
	public int[] CurTaskStateIndexes = new int[3];
	/// <summary>
	/// 1 once RealTimeCheckTask has reported a slot during the current run, so each slot is
	/// reported at most once; ResetCurTaskPreState clears it.
	/// </summary>
	public int[] CurTaskStatePreIndexes = new int[3];
		
	/// <summary>
	/// Set when some slot holds a cumulative task of that type; only then is its total added up and
	/// saved.
	/// </summary>
	private bool isRecordAllGameRun;	
	private bool isRecordAllGameBoostRun;	
	private bool isRecordAllGameHitCar;	
	private bool isRecordAllGameHitJingChe;	
	private bool isRecordAllGameHitDaKaChe;
	private bool isRecordAllGameHitTank;
	private bool isRecordAllGameHitByYunShi;
	private bool isRecordAllGameHitLuZhang;
	
	
    // Use this for initialization
    void Start () {
		
		GlobalGameData.CurTaskManager = this;
		
		if(!PlayerPrefs.HasKey("CurTask1"))
		{
			PlayerPrefs.SetInt("CurTask1",0);
		}
		if(!PlayerPrefs.HasKey("CurTask2"))
		{
		 PlayerPrefs.SetInt("CurTask2",1);
		}
		if(!PlayerPrefs.HasKey("CurTask3"))
		{
		 PlayerPrefs.SetInt("CurTask3",2);
		}
		
		// Stored indexes past the end of the table become -1, which shows the all-cleared text.
		CurTaskIndexes[0] = PlayerPrefs.GetInt("CurTask1",0);
		CurTaskIndexes[1] = PlayerPrefs.GetInt("CurTask2",1);
		CurTaskIndexes[2] = PlayerPrefs.GetInt("CurTask3",2);
		if ( CurTaskIndexes[0] >=AllTaskInfo.AllTasks.GetLength(0))
		{
			CurTaskIndexes[0] = -1;
		}
		if(CurTaskIndexes[1] >=AllTaskInfo.AllTasks.GetLength(0))
		{
			CurTaskIndexes[1] = -1;
		}
		if(CurTaskIndexes[2] >=AllTaskInfo.AllTasks.GetLength(0))
		{
			CurTaskIndexes[2] = -1;
		}
		
		
		CurTaskStateIndexes[0] = PlayerPrefs.GetInt("CurTaskState1",0);
		CurTaskStateIndexes[1] = PlayerPrefs.GetInt("CurTaskState2",0);
		CurTaskStateIndexes[2] = PlayerPrefs.GetInt("CurTaskState3",0);
		
		CurTaskStatePreIndexes[0] = CurTaskStatePreIndexes[1] = CurTaskStatePreIndexes[2] = 0;

		CreateTasks();

		// The panel stays hidden after building, and each later activation fires every row's
		// OnEnable slide-in.
		gameObject.SetActiveRecursively(false);
	}
	
	public void ResetCurTaskPreState()
	{
		CurTaskStatePreIndexes[0] = CurTaskStatePreIndexes[1] = CurTaskStatePreIndexes[2] = 0;
	}
	
	void CreateTasks()
	{
		// The loop runs TaskPositions3.Length times, so Tasks and CurTaskIndexes need at least
		// that many entries.
		for(int i=0; i<AllTaskInfo.TaskPositions3.Length; i++)
		{
			Tasks[i] = ((GameObject)Instantiate(TaskObj,Vector3.zero,Quaternion.identity)).GetComponent<Task>();
			Tasks[i].transform.parent = transform;
			Tasks[i].transform.localPosition = new Vector3(-150f, AllTaskInfo.TaskPositions3[i],0.1f*(i+1));
		
			if(CurTaskIndexes[i] == -1)
			{
				Tasks[i].SetUpTask(CurTaskIndexes[i],i,string.Empty);
			}
			else
			{
				// For a cumulative type, the stored total is loaded into its counter and shown as
				// the progress line. The two distance types append AllGameRunCurStateStringSub,
				// while the count types show only the prefix and the number.
				if((eTaskType)AllTaskInfo.AllTasks[CurTaskIndexes[i],4] == eTaskType.AllGameRun)
				{
					isRecordAllGameRun = true;
					AllGameRun = PlayerPrefs.GetInt("AllGameRun",0);
					Tasks[i].SetUpTask(CurTaskIndexes[i],i,AllTaskInfo.AllGameRunCurStateStringPre+AllGameRun+AllTaskInfo.AllGameRunCurStateStringSub);
				}
				else if((eTaskType)AllTaskInfo.AllTasks[CurTaskIndexes[i],4] == eTaskType.AllGameBoostRun)
				{
					isRecordAllGameBoostRun = true;
					AllGameBoostRun = PlayerPrefs.GetInt("AllGameBoostRun",0);
					Tasks[i].SetUpTask(CurTaskIndexes[i],i,AllTaskInfo.AllGameRunCurStateStringPre+AllGameBoostRun+AllTaskInfo.AllGameRunCurStateStringSub);
				}
				else if((eTaskType)AllTaskInfo.AllTasks[CurTaskIndexes[i],4] == eTaskType.AllGameHitCar)
				{
					isRecordAllGameHitCar = true;
					AllGameHitCar = PlayerPrefs.GetInt("AllGameHitCar",0);
					Tasks[i].SetUpTask(CurTaskIndexes[i],i,AllTaskInfo.AllGameRunCurStateStringPre+AllGameHitCar);
				}
				else if((eTaskType)AllTaskInfo.AllTasks[CurTaskIndexes[i],4] == eTaskType.AllGameHitJingChe)
				{
					isRecordAllGameHitJingChe = true;
					AllGameHitJingChe = PlayerPrefs.GetInt("AllGameHitJingChe",0);
					Tasks[i].SetUpTask(CurTaskIndexes[i],i,AllTaskInfo.AllGameRunCurStateStringPre+AllGameHitJingChe);
				}
				else if((eTaskType)AllTaskInfo.AllTasks[CurTaskIndexes[i],4] == eTaskType.AllGameHitByYunShi)
				{
					isRecordAllGameHitByYunShi = true;
					AllGameHitByYunShi = PlayerPrefs.GetInt("AllGameHitByYunShi",0);
					Tasks[i].SetUpTask(CurTaskIndexes[i],i,AllTaskInfo.AllGameRunCurStateStringPre+AllGameHitByYunShi);
				}
				else if((eTaskType)AllTaskInfo.AllTasks[CurTaskIndexes[i],4] == eTaskType.AllGameHitLuZhang)
				{
					isRecordAllGameHitLuZhang = true;
					AllGameHitLuZhang = PlayerPrefs.GetInt("AllGameHitLuZhang",0);
					Tasks[i].SetUpTask(CurTaskIndexes[i],i,AllTaskInfo.AllGameRunCurStateStringPre+AllGameHitLuZhang);
				}
				else
				{
					Tasks[i].SetUpTask(CurTaskIndexes[i],i,string.Empty);
				}
			}
		}
		
		// Totals for cumulative types that no slot holds are zeroed, so that a later task of that
		// type starts counting from 0.
		if(!isRecordAllGameRun && PlayerPrefs.GetInt("AllGameRun",0)!=0)
		{
			PlayerPrefs.SetInt("AllGameRun",0);
		}
		if(!isRecordAllGameBoostRun&& PlayerPrefs.GetInt("AllGameBoostRun",0)!=0)
		{
			PlayerPrefs.SetInt("AllGameBoostRun",0);
		}
		if(!isRecordAllGameHitCar&& PlayerPrefs.GetInt("AllGameHitCar",0)!=0)
		{
			PlayerPrefs.SetInt("AllGameHitCar",0);
		}
		if(!isRecordAllGameHitJingChe && PlayerPrefs.GetInt("AllGameHitJingChe",0)!=0)
		{
			PlayerPrefs.SetInt("AllGameHitJingChe",0);
		}
		if(!isRecordAllGameHitByYunShi && PlayerPrefs.GetInt("AllGameHitByYunShi",0)!=0)
		{
			PlayerPrefs.SetInt("AllGameHitByYunShi",0);
		}
		if(!isRecordAllGameHitLuZhang && PlayerPrefs.GetInt("AllGameHitLuZhang",0)!=0)
		{
			PlayerPrefs.SetInt("AllGameHitLuZhang",0);
		}
	}

	/// <summary>
	/// Returns 0 when the task is not met, otherwise 1 if column 1 (the second box type) is 0 and 2
	/// if it is not. Column 5 is the target value and column 4 is the type. Distances are
	/// multiplied by 10 before the comparison: a CurrentRunDistance of 123.4 gives 1234. A type
	/// with no case below falls through and counts as met.
	/// </summary>
	public int CheckSingleTask(int index, bool isIncludeAllTypeTask) {

		if(GlobalGameData.IsInGuide)
			return 0;
		
		if(index == -1)										// 检查任务,如果任务是-1那么就直接返回.
		{
			return 0;
		}

		int needValue = (int)(AllTaskInfo.AllTasks[index,5]);
		

		switch((eTaskType)AllTaskInfo.AllTasks[index,4])
		{
		case eTaskType.OneGameRun:
			if(GlobalGameData.CurrentRunDistance*10 < needValue)
				return 0;
			break;
		case eTaskType.OneGameBoostRun:
			if(GlobalGameData.ThisTimeOneTimeBoostRunDistance*10 < needValue)	
				return 0;
			break;
		case eTaskType.OneGameCoin:
			if(GlobalGameData.ThisTimeCoin < needValue)
				return 0;
			break;
		case eTaskType.OneGameHitCar:
			if(GlobalGameData.ThisTimeHitCarCount < needValue)
			{
				return 0;
			}
			break;
		case eTaskType.OneGameHitYunChaoChe:
			if(GlobalGameData.ThisTimeHitYunChaoCheCount < needValue)
				return 0;
			break;
		case eTaskType.OneGameHitJingChe:
			if(GlobalGameData.ThisTimeHitJingCheCount <  needValue)
				return 0;
			break;
		// Cumulative types are checked only when isIncludeAllTypeTask is true. The check adds the
		// saved total to this run: AllGameRun 5000 plus a run of 123.4 gives 6234 against the
		// target.
		case eTaskType.AllGameRun:
			if(!isIncludeAllTypeTask)
				return 0;
			
			int tempAllGameRun = AllGameRun + (int)(GlobalGameData.CurrentRunDistance*10);
			if(tempAllGameRun < needValue)
				return 0;  
			break;
		case eTaskType.AllGameBoostRun:
			if(!isIncludeAllTypeTask)
				return 0;
			// The cumulative boost distance uses ThisTimeBoostRunDistance, while OneGameBoostRun
			// uses ThisTimeOneTimeBoostRunDistance.
			int tempAllGameBoostRun = AllGameBoostRun + (int)(GlobalGameData.ThisTimeBoostRunDistance*10);
			if(tempAllGameBoostRun < needValue)
				return 0; 
			break;
		case eTaskType.AllGameHitCar:
			if(!isIncludeAllTypeTask)
				return 0;
			int tempAllGameHitCar = AllGameHitCar + GlobalGameData.ThisTimeHitCarCount;
			if(tempAllGameHitCar < needValue)
				return 0; 
			break;
		case eTaskType.AllGameHitByYunShi:
			if(!isIncludeAllTypeTask)
				return 0;
			
			int tempAllGameHitByYunShi = AllGameHitByYunShi + GlobalGameData.ThisTimeHitByYunShiCount;
			if(tempAllGameHitByYunShi < needValue)
				return 0; 
			break;
		case eTaskType.AllGameHitJingChe:
			if(!isIncludeAllTypeTask)
				return 0;
			
			int tempAllGameHitJingChe = AllGameHitJingChe + GlobalGameData.ThisTimeHitJingCheCount;
			if(tempAllGameHitJingChe < needValue)
				return 0; 
			break;
		case eTaskType.AllGameHitLuZhang:
			if(!isIncludeAllTypeTask)
				return 0;
			int tempAllGameHitLuZhang = AllGameHitLuZhang + GlobalGameData.ThisTimeHitLuZhangCount;
			if(tempAllGameHitLuZhang < needValue)
				return 0; 
			break;
		case eTaskType.NoHitRun:
			if(GlobalGameData.ThisTimeNoHitRunDistance*10 < needValue)
				return 0;
			break;
		case eTaskType.ComboHit:
			if(GlobalGameData.ThisTimeCombo < needValue)
				return 0;
			break;
		case eTaskType.OwnCoin:
			if(GlobalGameData.TotalCoin < needValue)
				return 0;
			break;
		case eTaskType.EscapeFromUFO:
			if(GlobalGameData.ThisTimeEscapeUFOCount < needValue)
				return 0;
			break;
		case eTaskType.UseCar:
			// The target value is compared for equality with the car type, not as a minimum.
			if((int)GlobalGameData.CurrentCarType!=needValue)
				return 0;
			break;
		// No condition applies, so this type always counts as met.
		case eTaskType.UpgradeCarFull:
			break;
		case eTaskType.UseItemFuHuo:
			if(!GlobalGameData.IsUsedFuHuo)
				return 0;
			break;
		case eTaskType.DestroyDaKaChe:
			if(GlobalGameData.ThisTimeHitDaKaCheCount < needValue)
				return 0;
			break;	
		case eTaskType.DestroyTank:
			if(GlobalGameData.ThisTimeHitTankCount < needValue)
				return 0;
			break;
		case eTaskType.OneGamePressCar:
			if(GlobalGameData.ThisTimeJumpPressCar <needValue )
				return 0;
			break;
		case eTaskType.OneGameJumpTime:
			if(GlobalGameData.ThisTimeJumpTime < needValue)
				return 0;
			break;
		case eTaskType.OneGameJumpCar:
			// Met only when GlobalGameData.FlyDead is set; the target value is not used.
			if(GlobalGameData.FlyDead )
				break;  
			else
				return 0;
		}
		
		
		int isBoost = 0;
		if((int)AllTaskInfo.AllTasks[index,1]==0)
		{
			isBoost = 1;
		}
		else
			isBoost=2;

		return isBoost;
	}

	/// <summary>
	/// Totals are the saved counter plus this run, written to PlayerPrefs only when isRecord is
	/// true. The counter fields are left unchanged, so repeated calls in one run do not add the
	/// same run twice. The progress line of each slot is then rewritten, and types with no case
	/// keep their text.
	/// </summary>
	public void RefreshAllGameRun(bool isRecord)
	{
		if(GlobalGameData.IsInGuide)
			return;
			
		int tempAllGameRun = 0;
		int tempAllGameHitCar = 0;
		int tempAllGameBoostRun = 0;
		int tempAllGameHitJingChe = 0;
		int tempAllGameHitByYunShi = 0;
		int tempAllGameHitLuZhang = 0;
		
		
		if(isRecordAllGameRun)
		{
			tempAllGameRun = AllGameRun + (int)(GlobalGameData.CurrentRunDistance*10);
			if(isRecord)
			{
				PlayerPrefs.SetInt("AllGameRun", tempAllGameRun);
			}
		}		
		if(isRecordAllGameHitCar)
		{
			tempAllGameHitCar = AllGameHitCar + GlobalGameData.ThisTimeHitCarCount;
			if(isRecord)
			{
				PlayerPrefs.SetInt("AllGameHitCar", tempAllGameHitCar);
			}
		}
		
		if(isRecordAllGameBoostRun)
		{
			tempAllGameBoostRun = AllGameBoostRun + (int)(GlobalGameData.ThisTimeBoostRunDistance*10);
			if(isRecord)
			{
				PlayerPrefs.SetInt("AllGameBoostRun", tempAllGameBoostRun);
			}
		}
		
		if(isRecordAllGameHitJingChe)
		{
			tempAllGameHitJingChe = AllGameHitJingChe + GlobalGameData.ThisTimeHitJingCheCount;
			if(isRecord)
			{
				PlayerPrefs.SetInt("AllGameHitJingChe",tempAllGameHitJingChe);
			}
		}
		
		if(isRecordAllGameHitByYunShi)
		{
			tempAllGameHitByYunShi = AllGameHitByYunShi + GlobalGameData.ThisTimeHitByYunShiCount;
			if(isRecord)
			{
				PlayerPrefs.SetInt("AllGameHitByYunShi", tempAllGameHitByYunShi);
			}
		}

		if(isRecordAllGameHitLuZhang)
		{
			tempAllGameHitLuZhang = AllGameHitLuZhang + GlobalGameData.ThisTimeHitLuZhangCount;
			if(isRecord)
			{
				PlayerPrefs.SetInt("AllGameHitLuZhang", tempAllGameHitLuZhang);
			}
		}
		
		for(int i=0;i<Tasks.Length;i++)
		{		
            // Empty slots have no row to index into AllTasks.
            if(Tasks[i].Index == -1)
				continue;
			switch((eTaskType)AllTaskInfo.AllTasks[Tasks[i].Index,4])
			{
			case eTaskType.AllGameRun:
				Tasks[i].RefreshDesc2(AllTaskInfo.AllGameRunCurStateStringPre+tempAllGameRun+AllTaskInfo.AllGameRunCurStateStringSub);
				break;
			case eTaskType.AllGameBoostRun:
				Tasks[i].RefreshDesc2(AllTaskInfo.AllGameRunCurStateStringPre+tempAllGameBoostRun+AllTaskInfo.AllGameRunCurStateStringSub);
				break;
			case eTaskType.AllGameHitCar:
				Tasks[i].RefreshDesc2(AllTaskInfo.AllGameRunCurStateStringPre+tempAllGameHitCar);
				break;
			case eTaskType.AllGameHitJingChe:
				Tasks[i].RefreshDesc2(AllTaskInfo.AllGameRunCurStateStringPre+tempAllGameHitJingChe);
				break;
			case eTaskType.AllGameHitByYunShi:
				Tasks[i].RefreshDesc2(AllTaskInfo.AllGameRunCurStateStringPre+tempAllGameHitByYunShi);
				break;
			case eTaskType.AllGameHitLuZhang:
				Tasks[i].RefreshDesc2(AllTaskInfo.AllGameRunCurStateStringPre+tempAllGameHitLuZhang);
				break;
			case eTaskType.OneGameRun:
				Tasks[i].RefreshDesc2(AllTaskInfo.AllGameRunCurStateStringPre+(int)(GlobalGameData.CurrentRunDistance*10)+AllTaskInfo.AllGameRunCurStateStringSub);
				break;
			case eTaskType.OneGameBoostRun:
				Tasks[i].RefreshDesc2(AllTaskInfo.AllGameRunCurStateStringPre+(int)(GlobalGameData.ThisTimeOneTimeBoostRunDistance*10)+ AllTaskInfo.AllGameRunCurStateStringSub);
				break;
			case eTaskType.OneGameCoin:
				Tasks[i].RefreshDesc2(AllTaskInfo.AllGameRunCurStateStringPre+GlobalGameData.ThisTimeCoin);
				break;
			case eTaskType.OneGameHitCar:
				Tasks[i].RefreshDesc2(AllTaskInfo.AllGameRunCurStateStringPre+GlobalGameData.ThisTimeHitCarCount);
				break;
			case eTaskType.OneGameHitYunChaoChe:
				Tasks[i].RefreshDesc2(AllTaskInfo.AllGameRunCurStateStringPre+GlobalGameData.ThisTimeHitYunChaoCheCount);
				break;
			case eTaskType.OneGameHitJingChe:
				Tasks[i].RefreshDesc2(AllTaskInfo.AllGameRunCurStateStringPre+GlobalGameData.ThisTimeHitJingCheCount);
				break;
			case eTaskType.NoHitRun:
				Tasks[i].RefreshDesc2(AllTaskInfo.AllGameRunCurStateStringPre+(int)(GlobalGameData.ThisTimeNoHitRunDistance*10)+AllTaskInfo.AllGameRunCurStateStringSub);
				break;
			case eTaskType.EscapeFromUFO:
				Tasks[i].RefreshDesc2(AllTaskInfo.AllGameRunCurStateStringPre+GlobalGameData.ThisTimeEscapeUFOCount);
				break;
			case eTaskType.DestroyDaKaChe:
				Tasks[i].RefreshDesc2(AllTaskInfo.AllGameRunCurStateStringPre+GlobalGameData.ThisTimeHitDaKaCheCount);
				break;
			case eTaskType.DestroyTank:
				Tasks[i].RefreshDesc2(AllTaskInfo.AllGameRunCurStateStringPre+GlobalGameData.ThisTimeHitTankCount);
				break;
			case eTaskType.OneGameJumpTime:
				Tasks[i].RefreshDesc2(AllTaskInfo.AllGameRunCurStateStringPre+GlobalGameData.ThisTimeJumpTime);
				break;
			case eTaskType.OneGamePressCar:
				Tasks[i].RefreshDesc2(AllTaskInfo.AllGameRunCurStateStringPre+GlobalGameData.ThisTimeJumpPressCar);
				break;
			}
				
		}
		
	}
	
	/// <summary>
	/// Returns at most one task per call: the first slot not yet reported this run. A slot already
	/// saved as done is returned without checking it again. A newly met slot is saved as done
	/// before it is returned. For example, with pre-states [1,0,0], slot 0 is skipped and slot 1 is
	/// checked next. When nothing is returned, the progress text is refreshed without saving.
	/// </summary>
	public Task RealTimeCheckTask()
	{
		if(GlobalGameData.IsInGuide)
			return null;
		
		if(CurTaskStatePreIndexes[0] == 1 && CurTaskStatePreIndexes[1] == 1 && CurTaskStatePreIndexes[2] == 1)
			return null;
		
		for(int i=0; i<Tasks.Length;i++)
		{
			if(CurTaskStatePreIndexes[i] == 1)
				continue;
			
			if(CurTaskStateIndexes[i] == 1)
			{
				CurTaskStatePreIndexes[i] = 1;
				return Tasks[i];
			}
			// check
			int completeState = CheckSingleTask(Tasks[i].Index,true);
			if(completeState >0)																		
			{
				CurTaskStatePreIndexes[i] = CurTaskStateIndexes[i] = 1;
				PlayerPrefs.SetInt("CurTaskState"+(i+1),1);
				return Tasks[i];
			}
		}
		RefreshAllGameRun(false);
		return null;
	}
	/// <summary>
	/// Saves the totals first, then completes every slot that is saved as done or met now. Each
	/// slot's animation starts at the running delay, which grows by completeState times 2.5 plus
	/// 0.2. For example, if slot 0 gives 2 and slot 2 gives 1, slot 0 animates from 0 and is
	/// replaced at 5.2s, and slot 2 animates from 5.2s and is replaced at 7.9s. The method returns
	/// 7.9.
	/// </summary>
	public float CheckTask()
	{	
		if(GlobalGameData.IsInGuide)
			return 0f;
		
		
		int numComplete = 0;
		float lastDelayTime = 0;
		
		RefreshAllGameRun(true);
		int numCompleteOneGameTask = 0;
		for(int i=0; i<Tasks.Length;i++)
		{
			int completeState = 0;
			if(PlayerPrefs.GetInt("CurTaskState"+(i+1),0)==1)
			{
				if((int)AllTaskInfo.AllTasks[Tasks[i].Index,1]==0)
				{
					completeState=1;
				}
				else
					completeState=2;				
			}
			else
				completeState = CheckSingleTask(Tasks[i].Index,true);
			if(completeState >0)
			{
                numCompleteOneGameTask += completeState;
				Tasks[i].CompleteTask(lastDelayTime);
				
				int tempNumComplete = completeState;
				numComplete += tempNumComplete;
				lastDelayTime += (tempNumComplete * 2.5f + 0.2f);
				
				// The method name is built from the slot, so only LaterCreateNewTask0 to 2 exist.
				Invoke("LaterCreateNewTask"+i,lastDelayTime);
			}
		}
		
		return lastDelayTime;
	}
	
	/// <summary>
	/// Puts the stamp on slots that were reported during this run.
	/// </summary>
	public void SetTaskCompleteState()
	{
		for(int i=0; i<CurTaskStatePreIndexes.Length; i++)
		{
			if(CurTaskStatePreIndexes[i]==1)
			{
				Tasks[i].SetComplete(true);
			}
		}
	}
	
	/// <summary>
	/// Returns the smallest integer of at least 3 that is greater than every current index, which
	/// is max(3, largest + 1). For example, indexes [4,7,5] give 8 and [-1,-1,2] give 3, so new
	/// tasks are taken in increasing row order.
	/// </summary>
	int GetNextTaskIndex()
	{
		
		int tempRunState = 3;
		while(true)
		{
			if(tempRunState>CurTaskIndexes[0] && tempRunState>CurTaskIndexes[1] && tempRunState>CurTaskIndexes[2])
			{
				break;
			}
			else
				tempRunState +=1;
		}
		
		print("Next Task Index:"+ tempRunState);
		
		print ("TaskCount: "+AllTaskInfo.AllTasks.GetLength(0));
		return tempRunState;
		
	}
	
	/// <summary>
	/// Saved cumulative totals, loaded in CreateTasks and combined with the current run's values.
	/// </summary>
	private int AllGameRun;
	private int AllGameHitCar;
	private int AllGameBoostRun;
	private int AllGameHitJingChe;
	private int AllGameHitByYunShi;
	private int AllGameHitLuZhang;
	
	void LaterCreateNewTask0()
	{
		LaterCreateNewTask(0,GetNextTaskIndex());
	}
	
	void LaterCreateNewTask1()
	{
		LaterCreateNewTask(1,GetNextTaskIndex());
	}
	void LaterCreateNewTask2()
	{
		LaterCreateNewTask(2,GetNextTaskIndex());
	}
	
	/// <summary>
	/// The new index is saved and the done flag cleared before the range check, so a stored index
	/// may lie past the table. Start and this method read such an index as -1. A new row is created
	/// at the slot's position.
	/// </summary>
	void LaterCreateNewTask(int posIndex, int taskIndex)
	{
		PlayerPrefs.SetInt("CurTask" + (posIndex+1),taskIndex);
		PlayerPrefs.SetInt("CurTaskState" +(posIndex+1),0);
		if(taskIndex >=AllTaskInfo.AllTasks.GetLength(0))
		{
			taskIndex = -1;
		}
		
		Tasks[posIndex] = ((GameObject)Instantiate(TaskObj,Vector3.zero,Quaternion.identity)).GetComponent<Task>();
		Tasks[posIndex].transform.parent = transform;
		Tasks[posIndex].transform.localPosition 
			= new Vector3(-150f, AllTaskInfo.TaskPositions3[posIndex],0.1f*(posIndex+1));
		
		CurTaskIndexes[posIndex] = taskIndex;
		
		if(taskIndex == -1)
		{
			// All three indexes are reloaded from PlayerPrefs with the same past-the-end rule.
			Tasks[posIndex].SetUpTask(taskIndex,posIndex,string.Empty);
			CurTaskIndexes[0] = PlayerPrefs.GetInt("CurTask1",0);
			CurTaskIndexes[1] = PlayerPrefs.GetInt("CurTask2",1);
			CurTaskIndexes[2] = PlayerPrefs.GetInt("CurTask3",2);
			if ( CurTaskIndexes[0] >=AllTaskInfo.AllTasks.GetLength(0))
			{
				CurTaskIndexes[0] = -1;
			}
			if(CurTaskIndexes[1] >=AllTaskInfo.AllTasks.GetLength(0))
			{
				CurTaskIndexes[1] = -1;
			}
			if(CurTaskIndexes[2] >=AllTaskInfo.AllTasks.GetLength(0))
			{
				CurTaskIndexes[2] = -1;
			}															// CurTaskIndexes[0],[1],[2]都是-1 的时候，就直接返回。
            if (CurTaskIndexes[0] == -1 && CurTaskIndexes[1] == -1 && CurTaskIndexes[2] == -1)
            {
                return;
            }
        }
		else
		{
			// A new cumulative task starts its saved total at 0 and turns on recording for its
			// type.
			if((eTaskType)AllTaskInfo.AllTasks[taskIndex,4] == eTaskType.AllGameRun)
			{
				PlayerPrefs.SetInt("AllGameRun",0);
				isRecordAllGameRun = true;
			}
			else if((eTaskType)AllTaskInfo.AllTasks[taskIndex,4] == eTaskType.AllGameBoostRun)
			{
				PlayerPrefs.SetInt("AllGameBoostRun",0);
				isRecordAllGameBoostRun = true;
			}
			else if((eTaskType)AllTaskInfo.AllTasks[taskIndex,4] == eTaskType.AllGameHitCar)
			{
				PlayerPrefs.SetInt("AllGameHitCar",0);
				isRecordAllGameHitCar = true;
			}
			else if((eTaskType)AllTaskInfo.AllTasks[taskIndex,4] == eTaskType.AllGameHitByYunShi)
			{
				PlayerPrefs.SetInt("AllGameHitByYunShi",0);
				isRecordAllGameHitByYunShi = true;
			}
			else if((eTaskType)AllTaskInfo.AllTasks[taskIndex,4] == eTaskType.AllGameHitJingChe)
			{
				PlayerPrefs.SetInt("AllGameHitJingChe",0);
				isRecordAllGameHitJingChe = true;
			}
			else if((eTaskType)AllTaskInfo.AllTasks[taskIndex,4] == eTaskType.AllGameHitLuZhang)
			{
				PlayerPrefs.SetInt("AllGameHitLuZhang",0);
				isRecordAllGameHitLuZhang = true;
			}
			
			Tasks[posIndex].SetUpTask(taskIndex,posIndex,string.Empty);
		}
	}
	
	

}
