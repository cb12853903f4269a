using UnityEngine;

/// <summary>
/// Fits a new screen to the display by the loading line's rule: on displays wider than
/// 1280:768 the screen is stretched sideways by width / 800, at most 1.08.
/// </summary>
public class UIScreenFixer : MonoBehaviour
{
	public void Fixer(GameObject UIItem){
		float ratio = (Screen.width * 1.0f) / (Screen.height * 1.0f);
		if(ratio > (1280.0f / 768.0f)){
			ratio = Screen.width / 800.0f;
			if(ratio > 1.08f){
				ratio = 1.08f;
			}
			Vector3 scale = UIItem.transform.localScale;
			UIItem.transform.localScale = new Vector3(ratio, scale.y, scale.z);
		}
	}
}
