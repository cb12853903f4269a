/*
 * Shows a two-stage popup: a prefab is placed at the parent's position, its photo frame animation
 * runs, then up to three text children are revealed in turn, and a timer or a button click
 * replaces it with a second prefab that runs the same steps. Update walks the steps through the
 * isOrder flags. EZClick moves from stage one to stage two, and after stage two it shows the guide
 * reward tip. In the English edition the texts are dropped, so each stage waits on a fixed timer
 * instead.
 */
using UnityEngine;

public class JFDEffectShow : MonoBehaviour {
	public GameObject parent;
	public RewardEvent rewardEvent;
	public GameObject JFDBG1;
	public GameObject JFDBG2;
	/// <summary>
	/// The popup instance currently shown. Null means none, and the Create methods only run then.
	/// </summary>
	private GameObject curJFDBG;
	private GameObject curJFDPhoto;
	private GameObject curFont1;
	private GameObject curFont2;
	private GameObject curFont3;
	/// <summary>
	/// Selects which stage Update drives. EZClick switches from the first stage to the second.
	/// </summary>
	private bool isJFD1Logic;
	private bool isJFD2Logic;
	/// <summary>
	/// Steps walked in order: frame animation, first text, second text, then third text with the
	/// closing timer. Only isOrder1 starts true.
	/// </summary>
	private bool isOrder1 = true;
	private bool isOrder2;
	private bool isOrder3;
	private bool isOrder4;
	/// <summary>
	/// Seconds counted in the last step before EZClick fires. EZClick resets it between stages.
	/// </summary>
	private float curTime;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Key O starts the sequence. It does nothing while a popup already exists.
		if(Input.GetKeyDown(KeyCode.O))
		{
			CreateJFDBG1();
		}
		if(isJFD1Logic)
		{
			// Step one ends once the legacy JFDFrame animation on the photo child stops.
			if(isOrder1&&!curJFDPhoto.animation.IsPlaying("JFDFrame"))
			{
				isOrder1 = false;
				isOrder2 = true;
				if(curFont1!=null)
				{
					curFont1.SetActiveRecursively(true);
				}
			}
			if(isOrder2)
			{
				// With no texts, each step is skipped on its own frame because of the return.
				if(curFont1==null)
				{
					isOrder2 = false;
					isOrder3 = true;
					return;
				}
				if(!curFont1.animation.IsPlaying("JFDFont1"))
				{
					isOrder2 = false;
					isOrder3 = true;
					// When JFDFont1 ends on a text, JFDFont2 plays on it and the next text is
					// activated.
					curFont1.animation.Play("JFDFont2");
					curFont2.SetActiveRecursively(true);
				}
			}
			if(isOrder3)
			{
				if(curFont2==null)
				{
					isOrder3 = false;
					isOrder4 = true;
					return;
				}
				if(!curFont2.animation.IsPlaying("JFDFont1"))
				{
					isOrder3 = false;
					isOrder4 = true;
					curFont2.animation.Play("JFDFont2");
					curFont3.SetActiveRecursively(true);
				}
			}
			if(isOrder4)
			{
				if(curFont3==null)
				{
					// Without texts the popup closes 4 seconds after reaching this step, e.g. 240
					// frames at 60 fps.
					curTime += Time.deltaTime;
					if(curTime>=4.0f)
					{
						EZClick();
					}
					return;
				}
				if(!curFont3.animation.IsPlaying("JFDFont1"))
				{
					// curTime grows only on frames where JFDFont1 has stopped, so closing needs 2
					// seconds of such frames.
					curFont3.animation.Play("JFDFont2");
					curTime += Time.deltaTime;
					if(curTime>=2.0f)
					{
						EZClick();
					}
				}
			}
		}
		else if(isJFD2Logic)
		{
			if(isOrder1&&!curJFDPhoto.animation.IsPlaying("JFDFrame"))
			{
				isOrder1 = false;
				isOrder2 = true;
				if(curFont1!=null)
				{
					curFont1.SetActiveRecursively(true);
				}
			}
			if(isOrder2)
			{
				if(curFont1==null)
				{
					isOrder2 = false;
					isOrder3 = true;
					return;
				}
				if(!curFont1.animation.IsPlaying("JFDFont1"))
				{
					isOrder2 = false;
					isOrder3 = true;
					curFont1.animation.Play("JFDFont2");
					curFont2.SetActiveRecursively(true);
				}
			}
			if(isOrder3)
			{
				if(curFont2==null)
				{
					isOrder3 = false;
					isOrder4 = true;
					return;
				}
				if(!curFont2.animation.IsPlaying("JFDFont1"))
				{
					isOrder3 = false;
					isOrder4 = true;
					curFont2.animation.Play("JFDFont2");
					curFont3.SetActiveRecursively(true);
				}
			}
			if(isOrder4)
			{
				if(curFont3==null)
				{
					curTime += Time.deltaTime;
					if(curTime>=4.0f)
					{
						EZClick();
					}
					return;
				}
				if(!curFont3.animation.IsPlaying("JFDFont1"))
				{
					curFont3.animation.Play("JFDFont2");
					curTime += Time.deltaTime;
					if(curTime>=2.0f)
					{
						EZClick();
					}
				}
			}
		}
	}
	
	public void CreateJFDBG1()
	{
		if(curJFDBG==null)
		{
			curJFDBG = (GameObject)Instantiate(JFDBG1);
			// Placed 25 units toward negative z from the parent.
			curJFDBG.transform.position = parent.transform.position + new Vector3(0f, 0f, -25f);
			UIButton curButton = curJFDBG.GetComponent<UIButton>();
			curButton.scriptWithMethodToInvoke = this;
			// The method name is passed as a string, so it must match EZClick.
			curButton.methodToInvoke = "EZClick";
			// Children 0 to 3 are taken as the photo and the three texts.
			curJFDPhoto = curJFDBG.transform.GetChild(0).gameObject;
			if(StaticInfo.isEnglishEdition)
			{
				curFont1 = curJFDBG.transform.GetChild(1).gameObject;
				curFont1.SetActiveRecursively(false);
				curFont2 = curJFDBG.transform.GetChild(2).gameObject;
				curFont2.SetActiveRecursively(false);
				curFont3 = curJFDBG.transform.GetChild(3).gameObject;
				curFont3.SetActiveRecursively(false);
				// The texts stay hidden and their references are dropped, so Update skips the text
				// steps and uses the 4-second timer.
				curFont1 = null;
				curFont2 = null;
				curFont3 = null;
			}
			else
			{
				curFont1 = curJFDBG.transform.GetChild(1).gameObject;
				curFont1.SetActiveRecursively(false);
				curFont2 = curJFDBG.transform.GetChild(2).gameObject;
				curFont2.SetActiveRecursively(false);
				curFont3 = curJFDBG.transform.GetChild(3).gameObject;
				curFont3.SetActiveRecursively(false);
			}
			isJFD1Logic = true;
		}
	}
	
	public void CreateJFDBG2()
	{
		if(curJFDBG==null)
		{
			curJFDBG = (GameObject)Instantiate(JFDBG2);
			curJFDBG.transform.position = parent.transform.position + new Vector3(0f, 0f, -25f);
			UIButton curButton = curJFDBG.GetComponent<UIButton>();
			curButton.scriptWithMethodToInvoke = this;
			curButton.methodToInvoke = "EZClick";
			curJFDPhoto = curJFDBG.transform.GetChild(0).gameObject;
			if(StaticInfo.isEnglishEdition)
			{
				curFont1 = curJFDBG.transform.GetChild(1).gameObject;
				curFont1.SetActiveRecursively(false);
				curFont2 = curJFDBG.transform.GetChild(2).gameObject;
				curFont2.SetActiveRecursively(false);
				curFont3 = curJFDBG.transform.GetChild(3).gameObject;
				curFont3.SetActiveRecursively(false);
				curFont1 = null;
				curFont2 = null;
				curFont3 = null;
			}
			else
			{
				curFont1 = curJFDBG.transform.GetChild(1).gameObject;
				curFont1.SetActiveRecursively(false);
				curFont2 = curJFDBG.transform.GetChild(2).gameObject;
				curFont2.SetActiveRecursively(false);
				curFont3 = curJFDBG.transform.GetChild(3).gameObject;
				curFont3.SetActiveRecursively(false);
			}
			// EZClick overrides this flag right after this call.
			isJFD1Logic = true;
		}
	}
	
	public void DestoryJFDBG()
	{
		if(curJFDBG!=null)
		{
			Destroy (curJFDBG);
			// Clearing the reference matters because the Create methods test it for null.
			curJFDBG = null;
		}
	}
	
	/// <summary>
	/// Called from the popup's button or from the Update timers.
	/// </summary>
	void EZClick()
	{
		if(isJFD1Logic)
		{
			DestoryJFDBG();
			CreateJFDBG2();
			curTime = 0;
			isOrder1 = true;
			isOrder2 = false;
			isOrder3 = false;
			isOrder4 = false;
			// These lines must come after CreateJFDBG2, because it sets isJFD1Logic to true.
			isJFD1Logic = false;
			isJFD2Logic = true;
		}
		else if(isJFD2Logic)
		{
			rewardEvent.init.GuideRewardTip();
			DestoryJFDBG();
			isJFD2Logic = false;
		}
	}
}
