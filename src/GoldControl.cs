/*
 * Drives a collectible coin. A free coin spins in place and is collected when the current car
 * comes within minHitDistance. A coin with a Target first rises with iTween, then homes in on the
 * target with speed that grows each frame. When the car has coin-collection time left, a free coin
 * nearby is given the car as its Target and homes in the same way. On collection, the coin's value
 * is added to GlobalGameData.ThisTimeCoin, a pickup sound plays, Sparks are spawned, and pooled
 * coins are handed back to RecycleAllResources.
 */
using UnityEngine;

public class GoldControl : MonoBehaviour
{
    public Transform Target;
    public Vector3 Offset;
    public float Speed = 6;

    /// <summary>
    /// curSpeed grows on each homing frame. curValue is the amount added to ThisTimeCoin.
    /// </summary>
    private float curSpeed;
    /// <summary>
    /// While true, the coin is in its initial rise and Update does not move it toward the target.
    /// </summary>
    private bool isMovingUp = true;
    /// <summary>
    /// Pickup radius for free coins. With a magnet active, the catch radius is five times this: 0.5
    /// by default.
    /// </summary>
    public float minHitDistance = 0.1f;
    public bool isLocalUp = true;

    public int Value = 1;
    private int curValue;
    /// <summary>
    /// Only the integer part is used, to build the sound name. A value of 1.0 selects
    /// "InGameGetCoin1".
    /// </summary>
    public float ThePitch = 1.0f;

    public GameObject Sparks;

    /// <summary>
    /// Prepares a pooled coin for reuse. Homing raises curSpeed every frame and doubling multiplies
    /// curValue, so both are restored from Speed and Value before doubling is applied once.
    /// isLocalUp is forced true, so the short 0.2 rise is always used.
    /// </summary>
    public void ResetCoin()
    {
        curSpeed = this.Speed;
        this.isMovingUp = true;
        this.isLocalUp = true;
        this.curValue = Value;
        this.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);


        // The rise runs only for coins that already have a target when they are reset.
        if (Target != null)
        {
            isMovingUp = true;
            if (isLocalUp)
                iTween.MoveTo(this.gameObject, iTween.Hash("y", this.transform.localPosition.y + 0.2f, "time", 0.2f, "islocal", true, "oncomplete", "OnMoveUp", "oncompletetarget", this.gameObject));
            else
                iTween.MoveTo(this.gameObject, iTween.Hash("y", this.transform.position.y + 0.5f, "time", 0.5f, "oncomplete", "OnMoveUp", "oncompletetarget", this.gameObject));
        }

        if (GlobalGameData.IsHaveDoubleCoin)
        {
            this.curValue *= 2;
        }
    }

    public void ResetCoinSilver()
    {
        Target = null;
        isMovingUp = true;
    }

	// Use this for initialization
	private void Start () 
    {
        // Start runs once per object, so pooled coins depend on ResetCoin for every later use.
        if (Target != null)
        {
            isMovingUp = true;
            if (isLocalUp)
                iTween.MoveTo(this.gameObject, iTween.Hash("y", this.transform.localPosition.y + 0.2f, "time", 0.2f, "islocal", true, "oncomplete", "OnMoveUp", "oncompletetarget", this.gameObject));
            else
                iTween.MoveTo(this.gameObject, iTween.Hash("y", this.transform.position.y + 0.5f, "time", 0.5f, "oncomplete", "OnMoveUp", "oncompletetarget", this.gameObject));
        }

        this.curSpeed = this.Speed;
        this.curValue = this.Value;

        if (GlobalGameData.IsHaveDoubleCoin)
        {
            this.curValue *= 2;
        }
	}

    /// <summary>
    /// iTween completion callback. It ends the rise and detaches the coin from its parent, so a
    /// moving parent no longer carries it while it flies.
    /// </summary>
    private void OnMoveUp()
    {
        this.isMovingUp = false;
        this.transform.parent = null;
    }
	
	// Update is called once per frame
	private void Update () 
    {
        // With no enabled main camera, the coin neither moves nor can be collected this frame.
        if(Camera.main==null||!Camera.main.enabled)
        {
            return;
        }
        if (Target == null)
        {
            ////磁吸旋转
            transform.localEulerAngles += new Vector3(0, 400f * Time.deltaTime, 0);
            // An active magnet turns a nearby free coin into a homing coin instead of collecting
            // it on the spot. isMovingUp is cleared so homing starts next frame without a rise.
            if (GlobalGameData.CurrentCarObject.HaveCoinCollectionTime > 0f)
            {
         
              if (((GlobalGameData.CurrentCarObject.transform.position) - transform.position).magnitude <= minHitDistance * 5f)
               {
                    //得到金币
                    Target =  GlobalGameData.CurrentCarObject.transform;
                    this.isMovingUp = false;
               }
            }
            else
            {
           
                if (((GlobalGameData.CurrentCarObject.transform.position) - transform.position).magnitude <= minHitDistance)
                {
                    //得到金币
                    GlobalGameData.ThisTimeCoin+=this.curValue;
                    AudioManager.Instance.PlaySound("InGameGetCoin");
                    this.DestroyParticle();
                    return;
                }
            }

            // Free coins left behind the camera are recycled only when their name contains
            // CoinSilver. Other coins stay where they are.
            if (this.transform.position.x < Camera.main.transform.position.x)
            {
                if (this.gameObject.name.Contains("CoinSilver"))
                {
                    RecycleAllResources.Instance.RecycleInsResource(this.gameObject);
                }
            }
        }
        else
        {
            transform.localEulerAngles += new Vector3(0, 50 * 40f * Time.deltaTime, 0);
            if (this.isMovingUp)
            {
                return;
            }
            Vector3 targetPosition = this.Target.position + this.Offset;
            Vector3 delta = targetPosition - this.transform.position;

            // Speed grows by the frame time plus the remaining distance, so distant coins speed up
            // fast. Example: Speed 6, distance 2 and a 0.02 s frame give 8.02, and a step of about
            // 0.16.
            this.curSpeed += Time.deltaTime + delta.magnitude;
            // The coin counts as arrived once this frame's step would reach the target. It then
            // snaps to Target.position without the Offset.
            if (delta.magnitude <= this.curSpeed * Time.deltaTime)
            {
                this.transform.position = this.Target.position;
                GlobalGameData.ThisTimeCoin += this.curValue;
                if (GlobalGameData.IsAudioOn == 1)
                {
                    AudioManager.Instance.PlaySound("InGameGetCoin" + (int)this.ThePitch);
                }
                this.DestroyParticle();
            }
            else
            {
                this.transform.position += delta.normalized * this.curSpeed * Time.deltaTime;
            }
        }    
	}

    public void DestroyParticle()
    {
        // Spawns the Sparks prefab by name, 0.1 behind the coin on x and at y 0. The coin goes
        // back to the pool only if its name contains CoinSilver or CoinGold.
        RecycleAllResources.Instance.GetAPrefabResource(this.Sparks.name, new Vector3(this.transform.position.x - 0.1f, 0.0f, this.transform.position.z));
        if (this.gameObject.name.Contains("CoinSilver") || this.gameObject.name.Contains("CoinGold"))
        {
            RecycleAllResources.Instance.RecycleInsResource(this.gameObject);
        }
    }
}
