/*
 * In the English or complex edition, replaces this object's SpriteText text with the matching
 * field, setting the character size first when fontSize is nonzero. Both checks run, so the
 * complex text wins if both flags are set.
 */
using UnityEngine;

public class ChangeFont : MonoBehaviour {

	public string changeFont;
	public string CFCchangeFont;
	public float fontSize;

	// Use this for initialization
	void Start () {
		if(StaticInfo.isEnglishEdition){
			SpriteText sprite=this.GetComponent<SpriteText>();
			if(fontSize!=0){
				sprite.SetCharacterSize(fontSize);
			}
			sprite.Text=changeFont;
	
		}
		
		if(StaticInfo.isComplexEdition){
			SpriteText sprite=this.GetComponent<SpriteText>();
			if(fontSize!=0){
				sprite.SetCharacterSize(fontSize);
			}
			sprite.Text=CFCchangeFont;
	
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
