/*
 * Scrolls a looping background strip. Initial places the first two segments end to end and records
 * the camera. While gaming, Update moves each segment that has fallen behind the camera ahead by
 * the full strip length and counts down the remaining loops. After the last loop, it waits until
 * the trailing segment is far behind, then parks the object at x -1000 and goes inactive.
 */
using UnityEngine;

public class ChangJing : MonoBehaviour {

	public Transform[] SubChangJing;

	public float OneLoopLength;

	public int ChangJingLoopCount = 5;
	public float OffsetX = 2.8f;

	private Camera mainCamera;
	private float goDistance = 0.0f;

	private int curChangJingIndex = 0;

	public bool IsEnd = false;

	public bool IsActive = false;

	public int currentChangJingLoopCount = 0;

	public SpriteText distance;

	// Use this for initialization
	public void Initial () {
		IsEnd = false;
		curChangJingIndex = 0;
		currentChangJingLoopCount = ChangJingLoopCount;
		mainCamera = Camera.main; 
		goDistance = mainCamera.transform.position.x;

		// Only two segments are placed here, so SubChangJing needs at least two entries.
		SubChangJing [0].transform.localPosition = new Vector3 (0, 0, 0);
		SubChangJing [1].transform.localPosition = new Vector3 (OneLoopLength, 0, 0);
		IsActive = true;
	}
	
	// Update is called once per frame
	public void Update () {
		if (GlobalGameData.CurGameState != GameState.Gaming) {
			return;
		}

		if (!IsActive) {
			return;
		}
		if (!IsEnd) {

			// A segment counts as passed once it is more than OneLoopLength minus OffsetX behind
			// the camera; with a length of 10, that is 7.2 behind.
			if (SubChangJing [curChangJingIndex].position.x < mainCamera.transform.position.x - OneLoopLength + OffsetX) {
				currentChangJingLoopCount -= 1;
				if (currentChangJingLoopCount <= 0) {
					IsEnd = true;
					return;
				}
				// Moves the segment ahead by the whole strip length so it lands after the last
				// segment.
				SubChangJing [curChangJingIndex].position += Vector3.right * OneLoopLength * SubChangJing.Length;
				curChangJingIndex += 1;
				if (curChangJingIndex >= SubChangJing.Length) {
					curChangJingIndex = 0;
				}
			}
		} else {
			if (SubChangJing [curChangJingIndex].position.x < mainCamera.transform.position.x - OneLoopLength * SubChangJing.Length) {
				transform.position = new Vector3 (-1000, transform.position.y, transform.position.z);
				IsActive = false;
			}
		}
	}
}
