using UnityEngine;

public class ChangeNameCollide : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Renames the host object to the given string.
	/// </summary>
	public void ChangeMyName(string name)
	{
		this.gameObject.name=name;
	}
}
