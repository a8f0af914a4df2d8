/*
 * Rolls a reward box's contents by its type, shows each reward as a floating display and adds the
 * winnings to saved totals. SetBoxType picks the type and holds the box's sprite animation paused;
 * SetFixedReward can replace the random roll with a set silver amount. Open tweens the box into
 * place, and the tween's completion callback OnBoxOpened resumes the animation, rolls, spawns
 * BoxItemShow objects, writes counts to GlobalGameData and PlayerPrefs, and schedules sounds with
 * Invoke.
 */
using UnityEngine;

public class OpenBox : MonoBehaviour {

	BoxType TheBoxType;
	PackedSprite BoxRenderer;
	
	public GameObject BoxItemShowMoney;
	public GameObject BoxItemShowGold;
	public GameObject BoxItemShowDashS;
	public GameObject BoxItemShowDashL;
	public GameObject BoxItemShowLive;
	public ParticleEmitter OpenEmitter;
	
	public bool IsMoveToCenter = true;
	
	/// <summary>
	/// Above zero, this is the whole reward: Open skips the tween, no random roll happens, the
	/// display spawns at the box itself and the box is never destroyed.
	/// </summary>
	int FixedCoinCount;
	
	void Start () {
		BoxRenderer = GetComponent<PackedSprite>();
	}
	
