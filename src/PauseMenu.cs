using UnityEngine;

/// <summary>
/// Sits on the GuiCamera object. The treasure draw hands it its draw camera and marks the time the
/// guided draw's activation purchase is running.
/// </summary>
public class PauseMenu : MonoBehaviour {
	// Set by RewardEvent when the guided draw asks to activate the game
	public bool isInJFD;
	// The draw camera, set by RewardInit
	public GameObject rewardObj;
}
