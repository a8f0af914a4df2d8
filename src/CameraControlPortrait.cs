/*
 * On Awake, forces this camera to a 2:3 aspect and requests 60 frames per second.
 */
using UnityEngine;

public class CameraControlPortrait : MonoBehaviour {
    void Awake(){
        Camera portraitCamera = GetComponent<Camera>();
        Application.targetFrameRate = 60;
        portraitCamera.aspect = 0.6666667f; // 2/3 , 即2：3 的宽高比；
    }
}
