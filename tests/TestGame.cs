/*
 * Runs one game per test in its own temp save folder, seeded with PlayerPrefs, while Console
 * output is captured into a string. Tests drive it through Send, Click, Tap and the talk loops,
 * and each of these ends in Wait, which fails the test as soon as EngineHost has logged an error.
 * Restart quits and rebuilds the host on the same folder, and Dispose undoes everything.
 */
using System;
using System.IO;
using System.Linq;
using MyLibrary;
using UnityEngine;
using Xunit;

//エンジンは静的なので並べて走らせない
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A game started as the example starts it, on a fresh save folder (optionally with saved progress),
// with what the stand-ins print captured. Fails the test on any engine error.
public sealed class TestGame : IDisposable {

	/// <summary>
	/// A new Guid per instance keeps save folders apart between tests; Dispose deletes it
	/// recursively.
	/// </summary>
	public readonly string sDir = Path.Combine(Path.GetTempPath(), "tapgame-" + Guid.NewGuid().ToString("N"));
	public GameHost host;
	readonly StringWriter swOut = new StringWriter();
	/// <summary>
	/// Read before the constructor redirects Console, so Dispose can put the earlier writer back.
	/// </summary>
	readonly TextWriter twConsole = Console.Out;

	/// <summary>
	/// Defaults are no debug mode and an 8-second start wait.
	/// </summary>
	public TestGame(params (string, object)[] aPrefs) : this(false, 8f, aPrefs) { }

	public TestGame(bool bDebug, float fStartWait, params (string sKey, object value)[] aPrefs){
		// Prefs are written and saved before GameHost is built, so they are in place when it
		// starts.
		Console.SetOut(swOut);
		Application.persistentDataPath = sDir;
		foreach(var p in aPrefs){
			// Values that are neither int nor string[] are cast to string, so any other type
			// throws InvalidCastException.
			if(p.value is int i) PlayerPrefs.SetInt(p.sKey, i);
			else if(p.value is string[] a) PlayerPrefsX.SetStringArray(p.sKey, a);
			else PlayerPrefs.SetString(p.sKey, (string)p.value);
		}
		PlayerPrefs.Save();
		host = new GameHost(sDir, bDebug);
		Wait(fStartWait);
	}

	//チュートリアル後、セクションsまで進んだセーブ(パーツはそこまでの1番)
	public static (string, object)[] Section(int s, params (string, object)[] aMore){
		// For example, Section(2) sets iSkinChangeFlg, iPartsNo1 and iPartsNo2 to 1 and
		// iPersonality and iPartsNo3 to iPartsNo6 to 0; iPartsNo6 turns on at section 5, with
		// iPartsNo5.
		var a = new (string, object)[] {
			("iOPShowFlg", 1), ("iTutorialEndFlg", 1), ("iNowSection", s), ("iSkinChangeFlg", s >= 1 ? 1 : 0),
			("iPersonality", s >= 3 ? 1 : 0), ("iPartsNo1", s >= 1 ? 1 : 0), ("iPartsNo2", s >= 2 ? 1 : 0),
			("iPartsNo3", s >= 3 ? 1 : 0), ("iPartsNo4", s >= 4 ? 1 : 0), ("iPartsNo5", s >= 5 ? 1 : 0), ("iPartsNo6", s >= 5 ? 1 : 0),
		};
		// The extra pairs come after the defaults, and the constructor writes in order, so a
		// repeated key takes its later value.
		return a.Concat(aMore).ToArray();
	}

	/// <summary>
	/// The component is looked up on each call, so after Restart these getters return the new
	/// host's objects.
	/// </summary>
	public GameManager gm { get { return host.goGame.GetComponent<GameManager>(); } }
	public GameDataMng gDM { get { return host.goGame.GetComponent<GameDataMng>(); } }
	public TalkingFrameManager tfm { get { return host.goGame.GetComponent<TalkingFrameManager>(); } }
	public AudioManager audio { get { return AudioManager.instance; } }
	public string Output { get { return swOut.ToString(); } }

	public bool Shown(string sPath){ return host.Find(sPath) != null; }
	/// <summary>
	/// Null when nothing is at the path or it has no UILabel.
	/// </summary>
	public string Label(string sPath){ return host.Find(sPath) is GameObject go && go.TryGetComponent(out UILabel uil) ? uil.text : null; }
	public UISprite Sprite(string sPath){ return host.Find(sPath) is GameObject go && go.TryGetComponent(out UISprite uis) ? uis : null; }
	public T Component<T>(string sPath) where T : Component { return host.Find(sPath).TryGetComponent(out T c) ? c : null; }
	public string Footer { get { return Label("FooterSerif/Text"); } }
	public string Counter { get { return Label("TotalCounter/Number"); } }

	//エンジンのエラーはその場で失敗にする
	public void Wait(float f){
		host.Wait(f);
		Assert.Empty(EngineHost.lErrors);
	}
	public void Send(string sFunction, int iArgument = 0, float fWait = 0.5f){
		host.Send(sFunction, iArgument);
		Wait(fWait);
	}
	public void Click(string sPath, float fWait = 0.5f){
		Assert.True(host.Click(sPath), "no button at " + sPath);
		Wait(fWait);
	}
	public void Tap(int iItem, int iTimes){
		// Each tap is a separate Send that waits 0.1 seconds.
		for(int i = 0; i < iTimes; i++) Send("itemTap", iItem, 0.1f);
	}

	//イベントの会話を送る
	public void TalkUntil(Func<bool> done, string sFunction = "FrameTap", float fWait = 1f){
		// Stops after 20 sends, and the assert fails if the condition is still false.
		for(int i = 0; i < 20 && !done(); i++) Send(sFunction, 0, fWait);
		Assert.True(done(), "the talk did not get there");
	}
	//フッターが出ている時だけ押す
	public void ClickFooterUntil(Func<bool> done, float fWait){
		for(int i = 0; i < 30 && !done(); i++){
			// A failed click means no footer button is shown, so it only waits 0.5 seconds and
			// tries again, up to 30 times.
			Wait(host.Click("FooterSerif/FooterBtn") ? fWait : 0.5f);
		}
		Assert.True(done(), "the talk did not get there");
	}

	public void Restart(){
		// The new host uses the same sDir, so the saved progress carries over.
		EngineHost.Quit();
		host = new GameHost(sDir);
		Wait(8);
	}

	public void Dispose(){
		Console.SetOut(twConsole);
		// The errors are copied before Reset clears them, and the assert comes last so the console
		// and folder are restored even when it fails.
		string[] aErrors = EngineHost.lErrors.ToArray();
		EngineHost.Reset();
		Directory.Delete(sDir, true);
		Assert.Empty(aErrors);
	}
}
