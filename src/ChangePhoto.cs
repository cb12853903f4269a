/*
 * Gives this button the look of an edition-specific button by copying from changeBtn or
 * CFCchangeBtn, while keeping its own click target, method name and object name, which are read
 * before Copy and written back after it. If both edition flags are set, the complex button is
 * copied last and its look stays.
 */
using UnityEngine;

public class ChangePhoto : MonoBehaviour {

	public UIButton changeBtn;
	public UIButton CFCchangeBtn;

	// Use this for initialization
	void Start () {
		if(StaticInfo.isEnglishEdition){
			if(changeBtn!=null){
				UIButton button=this.GetComponent<UIButton>();
				MonoBehaviour script=button.scriptWithMethodToInvoke;
				string method=button.methodToInvoke;
				string name=button.name;
				// The three values saved above are written back after Copy, so whatever Copy sets
				// for them does not stay and the click still reaches this button's own handler.
				button.Copy(changeBtn);
				button.scriptWithMethodToInvoke=script;
				button.methodToInvoke=method;
				button.name=name;
			}
		}
		if(StaticInfo.isComplexEdition){
			if(CFCchangeBtn!=null){
				UIButton button=this.GetComponent<UIButton>();
				MonoBehaviour script=button.scriptWithMethodToInvoke;
				string method=button.methodToInvoke;
				string name=button.name;
				button.Copy(CFCchangeBtn);
				button.scriptWithMethodToInvoke=script;
				button.methodToInvoke=method;
				button.name=name;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
