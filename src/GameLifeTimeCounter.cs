/*
 * Refills lives one at a time on a fixed period and shows the count and the time left until the
 * next life. Start loads the life count and the saved start of the current period. Update
 * estimates the current time as a synced clock value plus the Unity time elapsed since the sync,
 * and adds a life whenever a full period has passed. The synced value comes from one server
 * request in GetWebTime, or from the local clock when the local-time debug switch is on.
 */
using UnityEngine;
using System.Collections;

public class GameLifeTimeCounter : MonoBehaviour 
{
	public GameObject iconMinus;
	public GameObject[] iconLife;
	public SpriteText timeCountDown;
	public SpriteText lifeCurrent;
	public GameObject iconAndLife;
	public GameObject buyObj;
	WWW www;
		
	/// <summary>
	/// timeNow is the clock value at Unity time timeUnity, and the estimated current time is
	/// timeNow plus (Time.time - timeUnity), so the two fields must change together.
	/// </summary>
	public static System.DateTime timeNow;
	public static System.DateTime timeLast;
	public static System.TimeSpan timeSpan;
	
	private Vector3 localScaleOrigin;
	
	private bool isCanEnlarge;
	
	private bool isGetNetTimeOver;
	
	private bool isWebTimeStored;
	
	public static GameLifeTimeCounter instance;
	
	private float timeUnity;
	
	private float timeLimit;
	
	// Use this for initialization
	void Start () 
	{
		instance = this;
		
		iconMinus.active = false;
		localScaleOrigin = iconMinus.transform.localScale;
		
		GetGameLife();
		
		if(DebugLogic.instance != null && DebugLogic.instance.isDebugUseSetTime)
		{
			timeLast = new System.DateTime(2013,1,29,9,0,0);
		}
					
		if(DebugLogic.instance != null && DebugLogic.instance.isDebugUseLocalTime)
		{
			timeNow = System.DateTime.Now;
			isGetNetTimeOver = true;
			timeUnity = Time.time;
			// The set time is the start time: it is saved, so neither the load nor Update's first start replaces it.
			if(DebugLogic.instance.isDebugUseSetTime)
			{
				PlayerPrefs.SetString("LastTime",timeLast.ToString());
			}
			GetLastTime();
		}
		else
		{
				if((GlobalGameData.lifeCurrent < GlobalGameData.lifeMax)
					&& (Application.internetReachability != NetworkReachability.NotReachable))
				{
					isGetNetTimeOver = true;
					timeUnity = Time.time;
					GetLastTime();
				}
				else
				{
					// At the cap or offline the saved start time is dropped, so counting starts
					// afresh once Update runs below the cap.
					PlayerPrefs.DeleteKey("LastTime");
					isGetNetTimeOver = false;
				}
		}
		
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		lifeCurrent.Text = GlobalGameData.lifeCurrent.ToString();
		if(GlobalGameData.lifeCurrent >= GlobalGameData.lifeMax)
		{
			timeCountDown.Text = string.Empty;
			return;
		}
		// Below the cap the server's time is fetched once; until GetWebTime has stored it no life comes back.
		// With the local-time switch the counter runs on the local clock and asks no server.
		bool isLocalTime = DebugLogic.instance != null && DebugLogic.instance.isDebugUseLocalTime;
		// www is assigned before the coroutine first yields, so later frames see it set and start
		// no second request, whether the first succeeds or fails.
		if(!isLocalTime && www == null && Application.internetReachability != NetworkReachability.NotReachable)
		{
			StartCoroutine(GetWebTime());
		}
		if(!isLocalTime && !isWebTimeStored)
		{
			return;
		}
		if(!PlayerPrefs.HasKey("LastTime"))
		{
			// The clock starts now: the last synced time moves on by the local time since the sync.
			timeNow = timeNow.AddSeconds(Time.time - timeUnity);
			timeUnity = Time.time;
			SetLastTime();
		}
		// One life every timeSpanGetLife minutes from the saved start, which then moves on by one period.
		System.TimeSpan period = System.TimeSpan.FromMinutes(GlobalGameData.timeSpanGetLife);
		timeSpan = timeNow.AddSeconds(Time.time - timeUnity) - timeLast;
		if(timeSpan >= period)
		{
			// The anchor moves by the same amount as timeNow, which keeps the estimate continuous.
			// With a 10-minute period, timeLast = T, timeNow = T+5 min at timeUnity = 100, and
			// Time.time = 500, the estimate is T+11:40. timeUnity becomes 400 and timeNow T+10
			// min, so the estimate is still T+11:40, and the next frame measures 1:40 from the new
			// timeLast. After a long absence, one life is added per frame until the count catches
			// up.
			timeUnity += (float)(timeLast.Add(period) - timeNow).TotalSeconds;
			timeNow = timeLast.Add(period);
			SetGameLife(1);
			SetLastTime();
			return;
		}
		System.TimeSpan left = period - timeSpan;
		// Shows whole minutes, then seconds, left: 3 minutes 7 seconds shows as 03:07.
		timeCountDown.Text = ((int)left.TotalMinutes).ToString("00") + ":" + left.Seconds.ToString("00");
	}
	
	
	void SetLastTime()
	{
		timeLast = timeNow;
		PlayerPrefs.SetString("LastTime",timeLast.ToString());
		// Once six or more lives are held the start time is not kept, so the next period starts
		// afresh in Update.
		if(GlobalGameData.lifeCurrent >= 6)
		{
			PlayerPrefs.DeleteKey("LastTime");
		}
	}
	
