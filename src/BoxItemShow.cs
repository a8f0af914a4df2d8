/*
 * Pops an item up from its start position. It is made transparent at once, then fades in while
 * rising by 45 minus TargetMinusY over one second after Delay. At Delay + 1.2 seconds it rises to
 * 55 minus TargetMinusY while fading out, and OnFade destroys it.
 */
using UnityEngine;

public class BoxItemShow : MonoBehaviour
{
    public SpriteText CoinCount;
	
	public float Delay = 0f;
	public float TargetMinusY = 0f;
	// Use this for initialization
	void Start ()
	{
	    iTween.ColorFrom(gameObject, iTween.Hash("a", 0));
		iTween.ColorTo(gameObject, iTween.Hash("a", 0, "time", 0));
		iTween.MoveTo(gameObject, iTween.Hash("y", transform.position.y + 45 - TargetMinusY, "time", 1f, "delay", Delay));
		iTween.ColorTo(gameObject, iTween.Hash("a", 1, "time", 1f, "delay", Delay));
		
		iTween.MoveTo(gameObject, iTween.Hash("y", transform.position.y + 55 - TargetMinusY, "time", 0.3f, "delay", Delay + 1.2f));
		iTween.ColorTo(gameObject, iTween.Hash("a", 0, "time", 0.3f, "delay", Delay + 1.2f, "oncomplete", "OnFade", "oncompletetarget", gameObject));
	}
	void OnFade()
	{
		Destroy(gameObject);
	}
}
