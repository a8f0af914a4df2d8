/*
 * Static data for a task system: a three-slot float table, a few fixed display strings and a large
 * task table with one row per task. Nothing here runs logic, so other code reads these fields
 * directly and by index. Each AllTasks row holds two small integers, a description text, an empty
 * string slot, an eTaskType and a target number, so a reader picks a row first and then a column.
 * Row order matters, because for every task type each later row has a larger target, e.g.
 * OneGameRun climbs 1000, 2000, 3000 up to 100000, and ComboHit climbs 5, 10, 15 up to 200.
 */
using UnityEngine;

/// <summary>
/// A static class with only field initializers, so each table is built once, when the type is first
/// used, and then shared by every caller. The fields are public and not readonly, so any code can
/// reassign them or edit entries, and every later reader sees that change.
/// </summary>
public static class AllTaskInfo{

	
	/// <summary>
	/// Three values that fall by equal steps: -5.3 minus 15.32 gives -20.62, and minus 15.32 again
	/// gives -35.94. Any index outside 0 to 2 throws IndexOutOfRangeException.
	/// </summary>
	public static float[] TaskPositions3 = new float[3] { -5.3f, -20.62f, -35.94f};
	
	/// <summary>
	/// The Pre and Sub strings are separate fields, so a caller joins them around whatever value
	/// goes between them. Nothing in this class formats them.
	/// </summary>
	public static string AllGameRunCurStateStringPre = "当前完成";
	public static string AllGameRunCurStateStringSub = "米";
	/// <summary>
	/// A standalone text, kept apart from the rows of the task table.
	/// </summary>
	public static string ClearAllTask = "完成所有任务";
	
	
	/// <summary>
	/// A rectangular object table, so every row must have exactly six entries or the initializer
	/// does not compile. Index it as AllTasks[row, column]. The integers and enum values are boxed,
	/// so reads need an exact cast such as (int)AllTasks[i, 0] or (eTaskType)AllTasks[i, 4];
	/// casting straight to long throws InvalidCastException. Column 0 holds 1 to 4, column 1 holds
	/// 0 to 4, and column 3 is always string.Empty. Where the description contains a number, it
	/// repeats column 5, e.g. 一次游戏获得20个银币 with OneGameCoin, 20. The UseCar rows (2 and 3) and the
	/// OneGameJumpCar row carry a value that does not appear in their text.
	/// </summary>
	public static object[,] AllTasks = new object[,]{ 
	
	{1,0,"一次游戏跑1000米",string.Empty, eTaskType.OneGameRun, 1000},	
	{1,0,"一次游戏获得20个银币",string.Empty, eTaskType.OneGameCoin, 20},
	{2,0,"累计撞击10辆车",string.Empty, eTaskType.AllGameHitCar, 10},
	{1,0,"一次游戏撞击5辆车",string.Empty, eTaskType.OneGameHitCar, 5},
	
	{2,0,"开场不撞车跑500米",string.Empty, eTaskType.NoHitRun, 500},
	{2,0,"累计跑10000米",string.Empty, eTaskType.AllGameRun, 10000},
	
	
	{2,1,"一次游戏跑2000米",string.Empty, eTaskType.OneGameRun, 2000},
	{2,0,"达成撞车5连击",string.Empty, eTaskType.ComboHit, 5},
	{1,1,"一次游戏获得100个银币",string.Empty, eTaskType.OneGameCoin, 100},
	{2,0,"持续加速跑300米",string.Empty, eTaskType.OneGameBoostRun, 300},
	{2,0,"摧毁1辆黑色集装箱车",string.Empty, eTaskType.DestroyDaKaChe, 1},
	{1,1,"累计撞击5辆警车",string.Empty, eTaskType.AllGameHitJingChe, 5},
	
	{2,0,"一次游戏撞击10辆车",string.Empty, eTaskType.OneGameHitCar, 10},
	{2,1,"一次游戏跑3000米",string.Empty, eTaskType.OneGameRun, 3000},
	{2,0,"成功甩掉1个飞碟",string.Empty, eTaskType.EscapeFromUFO, 1},
	{2,1,"累计跑20000米",string.Empty, eTaskType.AllGameRun, 20000},
	{2,0,"达成撞车10连击",string.Empty, eTaskType.ComboHit, 10},
	
	
	