	public void GetLastTime()
	{
		string tempLastTime = PlayerPrefs.GetString("LastTime","01/01/0001");
		if(tempLastTime == "01/01/0001")
		{
			// No start time is made from a server time that was never fetched; the clock starts once it is known.
			if(!GameRunningData.isGetWebTime)
			{
				return;
			}
			// Estimates the current server time as the fetched server time plus the local time
			// passed since it was fetched.
			System.TimeSpan timeDifference = System.DateTime.Now.Subtract(GlobalGameData.curLocalTime);
			tempLastTime = GlobalGameData.curNetworkTime.Add(timeDifference).ToString();
			
			PlayerPrefs.SetString("LastTime",tempLastTime);
		}
		// The value is written with ToString and read back with Convert.ToDateTime, both in the
		// current culture.
		timeLast = System.Convert.ToDateTime(tempLastTime);
		
	}
	
	
	void SetGameLife(int addLife)
	{
		GlobalGameData.lifeCurrent += addLife;
		if(GlobalGameData.lifeCurrent > GlobalGameData.lifeMax)
		{
			GlobalGameData.lifeCurrent = GlobalGameData.lifeMax;
		}
		lifeCurrent.Text = GlobalGameData.lifeCurrent.ToString();
		PlayerPrefs.SetInt("LifeCurrent",GlobalGameData.lifeCurrent);
		
	}
	
	void GetGameLife()
	{
	 	GlobalGameData.lifeCurrent = PlayerPrefs.GetInt("LifeCurrent",GlobalGameData.lifeMax);
	}
	
	void HideIconMinus()
	{
		
	}
	
	IEnumerator IconMinus()
	{
		while(true)
		{
		iconMinus.active = true;
		// Grows the icon on all axes by 0.7 units per second, every frame, with no end condition.
		float tempScale = 0.7f * Time.deltaTime;
		iconMinus.transform.localScale += new Vector3(tempScale,tempScale,tempScale);
		yield return null;
		}
	}
	
	
	IEnumerator GetWebTime()
	{
		
		
		www = new WWW("http://timeserver.example/ServerTime.php");
		
		while(!www.isDone)
		{
			yield return www;
		}
		
		// On error nothing is stored, so isWebTimeStored stays false and Update adds no lives in
		// server-time mode.
		if(www.error == null)
		{
			timeNow = GetCurrentDateTime(www);
			isGetNetTimeOver = true;
			isWebTimeStored = true;
				
			timeUnity = Time.time;
		}
	}
	
	
	public System.DateTime GetCurrentDateTime (WWW www)
	{
		string dateTimeString = GetCurrentDateTimeString(www);
		return StringToDateTime(dateTimeString);
	}
	
	public string GetCurrentDateTimeString(WWW www)
	{
		
		
		JSONObject i = new JSONObject(www.text);
		
		
		string year = string.Empty;
		string month = string.Empty;
		string day= string.Empty;
		string hour= string.Empty;
		string min= string.Empty;
		string sec= string.Empty;
		string finalDate = string.Empty;
		
		
		
		
		// Expects a JSON list of objects. Each field keeps the last value seen across elements,
		// and finalDate is rebuilt as M/D/Y h:m:s after each one. An empty list returns an empty
		// string, which Convert.ToDateTime rejects with a FormatException.
		for(int j=0;j<i.list.Count;j++)
		{
			 JSONObject obj = (JSONObject)i.list[j]; 
				
				if(obj.HasField("Year"))
				{ 
				  year = obj.GetField("Year").ToString();
				  // ToString on a string value includes its JSON quotes, which are stripped here
				  // and for each field below.
				  year = year.Replace("\"",string.Empty);
				}
				if(obj.HasField("Month"))
				{
				   month = obj.GetField("Month").ToString();
				   month = month.Replace("\"",string.Empty);
				}
				if(obj.HasField("Day"))
				{
				   day = obj.GetField("Day").ToString();
				   day = day.Replace("\"",string.Empty);
				}
				if(obj.HasField("Hour"))
				{
					hour = obj.GetField("Hour").ToString();
					hour = hour.Replace("\"",string.Empty);
				}
				if(obj.HasField("Min"))
				{
					min = obj.GetField("Min").ToString();
					min = min.Replace("\"",string.Empty);
				}
				if(obj.HasField("Sec"))
				{
					sec = obj.GetField("Sec").ToString();
					sec = sec.Replace("\"",string.Empty);
				}
				
				finalDate = month + "/" + day + "/" + year + " "+hour+":"+min+":"+sec;
              	
		
				}
		
				return finalDate;
	}
	
	public System.DateTime StringToDateTime (string dateTimeString)
	{
		// InvariantCulture parses the month before the day, matching the order built above
		// whatever the device locale.
		return System.Convert.ToDateTime(dateTimeString, System.Globalization.CultureInfo.InvariantCulture);
	}

	
}
