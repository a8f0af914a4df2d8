using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// exemple displaying the plugin feature

public class HighScoreDisplay : MonoBehaviour {
 
	public GUISkin MySkin;

	private PGHighScoreBinding hs;

	private string stringScores;
	private string innertext;
	
	public int x = 20;
	public int y = 140;
	public int width = 700;	
	public int height = 200;


	public int xPF =  20;
	public int yPF =  50;
	public int widthPF =  200;	
	public int heightPF =  20;

	public int xPH =  20;
	public int yPH =  20;
	public int widthPH =  200;	
	public int heightPH =  20;


	public int xRef =  20;
	public int yRef =  100;	
	public int widthRef =  170;	
	public int heightRef =  20;

	public Vector2 scrollPosition = Vector2.zero;

	
	private string stringToEditEasy = "PlayerAEasy";
	private string stringToEditHard = "PlayerBHard";
	
	private string stringToEditTOP = "10";


	private string stringToEditScoreEasy = "100";
	private string stringToEditScoreHard = "50";
	

	void Awake()
	{
		
	} 
	
	void Start () {		
		// Looked up once; if no PGHighScoreBinding is in the scene, hs stays null and every button
		// below throws when pressed.
		hs = FindObjectOfType(typeof(PGHighScoreBinding)) as PGHighScoreBinding;

	}

	
	// Update is called once per frame
	void Update () {	
				
	}
	
	
	
