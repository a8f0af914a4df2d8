/*
 * Drives the in-run HUD from GlobalGameData. Outside the guide, each frame shows the coin count
 * and the distance as CurrentRunDistance times ten, spawns distance-marker prefabs as thresholds
 * near, and raises the car's minimum speed at fixed steps with a tip animation. It also tracks
 * GlobalGameData.CurFeiDie once it falls behind the car, showing the gap and recycling it when the
 * car dies or the gap reaches 100. Tips and labels are animated with iTween, whose oncomplete
 * callbacks (the *Shaked methods and FeiDieDistanceHide) fade them out or reset state.
 */
using System;
using UnityEngine;

public class UIControl : MonoBehaviour
{
	public SpriteText Distance;

	public SpriteText BestDistance;

	public SpriteText CoinCountText;

	public SpriteText FeiDieDistance;

	public GameObject Coin;

	public GameObject EscapeUFO;

	public GameObject TipSpeedUp;

	public GameObject TipSpeedMax;

	private float targetSpeedUpDis = 200f;

	private float targetSpeedUpDisStep = 200f;

	private float bestRecord;

	private bool isHidingUFOInfo;

	private bool isReachMaxSpeed;

	private float[] DistanceShow = new float[]
	{
		1000f,
		3000f,
		5000f,
		7000f,
		10000f,
		20000f,
		30000f,
		40000f,
		50000f,
		100000f
	};

	public GameObject GuideOverDialog;

	public GameObject GuideOverDialog_Title;

	public GameObject GuideOverDialog_Play;

	public GameObject BlackMask;

	public SpriteText testTimeSinceRun;

	public SpriteText testFuelCapacity;

	public SpriteText testNextDistance;

	private int curDistanceShow;

	public GameObject[] DistanceShowGround;

	public GameObject signAddFuel;

	public OpenBox GuideEndBox;

	private bool isOverGuide;

	private void Start()
	{
		// The record is stored in raw units and shown times ten and truncated, so 12.34 displays
		// as 123.
		this.bestRecord = PlayerPrefs.GetFloat("BestRunDistance", 0f);
		this.BestDistance.Text = ((int)(this.bestRecord * 10f)).ToString();
		// Alpha 0 over zero time hides the three tips until a later tween fades them in.
		iTween.ColorTo(this.EscapeUFO, iTween.Hash(new object[]
		{
			"a",
			0,
			"time",
			0f
		}));
		iTween.ColorTo(this.TipSpeedUp, iTween.Hash(new object[]
		{
			"a",
			0,
			"time",
			0f
		}));
		iTween.ColorTo(this.TipSpeedMax, iTween.Hash(new object[]
		{
			"a",
			0,
			"time",
			0f
		}));
		this.GuideOverDialog.SetActiveRecursively(false);
		// Update skips the distance and coin labels during the guide, so they stay empty for the
		// whole guided run.
		if (GlobalGameData.IsInGuide)
		{
			this.Distance.Text = string.Empty;
			this.CoinCountText.Text = string.Empty;
			this.Coin.SetActiveRecursively(false);
		}
	}

