/*
 * On start, moves the object once by a random world-space shift within plus or minus Offset on
 * each axis.
 */
using UnityEngine;

public class RandomMovePos : MonoBehaviour 
{
    /// <summary>
    /// 随机偏移量
    /// </summary>
    public Vector3 Offset = new Vector3();

    private void Start()
    {
        // A zero Offset component gives no shift on that axis.
        transform.position += new Vector3(Random.Range(-Offset.x, Offset.x),
                                          Random.Range(-Offset.y, Offset.y),
                                          Random.Range(-Offset.z, Offset.z));
        
    }

    private void Update()
    {

    }
    

}
