/*
 * Keeps, across scene loads, two times taken at one moment: the server time fetched once in Awake
 * and the local time when it arrived. GetLastTime in GameLifeTimeCounter adds the local time
 * passed since then to the server time, and reads isGetWebTime to know whether the pair is valid.
 * Losing focus or pausing clears that flag. Since only Awake starts a fetch, the flag then stays
 * false for the rest of this object's life.
 */
using UnityEngine;
using System.Collections;

public class GameRunningData : MonoBehaviour
{
	public static GameRunningData instance;
	
	public static bool isGetWebTime;
	
	WWW www;
	System.DateTime dateTime;
	
	void Awake () 
	{
		DontDestroyOnLoad(transform.gameObject);
		instance = this;
		
		// Set before the request so that curLocalTime has a value even if the fetch fails.
		GlobalGameData.curLocalTime = System.DateTime.Now;
		StartCoroutine(GetWebTime());
	}
	
	void OnApplicationFocus(bool focus) 
	{
		if(focus)
		{
		}
		else
		{
			isGetWebTime =false;
		}
	}
	
	
	void OnApplicationPause(bool pause) 
	{
		if(pause)
		{
			isGetWebTime = false;
		}
		else
		{
		}
	}
	
	IEnumerator GetWebTime()
	{
		
		www = new WWW("http://timeserver.example/ServerTime.php");
		
		while(!www.isDone)
		{
			yield return www;
		}
		
		if(www.error == null)
		{
			GlobalGameData.curNetworkTime = GetCurrentDateTime(www);
			// Taken again on success so that both times describe the same moment.
			GlobalGameData.curLocalTime = System.DateTime.Now;
			
			isGetWebTime = true;
		}
	}
	
	
	public System.DateTime GetCurrentDateTime (WWW www)
	{
		string dateTimeString = GetCurrentDateTimeString(www);
		return StringToDateTime(dateTimeString);
	}
	
	/// <summary>
	/// Same parsing as in GameLifeTimeCounter: fields are kept across list elements, quotes are
	/// stripped, and the result is M/D/Y h:m:s.
	/// </summary>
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
		
		
		
		
		for(int j=0;j<i.list.Count;j++)
		{
			 JSONObject obj = (JSONObject)i.list[j]; 
				
				if(obj.HasField("Year"))
				{ 
				  year = obj.GetField("Year").ToString();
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
		return System.Convert.ToDateTime(dateTimeString, System.Globalization.CultureInfo.InvariantCulture);
	}

	
}
