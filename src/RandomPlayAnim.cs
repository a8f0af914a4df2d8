using UnityEngine;

/// <summary>
/// 随机播放动画
/// </summary>
public class RandomPlayAnim : MonoBehaviour
{
    /// <summary>
    /// 动画组件
    /// </summary>
    public Animation Anim;

    /// <summary>
    /// 播放间隔最小值
    /// </summary>
    public float PlayCDMin = 6;
    
    /// <summary>
    /// 播放间隔最大值
    /// </summary>
    public float PlayCDMax = 10;
        
    /// <summary>
    /// Start and Update are empty, so Anim, PlayCDMin and PlayCDMax are held here but never used by
    /// this class.
    /// </summary>
    private void Start()
    {
    }

    private void Update()
    {


    }



}
