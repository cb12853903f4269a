using UnityEngine;

public class DeleteProfile : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {
        // Replaces the profile with a fresh one and saves it, overwriting the stored profile.
        if (GUI.Button(new Rect(3f, 3f, 100f, 35f), "DeleteProfile"))
        {
            StaticInfo.Profile = new PlayerProfile();
            FileOperation.SaveProfile();
        }
    }
}
