/*
 * Runs the game without a player. The constructor resets the engine host and points saved prefs at
 * the given folder. It then registers the two scene builders, loads MainScene and steps the engine
 * once. BuildMainScene wires GameManager's components and prefab references, and adds the debug
 * buttons in debug mode. BuildOpenningScene marks the opening as seen and goes on to MainScene.
 * Send and Click deliver presses inside an engine step, Wait runs the clock, and Find and Show
 * read the visible tree under UIPanel.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

// The host's part of the Unity player: builds MainScene as the scene's inspector would, stands in for
// OpenningScene (not in this code), and delivers taps and button presses. The tests use it too.
public class GameHost {

	public GameObject goUIPanel;
	public GameObject goGame;
	readonly bool bDebugFlg;
	/// <summary>
	/// This is an off-screen button that Send reuses. It is made as a root object outside UIPanel,
	/// so Find and Show never reach it.
	/// </summary>
	AppButtonManager abmSend;

	public GameHost(string sSaveDir, bool bDebug = false){
		bDebugFlg = bDebug;
		EngineHost.Reset();
		Directory.CreateDirectory(sSaveDir);
		// Saved prefs are read from and written to persistentDataPath, so each host folder keeps
		// its own PlayerPrefs.json.
		Application.persistentDataPath = Path.GetFullPath(sSaveDir);
		EngineHost.RegisterScene("MainScene", BuildMainScene);
		EngineHost.RegisterScene("OpenningScene", BuildOpenningScene);
		Application.LoadLevel("MainScene");
		EngineHost.Step();
	}

	void BuildMainScene(){
		goUIPanel = new GameObject("UIPanel");
		goGame = new GameObject("GameManager");
		goGame.SetActive(false);
		goGame.AddComponent<GameSettingMng>();
		goGame.AddComponent<GameStatusMng>();
		GameManager gm = goGame.AddComponent<GameManager>();
		GameDataMng gdm = goGame.AddComponent<GameDataMng>();
		goGame.AddComponent<FeverTimeManager>();
		goGame.AddComponent<TalkingFrameManager>();

		GameObject goAMRU = new GameObject("AdfurikunMovieRewardUtility");
		goAMRU.transform.parent = goGame.transform;
		goAMRU.SetActive(false);
		gm.aur = goAMRU.AddComponent<AdfurikunMovieRewardUtility>();

		gm.goUIPanel = goUIPanel;
		gm.goTapEffect = Resources.Load("Prefabs/Common/Effect/TapEffect") as GameObject;
		gm.goAddMobNo = Resources.Load("Prefabs/GameSecne/AddMobNo") as GameObject;
		if(bDebugFlg){
			gm.bDebugFlg = true;
			gm.goDebugBtn = new GameObject("DebugBtn");
			gm.goDebugBtn.transform.parent = goUIPanel.transform;
			// The debug buttons start hidden under an inactive DebugBtn, and Find skips inactive
			// objects, so paths to them give null until DebugBtn is shown.
			gm.goDebugBtn.SetActive(false);
			Button(gm.goDebugBtn, "SkipToAccessory", "skipToAccesarry");
			Button(gm.goDebugBtn, "SkipToChange", "skipToChange");
			Button(gm.goDebugBtn, "DressUpRel", "dressUpRel");
			Button(gm.goDebugBtn, "AllReset", "allResetPrefs");
			// The reset button hangs straight under UIPanel and stays visible. Its sprite name
			// makes it appear as "[Button_Plus]" in Show's output.
			gdm.goResetBtn = Button(goUIPanel, "ResetFlgBtn", "changeResetFlg");
			gdm.goResetBtn.AddComponent<UISprite>().spriteName = "Button_Plus";
		}
		//sendで押すボタン(画面外)
		abmSend = new GameObject("HostButton").AddComponent<AppButtonManager>();
		goGame.SetActive(true);
	}

	static GameObject Button(GameObject goParent, string sName, string sFunction){
		GameObject go = new GameObject(sName);
		go.transform.parent = goParent.transform;
		go.AddComponent<GameButtonManager>().functionName = sFunction;
		return go;
	}

	//オープニングの代わり: 見たことにしてMainSceneへ
	void BuildOpenningScene(){
		// This is saved at once, so the value reaches PlayerPrefs.json before MainScene loads.
		PlayerPrefs.SetInt("iOPShowFlg", 1);
		PlayerPrefs.Save();
		Application.LoadLevel("MainScene");
	}

	public void Wait(float fSeconds){
		EngineHost.Run(fSeconds);
	}

	//プレハブのボタンと同じく送る
	public void Send(string sFunction, int iArgument = 0){
		// The press runs inside an engine step. The single shared button gets the name and
		// argument overwritten on every call before OnClick is sent. AppButtonManager forwards it
		// to GameManager only while BtnActController.MsButtonFlg is true.
		EngineHost.Step(() => {
			abmSend.functionName = sFunction;
			abmSend.intArgument = iArgument;
			abmSend.gameObject.SendMessage("OnClick");
		});
	}

	public bool Click(string sPath){
		GameObject go = Find(sPath);
		// Returns false and sends nothing when the path reaches no visible object or the object
		// has no AppButtonManager. TryGetComponent never creates one, even on a placeholder.
		if(go == null || !go.TryGetComponent(out AppButtonManager abm)) return false;
		EngineHost.Step(() => go.SendMessage("OnClick"));
		return true;
	}

	//UIパネル下の表示中のオブジェクト(作らずに探す)
	public GameObject Find(string sPath){
		Transform tr = goUIPanel.transform;
		// Each '/'-separated name must match an active direct child. For example, "A/B" is B under
		// A under UIPanel. An empty path gives null unless UIPanel has an active child with an
		// empty name.
		foreach(string sName in sPath.Split('/')){
			Transform trFound = null;
			foreach(Transform trChild in tr){
				// There is no break, so when several active children share a name, the last one
				// wins.
				if(trChild.name == sName && trChild.gameObject.activeSelf) trFound = trChild;
			}
			if(trFound == null) return null;
			tr = trFound;
		}
		return tr.gameObject;
	}

	public string Show(){
		var sb = new StringBuilder();
		Show(goUIPanel.transform, 0, sb);
		return sb.ToString();
	}

	static void Show(Transform tr, int iDepth, StringBuilder sb){
		// Each level indents two more spaces; for example, a grandchild of UIPanel starts with
		// four spaces.
		sb.Append(' ', iDepth * 2).Append(tr.name);
		// A sprite name is written only for an enabled sprite that has one. Label newlines become
		// a literal \n, so each object stays on one line.
		if(tr.gameObject.TryGetComponent(out UISprite uis) && uis.enabled && !string.IsNullOrEmpty(uis.spriteName)) sb.Append(" [").Append(uis.spriteName).Append(']');
		if(tr.gameObject.TryGetComponent(out UILabel uil) && !string.IsNullOrEmpty(uil.text)) sb.Append(" \"").Append(uil.text.Replace("\n", "\\n")).Append('"');
		sb.Append('\n');
		foreach(Transform trChild in tr){
			// Inactive children are left out with their whole subtrees, matching what Find can
			// reach.
			if(trChild.gameObject.activeSelf) Show(trChild, iDepth + 1, sb);
		}
	}
}
