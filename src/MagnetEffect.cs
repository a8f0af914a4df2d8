/*
 * Animates a short-lived magnet effect. Left and Right move apart and together along local z as
 * mirror images, and both fade to white over 0.5 s. When Duration runs out, the object destroys
 * itself.
 */
using UnityEngine;

public class MagnetEffect : MonoBehaviour 
{
    // Use this for initialization

    public GameObject Left;
    public GameObject Right;

    private float CurOffsetZ;
    private float BaseOffsetZ = 0.13f;
    private float OffsetMax = 0.16f;
    private float OffsetMin = 0.12f;
    private bool isOutside = true;

    public float Duration = 0.5f;

	private void Start ()
    {
        this.CurOffsetZ = this.BaseOffsetZ;

        iTween.ColorTo(this.Left, iTween.Hash("r", 1.0f, "g", 1.0f, "b", 1.0f, "time", 0.5f));
        iTween.ColorTo(this.Right, iTween.Hash("r", 1.0f, "g", 1.0f, "b", 1.0f, "time", 0.5f));
	}
	
	// Update is called once per frame
	private void Update () 
    {
        this.Duration -= Time.deltaTime;
        if (this.Duration <= 0.0f)
        {
            // Destroy is deferred to the end of the frame, so the rest of this Update still runs
            // once.
            Destroy(this.gameObject);
        }

        if (this.isOutside)
        {
            // The offset moves at 1.3 units per second and turns only after passing 0.16 or 0.12,
            // so it can overshoot slightly. A leg of about 0.04 takes roughly 0.03 s.
            this.CurOffsetZ += Time.deltaTime * 1.3f;
            if (this.CurOffsetZ >= this.OffsetMax)
            {
                this.isOutside = false;
            }
        }
        else
        {
            this.CurOffsetZ -= Time.deltaTime * 1.3f;
            if (this.CurOffsetZ <= this.OffsetMin)
            {
                this.isOutside = true;
            }
        }

        this.Left.transform.localPosition = new Vector3(0.0f, 0.0f, this.CurOffsetZ);
        this.Right.transform.localPosition = new Vector3(0.0f, 0.0f, -this.CurOffsetZ);
	}
}