	private void Update()
	{
		if (!GlobalGameData.IsInGuide)
		{
			this.CoinCountText.Text = GlobalGameData.ThisTimeCoin.ToString();
			int distanceCurrent = (int)(GlobalGameData.CurrentRunDistance * 10f);
			// curDistanceShow indexes both DistanceShow and DistanceShowGround. A marker spawns
			// once the shown distance is within 100 of the threshold (900 for 1000), at most one
			// per frame, and the bound check stops spawning after the tenth.
			if (this.curDistanceShow <= this.DistanceShow.Length - 1 && distanceCurrent >= this.DistanceShow[this.curDistanceShow] - 100f)
			{
				// The marker appears 11 units ahead of the camera on x, at y and z zero.
				UnityEngine.Object.Instantiate(this.DistanceShowGround[this.curDistanceShow], new Vector3(Camera.main.transform.position.x + 11f, 0f, 0f), Quaternion.identity);
				this.curDistanceShow++;
			}
			this.Distance.Text = distanceCurrent.ToString();
			GlobalGameData.distanceCurrent = distanceCurrent;
			// Compares raw distances against the record loaded in Start, which is not updated
			// here, so once the record is passed the best label copies the current distance every
			// frame.
			if (GlobalGameData.CurrentRunDistance > this.bestRecord)
			{
				this.BestDistance.Text = this.Distance.Text;
			}
			// targetSpeedUpDis runs 200, 400, 600 in raw units, which is 2000, 4000, 6000 on the
			// label. At most one step is taken per frame.
			if (!this.isReachMaxSpeed && GlobalGameData.CurrentRunDistance >= this.targetSpeedUpDis)
			{
				this.targetSpeedUpDis += this.targetSpeedUpDisStep;
				GlobalGameData.CurrentCarObject.SetMinSpeed();
				// Each step shows the speed-up tip; the one that reaches the car's top speed shows the max tip and ends the steps.
				this.isReachMaxSpeed = GlobalGameData.CurrentCarObject.MinSpeedX >= GlobalGameData.CurrentCarObject.orignMaxSpeedX;
				GameObject tip = this.isReachMaxSpeed ? this.TipSpeedMax : this.TipSpeedUp;
				iTween.ColorTo(tip, iTween.Hash(new object[] { "a", 1, "time", 0.5f }));
				// The oncomplete callback is picked to match the tip being shown, so the same tip
				// fades out after its punch.
				iTween.PunchScale(tip, iTween.Hash(new object[] { "x", 2f, "y", 2f, "time", 1.5f, "oncomplete", this.isReachMaxSpeed ? "TipSpeedMaxShaked" : "TipSpeedUpShaked", "oncompletetarget", base.gameObject }));
			}
		}
		// Runs during the guide too. It only acts once CurFeiDie's x is less than the car's x plus
		// 1.
		if (GlobalGameData.CurFeiDie != null && GlobalGameData.CurFeiDie.transform.position.x < GlobalGameData.CurrentCarObject.transform.position.x + 1f)
		{
			// When the car is dead, the object is recycled and the label is cleared without
			// counting an escape.
			if (GlobalGameData.CurrentCarObject.IsDead)
			{
				RecycleAllResources.Instance.RecycleInsResource(GlobalGameData.CurFeiDie);
				GlobalGameData.CurFeiDie = null;
				this.FeiDieDistance.Text = string.Empty;
				return;
			}
			// Gap is the x distance times ten, truncated. Because the check allows CurFeiDie to be
			// up to 1 unit ahead of the car, the gap can be as low as -9. For example, car at 5
			// and object at 5.5 gives -5.
			int feiDieGap = (int)((GlobalGameData.CurrentCarObject.transform.position.x - GlobalGameData.CurFeiDie.transform.position.x) * 10f);
			// An empty label marks the first frame of tracking, so the slide-in to local y -160
			// starts once per appearance.
			if (this.FeiDieDistance.Text == string.Empty)
			{
				iTween.MoveTo(this.FeiDieDistance.gameObject, iTween.Hash(new object[]
				{
					"y",
					-160,
					"time",
					1,
					"islocal",
					true
				}));
			}
			this.FeiDieDistance.Text = feiDieGap.ToString();
			// 100 here means the car is 10 units past CurFeiDie. Clearing CurFeiDie stops this
			// branch on the next frame.
			if (feiDieGap >= 100)
			{
				GlobalGameData.ThisTimeEscapeUFOCount++;
				RecycleAllResources.Instance.RecycleInsResource(GlobalGameData.CurFeiDie);
				GlobalGameData.CurFeiDie = null;
				// In the guide's UFO state, this calls LaterOverGuide directly, without the 3
				// second delay or the isOverGuide flag used by DelayLaterOverGuide.
				if (GlobalGameData.IsInGuide && GlobalGameData.CurGamingState == GamingState.Guide_UFO)
				{
					GlobalGameData.CurrentCarObject.EndGuide();
					GlobalGameData.GuideCarStep = 1;
					this.LaterOverGuide();
				}
				AudioManager.Instance.PlaySound("InGameBonusCoin");
			}
		}
		else if (this.FeiDieDistance.Text != string.Empty && !this.isHidingUFOInfo)
		{
			// Reached while the label still shows text after CurFeiDie was cleared. The flag stops
			// the hide tweens from restarting every frame until FeiDieDistanceHide resets it.
			this.isHidingUFOInfo = true;
			iTween.MoveTo(this.FeiDieDistance.gameObject, iTween.Hash(new object[]
			{
				"y",
				-250,
				"time",
				2,
				"islocal",
				true,
				"oncomplete",
				"FeiDieDistanceHide",
				"oncompletetarget",
				base.gameObject
			}));
			iTween.ColorTo(this.EscapeUFO, iTween.Hash(new object[]
			{
				"a",
				1,
				"time",
				0.5f
			}));
			iTween.PunchScale(this.EscapeUFO, iTween.Hash(new object[]
			{
				"x",
				2f,
				"y",
				2f,
				"time",
				1.5f,
				"oncomplete",
				"EscapeUFOShaked",
				"oncompletetarget",
				base.gameObject
			}));
		}
	}

