using UnityEngine;

/// <summary>
/// The race's finger control. GuideGame only keeps a reference to it (its fc field); nothing is
/// called on it.
/// </summary>
public class FingerControl : MonoBehaviour {
	
}