	{2,1,"一次游戏跑4000米",string.Empty, eTaskType.OneGameRun, 4000},
	{2,0,"开场不撞车跑1000米",string.Empty, eTaskType.NoHitRun, 1000},
	{2,1,"累计被陨石砸到3次",string.Empty, eTaskType.AllGameHitByYunShi, 3},
	{2,0,"使用1次复活道具",string.Empty, eTaskType.UseItemFuHuo, 1},
	{2,1,"累计加速跑10000米",string.Empty, eTaskType.AllGameBoostRun, 10000},
	
	
	{2,1,"累计撞击100辆车",string.Empty, eTaskType.AllGameHitCar, 100},
	{2,0,"达成撞车15连击",string.Empty, eTaskType.ComboHit, 15},
	{3,0,"一次游戏跑5000米",string.Empty, eTaskType.OneGameRun, 5000},
	{2,0,"一次游戏撞击30辆车",string.Empty, eTaskType.OneGameHitCar, 30},
	{2,0,"一次游戏撞击3辆警车",string.Empty, eTaskType.OneGameHitJingChe, 3},
	{1,1,"累计撞倒10个路障",string.Empty, eTaskType.AllGameHitLuZhang, 10},
	{1,0,"一次游戏撞击2辆运钞车",string.Empty, eTaskType.OneGameHitYunChaoChe, 2},
	
	{2,1,"累计撞击20辆警车",string.Empty, eTaskType.AllGameHitJingChe, 20},
	{2,0,"开场不撞车跑1500米",string.Empty, eTaskType.NoHitRun, 1500},
	
	
	{3,0,"一次游戏跑6000米",string.Empty, eTaskType.OneGameRun, 6000},
	{2,0,"达成撞车20连击",string.Empty, eTaskType.ComboHit, 20},
	{2,0,"使用肌肉车进行游戏",string.Empty, eTaskType.UseCar, 2},
	{1,0,"一次游戏进行10次跳跃",string.Empty, eTaskType.OneGameJumpTime, 10},
	{2,0,"压死1辆车",string.Empty, eTaskType.OneGamePressCar, 1},
	{1,1,"一次游戏获得200个银币",string.Empty, eTaskType.OneGameCoin, 200},
	
	
	{2,1,"一次游戏撞击50辆车",string.Empty, eTaskType.OneGameHitCar, 50},
	{2,2,"累计跑50000米",string.Empty, eTaskType.AllGameRun, 50000},
	{3,0,"一次游戏跑8000米",string.Empty, eTaskType.OneGameRun, 8000},
	{2,2,"开场不撞车跑2000米",string.Empty, eTaskType.NoHitRun, 2000},
	{2,1,"累计被陨石砸到10次",string.Empty, eTaskType.AllGameHitByYunShi, 10},
	{2,1,"一次游戏撞击5辆警车",string.Empty, eTaskType.OneGameHitJingChe, 5},
	{2,0,"甩掉2个飞碟",string.Empty, eTaskType.EscapeFromUFO, 2},
	{2,0,"达成撞击25连击",string.Empty, eTaskType.ComboHit, 25},
	
	
	{2,1,"一次游戏撞击60辆车",string.Empty, eTaskType.OneGameHitCar, 60},
	{2,2,"累计撞击300辆车",string.Empty, eTaskType.AllGameHitCar, 300},
	{2,1,"累计加速跑20000米",string.Empty, eTaskType.AllGameBoostRun, 20000},
	{3,2,"一次游戏跑10000米",string.Empty, eTaskType.OneGameRun, 10000},
	{2,0,"一次游戏进行50次跳跃",string.Empty, eTaskType.OneGameJumpTime, 50},
	{2,0,"一次游戏撞击5辆运钞车",string.Empty, eTaskType.OneGameHitYunChaoChe, 5},
	{2,1,"达成撞车30连击",string.Empty, eTaskType.ComboHit, 30},
	{2,2,"累计撞击50辆警车",string.Empty, eTaskType.AllGameHitJingChe, 50},
	{3,0,"开场不撞车跑3000米",string.Empty, eTaskType.NoHitRun, 3000},
	{2,0,"一次游戏获得500个银币",string.Empty, eTaskType.OneGameCoin, 500},
	{3,0,"压死5辆车",string.Empty, eTaskType.OneGamePressCar, 5},
	{3,2,"一次游戏跑12000米",string.Empty, eTaskType.OneGameRun, 12000},
	{3,2,"累计跑80000米",string.Empty, eTaskType.AllGameRun, 80000},
	{2,1,"一次游戏撞击80辆车",string.Empty, eTaskType.OneGameHitCar, 80},
	{2,1,"累计撞倒30个路障",string.Empty, eTaskType.AllGameHitLuZhang, 30},
	{2,2,"累计被陨石砸到20次",string.Empty, eTaskType.AllGameHitByYunShi, 20},
	{3,0,"达成撞车40连击",string.Empty, eTaskType.ComboHit, 40},
	
	
	{3,2,"一次游戏跑15000米",string.Empty, eTaskType.OneGameRun, 15000},
	{3,2,"开场不撞车跑4000米",string.Empty, eTaskType.NoHitRun, 4000},
	{2,0,"一次游戏撞击8辆运钞车",string.Empty, eTaskType.OneGameHitYunChaoChe, 8},
	{3,0,"一次游戏撞击100辆车",string.Empty, eTaskType.OneGameHitCar, 100},
	{3,0,"压死10辆车",string.Empty, eTaskType.OneGamePressCar, 10},
	{3,1,"累计撞击1000辆车",string.Empty, eTaskType.AllGameHitCar, 1000},
	{3,0,"达成撞车50连击",string.Empty, eTaskType.ComboHit, 50},
	
