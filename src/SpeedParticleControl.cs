using UnityEngine;

/// <summary>
/// Scales the speed particle emission to the car's speed.
/// </summary>
public class SpeedParticleControl : MonoBehaviour {
	
	public ParticleSystem SpeedEffect;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetSpeed(float speedRate) {
		
		// Emission is 60 particles per second times the rate, so a rate of 0.5 gives 30 and 0
		// stops emission.
		SpeedEffect.emissionRate = 60 * speedRate;
		
	}
}
