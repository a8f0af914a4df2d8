// Stand-in for the EZ GUI plug-in: data only, nothing is drawn. Text and text are one string; a sprite keeps its current
// animation index and paused state and a control its state, so a run can be read.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
    public string Text = string.Empty;
    public string text { get { return Text; } set { Text = value; } }
}

public class PackedSprite : MonoBehaviour
{
    public int CurrentAnim = -1;
    public bool Paused;
    public void PlayAnim(int index) { CurrentAnim = index; Paused = false; }
    public void DoAnim(int index) { if (CurrentAnim != index || Paused) PlayAnim(index); }
    public void PauseAnim() { Paused = true; }
    public void UnpauseAnim() { Paused = false; }
}

public class UIButton : MonoBehaviour
{
    public int State;
    public void SetState(int state) { State = state; }
}

public class UIRadioBtn : MonoBehaviour
{
    public int State;
    public void SetState(int state) { State = state; }
}

public class UIScrollList : MonoBehaviour
{
    public float ScrollPosition;
    public void ScrollListTo(float pos) { ScrollPosition = pos; }
}