	{2,2,"累计跑100000米",string.Empty, eTaskType.AllGameRun, 100000},
	{3,0,"一次游戏撞击10辆警车",string.Empty, eTaskType.OneGameHitJingChe, 10},
	{2,0,"摧毁1辆坦克",string.Empty, eTaskType.DestroyTank, 1},
	
	{2,2,"累计被陨石砸到30次",string.Empty, eTaskType.AllGameHitByYunShi, 30},
	{2,2,"甩掉3个飞碟",string.Empty, eTaskType.EscapeFromUFO, 3},
	{2,2,"压死20辆车",string.Empty, eTaskType.OneGamePressCar, 20},
	
	{4,0,"一次游戏跑20000米",string.Empty, eTaskType.OneGameRun, 20000},
	{2,2,"一次游戏获得1000个银币",string.Empty, eTaskType.OneGameCoin, 1000},
	{3,2,"累计撞击100辆警车",string.Empty, eTaskType.AllGameHitJingChe, 100},
	{3,2,"达成撞车60连击",string.Empty, eTaskType.ComboHit, 60},
	{1,1,"使用绿影飞魔进行游戏",string.Empty, eTaskType.UseCar, 3},
	
	{3,0,"一次游戏撞击150辆车",string.Empty, eTaskType.OneGameHitCar, 150},
	{3,0,"空中死亡",string.Empty, eTaskType.OneGameJumpCar, 1},
	{4,0,"开场不撞车跑5000米",string.Empty, eTaskType.NoHitRun, 5000},
	
