/*
 * Replaces itself with one gas car at its own position and rotation: blue or yellow at even odds
 * when the current car has MP, otherwise yellow, then destroys itself.
 */
using UnityEngine;

public class GasCarAutoChoose : MonoBehaviour 
{
	public GameObject GasCarBlue;
	public GameObject GasCarYellow;
	
	void Start()
	{
		if (GlobalGameData.CurrentCarObject.IsHaveMP)
		{
			if (UnityEngine.Random.Range(0.0f, 1.0f) > 0.5f)
			{
				Instantiate(GasCarBlue, transform.position, transform.rotation);
			}
			else
			{
				Instantiate(GasCarYellow, transform.position, transform.rotation);
			}
		}
		
		else
		{
			Instantiate(GasCarYellow, transform.position, transform.rotation);
		}
		
		Destroy(gameObject);
	}
	
}
