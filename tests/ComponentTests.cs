/*
 * Tests for small game components, checked directly or after a few engine frames; each test first
 * creates a TestGame. NewControl and NewUI build an AudioControl holding four five-second clips
 * and an AudioControlUI with one source per type. Row flattens spawned digit objects into name@x
 * text, so a whole layout compares as one string. GestureReceiver records the messages the tap and
 * long-press components send. The tests share static settings such as StaticInfo.Profile, the
 * CoverEvent flags and StaticInfo.isEnglishEdition, and each test sets the ones it reads before
 * using them.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Takes the gesture messages TBTap and TBLongPress send.</summary>
public class GestureReceiver : MonoBehaviour
{
	/// <summary>
	/// Message names in the order they arrive, so the tests see both duplicates and order.
	/// </summary>
	public List<string> Got = new List<string>();
	void OnTap() { Got.Add("OnTap"); }
	void OnLongPress() { Got.Add("OnLongPress"); }
}

/// <summary>The small components: audio control, numbers, mission texts, gestures and the finger follower.</summary>
public class ComponentTests
{
	static AudioControl NewControl()
	{
		// A new profile is set before the component is added, so settings such as isPlaySound
		// start from PlayerProfile defaults.
		StaticInfo.Profile = new PlayerProfile();
		var ac = new GameObject("Music").AddComponent<AudioControl>();
		foreach (string k in new[] { "a", "b", "c", "d" }) ac.MusicList.Add(new AudioClip { name = k, length = 5f });
		// One frame runs before the control is returned. The volume test then finds an AudioSource
		// on the same object whose clip is named a.
		Engine.Frame();
		return ac;
	}

	static AudioControlUI NewUI()
	{
		var go = new GameObject("AudioUI");
		var ui = go.AddComponent<AudioControlUI>();
		// Types and sources line up by index: source[2] plays Eff1 and source[3] plays Eff2, and
		// later tests read them by those indexes.
		ui.types = new[] { AudioControlUI.BMG1, AudioControlUI.BMG2, AudioControlUI.Eff1, AudioControlUI.Eff2 };
		ui.source = ui.types.Select(t => { var s = go.AddComponent<AudioSource>(); s.clip = new AudioClip { name = t, length = 5f }; return s; }).ToArray();
		return ui;
	}

	/// <summary>The digits without "(Clone)", each with its x, in the returned order.</summary>
	static string Row(GameObject[] digits)
	{
		return string.Join(" ", digits.Select(d => d.name.Replace("(Clone)", "") + "@" + d.transform.position.x.ToString(CultureInfo.InvariantCulture)));
	}

	[Fact]
	public void AudioControlPlaysByKeyOnlyWithSoundOnAndAtMostThreeVoices()
	{
		new TestGame();
		AudioControl ac = NewControl();
		StaticInfo.Profile.isPlaySound = false;
		ac.Play("a");
		Assert.False(ac.IsPlaying("a"));
		StaticInfo.Profile.isPlaySound = true;
		// All four keys are played, but only a, b and c stay playing. Check still knows d, and the
		// unknown key e is neither known nor playing.
		foreach (string k in new[] { "a", "b", "c", "d" }) ac.Play(k);
		Assert.Equal(new[] { true, true, true, false }, new[] { "a", "b", "c", "d" }.Select(ac.IsPlaying));
		Assert.True(ac.Check("d"));
		Assert.False(ac.Check("e"));
		Assert.False(ac.IsPlaying("e"));
	}

	[Fact]
	public void AudioControlClampsVolumeLoopsAndStops()
	{
		new TestGame();
		AudioControl ac = NewControl();
		// Single also fails unless exactly one source holds clip a.
		AudioSource a = ac.GetComponents<AudioSource>().Single(s => s.clip.name == "a");
		// Volume is clamped to 0..1: 2 gives 1 and -1 gives 0.
		ac.SetVolume("a", 2f);
		Assert.Equal(1f, a.volume);
		ac.SetVolume("a", -1f);
		Assert.Equal(0f, a.volume);
		ac.SetLoop("a", true);
		Assert.True(a.loop);
		ac.Play("a");
		ac.AudioStop("a");
		Assert.False(ac.IsPlaying("a"));
	}

	[Fact]
	public void AudioControlUIPlayDoesNotRestartAndStopAllStopsEverything()
	{
		new TestGame();
		AudioControlUI ui = NewUI();
		ui.Play(AudioControlUI.Eff1);
		Engine.Frames(30);
		// Thirty frames after the first Play, Eff1 is played again. A source time above 0.4 shows
		// it went on running instead of restarting at zero.
		ui.Play(AudioControlUI.Eff1);
		Assert.True(ui.source[2].time > 0.4f);
		// Eff2 was never played, so playing Eff1 must leave source[3] alone.
		Assert.False(ui.source[3].isPlaying);
		ui.Play(AudioControlUI.BMG1);
		ui.StopAll();
		Assert.All(ui.source, s => Assert.False(s.isPlaying));
	}

	[Fact]
	public void AudioControlUIInitMutesMusicSourcesAndSoundSourcesByCoverFlags()
	{
		new TestGame();
		AudioControlUI ui = NewUI();
		CoverEvent.isPlayMusic = true;
		CoverEvent.isPlaySound = false;
		// With music on and sound off, Init mutes the two Eff sources and leaves the two BMG
		// sources unmuted. Flipping both flags swaps this.
		ui.Init("");
		Assert.Equal(new[] { false, false, true, true }, ui.source.Select(s => s.mute));
		CoverEvent.isPlayMusic = false;
		CoverEvent.isPlaySound = true;
		ui.Init("");
		Assert.Equal(new[] { true, true, false, false }, ui.source.Select(s => s.mute));
	}

	[Fact]
	public void AudioControlUIFindsSourceAndClipIndexByType()
	{
		new TestGame();
		AudioControlUI ui = NewUI();
		Assert.Same(ui.source[3], ui.GetSource(AudioControlUI.Eff2));
		Assert.Null(ui.GetSource(AudioControlUI.Eff6));
		// GetAudioClip gives the type's index in types: Eff1 is 2, Eff2 is 3, and Eff3 is -1
		// because it is not listed.
		Assert.Equal(new[] { 2, 3, -1 }, new[] { AudioControlUI.Eff1, AudioControlUI.Eff2, AudioControlUI.Eff3 }.Select(ui.GetAudioClip));
	}

	[Fact]
	public void CreateNumFromResourcePathsOrdersSpacesAndCentres()
	{
		new TestGame();
		var cn = new CreateNum("UI/Num/");
		var parent = new GameObject("Parent");
		// For 305 at x 1 with spacing 1, digits come back least significant first. The leading
		// Three sits at the given x, and each later digit is one spacing further right: Zero at 2,
		// Five at 3.
		GameObject[] plain = cn.GetNumCreateObj(305, new Vector3(1, 2, 0), new Vector3(2, 2, 2), 1f, parent);
		Assert.Equal("Five@3 Zero@2 Three@1", Row(plain));
		Assert.All(plain, d => { Assert.Same(parent.transform, d.transform.parent); Assert.Equal(2f, d.transform.position.y); Assert.Equal(new Vector3(2, 2, 2), d.transform.localScale); });
		Vector3 at = new Vector3(1, 0, 0);
		Assert.Equal("Zero@1", Row(cn.GetNumCreateObj(0, at, Vector3.one, 1f, null)));
		// When centred, the row shifts left by (digits - 1) * spacing / 2. For 42 that is 0.5, so
		// Two lands at 1.5 and Four at 0.5. A single digit stays at x.
		Assert.Equal("Two@1.5 Four@0.5", Row(cn.GetNumCreateObj(42, at, Vector3.one, 1f, null, true)));
		Assert.Equal("Seven@1", Row(cn.GetNumCreateObj(7, at, Vector3.one, 1f, null, true)));
		Assert.Equal("Zero@1", Row(cn.GetNumCreateObj(0, at, Vector3.one, 1f, null, true)));
	}

	[Fact]
	public void CreateNumFromPrefabArrayOrdersSpacesAndCentres()
	{
		new TestGame();
		// Ten plain objects, D0 to D9, stand for the digits by value.
		GameObject[] digits = Enumerable.Range(0, 10).Select(i => new GameObject("D" + i)).ToArray();
		var cn = new CreateNum();
		// Spacing 2 from x 0: 120 gives D0 at 4, D2 at 2 and D1 at 0. Centring 12 shifts it left
		// by 1, giving D2 at 1 and D1 at -1.
		Assert.Equal("D0@4 D2@2 D1@0", Row(cn.GetNumCreateObj(120, Vector3.zero, Vector3.one, 2f, null, digits)));
		Assert.Equal("D0@0", Row(cn.GetNumCreateObj(0, Vector3.zero, Vector3.one, 2f, null, digits)));
		Assert.Equal("D2@1 D1@-1", Row(cn.GetNumCreateObj(12, Vector3.zero, Vector3.one, 2f, null, digits, true)));
		Assert.Equal("D5@0", Row(cn.GetNumCreateObj(5, Vector3.zero, Vector3.one, 2f, null, digits, true)));
		Assert.Equal("D0@0", Row(cn.GetNumCreateObj(0, Vector3.zero, Vector3.one, 2f, null, digits, true)));
	}

	static string[] MissionTexts()
	{
		// Built on each call because the texts follow StaticInfo.isEnglishEdition at the time of
		// the call.
		return new[] { MissionShow.FullHpFinish(), MissionShow.CollectMoney(1200), MissionShow.CollectBigMoney(2), MissionShow.NitrogenSpeed(3),
			MissionShow.UseFlyCount(4), MissionShow.UseRocketCount(1), MissionShow.DoubleJumpCount(2), MissionShow.UseEmilyPass(), MissionShow.UseHonorPass() };
	}

	[Fact]
	public void MissionShowTextsInEnglishAndChinese()
	{
		new TestGame();
		StaticInfo.isEnglishEdition = true;
		Assert.Equal("Finish the track", MissionShow.GetToFinish(3));
		Assert.Equal(new[] { "HP stay full", "Coins * 1200", "Super coins * 2", "Gas * 3", "Fly *4", "Rocket(s) * 1", "Long Jump * 2",
			"Use Emily to pass the game", "Use Honor to pass the game" }, MissionTexts());
		StaticInfo.isEnglishEdition = false;
		Assert.Equal(new[] { "到达终点", "摆脱龙卷风", "鲨口脱险", "摆脱沙尘暴", "躲避陨石", "躲避冲浪板", "小心地陷", "躲避建筑塌陷", "UFO攻击下存活", "到达终点" },
			Enumerable.Range(0, 10).Select(MissionShow.GetToFinish));
		Assert.Equal(new[] { "保持满血", "收集1200个金币", "收集2个大金币", "氮气加速达到3档", "使用飞天喷射4次", "变身火箭1次", "二段跳跃2次",
			"使用Emily开始游戏", "使用Honor开始游戏" }, MissionTexts());
	}

	[Fact]
	public void TBTapRefusesWrongCountThenRaisesEventAndSendsMessageToTarget()
	{
		new TestGame();
		var target = new GameObject("Target").AddComponent<GestureReceiver>();
		var tap = new GameObject("Tap").AddComponent<TBTap>();
		tap.tapCount = 2;
		tap.message.target = target.gameObject;
		TBTap seen = null;
		tap.OnTap += t => seen = t;
		// With tapCount 2, a one-tap call is refused. RaiseTap returns false, and neither the
		// event nor the message fires.
		Assert.False(tap.RaiseTap(1, new Vector2(5, 6), 1));
		Assert.Null(seen);
		Assert.Empty(target.Got);
		// The right count returns true, stores the finger index, passes the component itself to
		// OnTap and sends OnTap to the message target.
		Assert.True(tap.RaiseTap(1, new Vector2(5, 6), 2));
		Assert.Same(tap, seen);
		Assert.Equal(1, tap.FingerIndex);
		Assert.Equal(new[] { "OnTap" }, target.Got);
	}

	[Fact]
	public void TBLongPressRaisesEventAndSendsMessage()
	{
		new TestGame();
		var go = new GameObject("Press");
		var rx = go.AddComponent<GestureReceiver>();
		var press = go.AddComponent<TBLongPress>();
		TBLongPress seen = null;
		press.OnLongPress += p => seen = p;
		// No message target is set, yet the receiver on the same object gets OnLongPress.
		Assert.True(press.RaiseLongPress(0, new Vector2(3, 4)));
		Assert.Same(press, seen);
		Assert.Equal(new Vector2(3, 4), press.FingerPos);
		Assert.Equal(new[] { "OnLongPress" }, rx.Got);
	}

	[Fact]
	public void MoveToFingerGoesToWorldPointUnderFingerWhileEnabled()
	{
		new TestGame();
		// Tagged MainCamera so that it is the camera Camera.main returns.
		var camGo = new GameObject("Camera") { tag = "MainCamera" };
		Camera cam = camGo.AddComponent<Camera>();
		camGo.transform.position = new Vector3(1, 1, -10);
		var mover = new GameObject("Mover");
		mover.transform.position = new Vector3(0, 0, 5);
		mover.AddComponent<MoveToFinger>();
		Vector2 finger = new Vector2(Screen.width / 2f + 50, Screen.height / 2f + 100);
		FingerGestures.RaiseFingerDown(0, finger);
		// The camera is at z -10 and the mover at z 5, so the mover is 15 units deep. The expected
		// spot is the finger's screen point cast to that depth.
		Vector3 under = cam.ScreenToWorldPoint(new Vector3(finger.x, finger.y, 15));
		Assert.Equal(under, mover.transform.position);
		// An inactive mover ignores a later finger-down and stays where it was.
		mover.SetActive(false);
		FingerGestures.RaiseFingerDown(0, Vector2.zero);
		Assert.Equal(under, mover.transform.position);
	}

	[Fact]
	public void ChangeNameCollideRenamesItsObject()
	{
		new TestGame();
		var go = new GameObject("Car");
		go.AddComponent<ChangeNameCollide>().ChangeMyName("Car2");
		Assert.Equal("Car2", go.name);
	}
}
