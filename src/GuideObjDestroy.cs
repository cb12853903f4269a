using UnityEngine;

/// <summary>
/// Removes its prompt after destroyTime seconds of scaled time, and first restores timeScale to 1
/// so a prompt that slowed play does not leave it slowed.
/// </summary>
public class GuideObjDestroy : MonoBehaviour {
	
	public float destroyTime;

	private float curTime;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		curTime += Time.deltaTime;
		if(curTime >= destroyTime){
			Time.timeScale = 1f;
			Destroy(gameObject);
		}
	}
}
