/*
 * When no current rank is set, picks a rival from the profile's rank list, loads that rival's head
 * prefab from Resources under this object and writes a challenge line into vsText. The pick is
 * random unless the guide flags are in one exact state, which forces index 29 first.
 */
using UnityEngine;

public class ChallengeTip : MonoBehaviour {

	public RankModel rankModel;
	public SpriteText vsText;
	
	// Use this for initialization
	void Start () {
		if(StaticInfo.Profile!=null && StaticInfo.CurrentRank==null){
			int rivalIndex=0;
			if(!StaticInfo.Profile.isGudie1 &&!StaticInfo.Profile.isGudie2 && StaticInfo.Profile.isGudie3
					&& !StaticInfo.isGuideReward){
				rivalIndex=29;
			}
			else{
				rivalIndex=Random.Range(0,StaticInfo.Profile.RankList.Count);
			}
			// Redraws uniformly until the entry is not the player, so even the forced index 29 is
			// replaced by a random one when it holds the player.
			while(true){
				if(StaticInfo.Profile.RankList[rivalIndex].IsPlayer==true){
					rivalIndex=Random.Range(0,StaticInfo.Profile.RankList.Count);
					
				}
				else{
					break;
				}
			}
			rankModel=StaticInfo.Profile.RankList[rivalIndex];
			int photoName=rankModel.PhotoId;
			// Photo ids above 40 all share one head prefab; for example, id 57 loads Head100.
			if(photoName>40){
				photoName=100;
			}
			GameObject head=(GameObject)Object.Instantiate(Resources.Load("UI/Ranking/Heads/Head"+photoName.ToString()));
			head.transform.localScale=new Vector3(1,1,1);
			UIButton sprite=head.GetComponent<UIButton>();
			sprite.width=5.1f;
			sprite.height=5.1f;
			
			//复位
			head.transform.position=this.gameObject.transform.position+new Vector3(8,5,-5);
			// The position is set in world space before parenting, so the head keeps the offset
			// (8,5,-5) from this object.
			head.transform.parent=this.gameObject.transform;
			//设置玩家名称
			if(StaticInfo.isEnglishEdition){
					vsText.Text=rankModel.Name+" Challenge You";
			}
			else{
				vsText.Text=rankModel.Name+"挑战你";
			}
		}
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