	public void DelayLaterOverGuide()
	{
		// isOverGuide makes repeated calls schedule LaterOverGuide only once, three seconds after
		// the first call.
		if (!this.isOverGuide)
		{
			this.isOverGuide = true;
			base.Invoke("LaterOverGuide", 3f);
		}
	}

	private void LaterOverGuide()
	{
		// Slows game time slightly while the dialog is shown.
		Time.timeScale = 0.9f;
		this.GuideOverDialog.SetActiveRecursively(true);
		this.BlackMask.SetActiveRecursively(true);
		// The black mask is made visible and then fades to half alpha over half a second.
		iTween.ColorFrom(this.BlackMask, iTween.Hash(new object[]
		{
			"a",
			0
		}));
		iTween.ColorTo(this.BlackMask, iTween.Hash(new object[]
		{
			"a",
			0,
			"time",
			0
		}));
		iTween.ColorTo(this.BlackMask, iTween.Hash(new object[]
		{
			"a",
			0.5f,
			"time",
			0.5f
		}));
		// Only on the first guide completion: the title is hidden, a gold box with a fixed 10000
		// reward opens and is destroyed after 2 seconds, and the play button grows from zero to
		// 1.2 after a 2 second delay.
		if (PlayerPrefs.GetInt("IsGuidePass", 0) == 0)
		{
			this.GuideOverDialog_Title.SetActiveRecursively(false);
			this.GuideOverDialog_Play.transform.localScale = new Vector3(0f, 0f, 0f);
			this.GuideEndBox.SetBoxType(BoxType.BoxGold);
			this.GuideEndBox.SetFixedReward(10000);
			this.GuideEndBox.Open(1f);
			UnityEngine.Object.Destroy(this.GuideEndBox.gameObject, 2f);
			iTween.ScaleTo(this.GuideOverDialog_Play.gameObject, iTween.Hash(new object[]
			{
				"x",
				1.2f,
				"y",
				1.2f,
				"easetype",
				iTween.EaseType.easeOutElastic,
				"time",
				1f,
				"delay",
				2
			}));
		}
		else
		{
			this.GuideOverDialog_Play.SetActiveRecursively(false);
			this.GuideEndBox.gameObject.SetActiveRecursively(false);
		}
		// Set after both branches, so every later run takes the else branch.
		PlayerPrefs.SetInt("IsGuidePass", 1);
	}

	private void FeiDieDistanceHide()
	{
		// Clearing the text lets the next tracked CurFeiDie slide the label in again. Resetting
		// the flag allows the next hide.
		this.FeiDieDistance.Text = string.Empty;
		this.isHidingUFOInfo = false;
	}

	private void EscapeUFOShaked()
	{
		iTween.ColorTo(this.EscapeUFO, iTween.Hash(new object[]
		{
			"a",
			0,
			"time",
			0.3f
		}));
	}

	private void TipSpeedUpShaked()
	{
		iTween.ColorTo(this.TipSpeedUp, iTween.Hash(new object[]
		{
			"a",
			0,
			"time",
			0.3f
		}));
	}

	private void TipSpeedMaxShaked()
	{
		iTween.ColorTo(this.TipSpeedMax, iTween.Hash(new object[]
		{
			"a",
			0,
			"time",
			0.3f
		}));
	}

	private void BuyBox()
	{
	}
}
