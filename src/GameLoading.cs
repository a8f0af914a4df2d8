/*
 * Runs the first loading screen. Offline, it shows a message and loads the Store scene after two
 * seconds. Online, a registered user is welcomed and shown the OK button, while a new user is
 * registered through PGHighScoreBinding behind a loading animation. Update gives every online path
 * a 30-second limit, after which Invoke_LoadScene runs, and isLoadingScene lets that method load
 * the scene only once.
 */
using UnityEngine;

public class GameLoading : MonoBehaviour
{
	public static GameLoading instance;
	
	public SpriteText registeringText;
	public SpriteText yourNameText;
	public SpriteText userNameText;
	
	public GameObject loadingObj;
	public GameObject loadingTextureObj;
	public GameObject buttonOkObj;
	
	private PGHighScoreBinding usingIn;
	private float timeCurrent;
	private float timeRate = 30f;//30秒后自动跳转
	private bool isTimeOut;
	private bool isLoadingScene;
	
	void Start ()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		loadingObj.SetActiveRecursively(false);
		loadingTextureObj.SetActiveRecursively(false);
		buttonOkObj.SetActiveRecursively(false);
		
		GlobalGameData.userName = PlayerPrefs.GetString("UserName");
		if(PlayerPrefs.GetInt("IsRegisterUser") == 1)
		{
			GlobalGameData.isRegisteredUser = true;
		}
		else
		{
			GlobalGameData.isRegisteredUser = false;
		}
		
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			Debug.Log("No internet reachable");
       		buttonOkObj.SetActiveRecursively(false);
			registeringText.Text = "无网络连接";
			
			// Setting isTimeOut here stops the 30-second check in Update, leaving only the
			// two-second Invoke.
			isTimeOut = true;
			Invoke("Invoke_LoadScene",2);
   		}
		else
		{
			Debug.Log("Internet reachable");
			if(GlobalGameData.isRegisteredUser)
			{
				yourNameText.Text = "欢迎回来";
				userNameText.Text = GlobalGameData.userName;
				buttonOkObj.SetActiveRecursively(true);
			}
			else
			{
				UserRegisterRequest();
				loadingObj.SetActiveRecursively(true);
				loadingObj.gameObject.GetComponent<Animation>().Play("RankLoading");
				buttonOkObj.SetActiveRecursively(false);
				registeringText.Text = "新用户注册中...";
			}
		}
	}
	
	void Awake()
	{
		// Awake runs before Start, so usingIn is set by the time Start may call
		// UserRegisterRequest.
		usingIn = (PGHighScoreBinding)FindObjectOfType(typeof(PGHighScoreBinding)); 
	}
	
	void UserRegisterRequest()
	{
		// Starts the timeout window. For a registered user this never runs, so timeCurrent stays 0
		// and the limit falls 30 seconds after Time.time began.
		timeCurrent = Time.time;
		StartCoroutine( usingIn.autoCreatePlayerName(SystemInfo.deviceUniqueIdentifier,SystemInfo.deviceUniqueIdentifier ,
	                                    Application.systemLanguage.ToString(),Application.platform.ToString(),1));
		
	}
	
	//Registration Succeeded
	void RegisterSuccessfull(string userName)
 	{
		GlobalGameData.userName = userName;
		
		GlobalGameData.isRegisteredUser = true;
		
		PlayerPrefs.SetString("UserName",GlobalGameData.userName);
		
		if(GlobalGameData.isRegisteredUser)
		{
			// isRegisteredUser was set just above, so this branch is the one taken.
			PlayerPrefs.SetInt("IsRegisterUser",1);
		}
		else
		{
			PlayerPrefs.SetInt("IsRegisterUser",0);
		}
		
     	Debug.Log("UseName::::::::::" + GlobalGameData.userName);
		
		registeringText.Text = string.Empty;
		yourNameText.Text = "您的用户名是:";
		userNameText.Text = GlobalGameData.userName;
		loadingObj.SetActiveRecursively(false);
		// isTimeOut is left false, so Update still calls Invoke_LoadScene when the 30 seconds run
		// out.
		buttonOkObj.SetActiveRecursively(true);
 	}
	
	void RegisterFailed()
	{
		buttonOkObj.SetActiveRecursively(false);
		registeringText.Text = "注册失败";
		
		Invoke("Invoke_LoadScene",2);
	}
	
	public void Invoke_LoadScene()
	{
		// Both the delayed Invoke and the timeout in Update can reach this method, and the flag
		// turns the second call into a no-op.
		if(isLoadingScene)
		{
			return;
		}
		Application.LoadLevel("Store");
		loadingTextureObj.SetActiveRecursively(true);
		buttonOkObj.SetActiveRecursively(false);
		isLoadingScene = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(isTimeOut)
		{
			return;
		}
		
		if(Time.time > timeCurrent + timeRate)
		{
			isTimeOut = true;
		}
		
		if(isTimeOut)
		{
			Debug.Log("Time Out");
			Invoke_LoadScene();
		}
	}
}
