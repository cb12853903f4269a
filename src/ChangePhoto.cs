using UnityEngine;

public class ChangePhoto : MonoBehaviour {

	public UIButton changeBtn;
	public UIButton CFCchangeBtn;

	// Use this for initialization
	void Start () {
		if(StaticInfo.isEnglishEdition){
			if(changeBtn!=null){
				UIButton temp=this.GetComponent<UIButton>();
				// Copy overwrites the whole button, including its callback and name. These are
				// saved first and put back afterwards, so clicks still reach the same handler.
				MonoBehaviour script=temp.scriptWithMethodToInvoke;
				string method=temp.methodToInvoke;
				string name=temp.name;
				temp.Copy(changeBtn);
				temp.scriptWithMethodToInvoke=script;
				temp.methodToInvoke=method;
				temp.name=name;
			}
		}
		if(StaticInfo.isComplexEdition){
			if(CFCchangeBtn!=null){
				UIButton temp=this.GetComponent<UIButton>();
				MonoBehaviour script=temp.scriptWithMethodToInvoke;
				string method=temp.methodToInvoke;
				string name=temp.name;
				temp.Copy(CFCchangeBtn);
				temp.scriptWithMethodToInvoke=script;
				temp.methodToInvoke=method;
				temp.name=name;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