	// all result in the PGHighScoreBinding.cs class have to be getting on the on gui
	void OnGUI () {
		
		// some GUI extra design
		if(MySkin != null) {
			// Applies to every control drawn after this line in the same OnGUI pass.
			GUI.skin = MySkin;		
		}
		
		
		// Text fields cap input at 25 characters; the name here is what the easy-mode buttons
		// send.
		stringToEditEasy = GUI.TextField(new Rect( xPF, yPF, widthPF, heightPF  ),  stringToEditEasy , 25) ;



		// return a JSON answer string : Game : PlayerName : EnterDate : InfoDevice in the PGHighScoreBinding.cs class
		if(GUI.Button(new Rect(xPF, 0  , 160, 20),  "Auto Create Player" ))
		{
			// Sends the device identifier rather than a typed name, so repeated presses on one
			// device send the same value.
			StartCoroutine(hs.autoCreatePlayerName( 
			                                SystemInfo.deviceUniqueIdentifier, // first param always the uniqueID
			                                Application.platform.ToString(), // other informations from the player bonus for user profiller
			                                Application.systemLanguage.ToString(), 
			                                Application.platform.ToString(),
			                                1) // key value 1 still put to 1
			             );
		
		}
		
		
		
		
		// create or recover the playerName with the custom field on the GUI.TextField		
		if(GUI.Button(new Rect( (xPF + widthPF +10), yPF  , 160, 20),  "Create Player (easy field)" ))
		{
			// GUI.Button returns true only for the click event, so one press starts one coroutine
			// even though OnGUI runs several times per frame.
			StartCoroutine(hs.postPlayerName( 
			                                stringToEditEasy, // player name
			                                Application.platform.ToString(), // other informations from the player bonus for user profiller
			                                Application.systemLanguage.ToString(), 
			                                Application.platform.ToString(),
			                                1) // key value 1 still put to 1
			             );
		
		}


		// it's a juste a test
		stringToEditScoreEasy = GUI.TextField(new Rect( (xPF + widthPF +10 +160 +10)    , yPF, 50, heightPF  ),  stringToEditScoreEasy , 25) ;
		
		// some explanation needed at :                      hs.getModeID( HS_MODE.MODE1 ) 
		// on the PGHighScoreBinding.cs
		// HS_MODE.MODE1, .MODE2, .MODE3 para MODE... the Mode enum to put on the PGHighScoreBinding.cs
		if(GUI.Button(new Rect( (xPF + widthPF +10 +50 +10 +160 +10), yPF  , 120, 20),  "Send Easy Mode" ))
		{
			// The score goes as the raw field text; nothing here checks that it is a number.
			StartCoroutine(hs.postPlayerScore( 
			                                stringToEditEasy,// player name 
			                                stringToEditScoreEasy, // integer score representing the time , death or other
			                                hs.getModeID( HS_MODE.MODE1 )// Id'mode (hs.getModeID(HS_MODE.MODE1), hs.getModeID(HS_MODE.MODE2), hs.getModeID(HS_MODE.MODE3) ...)  
			                                )
			             );
		}
		
		
		
		// With the defaults, 20+200+10+50+120+20+180+180 = 780, clear of the send button, which
		// ends at 580.
		if(GUI.Button(new Rect( (xPF+ widthPF +10 +50 +120 + 20 +180 +180), yPF  , 140, 20),  "Actual Easy Rank" ))
		{
			StartCoroutine(hs.getActualPlayerRank(stringToEditEasy , hs.getModeID( HS_MODE.MODE1 ) ));	
		}
		
		
		
		
		
		// the same of the Easy one , change the playerName field
		stringToEditHard = GUI.TextField(new Rect( xPH, yPH, widthPH, heightPH  ),  stringToEditHard , 25) ;
		
		if(GUI.Button(new Rect( (xPH + widthPH +10), yPH  , 160, 20),  "Create Player (hard field)" ))
		{
			StartCoroutine(hs.postPlayerName( 
			                                stringToEditHard, 
			                                Application.platform.ToString(), 
			                                Application.systemLanguage.ToString(), 
			                                Application.platform.ToString(),
			                                1) 
			             );
		}
		
		
		
		
		// it's a juste a test
		stringToEditScoreHard = GUI.TextField(new Rect( (xPH + widthPH +10 +160 +10)    , yPH, 50, heightPH  ),  stringToEditScoreHard , 25) ;
		
		if(GUI.Button(new Rect( (xPH + widthPH +10 +50 +10 +160 +10), yPH  , 120, 20),  "Send Hard Mode" ))
		{
			StartCoroutine(hs.postPlayerScore( 
			                                stringToEditHard, 
			                                stringToEditScoreHard,
			                                hs.getModeID( HS_MODE.MODE2 )
			                                )
			             );
		}


		if(GUI.Button(new Rect( (xPH+ widthPH +10 +50 +120 + 20 +180 +180), yPH  , 140, 20),  "Actual Hard Rank" ))
		{
			StartCoroutine(hs.getActualPlayerRank(stringToEditHard , hs.getModeID( HS_MODE.MODE2 ) ));	
		}
		


		// custom field for top X ref
		GUI.Label(new Rect( (xRef +widthRef +20 +widthRef+20), yRef, 50, 20),  "TOPX =" );
		
		// With the defaults this sits at 20+170+20+170+80 = 440, right of the label at 380.
		stringToEditTOP = GUI.TextField(new Rect( (xRef +widthRef +20 +widthRef+80), yRef, 50, 20),  stringToEditTOP , 25) ;
		
		
		
		// will be setting the references float dataset in the PGHighScoreBinding.cs record is this the top100 for example
		if(GUI.Button(new Rect( xRef, (yRef+25), widthRef, 20),  "Refesh Actual Easy" ))
		{
			// Empty or non-numeric TOPX text keeps the last top X, and the request is still sent.
			int top;
			if(int.TryParse(stringToEditTOP, out top)) hs.iMaxTOP = top;
			
			// Id'mode (hs.getModeID(HS_MODE.MODE1), hs.getModeID(HS_MODE.MODE2), hs.getModeID(HS_MODE.MODE3) ...)  getActualTOPX
			StartCoroutine(hs.getActualTOPX(hs.getModeID(HS_MODE.MODE1)));
			
		}
		

		// same of the easy one
		if(GUI.Button(new Rect( (xRef+widthRef+20), (yRef+25), widthRef, 20),  "Refesh Actual Hard" ))
		{
			int top;
			if(int.TryParse(stringToEditTOP, out top)) hs.iMaxTOP = top;
			
			StartCoroutine(hs.getActualTOPX(hs.getModeID(HS_MODE.MODE2)));
			
		}
		
		
		
		
		
		// scrollable result
		scrollPosition = GUI.BeginScrollView(new Rect(x+0, y+0, width, height), scrollPosition, new Rect(0, 0, width-20, height*20));
		
		
 		List<Score> scoreRows = new List<Score>();
 
       
		// to see the latest data impossible to do it at the same backuping time of PGHighScoreBinding.cs or getting on the resultPostReturn method
		// the number is for limit the result
		// get data with the HighscoreTools tools to get a row or a column
		scoreRows = HighscoreTools.getDataScoreTransform(hs.resultPostReturn() , 7);
			


		
		IEnumerator scoreRowEnum = scoreRows.GetEnumerator();

		// basic run through the returned datas = display under the ScrollView
		innertext = string.Empty;

        
		while (scoreRowEnum.MoveNext())
			
		{
			Score current = (Score) scoreRowEnum.Current;
			
			innertext += "\t\t" + current.position + "\t\t" + current.playerName + "\t\t" + current.mode  +  "\t\t" + " all:" +current.allHighScore + "/today:" + current.dayHighScore  +  "/current:" + current.score + "\t\t"+ current.date + "\n";
		}
		
		
		// Anything typed into this area is lost, because innertext is rebuilt from the scores on
		// every pass.
		innertext = GUI.TextArea(new Rect(5, 5, width-20, height*20 ), innertext);
			
		
		// Ends the scroll view that we began with BeginScrollView.
		GUI.EndScrollView();		
		

	}
	
	



}
