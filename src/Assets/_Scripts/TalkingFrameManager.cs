/*
 * Loads dialogue tables from CSV text assets under Resources and drives the character's speech
 * bubble, voice playback and facial sprites for item taps, scripted events and the ending. Each
 * load method unloads the previous asset, loads a path built from game state and parses it with
 * CSVLoad into a row-by-column string table. The tap handlers (StartTalking, FrameTap, EDFrameTap,
 * EDTxtFrameTap) read one row per call and apply its columns: text to the bubble label, a voice
 * clip, sprite suffixes for eyelids, eyebrows, mouth, arm, sweat and tears, and flags for shakes,
 * illustrations and the end of the script. Voice playback is gated by bVoiceOKFlg, which playVoice
 * clears and a delayed voiceFlgOn reopens. A row cursor is shared between FrameTap and EDFrameTap,
 * and EndMark carries the end marker of the last row shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MyLibrary;
using MyEnumDefine;
using System.Linq;
using System.Text.RegularExpressions;
using System;

public class TalkingFrameManager : MonoBehaviour
{
	protected GameManager gameManagerObj;

	[System.NonSerialized]
	public GameObject goFaceDefalut1;
	[System.NonSerialized]
	public UISprite uisFaceDefalut1;

	[System.NonSerialized]
	public GameObject goSerif;
	[System.NonSerialized]
	public GameButtonManager gbmSerif;
	[System.NonSerialized]
	public UISprite uisSerif;	//吹き出しのファイル

	[System.NonSerialized]
	public GameObject goSerifED;	//エンディングのセリフテキストのファイル

	[System.NonSerialized]
	public GameObject goEDBtn;
	[System.NonSerialized]
	public GameButtonManager gbmEDBtn;
	[System.NonSerialized]
	public AppButtonManager APM;
	string sTmpFileName;
	private bool bCommonTalkFlg = false;

	[System.NonSerialized]
	public TextAsset csvFileItemTapVoice;	//各担当キャラごとのしゃべるボイスのファイル
	[System.NonSerialized]
	public TextAsset csvEDVoice;
	[System.NonSerialized]
	public TextAsset csvEventVoice;
	[System.NonSerialized]
	public TextAsset csvCommonVoice;
	[System.NonSerialized]
	public TextAsset csvItem;
	[System.NonSerialized]
	public TextAsset csvCompRoom1;
	[System.NonSerialized]
	public TextAsset csvCompRoom2;
	[System.NonSerialized]
	public TextAsset csvDressUps;

	[SerializeField]
	private TextAsset csvOPVoice;	//OPのボイスファイル

	/// <summary>
	/// Length in seconds of the last clip looked up by playVoice; it sets when the voice gate
	/// reopens.
	/// </summary>
	[System.NonSerialized]
	public float fVoiceLength;

	/// <summary>
	/// Each table is indexed [row, column] as produced by SplitCsvGrid, so the last line and last
	/// field of every source line are not in it.
	/// </summary>
	public string[,] stLoadTextItemTapVoice;
	public string[,] stLoadTextEDVoice;
	public string[,] stLoadTextEventVoice;
	public string[,] stLoadTextOPVoice;
	public string[,] stLoadTextCommonVoice;
	public string[,] stLoadTextItem;
	public string[,] stLoadTextCompRoom1;
	public string[,] stLoadTextCompRoom2;	//1ページの最小枚数以下に関しては+1して表示
	public string[,] stLoadTextDressUp;


	[System.NonSerialized]
	public GameObject goTextField;	//吹き出しのテキスト
	[System.NonSerialized]
	public UILabel uLbTextField;

	/// <summary>
	/// Only setTmpTextIndex writes this, and only for the "ItemTapVoice" file type; ReturnTextIndex
	/// reads it back.
	/// </summary>
	int TempTextIndexItemTapVoice = 0;
	int TempTextIndex = 0;

	bool boTalkFlg = false;

	private bool isEyeChangeing = false;
	private bool isMouthChangeing = false;

	string sEndStr;

	/// <summary>
	/// Serializable so a list of characters can be edited in the Inspector; goObject and
	/// TempPostion are runtime-only and not saved.
	/// </summary>
	[System.Serializable]
	public class ClassCharaSetting
	{
		public string CharaName;
		public string ResPath = "Prefabs/Chara/";
		[System.NonSerialized]
		public GameObject goObject;
		[System.NonSerialized]
		public string TempPostion = "NoStand";
		/// <summary>
		/// Destroys the spawned character object, drops the reference, then asks Unity to unload
		/// assets that no longer have references.
		/// </summary>
		public void goObjectDelete()
		{
			Destroy(goObject);
			goObject = null;
			Resources.UnloadUnusedAssets();
		}
	}

	/// <summary>
	/// Voice gate: true means a new voice may start. playVoice sets it false, and voiceFlgOn sets
	/// it back after the clip length plus a delay.
	/// </summary>
	[System.NonSerialized]
	public bool bVoiceOKFlg = true;

	/// <summary>
	/// Row cursor into the event table (FrameTap) and the ending table (EDFrameTap); row 0 is shown
	/// by StartTalkingEvent, so taps begin at row 1.
	/// </summary>
	int iStartIndex = 1;
	string tmpTextType = string.Empty;
	float fDelayTime = 1f;

	/// <summary>
	/// End-marker cell of the last row shown; when it equals "End", the next tap closes the script
	/// instead of reading another row.
	/// </summary>
	[System.NonSerialized]
	public string EndMark = string.Empty;

	/// <summary>
	/// Separate row cursor for EDTxtFrameTap, starting at 1 so row 0 serves as the "previous row"
	/// for the first comparison.
	/// </summary>
	int iEDTextIndex = 1;
	#region プロパティ
	public bool SetGetTalkFlg
	{
		get { return boTalkFlg; }
		set { boTalkFlg = value; }
	}
	#endregion
	/// <summary>
	/// Destroys the speech-bubble instance this component created, so it does not outlive the
	/// manager.
	/// </summary>
	void OnDestroy()
	{
		Destroy(goSerif);
		goSerif = null;
	}

	void Awake()
	{
		gameManagerObj = gameObject.GetComponent<GameManager>();
		// The OP table is parsed only when the Inspector assigned a file; otherwise
		// stLoadTextOPVoice stays null.
		if (null != csvOPVoice)
		{
			stLoadTextOPVoice = CSVLoad(csvOPVoice);
		}
		InitVariableSet();
	}

	void Start()
	{
		// Item-tap lines are preloaded only after the tutorial flag is 1 and for a section
		// strictly between 0 and iSectionNum; other sections load their tables elsewhere.
		if (gameManagerObj && gameManagerObj.gDM.iTutorialEndFlg == 1
			&& gameManagerObj.gDM.iNowSection > 0 && gameManagerObj.gDM.iNowSection < gameManagerObj.gSEM.iSectionNum)	//ゲームスタート時
		{
			loadItemTapCSV();
		}
	}
	public void loadItemTapCSV()
	{
		// The previous asset is released before the reload so repeated section changes do not keep
		// old CSV text in memory.
		Resources.UnloadAsset(csvFileItemTapVoice);
		csvFileItemTapVoice = null;

		// Path choice example with personality 2: section 1 loads "CSV/ItemTap0_1", section 5
		// loads "CSV/ItemTap2_5", and if iSectionNum is 7 then section 6 loads "CSV/ItemTap2_5",
		// reusing the previous section's lines.
		if (gameManagerObj.gDM.iNowSection <= 2)	//チュートリアルの時　1と2の会話は必ずさくらとなる
		{
			csvFileItemTapVoice = Resources.Load("CSV/ItemTap0_" + gameManagerObj.gDM.iNowSection) as TextAsset;
		}
		else if (gameManagerObj.gDM.iNowSection == gameManagerObj.gSEM.iSectionNum - 1)	//作る前　作る前のキャラのセリフを呼び込む
		{
			csvFileItemTapVoice = Resources.Load("CSV/ItemTap" + gameManagerObj.gDM.iPersonality + "_" + (gameManagerObj.gDM.iNowSection - 1)) as TextAsset;
		}
		else
		{
			csvFileItemTapVoice = Resources.Load("CSV/ItemTap" + gameManagerObj.gDM.iPersonality + "_" + gameManagerObj.gDM.iNowSection) as TextAsset;
		}
		stLoadTextItemTapVoice = CSVLoad(csvFileItemTapVoice);
	}

	/// <summary>
	/// The event script file depends only on the current section number, for example section 6
	/// reads "CSV/Event/Event6".
	/// </summary>
	public void loadEventCSV()
	{
		Resources.UnloadAsset(csvEventVoice);
		csvEventVoice = null;

		string sCSVSwitch = string.Empty;
		sCSVSwitch = "CSV/Event/Event" + gameManagerObj.gDM.iNowSection;	//セクションで決まる
		csvEventVoice = Resources.Load(sCSVSwitch) as TextAsset;
		stLoadTextEventVoice = CSVLoad(csvEventVoice);
	}

	/// <summary>
	/// fileName is appended straight after "CSV" with no separator added, so the caller supplies
	/// the leading '/'.
	/// </summary>
	public void loadCSV(string fileName)
	{
		Resources.UnloadAsset(csvCommonVoice);
		csvCommonVoice = null;

		csvCommonVoice = Resources.Load("CSV" + fileName) as TextAsset;
		stLoadTextCommonVoice = CSVLoad(csvCommonVoice);
	}

	/// <summary>
	/// Loads "CSV/Item/Item" plus the given number into stLoadTextItem, replacing any table loaded
	/// before.
	/// </summary>
	public void loadItemCSV(int iItemNo)	//完成した衣装の件数によって変わる
	{
		Resources.UnloadAsset(csvItem);
		csvItem = null;

		csvItem = Resources.Load("CSV/Item/Item" + iItemNo) as TextAsset;
		stLoadTextItem = CSVLoad(csvItem);
	}

	public void loadDressUpCSV(int iCSVNo)
	{
		Resources.UnloadAsset(csvDressUps);
		csvDressUps = null;
		csvDressUps = Resources.Load("CSV/DressUp/DressUp" + iCSVNo) as TextAsset;
		stLoadTextDressUp = CSVLoad(csvDressUps);
	}

	/// <summary>
	/// Picks a random row of the dress-up table and plays the clip named in column 0 under
	/// "ItemTap/"; an empty table returns before Random.Range.
	/// </summary>
	public void dressUpTap()
	{
		if (stLoadTextDressUp.GetLength(0) <= 0) return;
		int iRandom = UnityEngine.Random.Range(0, stLoadTextDressUp.GetLength(0));
		playVoice("ItemTap/" + stLoadTextDressUp[iRandom, 0]);
	}


	/// <summary>
	/// 作ったもののCSV読み込み
	/// </summary>
	/// <param name="iMaxPageParts">作った枚数＋3</param>
	public void loadCompRoomCSV(int iMaxPageParts)
	{
		// Example: iMaxPageParts 5 loads Item4 into the first table and, since 5 is at most 8,
		// Item5 into the second; iMaxPageParts 10 loads only Item9 and leaves the second table as
		// it was.
		Resources.UnloadAsset(csvCompRoom1);
		csvCompRoom1 = null;

		csvCompRoom1 = Resources.Load("CSV/Item/Item" + (iMaxPageParts - 1)) as TextAsset;
		stLoadTextCompRoom1 = CSVLoad(csvCompRoom1);
		if (iMaxPageParts <= 8)    //最小枚数以下＝ページ数が1
		{
			Resources.UnloadAsset(csvCompRoom2);
			csvCompRoom2 = null;
			csvCompRoom2 = Resources.Load("CSV/Item/Item" + iMaxPageParts) as TextAsset;  //2枚目のリストのみ
			stLoadTextCompRoom2 = CSVLoad(csvCompRoom2);
		}
	}

	/// <summary>
	/// Shows column 0 of the given row of the common table in the bubble; the row must exist in the
	/// loaded table.
	/// </summary>
	public void commonTextChange(int iTextIndex)
	{
		ViewText(stLoadTextCommonVoice[iTextIndex, 0]);
	}

	/// <summary>
	/// Records a starting row and marks talking as active; no text is shown here.
	/// </summary>
	public void StartOp(int TextIndex)
	{
		TempTextIndex = TextIndex;
		SetGetTalkFlg = true;
	}

	/// <summary>
	/// Does nothing while the gate is closed, so overlapping calls are dropped rather than queued.
	/// </summary>
	public void playVoice(string voiceFileName, float fDelayPlusTime = 1f )
	{
		if (bVoiceOKFlg)
		{
			bVoiceOKFlg = false;
			if (gameManagerObj.gDM.bSoundFlg)
			{
				AudioManager.instance._VOICE_Play(voiceFileName);
			}
			// The length is looked up even when sound is off, so the gate still stays closed for
			// the clip's duration when muted.
			fVoiceLength = AudioManager.instance._VOICE_ReturnAudioLength(voiceFileName);
			// Any pending reopen is cancelled so only one timer exists; with a 2.5 s clip and the
			// default delay of 1, the gate reopens 3.5 s later.
			if (IsInvoking("voiceFlgOn"))
			{
				CancelInvoke("voiceFlgOn");
			}
			Invoke("voiceFlgOn", fVoiceLength + fDelayPlusTime);
		}
	}

	/// <summary>
	/// Called by Invoke from playVoice; it clears all voice sources, unloads unused assets and
	/// reopens the gate.
	/// </summary>
	public void voiceFlgOn()
	{
		AudioManager.instance._VOICE_DestroyALL();
		Resources.UnloadUnusedAssets();
		bVoiceOKFlg = true;
	}

	//アイテムをタップした時のリアクション
	public void StartTalking(string voiceType)
	{
		// Returns while a voice is still gating, so a tap during playback shows no new line.
		if (!bVoiceOKFlg) return;
		SetGetTalkFlg = true;
		int iTextIndex = 0;
		string sText = string.Empty;
		float fTextDisplayTime = 0;
		float fOKTexTime = 1f;

		string sVoiceFileName = string.Empty;
		// Item-tap rows: column 0 is the clip name, columns 1 to 6 and 8 drive faceChange, and
		// column 7 is the bubble text.
		iTextIndex = UnityEngine.Random.Range(0, stLoadTextItemTapVoice.GetLength(0));

		sText = stLoadTextItemTapVoice[iTextIndex, 7];

		sVoiceFileName = "ItemTap/" + stLoadTextItemTapVoice[iTextIndex, 0];

		if(PlayerPrefs.GetInt("iSkinChangeFlg",0) == 1)
		{
			faceChange(stLoadTextItemTapVoice, iTextIndex);
		}
		// The extra 3 s delay keeps the gate closed longer than the bubble (clip length plus 1 s),
		// so a new tap cannot start while the old line is still fading.
		playVoice(sVoiceFileName,3f);
		fTextDisplayTime = AudioManager.instance._VOICE_ReturnAudioLength(sVoiceFileName);

		// The bubble prefab is created only when neither the text object nor the bubble exists;
		// otherwise the existing bubble is reactivated.
		if (!goTextField && !goSerif) goSerif = MyLibrary.MyMethod._ObjectInstanceStartRetrun("Prefabs/GameSecne/Serif", gameManagerObj.goUIPanel.transform);
		else goSerif.SetActive(true);

		goTextField = goSerif.transform.FindChild("Text").gameObject;
		uLbTextField = null != goTextField ? goTextField.GetComponent("UILabel") as UILabel : null;

		ViewText(sText);
		// Bubble hiding and the face reset are both scheduled for clip length plus 1 s, so the
		// expression returns to default as the text disappears.
		Invoke("hideSerif", fTextDisplayTime + fOKTexTime);

		if (PlayerPrefs.GetInt("iSkinChangeFlg",0) == 1)
		{
			Invoke("faceDefault", fTextDisplayTime + fOKTexTime);
		}
	}

	/// <summary>
	/// Shows row 0 of the event table at once and clears EndMark, so the first FrameTap reads row
	/// 1.
	/// </summary>
	public void StartTalkingEvent()
	{
		EndMark = string.Empty;
		ViewText(stLoadTextEventVoice[0, 0]);
		iStartIndex = 1;
	}

	/// <summary>
	/// Applies one table row to the face: columns 1–3 are sprite suffixes for eyelids, eyebrows and
	/// mouth, for example "3" in column 3 selects "face_mouth3".
	/// </summary>
	public void faceChange(string[,] stLoadArray, int TextIndex)
	{
		gameManagerObj.uisMabuta.spriteName = "face_mabuta" + stLoadArray[TextIndex, 1];
		gameManagerObj.uisEyebrows.spriteName = "face_eyebrows" + stLoadArray[TextIndex, 2];
		gameManagerObj.uisMouth.spriteName = "face_mouth" + stLoadArray[TextIndex, 3];

		// Sweat fades in only for "1"; any other value fades it out over 0.5 s.
		if (stLoadArray[TextIndex, 4] == "1")
		{
			gameManagerObj.goSweat.SetActive(true);
			TweenAlpha.Begin(gameManagerObj.goSweat, 0.5f, 1);
		}
		else
		{
			TweenAlpha.Begin(gameManagerObj.goSweat, 0.5f, 0);
		}

		// Any tear value other than "0" selects a tear sprite by suffix and fades it in.
		if (stLoadArray[TextIndex, 5] != "0")
		{
			gameManagerObj.goTear.SetActive(true);
			gameManagerObj.uisTear.spriteName = "face_tear" + stLoadArray[TextIndex, 5];
			TweenAlpha.Begin(gameManagerObj.goTear, 0.5f, 1);
		}
		else
		{
			TweenAlpha.Begin(gameManagerObj.goTear, 0.5f, 0);
		}

		if (gameManagerObj.bArmChangeFlg)
		{
			gameManagerObj.uisArmRight.enabled = true;
			gameManagerObj.uisArmRight.spriteName = "arm" + stLoadArray[TextIndex, 6];
		}

		// Column 8 is optional: the break overlay is applied only when the table has more than 8
		// columns and the cell is not empty.
		if (stLoadArray.GetLength(1) > 8 && stLoadArray[TextIndex, 8].Length > 0)
		{
			gameManagerObj.goHason.SetActive(true);
			gameManagerObj.uisHason.spriteName = "face_break" + stLoadArray[TextIndex, 8];
		}
	}

	/// <summary>
	/// Restores the default expression for the current personality, updating both the eyelid sprite
	/// and the eyelid animation prefix so blinking uses the same default.
	/// </summary>
	public void faceDefault()
	{
		DebugLogger.Log("faceDefault   :::::::::::::::");
		switch (gameManagerObj.gDM.iPersonality)
		{
			case 1:
				gameManagerObj.uisMabuta.spriteName = gameManagerObj.defaultMabuta1;
				gameManagerObj.uisaMabuta.namePrefix = gameManagerObj.defaultMabuta1;
				gameManagerObj.uisMouth.spriteName = "face_mouth1";
				gameManagerObj.uisEyebrows.spriteName = "face_eyebrows1";
				if (gameManagerObj.bArmChangeFlg)
				{
					gameManagerObj.uisArmRight.spriteName = "arm4";
				}
				break;
			case 2:
				gameManagerObj.uisMabuta.spriteName = gameManagerObj.defaultMabuta2;
				gameManagerObj.uisaMabuta.namePrefix = gameManagerObj.defaultMabuta2;
				gameManagerObj.uisMouth.spriteName = "face_mouth6";
				gameManagerObj.uisEyebrows.spriteName = "face_eyebrows1";
				if (gameManagerObj.bArmChangeFlg)
				{
					gameManagerObj.uisArmRight.spriteName = "arm3";
				}
				break;
			case 3:
				gameManagerObj.uisMabuta.spriteName = gameManagerObj.defaultMabuta3;
				gameManagerObj.uisaMabuta.namePrefix = gameManagerObj.defaultMabuta3;
				gameManagerObj.uisMouth.spriteName = "face_mouth7";
				gameManagerObj.uisEyebrows.spriteName = "face_eyebrows2";
				if (gameManagerObj.bArmChangeFlg)
				{
					gameManagerObj.uisArmRight.spriteName = "arm2";
				}
				break;
			// Any personality other than 1–3 uses a section-dependent eyelid: "face_mabuta8" in
			// section 1 and "face_mabuta6" otherwise.
			default:
				if (gameManagerObj.gDM.iNowSection == 1)
				{
					gameManagerObj.uisMabuta.spriteName = "face_mabuta8";
					gameManagerObj.uisaMabuta.namePrefix = "face_mabuta8";
					gameManagerObj.uisMouth.spriteName = "face_mouth1";
					gameManagerObj.uisEyebrows.spriteName = "face_eyebrows2";
					if (gameManagerObj.bArmChangeFlg)
					{
						gameManagerObj.uisArmRight.spriteName = "arm2";
					}
				}
				else
				{
					gameManagerObj.uisMabuta.spriteName = "face_mabuta6";
					gameManagerObj.uisaMabuta.namePrefix = "face_mabuta6";
					gameManagerObj.uisMouth.spriteName = "face_mouth1";
					gameManagerObj.uisEyebrows.spriteName = "face_eyebrows2";
					if (gameManagerObj.bArmChangeFlg)
					{
						gameManagerObj.uisArmRight.spriteName = "arm2";
					}
				}
				break;
		}

		if (gameManagerObj.goSweat)
		{
			TweenAlpha.Begin(gameManagerObj.goSweat, 0.5f, 0);
		}
		if (gameManagerObj.goTear)
		{
			TweenAlpha.Begin(gameManagerObj.goTear, 0.5f, 0);
		}
	}

	/// <summary>
	/// Hides the bubble and, after section 2, sets the game manager's bMabatakiFlg.
	/// </summary>
	public void hideSerif()
	{
		if (goSerif)
		{
			goSerif.SetActive(false);
		}
		if (gameManagerObj.gDM.iNowSection > 2 )
		{
			gameManagerObj.bMabatakiFlg = true;
		}

	}

	//セリフ用Prefab読み込み
	protected void callSerif(string loadPrefab)
	{
		// Creates the bubble once and caches its sprite; later calls only reactivate it. The
		// argument does not affect which prefab is used.
		if (!goSerif)
		{
			goSerif = MyLibrary.MyMethod._ObjectInstanceStartRetrun("Prefabs/GameSecne/Serif", gameManagerObj.goUIPanel.transform);
			uisSerif = goSerif.GetComponent("UISprite") as UISprite;
		}
		else
		{
			goSerif.SetActive(true);
		}
	}

	/// <summary>
	/// Creates the footer bubble and looks up its button and dummy collider only on first use;
	/// afterwards it is just reactivated.
	/// </summary>
	public void baseSerifProgress()
	{
		if (!gameManagerObj.goSerifFotter)
		{
			gameManagerObj.goSerifFotter = MyLibrary.MyMethod._ObjectInstanceStartRetrun("Prefabs/GameSecne/FooterSerif", gameManagerObj.goUIPanel.transform);
			gameManagerObj.goSerifFotterBtn = gameManagerObj.goSerifFotter.transform.FindChild("FooterBtn").gameObject;
			gameManagerObj.gbmSerifFotter = gameManagerObj.goSerifFotterBtn.GetComponent("GameButtonManager") as GameButtonManager;
			gameManagerObj.goDummyCollider = gameManagerObj.goSerifFotter.transform.FindChild("dummyCollider").gameObject;
		}
		else
		{
			gameManagerObj.goSerifFotter.SetActive(true);
		}
		// The footer button's integer argument grows by one on every call, so it counts how many
		// times the footer has been brought up.
		gameManagerObj.gbmSerifFotter.intArgument += 1;

		callSerif("Serif");
	}
	/// <summary>
	/// 製作完了後に会話を終了する際
	/// </summary>
	public void EndTalking()
	{
		// Closes the post-production conversation: clears the text and cursors, then either starts
		// the ending (last section) or returns to item play.
		AudioManager.instance._SE_PlayVolume("cancel", 0.5f);

		SetGetTalkFlg = false;

		ViewText();
		tmpTextType = string.Empty;
		iStartIndex = 0;
		Resources.UnloadUnusedAssets();

		if (gameManagerObj.gDM.iNowSection == gameManagerObj.gSEM.iSectionNum)	//エンディング
		{
			// In the ending case the cursor goes from 0 to 1 so a later script starts at row 1.
			iStartIndex++;
			gameManagerObj.endingPlay();
		}
		else {
			gameManagerObj.finishProduction();
			if (PlayerPrefs.GetInt("iSkinChangeFlg", 0) == 1)
			{
				faceDefault();
			}
			// Outside the ending the footer is destroyed, not just hidden, so baseSerifProgress
			// builds a fresh one next time.
			Destroy(gameManagerObj.goSerifFotter);
			gameManagerObj.goSerifFotter = null;
			gameManagerObj.itemAciveChange(true);
			gameManagerObj.itemAlphaChange(0.5f, 1f);
		}
	}

	/// <summary>
	/// '@' in CSV cells marks a line break, since raw newlines split rows; "Hello@there" shows as
	/// two lines.
	/// </summary>
	public void ViewText(string Text)
	{
		Text = Text.Replace('@', '\n');
		uLbTextField.text = Text;
	}

	/// <summary>
	/// テキストを保留（テキストをブランクに）
	/// </summary>
	public void ViewText()
	{
		uLbTextField.text = string.Empty;
	}
	/// <summary>
	/// イベントの時
	/// </summary>
	public void FrameTap()
	{
		// Event rows: 0 text, 1 shake, 2 voice, 3 illustration, 4 remove illustration, 5 answer
		// buttons, 6 end marker, 7–9 face, 12 arm. EndMark comes from the row just shown, so "End"
		// takes effect on the following tap.
		if ("End" == EndMark)
		{
			EndTalking();
			iStartIndex = 1;
		}
		else {

			AudioManager.instance._SE_Play("ok");
			// An empty text cell keeps the previous text on screen.
			if (stLoadTextEventVoice[iStartIndex, 0].Length > 0)
			{
				ViewText(stLoadTextEventVoice[iStartIndex, 0]);
			}
			// Row 5 of section 6 opens the parts-change panel, hides the illustration and footer,
			// and removes the skip button.
			if (iStartIndex == 5 && gameManagerObj.gDM.iNowSection == 6)
			{
				gameManagerObj.callPartsChangePanel();
				if (gameManagerObj.goIllust)
				{
					gameManagerObj.goIllust.SetActive(false);
				}
				gameManagerObj.goSerifFotter.SetActive(false);
				Destroy(gameManagerObj.goSkipEventBtn);
				gameManagerObj.goSkipEventBtn = null;

			}

			if (stLoadTextEventVoice[iStartIndex, 1] == "1")
			{
				iTween.ShakePosition(gameManagerObj.goSerifFotter, iTween.Hash("x", 0.04));
			}

			if (stLoadTextEventVoice[iStartIndex, 2] != string.Empty)
			{
				// The gate is forced open so each event voice plays even if the previous clip is
				// still running.
				bVoiceOKFlg = true;
				if (iStartIndex >= 2 )
				{
					// From row 2 on, the previous row's clip is stopped by name before the new one
					// starts.
					AudioManager.instance._VOICE_Stop("ItemTap/" + stLoadTextEventVoice[iStartIndex - 1, 2]);
				}
				playVoice("ItemTap/" + stLoadTextEventVoice[iStartIndex, 2]);
			}
			if (stLoadTextEventVoice[iStartIndex, 3] == "manual")
			{
				gameManagerObj.goIllust = MyLibrary.MyMethod._ObjectInstanceStartRetrun("Prefabs/Event/Manual", gameManagerObj.goUIPanel.transform);
				TweenAlpha.Begin(gameManagerObj.goIllust, 0.5f, 1);
			}
			else if (stLoadTextEventVoice[iStartIndex, 3] == "visit")
			{
				gameManagerObj.goIllust = MyLibrary.MyMethod._ObjectInstanceStartRetrun("Prefabs/Event/Visit", gameManagerObj.goUIPanel.transform);
				TweenAlpha.Begin(gameManagerObj.goIllust, 0.5f, 1);
			}
			// Removal fades the illustration out and destroys it after 1.5 s, while the reference
			// is cleared at once so a new one can be created.
			if (stLoadTextEventVoice[iStartIndex, 4] == "1" && gameManagerObj.goIllust)
			{
				TweenAlpha.Begin(gameManagerObj.goIllust, 0.5f, 0);
				Destroy(gameManagerObj.goIllust, 1.5f);
				gameManagerObj.goIllust = null;
			}
			// Answer rows hand control to the answer buttons and hide the footer button instead of
			// running WaitForScene.
			if (stLoadTextEventVoice[iStartIndex, 5] == "1")
			{
				gameManagerObj.callAnswerButton();
				if (gameManagerObj.goIllust)
				{
					gameManagerObj.goIllust.SetActive(false);
				}
				gameManagerObj.goSerifFotterBtn.SetActive(false);
			}
			else
			{
				// Row 3 of section 6 runs neither branch, so the footer button is left as it is
				// for the parts selection.
				if (iStartIndex == 3 && gameManagerObj.gDM.iNowSection == 6) //パーツ選択時
				{

				}
				else
				{
					StartCoroutine(WaitForScene());
				}
			}
			//終了かどうか
			EndMark = stLoadTextEventVoice[iStartIndex, 6];

			// Face cells that are empty or "0" leave the current sprite unchanged.
			if (stLoadTextEventVoice[iStartIndex, 7].Length > 0 && stLoadTextEventVoice[iStartIndex, 7] != "0")
			{
				gameManagerObj.uisMabuta.spriteName = "face_mabuta" + stLoadTextEventVoice[iStartIndex, 7];
			}
			if (stLoadTextEventVoice[iStartIndex, 8].Length > 0 && stLoadTextEventVoice[iStartIndex, 8] != "0")
			{
				gameManagerObj.uisEyebrows.spriteName = "face_eyebrows" + stLoadTextEventVoice[iStartIndex, 8];
			}
			if (stLoadTextEventVoice[iStartIndex, 9].Length > 0 && stLoadTextEventVoice[iStartIndex, 9] != "0")
			{
				gameManagerObj.uisMouth.spriteName = "face_mouth" + stLoadTextEventVoice[iStartIndex, 9];
			}
			if(stLoadTextEventVoice[iStartIndex, 12].Length > 0 && stLoadTextEventVoice[iStartIndex, 12] != "0")
			{
				gameManagerObj.uisArmRight.spriteName = "arm" + stLoadTextEventVoice[iStartIndex, 12];
			}
			iStartIndex++;
		}
	}
	/// <summary>
	/// Sets the shared row cursor back to 1, the first row after the one shown by
	/// StartTalkingEvent.
	/// </summary>
	public void resetIndex()
	{
		iStartIndex = 1;
	}

	//ED用のテキスト進行
	public IEnumerator EDFrameTap()
	{
		// Must be run as a coroutine. Common-table rows: 0 voice, 1–3 face, 4 sweat, 5 tear, 6
		// arm, 7 text, 8 illustration sprite, 9 fade illustration, 10 shake, 11 end marker.
		if ("End" == EndMark)
		{
			gameManagerObj.StartCoroutine("endingProduction");
			iStartIndex = 1;
		}
		else {

			AudioManager.instance._SE_Play("ok");
			// The cursor is never below 1 here, so all voices are stopped on every advancing tap.
			if (iStartIndex >= 1)
			{
				AudioManager.instance._VOICE_StopALL(false);
			}

			// A voice cell of "0" means no voice for this row.
			if (stLoadTextCommonVoice[iStartIndex, 0].Length > 0 && stLoadTextCommonVoice[iStartIndex, 0] != "0")
			{
				bVoiceOKFlg = true;
				playVoice("ItemTap/" + stLoadTextCommonVoice[iStartIndex, 0]);
			}
			if (stLoadTextCommonVoice[iStartIndex, 1].Length > 0)
			{
				// Face changes run as separate coroutines so their 0.5 s crossfades overlap the
				// rest of this tap.
				StartCoroutine("changeMabuta",iStartIndex);
			}
			if (stLoadTextCommonVoice[iStartIndex, 2].Length > 0)
			{
				StartCoroutine("changeEyebrows", iStartIndex);
			}
			if (stLoadTextCommonVoice[iStartIndex, 3].Length > 0)
			{
				StartCoroutine("changeMouth", iStartIndex);
			}

			if (stLoadTextCommonVoice[iStartIndex, 4] == "1")
			{
				gameManagerObj.goSweat.SetActive(true);
				TweenAlpha.Begin(gameManagerObj.goSweat, 0.5f, 1);
			}
			else
			{
				TweenAlpha.Begin(gameManagerObj.goSweat, 0.5f, 0);
			}

			if (stLoadTextCommonVoice[iStartIndex, 5] != "0")
			{
				gameManagerObj.goTear.SetActive(true);
				gameManagerObj.uisTear.spriteName = "face_tear" + stLoadTextCommonVoice[iStartIndex, 5];
				TweenAlpha.Begin(gameManagerObj.goTear, 0.5f, 1);
			}
			else {
				TweenAlpha.Begin(gameManagerObj.goTear, 0.5f, 0);
			}

			if (stLoadTextCommonVoice[iStartIndex, 6].Length > 0)
			{
				StartCoroutine("changeArm", iStartIndex);
			}
			if (stLoadTextCommonVoice[iStartIndex, 7].Length > 0)
			{
				ViewText(stLoadTextCommonVoice[iStartIndex, 7]);
			}
			//表情切り替えの時
			if (stLoadTextCommonVoice[iStartIndex, 8].Length > 0)
			{
				// A non-empty column 8 closes the curtains: both halves start 350 units out and
				// meet at x 0 over 1 s.
				Destroy(gameManagerObj.goIllust);
				gameManagerObj.goIllust = null;
				gameManagerObj.goSerifFotter.SetActive(false);

				gameManagerObj.callCurtain();
				gameManagerObj.goCurtainRight.transform.localPosition = new Vector3(350, 0, 0);
				gameManagerObj.goCurtainLeft.transform.localPosition = new Vector3(-350, 0, 0);

				float fCurtainTime = 1f;
				iTween.MoveTo(gameManagerObj.goCurtainRight, iTween.Hash("x", 0, "easeType", "linear", "isLocal", true, "time", fCurtainTime));
				iTween.MoveTo(gameManagerObj.goCurtainLeft, iTween.Hash("x", 0, "easeType", "linear", "isLocal", true, "time", fCurtainTime));
				AudioManager.instance._SE_PlayVolume("curtain", 0.2f);

				// The new illustration appears at 1.5 s, after the curtains have closed, and the
				// footer returns 1 s later; the rest of this pass then runs and reads iStartIndex
				// at that time.
				yield return new WaitForSeconds(1.5f);
				gameManagerObj.goIllust = MyLibrary.MyMethod._ObjectInstanceStartRetrun("Prefabs/ED/Pumps", gameManagerObj.goUIPanel.transform);
				gameManagerObj.goIllust.GetComponent<UISprite>().spriteName = stLoadTextCommonVoice[iStartIndex, 8];
				yield return new WaitForSeconds(1f);
				gameManagerObj.goSerifFotter.SetActive(true);
			}
			if (stLoadTextCommonVoice[iStartIndex, 9] == "1")
			{
				if (gameManagerObj.goIllust)
				{
					TweenAlpha.Begin(gameManagerObj.goIllust, 0.5f, 0);
				}
			}

			if (stLoadTextCommonVoice[iStartIndex, 10] == "1")
			{
				iTween.ShakePosition(gameManagerObj.goSerifFotter, iTween.Hash("x", 0.04));
			}
			StartCoroutine(WaitForScene());

			EndMark = stLoadTextCommonVoice[iStartIndex, 11];

			// Unlike FrameTap, an "End" row starts the ending on the same tap that shows it and
			// resets the cursor to 1.
			if ("End" == EndMark)
			{
				gameManagerObj.StartCoroutine("endingProduction");
				iStartIndex = 1;
			}
			else {
				iStartIndex++;
			}
		}

	}

	/// <summary>
	/// Crossfade between the two eyelid layers: the visible one fades out over 0.5 s while the
	/// other takes the new sprite and fades in, then the old one is deactivated, so the layers
	/// alternate each change.
	/// </summary>
	public IEnumerator changeMabuta(int iIndex)
	{
		if (gameManagerObj.goMabuta.activeSelf && stLoadTextCommonVoice[iIndex, 1].Length > 0)
		{
			TweenAlpha.Begin(gameManagerObj.goMabuta, 0.5f, 0);
			if (gameManagerObj.goMabuta2)
			{
				gameManagerObj.uisMabuta2.spriteName = "face_mabuta" + stLoadTextCommonVoice[iIndex, 1];
				gameManagerObj.goMabuta2.SetActive(true);
				TweenAlpha.Begin(gameManagerObj.goMabuta2, 0.5f, 1);
			}
			yield return new WaitForSeconds(0.5f);
			gameManagerObj.goMabuta.SetActive(false);
		}
		else if (gameManagerObj.goMabuta2.activeSelf && stLoadTextCommonVoice[iIndex, 1].Length > 0)
		{
			TweenAlpha.Begin(gameManagerObj.goMabuta2, 0.5f, 0);
			if (gameManagerObj.goMabuta)
			{
				gameManagerObj.uisMabuta.spriteName = "face_mabuta" + stLoadTextCommonVoice[iIndex, 1];
				gameManagerObj.goMabuta.SetActive(true);
				TweenAlpha.Begin(gameManagerObj.goMabuta, 0.5f, 1);
			}
			yield return new WaitForSeconds(0.5f);
			gameManagerObj.goMabuta2.SetActive(false);
		}
	}

	public IEnumerator changeEyebrows(int iIndex)
	{
		// Skips when the eyebrow cell equals the previous row's, so iIndex must be at least 1; the
		// incoming layer fades to 0.7, not 1.
		if (stLoadTextCommonVoice[iIndex, 2] == stLoadTextCommonVoice[iIndex - 1, 2]) yield break;

		if (gameManagerObj.goEyebrows.activeSelf && stLoadTextCommonVoice[iIndex, 2].Length > 0)
		{
			TweenAlpha.Begin(gameManagerObj.goEyebrows, 0.5f, 0);
			if (gameManagerObj.goEyebrows2)
			{
				gameManagerObj.uisEyebrows2.spriteName = "face_eyebrows" + stLoadTextCommonVoice[iIndex, 2];
				gameManagerObj.goEyebrows2.SetActive(true);
				TweenAlpha.Begin(gameManagerObj.goEyebrows2, 0.5f, 0.7f);
			}
			yield return new WaitForSeconds(0.5f);
			gameManagerObj.goEyebrows.SetActive(false);
		}
		else if (gameManagerObj.goEyebrows2.activeSelf && stLoadTextCommonVoice[iIndex, 2].Length > 0)
		{
			TweenAlpha.Begin(gameManagerObj.goEyebrows2, 0.5f, 0);
			if (gameManagerObj.goEyebrows)
			{
				gameManagerObj.uisEyebrows.spriteName = "face_eyebrows" + stLoadTextCommonVoice[iIndex, 2];
				gameManagerObj.goEyebrows.SetActive(true);
				TweenAlpha.Begin(gameManagerObj.goEyebrows, 0.5f, 0.7f);
			}
			yield return new WaitForSeconds(0.5f);
			gameManagerObj.goEyebrows2.SetActive(false);
		}
	}

	public IEnumerator changeMouth(int iIndex)
	{
		// Same crossfade for the mouth, skipped when the cell matches the previous row.
		if (stLoadTextCommonVoice[iIndex, 3] == stLoadTextCommonVoice[iIndex - 1, 3]) yield break;
		if (gameManagerObj.goMouth.activeSelf && stLoadTextCommonVoice[iIndex, 3].Length > 0)
		{
			TweenAlpha.Begin(gameManagerObj.goMouth, 0.5f, 0);
			if (gameManagerObj.goMouth2)
			{
				gameManagerObj.uisMouth2.spriteName = "face_mouth" + stLoadTextCommonVoice[iIndex, 3];
				gameManagerObj.goMouth2.SetActive(true);
				TweenAlpha.Begin(gameManagerObj.goMouth2, 0.5f, 1);
			}
			yield return new WaitForSeconds(0.5f);
			gameManagerObj.goMouth.SetActive(false);
		}
		else if (gameManagerObj.goMouth2.activeSelf && stLoadTextCommonVoice[iIndex, 3].Length > 0)
		{
			TweenAlpha.Begin(gameManagerObj.goMouth2, 0.5f, 0);
			if (gameManagerObj.goMouth)
			{
				gameManagerObj.uisMouth.spriteName = "face_mouth" + stLoadTextCommonVoice[iIndex, 3];
				gameManagerObj.goMouth.SetActive(true);
				TweenAlpha.Begin(gameManagerObj.goMouth, 0.5f, 1);
			}
			yield return new WaitForSeconds(0.5f);
			gameManagerObj.goMouth2.SetActive(false);
		}
	}

	public IEnumerator changeArm(int iIndex)
	{
		// Skips when the arm cell is unchanged or arm changes are off; the two arm widgets swap
		// roles, the hidden one taking the new "arm" sprite.
		if (stLoadTextCommonVoice[iIndex, 6] == stLoadTextCommonVoice[iIndex - 1, 6]||!gameManagerObj.bArmChangeFlg) yield break;

		if (gameManagerObj.goArmLeftWidget.activeSelf && stLoadTextCommonVoice[iIndex, 6].Length > 0)
		{
			TweenAlpha.Begin(gameManagerObj.goArmLeftWidget, 0.5f, 0);
			gameManagerObj.uisArmRight.enabled = true;
			gameManagerObj.uisArmRight.spriteName = "arm" + stLoadTextCommonVoice[iIndex, 6];
			gameManagerObj.goArmRightWidget.SetActive(true);
			TweenAlpha.Begin(gameManagerObj.goArmRightWidget, 0.5f, 1);
			yield return new WaitForSeconds(0.5f);
			gameManagerObj.goArmLeftWidget.SetActive(false);
		}
		else if (gameManagerObj.goArmRightWidget.activeSelf && stLoadTextCommonVoice[iIndex, 6].Length > 0)
		{
			TweenAlpha.Begin(gameManagerObj.goArmRightWidget, 0.5f, 0);
			gameManagerObj.uisArmLeft.enabled = true;
			gameManagerObj.uisArmLeft.spriteName = "arm" + stLoadTextCommonVoice[iIndex, 6];
			gameManagerObj.goArmLeftWidget.SetActive(true);
			TweenAlpha.Begin(gameManagerObj.goArmLeftWidget, 0.5f, 1);
			yield return new WaitForSeconds(0.5f);
			gameManagerObj.goArmRightWidget.SetActive(false);
		}
	}

	/// <summary>
	/// EDテキスト終了
	/// </summary>
	public void EDTxtFrameTap()
	{
		// Ending text taps use iEDTextIndex; "End" starts endingFinish and stops the voice of the
		// last row shown, which is row iEDTextIndex − 1.
		if ("End" == EndMark)
		{
			gameManagerObj.StartCoroutine("endingFinish",1);
			AudioManager.instance._VOICE_Stop("ED/" + stLoadTextCommonVoice[iEDTextIndex - 1, 0]);
			iEDTextIndex = 1;
		}
		else {
			if (stLoadTextCommonVoice[iEDTextIndex, 7].Length > 0)
			{
				ViewText(stLoadTextCommonVoice[iEDTextIndex, 7]);
			}
			if (iEDTextIndex >= 1)
			{
				AudioManager.instance._VOICE_StopALL(false);
			}
			//空中戦ED背景切り替え
			if (stLoadTextCommonVoice[iEDTextIndex, 10].Length>0)
			{
				// A non-empty column 10 switches the background instead of playing a voice; a
				// voice plays only when the previous row did not switch the background.
				gameManagerObj.StartCoroutine("endingBgChange");
			}
			else if (stLoadTextCommonVoice[iEDTextIndex, 0] != string.Empty && stLoadTextCommonVoice[iEDTextIndex - 1, 10].Length == 0)
			{
				bVoiceOKFlg = true;
				playVoice("ED/" + stLoadTextCommonVoice[iEDTextIndex, 0]);
			}

			//空中戦でない時 SEを鳴らす
			if (stLoadTextCommonVoice[iEDTextIndex - 1, 10].Length == 0)
			{
				// The tap sound is played only when the previous row had no background switch.
				AudioManager.instance._SE_Play("ok");
			}


			// Ending type 4 skips all face, sweat and tear changes.
			if (gameManagerObj.iEndingType != 4)
			{
				StartCoroutine("changeMabuta", iEDTextIndex);
				StartCoroutine("changeEyebrows", iEDTextIndex);
				StartCoroutine("changeMouth", iEDTextIndex);
				StartCoroutine("changeArm", iEDTextIndex);

				if (stLoadTextCommonVoice[iEDTextIndex, 4] == "1")
				{
					gameManagerObj.goSweat.SetActive(true);
					TweenAlpha.Begin(gameManagerObj.goSweat, 0.5f, 1);
				}
				else
				{
					TweenAlpha.Begin(gameManagerObj.goSweat, 0.5f, 0);
				}

				if (stLoadTextCommonVoice[iEDTextIndex, 5] != "0")
				{
					gameManagerObj.goTear.SetActive(true);
					gameManagerObj.uisTear.spriteName = "face_tear" + stLoadTextCommonVoice[iEDTextIndex, 5];
					TweenAlpha.Begin(gameManagerObj.goTear, 0.5f, 1);
				}
				else {
					TweenAlpha.Begin(gameManagerObj.goTear, 0.5f, 0);
				}
			}
			StartCoroutine(WaitForScene());

			//立ち絵の破損
			if (stLoadTextCommonVoice[iEDTextIndex, 8].Length > 0 && gameManagerObj.goCharaStand)
			{
				gameManagerObj.goHason.SetActive(true);
				gameManagerObj.uisHason.spriteName = "face_break" + stLoadTextCommonVoice[iEDTextIndex, 8];
			}

			//終了かどうか
			EndMark = stLoadTextCommonVoice[iEDTextIndex, 11];
			// EndMark is read from the row just shown, so "End" takes effect on the next tap.
			iEDTextIndex++;
		}
	}

	/// <summary>
	/// Keeps the footer button inactive for 0.6 s in total and shows the text halfway through.
	/// </summary>
	IEnumerator WaitForScene()
	{
		gameManagerObj.goSerifFotterBtn.SetActive(false);
		yield return new WaitForSeconds(0.3f);
		goTextField.SetActive(true);
		yield return new WaitForSeconds(0.3f);
		gameManagerObj.goSerifFotterBtn.SetActive(true);
	}



	/// <summary>
	/// Only the "ItemTapVoice" file type is stored; other types are ignored.
	/// </summary>
	public void setTmpTextIndex(int iTextIndex, string fileType)
	{
		switch (fileType)
		{
			case "ItemTapVoice":
				TempTextIndexItemTapVoice = iTextIndex;
				break;
		}
	}

	public int ReturnTextIndex
	{
		get { return TempTextIndexItemTapVoice; }
	}
	/// <summary>
	/// コンポーネントを取得
	/// </summary>
	private void InitGetComponent()
	{
		// Caches the label of the text object and limits it to 5 lines; with no text object the
		// label reference becomes null.
		uLbTextField = null != goTextField ? goTextField.GetComponent("UILabel") as UILabel : null;
		if (null != uLbTextField)
		{
			uLbTextField.maxLineCount = 5;
		}
	}

	/// <summary>
	/// 変数を初期化
	/// </summary>
	private void InitVariableSet()
	{
	}

	public void destroyTalkObj()
	{
	}

	/// <summary>
	/// Parses the asset's text; csvtext must be non-null, since .text is read directly.
	/// </summary>
	private string[,] CSVLoad(TextAsset csvtext)
	{
		string[,] csvData = SplitCsvGrid(csvtext.text);

		return csvData;
	}


	#region 関数（メソッド）の定義
	/// <summary>
	/// CSVの文字列から、row(行)×column(列)の配列を返す
	/// </summary>
	/// <param name="csvText">CSVの文字列</param>
	/// <returns>row(行)×column(列)の配列</returns>
	private string[,] SplitCsvGrid(string csvText)
	{
		//// 改行区切りで行を入れた文字列配列を取得
		string[] lines = csvText.Split('\n');

		// テキストの行列の数を取得
		int column_size = 0;
		// The column count is the largest number of fields on any line.
		for (int i = 0; i < lines.Length; ++i) {
			string[] cs = SplitCsvLine(lines[i]);
			column_size = Mathf.Max(column_size, cs.Length);
		}

		// One row and one column fewer than the counts are allocated: the last line and each
		// line's last field are dropped. A "\r\n" line "x,y\r" gives fields x, y and an empty one,
		// so x and y remain.
		string[,] _outputData = new string[lines.Length - 1, column_size - 1];

		for (int i = 0; i < lines.Length - 1; ++i)
		{
			string[] cs = SplitCsvLine(lines[i]);

			// Cells beyond a short line's field count stay null.
			for (int j = 0; j < cs.Length - 1; ++j)
			{
				_outputData[i, j] = cs[j];
				// Doubled quotes inside a field become single quotes.
				_outputData[i, j] = _outputData[i, j].Replace("\"\"", "\"");
			}
		}
		return _outputData;
	}
	/// <summary>
	/// CSVの行の文字列を引数とし、"に囲まれた","があるものをひとくくりにして切り分けて配列にする
	/// </summary>
	/// <param name="line">CSVの行の文字列</param>
	/// <returns>コンマ区切りの文字列配列</returns>
	private string[] SplitCsvLine(string line)
	{
		// Each match yields one field in group x: an empty field before a comma or line break, a
		// quoted field without its outer quotes, or an unquoted run of characters without commas
		// or line breaks.
		return (from System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(line, @"(((?<x>(?=[,\r\n]+))|""(?<x>([^""]|"""")+)""|(?<x>[^,\r\n]+)),?)", System.Text.RegularExpressions.RegexOptions.ExplicitCapture) select m.Groups[1].Value).ToArray();
	}
	#endregion

}
