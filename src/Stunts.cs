using UnityEngine;


/// <summary>
/// Marks the bicycle as crashed when it enters this trigger in the GamePlay scene
/// </summary>

public class Stunts : MonoBehaviour
{
	controlHub hub;

	void Start ()
	{
        hub = FindObjectOfType<controlHub>();
        
	}

	void OnTriggerEnter(Collider other)
	{
		// Any collider with a Gameplay component on itself or a parent counts. hub must have been
		// found in Start.
		if (other.gameObject.GetComponentInParent<Gameplay>())
		{
			hub.crashed = true;
		}
	}
}