	/// <summary>
	/// The delay is in seconds before the tweens start; OnBoxOpened runs by name on this object
	/// when the 0.5 s move to y 25, z -5 finishes, at x 0 or at the current x.
	/// </summary>
	public void Open(float delay) {
		if (FixedCoinCount > 0) {
			OnBoxOpened();
			return;
		}
		
		if(!IsMoveToCenter)
			iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(gameObject.transform.position.x, 25, -5), "easetype", iTween.EaseType.easeInOutSine, "time",0.5f, "delay", delay, "oncomplete", "OnBoxOpened", "oncompletetarget", gameObject));
		else
			iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0, 25, -5), "easetype", iTween.EaseType.easeInOutSine, "time",0.5f, "delay", delay, "oncomplete", "OnBoxOpened", "oncompletetarget", gameObject));
		
		// The scale tween runs alongside the move with the same delay and time.
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.5f, "delay", delay));
	}
	
	void OnBoxOpened() {
		AudioManager.Instance.PlaySound("OpenBox");

		BoxRenderer.UnpauseAnim();
		OpenEmitter.emit = true;
		
		int silverCount = 0;
		int goldCount = 0;
		int dashSCount = 0;
		int dashLCount = 0;
		int liveCount = 0;
		
		if (FixedCoinCount > 0)
			silverCount = FixedCoinCount;
		else if (TheBoxType == BoxType.BoxWood) {
			// Float Random.Range includes both ends while the int version excludes its maximum, so
			// 500..1199 silver; odds are about 50% silver, 30% gold, 20% one small dash.
			float per = Random.Range(0.0f, 1.0f);
			if (per < 0.5f) {
				silverCount += Random.Range(500, 1200);
			}else if (per < 0.8f) {
				goldCount += Random.Range(5, 12);
			}else {
				dashSCount ++;
			}
		}else if (TheBoxType == BoxType.BoxTong) {
			float per = Random.Range(0.0f, 1.0f);
			if (per < 0.5f) {
				silverCount += Random.Range(1000, 3000);
			}else if (per < 0.8f) {
				goldCount += Random.Range(5, 20);
			}else {
				// Of the item case, above 0.8 gives a life (about 20%), above 0.5 a large dash
				// (30%), the rest a small dash (50%).
				float itemPer = Random.Range(0.0f, 1.0f);
				if (itemPer > 0.8f) {
					liveCount ++;
				}else if (itemPer > 0.5f) {
					dashLCount ++;
				}else {
					dashSCount ++;
				}
			}
		}else if (TheBoxType == BoxType.BoxSilver) {
			float per = Random.Range(0.0f, 1.0f);
			if (per < 0.5f) {
				silverCount += Random.Range(1000, 4000);
			}else if (per < 0.8f) {
				goldCount += Random.Range(10, 40);
			}else {
				float itemPer = Random.Range(0.0f, 1.0f);
				if (itemPer > 0.8f) {
					liveCount ++;
				}else if (itemPer > 0.5f) {
					dashLCount ++;
				}else {
					dashSCount ++;
				}
			}
			
			// The second roll always adds silver or gold on top of the first result.
			per = Random.Range(0.0f, 1.0f);
			if (per < 0.5f) {
				silverCount += Random.Range(1000, 4000);
			}else {
				goldCount += Random.Range(10, 40);
			}
		}else if (TheBoxType == BoxType.BoxGold) {
			// Two independent rolls; two silver results give 10000..29998 before rounding.
			float per = Random.Range(0.0f, 1.0f);
			if (per < 0.5f) {
				silverCount += Random.Range(5000, 15000);
			}else {
				goldCount += Random.Range(50, 150);
			}
			
			per = Random.Range(0.0f, 1.0f);
			if (per < 0.5f) {
				silverCount += Random.Range(5000, 15000);
			}else {
				goldCount += Random.Range(50, 150);
			}
		}
		
		// Integer division rounds silver down to hundreds, e.g. 1234 becomes 1200; gold is not
		// rounded.
		silverCount = silverCount/100 * 100;
		float delaySec = 0.5f;
		// The first display spawned gets a 15 offset and each later one gets 0.
		float nextItemPositionMinusY = 15;
		
		// Each roll adds at most one item, so these else-if branches can only ever show one item
		// type.
		if (dashSCount > 0) {
			BoxItemShow show = (Instantiate(BoxItemShowDashS, new Vector3(this.transform.position.x, BoxItemShowDashS.transform.position.y, BoxItemShowDashS.transform.position.z), Quaternion.identity) as GameObject).GetComponent<BoxItemShow>();
			show.Delay = delaySec;
			show.TargetMinusY = nextItemPositionMinusY;
			nextItemPositionMinusY = 0;
			
			// The stored count is reread and added to, so the in-memory value and PlayerPrefs end
			// up equal.
			GlobalGameData.ItemOpenDashCount = PlayerPrefs.GetInt("ItemOpenDashCount", 0) + dashSCount;
			PlayerPrefs.SetInt("ItemOpenDashCount", GlobalGameData.ItemOpenDashCount);
			Invoke("PlaySoundItem", delaySec);
		}else if (dashLCount > 0) {
			BoxItemShow show = (Instantiate(BoxItemShowDashL, new Vector3(this.transform.position.x, BoxItemShowDashL.transform.position.y, BoxItemShowDashL.transform.position.z), Quaternion.identity) as GameObject).GetComponent<BoxItemShow>();
			show.Delay = delaySec;
			show.TargetMinusY = nextItemPositionMinusY;
			nextItemPositionMinusY = 0;
			
			GlobalGameData.ItemMegaOpenDashCount = PlayerPrefs.GetInt("ItemMegaOpenDashCount", 0) + dashLCount;
			PlayerPrefs.SetInt("ItemMegaOpenDashCount", GlobalGameData.ItemMegaOpenDashCount);
			Invoke("PlaySoundItem", delaySec);
		}else if (liveCount > 0) {
			BoxItemShow show = (Instantiate(BoxItemShowLive, new Vector3(this.transform.position.x, BoxItemShowLive.transform.position.y, BoxItemShowLive.transform.position.z), Quaternion.identity) as GameObject).GetComponent<BoxItemShow>();
			show.Delay = delaySec;
			show.TargetMinusY = nextItemPositionMinusY;
			nextItemPositionMinusY = 0;
			
			GlobalGameData.ItemLifeCount = PlayerPrefs.GetInt("ItemLifeCount", 0) + liveCount;
			PlayerPrefs.SetInt("ItemLifeCount", GlobalGameData.ItemLifeCount);
			Invoke("PlaySoundItem", delaySec);
		}
		
		if (silverCount > 0) {
			BoxItemShow show;
			// A fixed reward shows at the box's full position; a rolled one keeps the prefab's y
			// and z at the box's x.
			if (FixedCoinCount > 0) {
				show = (Instantiate(BoxItemShowMoney, transform.position, Quaternion.identity) as GameObject).GetComponent<BoxItemShow>();
			}else {
				show = (Instantiate(BoxItemShowMoney, new Vector3(this.transform.position.x, BoxItemShowMoney.transform.position.y, BoxItemShowMoney.transform.position.z), Quaternion.identity) as GameObject).GetComponent<BoxItemShow>();
			}
			
			show.CoinCount.Text = silverCount.ToString();
			show.Delay = delaySec;
			show.TargetMinusY = nextItemPositionMinusY;
			nextItemPositionMinusY = 0;
			
			GlobalGameData.TotalCoin += silverCount;
			PlayerPrefs.SetInt("TotalCoin", GlobalGameData.TotalCoin);
			
			Invoke("PlaySoundSilver", delaySec);
		}
		if (goldCount > 0) {
			BoxItemShow show = (Instantiate(BoxItemShowGold, new Vector3(this.transform.position.x, BoxItemShowGold.transform.position.y, BoxItemShowGold.transform.position.z), Quaternion.identity) as GameObject).GetComponent<BoxItemShow>();
			show.CoinCount.Text = goldCount.ToString();
			show.Delay = delaySec;
			show.TargetMinusY = nextItemPositionMinusY;
			
			GlobalGameData.TotalGoldCoin += goldCount;
			PlayerPrefs.SetInt("TotalGoldCoin", GlobalGameData.TotalGoldCoin);
			
			Invoke("PlaySoundGold", delaySec);
		}
		
		// Only rolled boxes are destroyed, two seconds after opening, leaving time for the shows
		// and sounds.
		if (FixedCoinCount == 0)
			Destroy(gameObject, 2);
	}
	
	void PlaySoundItem() {
		AudioManager.Instance.PlaySound("OpenBoxGetItem");
	}
	
	void PlaySoundGold() {
		AudioManager.Instance.PlaySound("OpenBoxGetGold");
	}
	
	void PlaySoundSilver() {
		AudioManager.Instance.PlaySound("OpenBoxGetSilver");
	}
	
	public void SetBoxType(BoxType type) {
		TheBoxType = type;
		
		// Fetched here as well as in Start so this works even if called before Start runs.
		BoxRenderer = GetComponent<PackedSprite>();
		// The enum's integer value selects the animation, paused on its first frame until
		// OnBoxOpened unpauses it.
		BoxRenderer.DoAnim((int)type);
		BoxRenderer.PauseAnim();
	}
	
	public void SetFixedReward(int coinCount) {
		FixedCoinCount = coinCount;
	}
}
