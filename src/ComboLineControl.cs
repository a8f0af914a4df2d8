/*
 * Drives a bar by scrolling a material's texture offset. TargetOffsetX runs from Base0 (empty)
 * down to 0 (full), and Update eases the shown offset toward it at IncreaseSpeed per second.
 * AddLine and AddExtLine fill the bar and call OnComboFull when it reaches 0. For the LBJN car the
 * target drains back toward Base0 while theDashAdd is positive, and the dash ends once it is
 * empty. For the Bat car, AddExtLine counts rounds and recolors the bar from ChangeColors.
 */
using UnityEngine;

public class ComboLineControl : MonoBehaviour {

	public GameObject ChangeMat;
	public GameObject ChangeMatBG;
	
	public float Base0 = 0.85f;
	public float IncreaseSpeed = 1.0f;
	public float DecreaseSpeed = 0.1f;
	
	/// <summary>
	/// Start sets this to Base0, so a fill amount of 1 takes an empty bar to full.
	/// </summary>
	private float Scale = 0.1f;
	
	private float TargetOffsetX = 0.85f;
	public bool IsFullState;
	private float reducePercent = 1.0f;
	
	public Color[] ChangeColors;
	public int round = 0;
	
	// Use this for initialization
	void Start () {
		Scale = Base0;
		ChangeMatBG.SetActiveRecursively(false);
		iTween.ColorTo(ChangeMat, iTween.Hash("r", 0, "g", 1, "b", 0, "time", 0.5f));
	}
	
	// Update is called once per frame
	void Update () {

		if(GlobalGameData.CurrentCarType != CarType.LBJN || GlobalGameData.CurrentCarObject.theDashAdd <= 0)
		{
			
		}
		else{
			if(TargetOffsetX < Base0){
				if(IsFullState){
					TargetOffsetX += DecreaseSpeed*2*Time.deltaTime;
				}
				else{
					// Draining slows as the shown offset grows: at offset 0 the rate is
					// DecreaseSpeed/0.85 per second, and at 0.85 it is DecreaseSpeed/1.7. In full
					// state the bar drains at a fixed double rate.
					TargetOffsetX += DecreaseSpeed*Time.deltaTime/(ChangeMat.GetComponent<Renderer>().material.mainTextureOffset.x+0.85f);
				}
				
				// Once the bar has drained back to Base0, the dash ends and the combo is checked
				// with false, but only while HaveComboLine is set. The bar then fades back to
				// green.
				if(TargetOffsetX >= Base0){
					if(GlobalGameData.HaveComboLine && GlobalGameData.CurrentCarType == CarType.LBJN){
						GlobalGameData.CurrentCarObject.ShortDashOver();
						GlobalGameData.CurrentCarObject.CheckCombo(false);
					}
					TargetOffsetX = Base0;
					IsFullState = false;
					iTween.ColorTo(ChangeMat, iTween.Hash("r", 0, "g", 1, "b", 0, "time", 0.5f));
				}
			}
		}
		
		// Gaps of 0.01 or less are left as they are. A gap smaller than one frame's step snaps
		// straight to the target.
		if(Mathf.Abs(ChangeMat.GetComponent<Renderer>().material.mainTextureOffset.x - TargetOffsetX) > 0.01f){

			float speed = IncreaseSpeed*Time.deltaTime;
			float offset = TargetOffsetX - ChangeMat.GetComponent<Renderer>().material.mainTextureOffset.x;
			float direction = 1.0f;
			if(offset < 0.0f){
				direction = -1.0f;
			}
			if(Mathf.Abs(offset) > speed){	
				ChangeMat.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(ChangeMat.GetComponent<Renderer>().material.mainTextureOffset.x + (speed*direction), 0.0f);
			}
			else{
				ChangeMat.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(TargetOffsetX, 0.0f);
			}
		}
	}
	
	public void AddLine(float p){
		
		if(IsFullState){
			// Once the bar is full, each fill counts only a fifth.
			p = p*0.2f;
		}
		
		TargetOffsetX -= Scale*p;
		
		TargetOffsetX = Mathf.Max(0.0f,TargetOffsetX);
		
		if(TargetOffsetX <= 0.0f){
			
			GlobalGameData.CurrentCarObject.OnComboFull(0.0f);
			
			if(GlobalGameData.CurrentCarType == CarType.Bat)
			{
				TargetOffsetX = Base0;
			}
			else if (GlobalGameData.CurrentCarType == CarType.LBJN)
			{
				IsFullState = true;

				iTween.ColorTo(ChangeMat, iTween.Hash("r", 0, "g", 1, "b", 1, "time", 0.2f));
			}
		}
	}
	
	public void AddExtLine(float p){
		
		// The target is not clamped here, so overshoot carries into the next round. With
		// reducePercent 1 and Scale 0.85, p of 1 takes the target to 0, round becomes 1 and the
		// target returns to 0.85. After that, each p of 1 fills only 0.6375.
		TargetOffsetX -= reducePercent*Scale*p;

		if(TargetOffsetX <= 0.0f){

			reducePercent *= 0.75f;
			if(GlobalGameData.CurrentCarType == CarType.Bat)
			{
				print(ChangeColors.Length);
				round ++;
				TargetOffsetX += Base0;
				GlobalGameData.CurrentCarObject.OnComboFull(round);
				// The background takes the previous round's color at once while the bar fades to
				// the new round's color. Both indexes stop at the last ChangeColors entry. Writing
				// the offset directly skips Update's easing.
				iTween.ColorTo(ChangeMatBG, iTween.Hash("r", ChangeColors[Mathf.Min(round-1, ChangeColors.Length - 1)].r, "g", ChangeColors[Mathf.Min(round-1, ChangeColors.Length - 1)].g, "b", ChangeColors[Mathf.Min(round-1, ChangeColors.Length - 1)].b, "time", 0.0f));
				ChangeMatBG.SetActiveRecursively(true);
				iTween.ColorTo(ChangeMat, iTween.Hash("r", ChangeColors[Mathf.Min(round, ChangeColors.Length - 1)].r, "g", ChangeColors[Mathf.Min(round, ChangeColors.Length - 1)].g, "b", ChangeColors[Mathf.Min(round, ChangeColors.Length - 1)].b, "time", 0.2f));
				ChangeMat.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(TargetOffsetX, Base0);
			}
		}		
	}
	
	public void Reset(){
		TargetOffsetX = Base0;
		IsFullState = false;
		
		if(GlobalGameData.CurrentCarType == CarType.Bat)
		{
			// For the Bat car, ChangeColors needs at least one entry.
			iTween.ColorTo(ChangeMat, iTween.Hash("r", ChangeColors[0].r, "g", ChangeColors[0].g, "b", ChangeColors[0].b, "time", 0.5f));
		}
		else{
			iTween.ColorTo(ChangeMat, iTween.Hash("r", 0, "g", 1, "b", 0, "time", 0.5f));
		}
		
		
		reducePercent = 1.0f;
		round = 0;
		ChangeMatBG.SetActiveRecursively(false);
	}
}