	{2,2,"累计跑150000米",string.Empty, eTaskType.AllGameRun, 150000},
	{3,0,"一次游戏撞击200辆车",string.Empty, eTaskType.OneGameHitCar, 200},
	{2,2,"累计被陨石砸到50次",string.Empty, eTaskType.AllGameHitByYunShi, 50},
	{1,1,"一次游戏获得1500个银币",string.Empty, eTaskType.OneGameCoin, 1500},
	{4,2,"一次游戏跑25000米",string.Empty, eTaskType.OneGameRun, 25000},
	{3,2,"达成撞车80连击",string.Empty, eTaskType.ComboHit, 80},
	{3,0,"持续加速跑2500米",string.Empty, eTaskType.OneGameBoostRun, 2500},
	{3,2,"累计跑200000米",string.Empty, eTaskType.AllGameRun, 200000},
	{2,2,"累计被陨石砸到80次",string.Empty, eTaskType.AllGameHitByYunShi, 80},
	{3,2,"累计撞击2000辆车",string.Empty, eTaskType.AllGameHitCar, 2000},
	{3,0,"一次游戏撞击250辆车",string.Empty, eTaskType.OneGameHitCar, 250},
	{4,0,"达成撞车100连击",string.Empty, eTaskType.ComboHit, 100},
	{4,2,"一次游戏跑30000米",string.Empty, eTaskType.OneGameRun, 30000},
	{3,0,"一次游戏获得2000个银币",string.Empty, eTaskType.OneGameCoin, 2000},
	{3,2,"累计撞击200辆警车",string.Empty, eTaskType.AllGameHitJingChe, 200},
	{3,2,"达成撞车120连击",string.Empty, eTaskType.ComboHit, 120},
	{3,0,"摧毁5辆坦克",string.Empty, eTaskType.DestroyTank, 5},
	{3,3,"累计跑500000米",string.Empty, eTaskType.AllGameRun, 500000},
	{4,0,"开场不撞车跑6000米",string.Empty, eTaskType.NoHitRun, 6000},
	{3,3,"持续加速跑3000米",string.Empty, eTaskType.OneGameBoostRun, 3000},
	{3,3,"一次游戏撞击300辆车",string.Empty, eTaskType.OneGameHitCar, 300},
	{3,2,"一次游戏获得3000个银币",string.Empty, eTaskType.OneGameCoin, 3000},
	{3,2,"甩掉4个飞碟",string.Empty, eTaskType.EscapeFromUFO, 4},
	{4,3,"一次游戏跑40000米",string.Empty, eTaskType.OneGameRun, 40000},
	{3,3,"累计撞击300辆警车",string.Empty, eTaskType.AllGameHitJingChe, 300},
	{3,2,"一次游戏获得5000个银币",string.Empty, eTaskType.OneGameCoin, 5000},
	{3,3,"达成撞车150连击",string.Empty, eTaskType.ComboHit, 150},
	{3,3,"累计撞击3000辆车",string.Empty, eTaskType.AllGameHitCar, 3000},
	{4,3,"一次游戏跑50000米",string.Empty, eTaskType.OneGameRun, 50000},
	{3,3,"一次游戏撞击400辆车",string.Empty, eTaskType.OneGameHitCar, 400},
	{3,2,"累计撞倒100个路障",string.Empty, eTaskType.AllGameHitLuZhang, 100},
	{3,3,"累计被陨石砸到100次",string.Empty, eTaskType.AllGameHitByYunShi, 100},
	{4,0,"开场不撞车跑8000米",string.Empty, eTaskType.NoHitRun, 8000},
	{4,2,"累计跑1000000米",string.Empty, eTaskType.AllGameRun, 1000000},
	{3,3,"达成撞车180连击",string.Empty, eTaskType.ComboHit, 180},
	{4,2,"累计撞击5000辆车",string.Empty, eTaskType.AllGameHitCar, 5000},
	{4,2,"一次游戏撞击600辆车",string.Empty, eTaskType.OneGameHitCar, 600},
	{4,0,"一次游戏撞击30辆警车",string.Empty, eTaskType.OneGameHitJingChe, 30},
	{4,3,"达成撞车200连击",string.Empty, eTaskType.ComboHit, 200},
	{4,4,"一次游戏跑80000米",string.Empty, eTaskType.OneGameRun, 80000},
	{4,4,"累计跑2000000米",string.Empty, eTaskType.AllGameRun, 2000000},
	{4,4,"一次游戏跑100000米",string.Empty, eTaskType.OneGameRun, 100000},
	{4,4,"累计撞击10000辆车",string.Empty, eTaskType.AllGameHitCar, 10000},
	
};

	
}
