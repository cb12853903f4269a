using UnityEngine;

/// <summary>
/// The nitro bar: five cells, filled one after another. A nitro boost needs the first cell full
/// and spends one cell. While N2oAdd is set the cells refill, faster with each level of the car's
/// nitro recovery upgrade (attribute 1).
/// </summary>
public class UIBar : MonoBehaviour {
	
	public UIProgressBar UIBar_Value1;
	public UIProgressBar UIBar_Value2;
	public UIProgressBar UIBar_Value3;
	public UIProgressBar UIBar_Value4;
	public UIProgressBar UIBar_Value5;
	/// <summary>
	/// Refill on; cleared while a boost runs, the car sets it again when the boost ends.
	/// </summary>
	public bool N2oAdd = true;
	
	private const float Recover = 0.2f;			//每秒回复的格数
	private const float LevelRecover = 0.05f;	//每级氮气回复增加的格数
	
	void Update ()
	{
		if(StaticInfo.IsGamePause || !N2oAdd)
		{
			return ;
		}
		int level = StaticInfo.Profile.StrengthenLevels[SelectPlayerInit.curPlayerCar , 1];
		SetTotal(GetTotal() + (Recover + level * LevelRecover) * Time.deltaTime);
	}
	
	/// <summary>
	/// Spends one cell: the last full cell empties and a part-filled cell moves down to it.
	/// </summary>
	public void UseN2o()
	{
		SetTotal(GetTotal() - 1f);
	}
	
	float GetTotal()
	{
		return UIBar_Value1.Value + UIBar_Value2.Value + UIBar_Value3.Value + UIBar_Value4.Value + UIBar_Value5.Value;
	}
	
	void SetTotal(float total)
	{
		UIBar_Value1.Value = total;
		UIBar_Value2.Value = total - 1;
		UIBar_Value3.Value = total - 2;
		UIBar_Value4.Value = total - 3;
		UIBar_Value5.Value = total - 4;
	}
}
