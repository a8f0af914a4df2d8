/*
 * Drives one task row in a task list: it shows the task's description, up to two reward boxes, a
 * completion stamp and a mask that flashes. SetUpTask fills the row from a row of
 * AllTaskInfo.AllTasks. Column 0 and column 1 hold the box types and column 2 holds the
 * description. RefreshDesc2 later rewrites the progress line. CompleteTask plays the completion
 * effect, opens the remaining boxes one after another and then slides the row out. Every time the
 * row is enabled it slides in from x = -150 when IsInitMove is set.
 */
using UnityEngine;

public class Task : MonoBehaviour {
	public SpriteText DescSingle=null;
	public SpriteText DescTwo_1=null;
	public SpriteText DescTwo_2=null;
	public SpriteText CoinRewards;
	public PackedSprite Complete;
	
	private float mPosY;
	public GameObject Mask;
	
	public int Index;						//任务索引
	public OpenBox[] Boxes;
	
	public bool IsInitMove=true;
	// Use this for initialization
	void Start () {
		// The mask starts visible and fades to alpha 0 in 0.1s, so the row appears after a short
		// flash.
		Mask.GetComponent<Renderer>().enabled = true;
		iTween.ColorTo(Mask, iTween.Hash("a",0.0f,"time",0.1f,"islocal",true,"ignoretimescale", true));
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnEnable(){
		if(IsInitMove)
		{
			transform.localPosition = new Vector3(-150,transform.localPosition.y,transform.localPosition.z);
			iTween.MoveTo(gameObject,iTween.Hash("x",0,"time",0.5f,"islocal",true,"ignoretimescale",true));
		}
	}
	
	/// <summary>
	/// An index of -1 means no task is left: the row shows AllTaskInfo.ClearAllTask and both boxes
	/// are removed. A box-type column holds 0 for no box and otherwise the BoxType value plus 1, so
	/// a stored 3 becomes (BoxType)2. A removed box is set to null, and CompleteTask skips null
	/// boxes.
	/// </summary>
	public void SetUpTask(int index, int posIndex, string theDesc2)
	{
		Index = index;
		DescSingle.Text = string.Empty;
		DescTwo_1.Text = string.Empty;
		DescTwo_2.Text = string.Empty;
		int boxType1,boxType2;
		if(index == -1)
		{
			DescSingle.Text = AllTaskInfo.ClearAllTask;
			DescTwo_1.Text = string.Empty;
			DescTwo_2.Text = string.Empty;
			boxType1 = 0;
			boxType2 = 0;
		}
		else
		{
			string desc1 = (string)AllTaskInfo.AllTasks[index,2];
			string desc2 = theDesc2;
			boxType1 = (int)AllTaskInfo.AllTasks[index,0];
			boxType2 = (int)AllTaskInfo.AllTasks[index,1];
			
			if(desc1 != null && desc2.Length != 0)
			{
				DescTwo_1.Text = desc1;
				DescTwo_2.Text = desc2;
			}
			else
			{
				DescSingle.Text = desc1;
			}
		}
		
		
		mPosY = AllTaskInfo.TaskPositions3[posIndex];
		
		if(boxType1!=0)
		{
			Boxes[0].SetBoxType((BoxType)(boxType1-1));
		}
		else
		{
			Destroy(Boxes[0].gameObject);
			Boxes[0] = null;
		}
		
		if(boxType2!=0)
		{
			Boxes[1].SetBoxType((BoxType)(boxType2-1));
		}
		else
		{
			// With only the first box left, it moves 8 units right to take the freed space.
			if(Boxes[0] != null)
			{
				Boxes[0].transform.localPosition += new Vector3(8,0,0);
			}
			Destroy(Boxes[1].gameObject);
			Boxes[1] = null;
		}
	}
	
	/// <summary>
	/// If the row still uses the single-line layout, its text moves to the first of the two lines
	/// so that the progress text can sit beneath it.
	/// </summary>
	public void RefreshDesc2(string theDesc2)
	{
		DescTwo_2.Text = theDesc2;
		if(DescTwo_1.text.Length == 0)
		{
			DescTwo_1.Text = DescSingle.Text;
			DescSingle.Text = string.Empty;
		}
	}
	
	void OpenBox1()
	{
		Boxes[0].Open(0);
	}
	
	void OpenBox2()
	{
		Boxes[1].Open(0);
	}
	
	/// <summary>
	/// Boxes open 2.5s apart after 0.2s, and the row slides out after the last one. For example,
	/// with delayBase 1 and both boxes kept, box 0 opens at 1.2s, box 1 opens at 3.7s, and the
	/// slide starts at 6.2s.
	/// </summary>
	public void CompleteTask(float delayBase)
	{
		DoShowComplete();
		
		float delay = 0.2f;
		delay += delayBase;
		for(int i=0; i<Boxes.Length; i++)
		{
			if(Boxes[i] != null)
			{
				Boxes[i].Open(delay+0);
				delay+=2.5f;
			}
		}
		
		iTween.MoveTo(gameObject,iTween.Hash("x",150,"time",1,"islocal",true,"delay",delay));
	}
	
	void DoShowComplete()
	{
		Complete.GetComponent<Renderer>().enabled = true;
		Complete.DoAnim(0);
		iTween.ColorTo(Mask, iTween.Hash("a",1.0f,"time",0.1f,"delay",0.5f));
		iTween.ColorTo(Mask, iTween.Hash("a",0.0f,"time",0.3f,"delay",0.6f));
		AudioManager.Instance.PlaySound("MissionComplete");
	}
	
	/// <summary>
	/// Hides the stamp, then replays the stamp, the mask flash and the sound after one second.
	/// </summary>
	public void ShowComplete()
	{
		Complete.GetComponent<Renderer>().enabled = false;
		Invoke("DoShowComplete",1.0f);
	}
	
	public void SetComplete(bool isShow){
		Complete.GetComponent<Renderer>().enabled = isShow;
	}
	
	public void UpdateTask(int index)
	{
		DescSingle.Text = (string)AllTaskInfo.AllTasks[index, 2];
		DescTwo_1.Text = string.Empty;
		DescTwo_2.Text = string.Empty;
	}
}
