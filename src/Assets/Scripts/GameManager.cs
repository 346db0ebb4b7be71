/*
 * Runs the main game scene: it builds the character stand from prefabs under goUIPanel, changes
 * its sprites to match the part numbers kept in gDM and PlayerPrefs, and counts taps on the items
 * for each section. A tap goes from girlTap or randomTap into itemTap, which updates the counters;
 * once the section's quota is used up, itemTap starts breakEffect. breakEffect advances
 * gDM.iNowSection, draws new parts through installingParts and plays the curtain and illustration
 * event, after which newPartsProduction, partsMsgShow, continueGame and finishProduction return to
 * play. Reaching the last section leads through endingPlay, judgeEnding, endingProduction and
 * endingFinish, then on to gallery saving and reset. The sibling components fetched in Awake share
 * flags and data with this class, and buttons are wired by writing method names such as
 * continueGame or EDFrameTap into their functionName fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

using MyLibrary;

public class GameManager : MonoBehaviour {

	/// <summary>
	/// Master gate for taps: girlTap, randomTap and itemTap do nothing while it is false. Events,
	/// the settings panel, sharing and dress-up clear it, and finishProduction, closeSettingPanel,
	/// changeMsg and dataResetPrefs set it again.
	/// </summary>
	[NonSerialized] public bool bTapOKFlg = true;

	[NonSerialized] public TalkingFrameManager GCtalkingframemanager;

	/// <summary>
	/// Only when set does Start create the reset button and show goDebugBtn, and allResetPrefs does
	/// nothing at all without it.
	/// </summary>
	public bool bDebugFlg;
	/// <summary>
	/// Selects gSEM.iItemEnduranceValueTest as the tap quota table and makes judgeEnding put its
	/// tap totals and percentages on screen.
	/// </summary>
	public bool bTestFlg;

	/// <summary>
	/// Cleared at the end of each itemTap and read nowhere in this class.
	/// </summary>
	[NonSerialized] public bool bAutoFlg;
	/// <summary>
	/// Suppresses the tap sound in itemTap while true; itemTap clears it after every tap.
	/// </summary>
	[NonSerialized] public bool bGirlTapFlg;
	/// <summary>
	/// Set for the whole section-change event. breakEffect refuses to start again while it is set,
	/// and callSetting refuses to open. It also keeps callParts from enabling the eye sprite
	/// mid-event. finishProduction and dataResetPrefs clear it.
	/// </summary>
	[NonSerialized] public bool bEffectFlg;

	/// <summary>
	/// Enables the blink timer in Update. WaitForIt clears it while a blink runs, and many event
	/// methods clear it to freeze the face.
	/// </summary>
	[NonSerialized] public bool bMabatakiFlg;
	/// <summary>
	/// True while moveEyes is running or while an event or the ending holds the face still;
	/// Update's blink timer does not advance while it is set.
	/// </summary>
	[NonSerialized] public bool bEyesMoveFlg;
	[NonSerialized] public bool bGirlMoveFlg;
	/// <summary>
	/// Cleared when callAccessory attaches an accessory numbered 1 to 5, which also hides the right
	/// arm sprite. While it is false, dressUpChange ignores arm changes (slot 13).
	/// </summary>
	[NonSerialized] public bool bArmChangeFlg = true;
	[NonSerialized] public bool bArmAnimeFlg;

	/// <summary>
	/// Volume passed to every _BGM_SetData call in this class.
	/// </summary>
	[NonSerialized] public float fBGMVolume = 0.25f;

	/// <summary>
	/// When true, endingPlay does nothing, and endingFinish skips its gallery-return branch;
	/// callResetButton clears it.
	/// </summary>
	[NonSerialized] public bool bEDBranchFlg;
	/// <summary>
	/// Set once endingProduction starts, and it blocks a second start. It also makes callGallery
	/// show the save prompt and the back button. saveGallery, callResetButton, endingFinish and
	/// allResetPrefs clear it.
	/// </summary>
	[NonSerialized] public bool bEDProductionFlg;

	/// <summary>
	/// Current tutorial page, advanced by tutorialStep. Starting at 1 with iTutorialEnd 5 gives
	/// pages 1 to 4, and the tutorial ends on the step that reaches 5.
	/// </summary>
	[NonSerialized] public int iTutorialStep = 1;
	public int iTutorialEnd = 5;

	[NonSerialized] public int[] iItemChildNum;
	/// <summary>
	/// Counts settings openings; callSetting calls ctrlShowInters on every third one and resets the
	/// count to 0.
	/// </summary>
	[NonSerialized] public int iSettingShowCnt;

	/// <summary>
	/// Tap quotas, taken by reference from one of three gSEM tables in chkTutorialEnd and
	/// dataResetPrefs. changeCounterLabel and itemTap index it by the current section, and
	/// chkTutorialEnd adds its first iSectionNum entries into iTotalTapNum.
	/// </summary>
	[NonSerialized] public int[] iItemValue;

	/// <summary>
	/// Ending chosen by judgeEnding: 1 to 3 per personality, or 4 for the separate branch. It makes
	/// up the ED_ record keys, the logo and hint sprite numbers, and the gallery save; returning
	/// from gallery replay or dress-up sets it back to 0.
	/// </summary>
	[NonSerialized] public int iEndingType;

	/// <summary>
	/// Sum of the section quotas; caluGagePer divides each item's total taps by it to get the gauge
	/// fill.
	/// </summary>
	[NonSerialized] public int iTotalTapNum;

	public string webViewURL;

	public GameObject goUIPanel;

	/// <summary>
	/// Seconds that WaitForIt leaves the eyelid animation running for one blink.
	/// </summary>
	public float fClearBlinkTime = 1f;
	/// <summary>
	/// Seconds the blink timer in Update must pass before it triggers an eye move or a blink.
	/// </summary>
	public float fBlinkWaitTime = 4f;
	/// <summary>
	/// Eyelid animation prefixes that Update picks for personality 1, 2 and 3 before each blink.
	/// </summary>
	[NonSerialized] public string defaultMabuta1 = "face_mabuta1";
	[NonSerialized] public string defaultMabuta2 = "face_mabuta3";
	[NonSerialized] public string defaultMabuta3 = "face_mabuta5";

	/// <summary>
	/// Name of the current time-of-day background, "Bg1" to "Bg3". It starts empty, so the first
	/// callBgAndBGM call always counts as a change.
	/// </summary>
	string bgObjName = string.Empty;
	string bgmName = string.Empty;
	string voiceName = string.Empty;
	/// <summary>
	/// CSV path of the current part event, set by installingParts or changePartsExec. judgeParts
	/// and partsMsgShow load it again, so it has to be set before either runs.
	/// </summary>
	string LoadCsvName = string.Empty;
	/// <summary>
	/// Second CSV path, used only in section 5 for the extra part. partsMsgShow appends its text
	/// when the path is not empty, and finishProduction empties it so it cannot carry into later
	/// sections.
	/// </summary>
	string LoadCsvName_2 = string.Empty;

	string EDBGMName = string.Empty;

	/// <summary>
	/// Completion room paging: pages run from 1 to iCompRoomMaxPage and wrap around. iBeforePage
	/// remembers the last page shown so changeCompRoom can tell when it is leaving the last page,
	/// whose right column has a different layout.
	/// </summary>
	int iCompRoomPage = 1;
	int iBeforePage = 1;
	int iCompRoomMaxPage = 4;

	/// <summary>
	/// Rare-mark objects for the completion room rows, one slot per row number from 1 to 11, reused
	/// on every page. On the last page, rows are stored starting at index iRareNum instead.
	/// </summary>
	GameObject[] goPartsRare = new GameObject[16];

	/// <summary>
	/// Personality number whose dress-up CSV is loaded: 1 to 3, or 4 for eyelid choices that are
	/// not tied to a personality.
	/// </summary>
	int iDressUpCSVNo = 1;
	/// <summary>
	/// Dress-up cursor for each slot, indexed 1 to 15. 1-6 are parts, 7-9 accessories, 11 eyebrows,
	/// 12 mouth, 13 arms, 14 background and 15 eyelid/personality; 0 means nothing chosen yet. It
	/// lives only as long as this component and is never written to PlayerPrefs.
	/// </summary>
	int[] iDressUpPos;

	[NonSerialized] public GameObject goDummyCollider;							//全体を覆うクリック処理
	[NonSerialized] public GameObject goLoading;								//ローディング
	[NonSerialized] public GameObject goLoadingMsg;								//ローディングメッセージ
	[NonSerialized] public GameObject goLoadingAnimation;						//アニメーション

	[NonSerialized] public GameObject goOverlay;								//背景を覆う

	[NonSerialized] public GameObject goRed;									//エラー描写

	[NonSerialized] public GameObject goPosCamera;								//撮影ボタン

	[NonSerialized] public GameObject goCurtainRight;							//右カーテン
	[NonSerialized] public GameObject goCurtainLeft;							//左カーテン

	[NonSerialized] public GameObject goIllust;									//イラスト(主にイベント)

	[NonSerialized] public GameObject goAnswerButton;							//回答用ボタン描写

	[NonSerialized] public GameObject goPartsChangePanel;						//パーツ変更確認

	[NonSerialized] public GameObject goChair;									//椅子
	[NonSerialized] public GameObject goMusicBox;								//オルゴール
	[NonSerialized] public GameObject goCredit;									//クレジット

	[NonSerialized] public GameObject goSerifFotter;							//下部Footer
	[NonSerialized] public GameObject goSerifFotterBtn;							//下部Footerボタン
	[NonSerialized] public GameButtonManager gbmSerifFotter;					//下部Footerボタン用

	[NonSerialized] public GameObject goCharaStand;								//キャラクター全般
	/// <summary>
	/// Collider that receives taps on the character; breakEffect and installingParts disable it
	/// during events, and finishProduction and skipEvent enable it again.
	/// </summary>
	[NonSerialized] public BoxCollider bcCharaStand;							//タップ用Col

	[NonSerialized] public GameObject goHeadGroup;
	[NonSerialized] public Vector3 v3HeadGroupPos;
	[NonSerialized] public GameObject goChest;
	[NonSerialized] public UISprite uisChest;
	[NonSerialized] public GameObject goBody;
	[NonSerialized] public Vector3 v3Body;
	[NonSerialized] public GameObject goThighs;
	[NonSerialized] public UISprite uisThighs;

	[NonSerialized] public GameObject goHairGroup;
	[NonSerialized] public GameObject goHairOption;
	[NonSerialized] public GameObject goHairFrontWidget;
	[NonSerialized] public UISprite uisHairFrontWidget;
	[NonSerialized] public GameObject goHairBuckWidget;
	[NonSerialized] public UISprite uisHairBuckWidget;

	[NonSerialized] public GameObject goBottoms;
	[NonSerialized] public UISprite uisBottoms;

	[NonSerialized] public GameObject goTops;
	[NonSerialized] public UISprite uisTops;

	[NonSerialized] public GameObject goTops2;
	[NonSerialized] public UISprite uisTops2;

	[NonSerialized] public GameObject goTopsRight;
	[NonSerialized] public GameObject goTopsLeft;

	[NonSerialized] public GameObject goAccessory1;
	[NonSerialized] public GameObject goAccessory2;
	[NonSerialized] public GameObject goAccessory3;

	[NonSerialized] public GameObject goHeadDress;
	[NonSerialized] public UISprite uisHeadDress;

	[NonSerialized] public GameObject goEDWaku;

	[NonSerialized] public GameObject goCommonText;
	[NonSerialized] public UILabel uilCommonText;
	[NonSerialized] public GameObject goSkipEventBtn;

	[NonSerialized] public GameObject goArmLeftWidget;
	[NonSerialized] public GameObject goSodeLeft;
	[NonSerialized] public Vector3 goSodeLeftPos;
	[NonSerialized] public UISprite uisSodeLeft;
	[NonSerialized] public UISprite uisArmLeft;
	[NonSerialized] public UISpriteAnimation uisaSodeLeft;
	[NonSerialized] public TweenRotation trArmLeftWidget;
	[NonSerialized] public GameObject goSodeLeftBack;
	[NonSerialized] public Vector3 goSodeLeftBackPos;

	[NonSerialized] public GameObject goArmRightWidget;
	[NonSerialized] public GameObject goSodeRight;
	[NonSerialized] public Vector3 goSodeRightPos;
	[NonSerialized] public UISprite uisSodeRight;
	[NonSerialized] public UISprite uisArmRight;
	[NonSerialized] public UISpriteAnimation uisaSodeRight;
	[NonSerialized] public TweenRotation trArmRightWidget;
	[NonSerialized] public GameObject goSodeRightBack;
	[NonSerialized] public Vector3 goSodeRightBackPos;

	[NonSerialized] public GameObject goArmED;

	[NonSerialized] public GameObject goShoulerLeftWidget;

	[NonSerialized] public GameObject goArmLock;

	[NonSerialized] public GameObject goLegLeftWidget;
	[NonSerialized] public Vector3 v3LegLeftWidget;
	[NonSerialized] public UISprite uisLegLeft;
	[NonSerialized] public UISpriteAnimation uisaLegLeft;
	[NonSerialized] public GameObject goSoxLeft;
	[NonSerialized] public UISprite uisSoxLeft;

	[NonSerialized] public GameObject goLegRightWidget;
	[NonSerialized] public Vector3 v3LegRightWidget;
	[NonSerialized] public UISprite uisLegRight;
	[NonSerialized] public UISpriteAnimation uisaLegRight;
	[NonSerialized] public GameObject goSoxRight;
	[NonSerialized] public UISprite uisSoxRight;

	[NonSerialized] public GameObject goFace;
	[NonSerialized] public UISprite uisFace;
	[NonSerialized] public GameObject goMabuta;
	[NonSerialized] public UISprite uisMabuta;
	[NonSerialized] public GameObject goMabuta2;
	[NonSerialized] public UISprite uisMabuta2;
	[NonSerialized] public UISpriteAnimation uisaMabuta;
	[NonSerialized] public GameObject goMouth;
	[NonSerialized] public UISprite uisMouth;
	[NonSerialized] public GameObject goMouth2;
	[NonSerialized] public UISprite uisMouth2;
	[NonSerialized] public GameObject goEyebrows;
	[NonSerialized] public UISprite uisEyebrows;
	[NonSerialized] public GameObject goEyebrows2;
	[NonSerialized] public UISprite uisEyebrows2;
	[NonSerialized] public GameObject goEyes;
	[NonSerialized] public UISprite uisEyes;
	[NonSerialized] public GameObject goSweat;
	[NonSerialized] public GameObject goTear;
	[NonSerialized] public UISprite uisTear;
	[NonSerialized] public GameObject goHason;
	[NonSerialized] public UISprite uisHason;

	[NonSerialized] public GameObject goDummyColliderFull;
	[NonSerialized] public GameObject goBlackImg;
	[NonSerialized] public GameObject goWhite;
	[NonSerialized] public UISprite uisBlack;
	[NonSerialized] public GameObject goBlack;

	[NonSerialized] public GameObject goBg;
	/// <summary>
	/// GyroControl on the current background. callBgAndBGM replaces it each time it creates a
	/// background, and GyroOnOff toggles it.
	/// </summary>
	[NonSerialized] public GyroControl GyroComponent;
	[NonSerialized] public GameObject goBgBefore;

	[NonSerialized] public GameObject goSettingBtn;
	[NonSerialized] public GameObject goResetBtn;
	[NonSerialized] public GameObject goClearResetBtn;

	[NonSerialized] public GameObject goSettingPanel;
	[NonSerialized] public GameObject goSoundSettingBtn;
	[NonSerialized] public UISprite uisSoundSettingBtn;
	[NonSerialized] public GameObject goGyroSettingBtn;
	[NonSerialized] public UISprite uisGyroSettingBtn;
	[NonSerialized] public GameObject goReviewBtn;
	[NonSerialized] public UISprite uisReviewBtn;
	[NonSerialized] public BoxCollider bcReviewBtn;
	[NonSerialized] public GameObject goTwitterBtn;
	[NonSerialized] public UISprite uisTwitterBtn;
	[NonSerialized] public BoxCollider bcTwitterBtn;
	[NonSerialized] public GameObject goLineBtn;
	[NonSerialized] public UISprite uisLineBtn;
	[NonSerialized] public BoxCollider bcLineBtn;
	[NonSerialized] public GameObject goResetPanel;

	[NonSerialized] public GameObject goTitle;
	[NonSerialized] public GameObject goLogo;
	[NonSerialized] public GameObject goCursor;
	[NonSerialized] public GameObject goWebViewClose;

	[NonSerialized] public GameObject goTutorialPanel;
	[NonSerialized] public GameObject goTutorialCursor;
	[NonSerialized] public UISprite uisTutorialPanel;

	[NonSerialized] public UILabel uilCounter0;
	[NonSerialized] public UILabel uilCounter1;
	[NonSerialized] public UILabel uilCounter2;
	[NonSerialized] public UILabel uilCounter3;
	[NonSerialized] public UILabel uilCounter4;
	[NonSerialized] public UILabel uilCounter5;

	[NonSerialized] public GameObject goItemParent;
	/// <summary>
	/// Item arrays are sized iMaxItemNum + 1 so items are indexed from 1; index 0 stays empty.
	/// </summary>
	[NonSerialized] public GameObject[] goItem;
	/// <summary>
	/// Rest positions of the items, cached in callItems; shakeItem puts each item back here after
	/// shaking it, and itemTap places the "+N" label at the tapped item's entry.
	/// </summary>
	[NonSerialized] public Vector3[] goItemPos;
	[NonSerialized] public GameObject[,] goItemChild;
	[NonSerialized] public Vector3[,] goItemChildPos;
	[NonSerialized] public GameObject[] goCounter;

	[NonSerialized] public GameObject goTotalCounter;
	[NonSerialized] public UILabel uilTotalCounter;
	[NonSerialized] public UISprite uisTotalCounterGuage;
	[NonSerialized] public UISprite uisTotalCounterText;

	[NonSerialized] public GameObject goGuageParent;
	[NonSerialized] public GameObject[] goGuage;
	[NonSerialized] public UISprite[] uisGuage;

	[NonSerialized] public GameObject goItemSholder;
	[NonSerialized] public GameObject goBreakEffect;
	[NonSerialized] public GameObject goBreakChain;
	[NonSerialized] public GameObject goBreakFire;
	[NonSerialized] public AudioSource asCharaVoice;
	/// <summary>
	/// Prefab cloned by itemTap at the pointer for every tap and destroyed one second later.
	/// </summary>
	public GameObject goTapEffect;							//エフェクト(色付き)
	[NonSerialized] public GameObject[] LoadGameObject;

	[NonSerialized] public GameObject goED;					//EDルートオブジェクトまとめ用
	[NonSerialized] public GameObject goEDWhite;			//白飛び
	[NonSerialized] public GameObject goClearMsg;			//おめでとうごらん
	[NonSerialized] public GameObject goMask;				//立ち絵用マスク
	[NonSerialized] public GameObject goEDLogo;
	[NonSerialized] public GameObject goEDGalleryButton;	//ファイルへのリンク
	[NonSerialized] public GameObject goSNSBtn;
	[NonSerialized] public GameObject goPosting;			//投稿選択画面
	[NonSerialized] public GameObject goNonSaveBtn;			//ファイル画面での戻るボタン
	[NonSerialized] public GameObject goHint;				//ツイート時に見れるヒント
	[NonSerialized] public UISprite uisHint;				//ヒントのSprite

	[NonSerialized] public GameObject goGallery;				//ファイル画面ルート

	[NonSerialized] public GameObject goGalleryMsg;				//セーブ済みのファイル情報

	/// <summary>
	/// Copies of the local positions of items 1 to 5, refreshed at the end of every callItems call.
	/// </summary>
	public Vector3 Item1Pos;
	public Vector3 Item2Pos;
	public Vector3 Item3Pos;
	public Vector3 Item4Pos;
	public Vector3 Item5Pos;
	/// <summary>
	/// Position handed from itemTap to waitForAddTapMob, which is started by name without
	/// arguments, so it must be set before the coroutine starts.
	/// </summary>
	[NonSerialized] public Vector3 effectPos;

	/// <summary>
	/// Seconds counted by the blink timer in Update. Taps, blinks and events reset it to 0 to
	/// postpone the next blink.
	/// </summary>
	[NonSerialized] public float fBlinkTime;
	[NonSerialized] public bool bTrueEDApFlg;

	[NonSerialized] public GameObject goCompRoom;
	[NonSerialized] public GameButtonManager bgmNext;
	[NonSerialized] public GameButtonManager bgmBack;
	[NonSerialized] public GameObject goPageContent;
	[NonSerialized] public GameObject goDressUpPanel;
	[NonSerialized] public GameObject goBgDressUp;
	[NonSerialized] public GameObject goBgDressUpTmp;

	/// <summary>
	/// Hour of the local clock, taken from System.DateTime.Now by callBgAndBGM and PlayBGM.
	/// </summary>
	[NonSerialized] public int nowHour;

	/// <summary>
	/// Sibling components fetched in Awake from this GameObject; the class uses them throughout
	/// without null checks, so they must be on the same object.
	/// </summary>
	[NonSerialized] public GameStatusMng gSTM;
	[NonSerialized] public GameDataMng gDM;
	[NonSerialized] public GameSettingMng gSEM;
	[NonSerialized] public FeverTimeManager FTM;
	[NonSerialized] public CharaManager CM;

	public GameObject goDebugBtn;
	/// <summary>
	/// Movie reward component assigned in the inspector. Start gives it this GameObject, and
	/// showVideoAd plays the reward through it.
	/// </summary>
	public AdfurikunMovieRewardUtility aur;
	GameObject goAMRU;
	UISprite uisOverlay;
	GameObject parentObj;
	private Vector3 tmpObjPos;
	int iRandomNumber;
	float fTapPer;
	float fDelayTime;
	/// <summary>
	/// Scratch sum in caluGagePer, set back to 0 after each item.
	/// </summary>
	int iItemTapNum;
	float fShakeX;
	float fShakeY;
	int iShakeKeisu;
	float fShakeKeisu;
	/// <summary>
	/// Set by endingPlay and cleared by endingFinish; itemTap, girlTap and randomTap do nothing
	/// while it is set.
	/// </summary>
	bool bEndingPlay;

	/// <summary>
	/// Share type codes, written into the camera button's intArgument and passed to OnShareBtn and
	/// WaitSS: 1 is a normal post, 2 a post from the ending posting screen, 3 a capture of a
	/// replayed ending, and 999 dress-up.
	/// </summary>
	const int TWEET_SNS_NO = 1;
	const int POSTING_GALLERY = 2;
	const int POSTING_ED = 3;
	const int POSTING_DRESSUP = 999;
	/// <summary>
	/// Step counter for changeMsg: 0 shows tutorial page 3, 1 ends the tutorial, and later values
	/// only keep counting.
	/// </summary>
	int ichangeMsgStep = 0;
	GameObject goConfirmGallery;
	GameObject goPartsRight;
	GameObject goPartsLeft;
	GameObject goPartsChild;
	UISprite uisPartsRare;
	/// <summary>
	/// Seconds spent waiting for the screenshot file in WaitSS; it is reset on each run.
	/// </summary>
	float time;
	UILabel uilParts;
	UILabel uilPartsLeft;
	UILabel uilPartsRight;
	/// <summary>
	/// Number of rare marks shown on the current completion room page; delCompRoom destroys slots 0
	/// to iRareNum-1 and sets it back to 0.
	/// </summary>
	int iRareNum;
	GameObject goTestMsg;
	UILabel ullClearNum;
	UILabel ullPartsGetPer;
	UILabel ullEDGetPer;

	/// <summary>
	/// Background and chair positions saved by endingProduction before the zoomed pan, and restored
	/// by endingFinish.
	/// </summary>
	Vector3 vBgPos;
	Vector3 vChairPos;

	GameObject goTmp;

	/// <summary>
	/// Label prefab cloned for every "+N" tap popup in waitForAddTapMob.
	/// </summary>
	public GameObject goAddMobNo;
	UILabel uilAddMobNo;
	TweenAlpha twaAddMobNo;
	TweenPosition twpAddMobNo;
	Vector3 v3setLabeScale;

	IEnumerator WaitForIt (UISpriteAnimation uisaTarget){

		// One blink cycle. It disables and rewinds the eyelid animation, waits 9 to 10 seconds,
		// plays it for fClearBlinkTime, then rewinds it and sets bMabatakiFlg so Update's timer
		// runs again. Clearing bMabatakiFlg at the start keeps Update from starting a second cycle
		// meanwhile. The null checks after each wait cover the stand being rebuilt by
		// callMainChara, which swaps uisaMabuta. It is started by name so
		// StopCoroutine("WaitForIt") can cancel it.
		if(uisaTarget == null) yield break;

		bMabatakiFlg = false;
		fBlinkTime = 0;
		uisaTarget.enabled = false;
		uisaTarget.ResetToBeginning();
		yield return new WaitForSeconds (UnityEngine.Random.Range (9f, 10f));
		
		if(uisaTarget == null) yield break;
		uisaTarget.enabled = true;
		yield return new WaitForSeconds (fClearBlinkTime);
		
		if(uisaTarget == null) yield break;
		uisaTarget.enabled = false;
		uisaTarget.ResetToBeginning();
		bMabatakiFlg = true;
	}
	
	void Blink(){
		// Turns the eyelid animation on directly, without the timing and reset that WaitForIt
		// adds.
		uisaMabuta.enabled =  true;
	}

	void Update(){
	    	// The only per-frame work is the blink timer. It advances while blinking is on and the
	    	// eyes are still; once it passes fBlinkWaitTime (4 s by default), it resets to 0 and
	    	// starts either moveEyes or a blink.
	    	if(bMabatakiFlg && !bEyesMoveFlg ){
				fBlinkTime += Time.deltaTime;
				if(fBlinkWaitTime < fBlinkTime){
					fBlinkTime = 0;
					//１/４で視線移動を採用。ランダムで視線。その後基本表情に戻る
					if( UnityEngine.Random.Range (1,5) < 2 ||  PlayerPrefs.GetInt("iSkinChangeFlg", 0) == 0){
						StartCoroutine ("moveEyes");
					}
					else{
						// Picks the eyelid animation prefix for the personality. Any other value
						// leaves the prefix as it was.
						switch(gDM.iPersonality){
							case 1:
								uisaMabuta.namePrefix = defaultMabuta1;
								break;
							case 2:
								uisaMabuta.namePrefix = defaultMabuta2;
								break;
							case 3:
								uisaMabuta.namePrefix = defaultMabuta3;
								break;
						}
						StartCoroutine ("WaitForIt",uisaMabuta);	
					}
				}
			}
	}
	//視線移動
	IEnumerator moveEyes(){
		// Glances the eyes. It sets bEyesMoveFlg so Update's timer pauses, moves goEyes by a
		// random offset (x within ±4.5, y within ±2.5) over 0.5 s, holds, then returns to local
		// (0,0) rather than the start position. With waits of 1.2 s and 0.8 s it takes 2 s; for
		// example, an offset of (3, -1) from the origin reaches (3,-1) and comes back to (0,0). It
		// exits at once if a move is already running or no eye object exists.
		if(bEyesMoveFlg || goEyes == null ) yield break;
		
		bEyesMoveFlg = true;
		float moveValueX = UnityEngine.Random.Range(-4.5f,4.5f);
		float moveValueY = UnityEngine.Random.Range(-2.5f,2.5f);
		iTween.MoveTo(goEyes,iTween.Hash("x",goEyes.transform.localPosition.x+moveValueX,
										 "y",goEyes.transform.localPosition.y+moveValueY,
										 "time",0.5f,
										 "easetype","linear",
										 "isLocal",true));
		yield return new WaitForSeconds(1.2f);
		iTween.MoveTo(goEyes,iTween.Hash("x",0,
										 "y",0,
										 "time",0.5f,
										 "easetype","linear",
										 "isLocal",true));
		yield return new WaitForSeconds(0.8f);
		//元に戻る
		
		bEyesMoveFlg = false;
	}
	//視線移動終了後
	void resetMabataki(){
		// Stops blinking and eye movement at once. The StopCoroutine calls by name only work
		// because both coroutines are started by name.
		bMabatakiFlg = false;
		uisaMabuta.enabled =  false;
		uisaMabuta.ResetToBeginning();
		fBlinkTime = 0;
		StopCoroutine("WaitForIt");
		StopCoroutine("moveEyes");
	}

	//キャラクター召喚
	public void callMainChara(){

		// Builds the character stand and caches references to its parts. Callers that rebuild it
		// destroy the old goCharaStand first. The chair is created only once and then kept.
		if(goChair == null){
			goChair = MyMethod._ObjectInstanceStartRetrun("Prefabs/GameSecne/Chair",goUIPanel.transform);
		}

		// The skin prefab is used once the part at gSEM.iPartsNo1 is set. Only that prefab has
		// tops, bottoms, hair, head dress and socks, so in the plain stand branch those fields
		// keep whatever they held before.
		if(gDM.iPartsNo[gSEM.iPartsNo1] >= 1){
			goCharaStand	= MyMethod._ObjectInstanceStartRetrun("Prefabs/GameSecne/CharaStandSkin",goUIPanel.transform);
			goBottoms		= goCharaStand.transform.FindChild ("LegGroup/Bottoms").gameObject;
			uisBottoms		= goBottoms.GetComponent<UISprite>();

			goTops			= goCharaStand.transform.FindChild ("Body-NoAnimation/Chest/Bast/Tops").gameObject;
			uisTops			= goTops.GetComponent<UISprite>();
			goTops2			= goCharaStand.transform.FindChild ("Body-NoAnimation/Chest/Bast/Tops2").gameObject;
			uisTops2		= goTops2.GetComponent<UISprite>();

			goHairGroup		= goCharaStand.transform.FindChild ("Body-NoAnimation/HeadGroup/HairGroup").gameObject;

			goHeadDress		= goCharaStand.transform.FindChild ("Body-NoAnimation/HeadGroup/HeadDress").gameObject;
			uisHeadDress	= goHeadDress.GetComponent<UISprite>();

			// The hair group is shown as soon as the part at gSEM.iPartsNo3 is set; callParts(3)
			// later fills in its sprites.
			if(gDM.iPartsNo[gSEM.iPartsNo3] >= 1) goHairGroup.SetActive(true); 

			goSoxLeft		= goCharaStand.transform.FindChild("LegGroup/LegLeftWidget").gameObject.transform.FindChild("SoxLeft").gameObject;
			uisSoxLeft		= goSoxLeft.GetComponent<UISprite>();
			goSoxRight		= goCharaStand.transform.FindChild("LegGroup/LegRightWidget").gameObject.transform.FindChild("SoxRight").gameObject;
			uisSoxRight		= goSoxRight.GetComponent<UISprite>(); 
		
		}
		else{
			goCharaStand	= MyMethod._ObjectInstanceStartRetrun("Prefabs/GameSecne/CharaStand",goUIPanel.transform);
		}
		bcCharaStand 		= goCharaStand.GetComponent <BoxCollider>();
		CM					= goCharaStand.GetComponent <CharaManager>();

		//体・パーツグループ
		goLegLeftWidget 	= goCharaStand.transform.FindChild("LegGroup/LegLeftWidget").gameObject;
		v3LegLeftWidget 	= goLegLeftWidget.transform.localPosition;
		uisLegLeft 			= goLegLeftWidget.transform.FindChild ("LegLeft").gameObject.GetComponent<UISprite>();
		uisaLegLeft 		= goLegLeftWidget.transform.FindChild ("LegLeft").gameObject.GetComponent<UISpriteAnimation>();

		goLegRightWidget 	= goCharaStand.transform.FindChild("LegGroup/LegRightWidget").gameObject;
		v3LegRightWidget 	= goLegRightWidget.transform.localPosition;
		uisLegRight 		= goLegRightWidget.transform.FindChild ("LegRight").gameObject.GetComponent<UISprite>();
		uisaLegRight 		= goLegRightWidget.transform.FindChild ("LegRight").gameObject.GetComponent<UISpriteAnimation>();

		goChest 			= goCharaStand.transform.FindChild("Body-NoAnimation/Chest").gameObject;
		uisChest 			= goChest.GetComponent<UISprite>();
		goThighs 			= goCharaStand.transform.FindChild("LegGroup/West").gameObject;
		uisThighs 			= goThighs.GetComponent<UISprite>();

		goFace 				= goCharaStand.transform.FindChild("Body-NoAnimation/HeadGroup/FaceGroup").gameObject;
		uisFace 			= goFace.transform.FindChild ("Face").gameObject.GetComponent<UISprite>();
		goMabuta 			= goFace.transform.FindChild("Mabuta").gameObject;
		uisMabuta 			= goMabuta.GetComponent<UISprite>();
		uisaMabuta 			= goMabuta.GetComponent<UISpriteAnimation>();
		goMouth 			= goFace.transform.FindChild("Mouth").gameObject;
		uisMouth 			= goMouth.gameObject.GetComponent<UISprite>();

		goEyebrows 			= goFace.transform.FindChild("Eyebrows").gameObject;
		uisEyebrows 		= goEyebrows.GetComponent<UISprite>();
		goEyes 				= goFace.transform.FindChild ("Eyes").gameObject;
		uisEyes 			= goEyes.GetComponent<UISprite>();


		// The extra face layers (tear, Hason, sweat, second eyelid, mouth and eyebrows) and the
		// arm used in the ending are looked up only once part slot 1 is set. The eye sprite comes
		// from slot 2, so 3 gives "face_eye3".
		if(gDM.iPartsNo[1] >= 1){
			goTear 				= goFace.transform.FindChild("Tear").gameObject;
			uisTear 			= goTear.GetComponent<UISprite>();

			goHason 			= goFace.transform.FindChild("Hason").gameObject;
			uisHason 			= goHason.GetComponent<UISprite>();

			goSweat 			= goFace.transform.FindChild("Sweat").gameObject;

			goArmED				= goCharaStand.transform.FindChild("Body-NoAnimation/ArmED").gameObject;
			uisEyes.spriteName 	= "face_eye" + gDM.iPartsNo[2].ToString();

			goMabuta2			= goFace.transform.FindChild("Mabuta2").gameObject;
			uisMabuta2 			= goMabuta2.GetComponent<UISprite>();

			goMouth2 			= goFace.transform.FindChild("Mouth2").gameObject;
			uisMouth2 			= goMouth2.GetComponent<UISprite>();

			goEyebrows2 		= goFace.transform.FindChild("Eyebrows2").gameObject;
			uisEyebrows2 		= goEyebrows2.GetComponent<UISprite>();
		}

		goHeadGroup 			= goCharaStand.transform.FindChild ("Body-NoAnimation/HeadGroup").gameObject;
		// Head and body rest positions are saved before any animation moves them.
		v3HeadGroupPos 			= goHeadGroup.transform.localPosition;

		goBody 					= goCharaStand.transform.FindChild ("Body-NoAnimation").gameObject;
		v3Body 					= goBody.transform.localPosition;

		goArmLeftWidget 		= goCharaStand.transform.FindChild("Body-NoAnimation/ArmLeftWidget").gameObject;
		trArmLeftWidget			= goArmLeftWidget.GetComponent<TweenRotation>();
		uisArmLeft 				= goArmLeftWidget.transform.FindChild ("ArmLeft").gameObject.GetComponent<UISprite>();

		goArmRightWidget 		= goCharaStand.transform.FindChild("Body-NoAnimation/ArmRightWidget").gameObject;
		trArmRightWidget		= goArmRightWidget.GetComponent<TweenRotation>();
		uisArmRight 			= goArmRightWidget.transform.FindChild ("ArmRight").gameObject.GetComponent<UISprite>();
	}

	//各種ボタン
	void callPosCamera(){
		// Shows the share camera button, creating it once and then reusing it. The Notice badge is
		// hidden while chkTweetDate reports the post cooldown is running.
		if(goPosCamera == null){
			goPosCamera = MyMethod._ObjectInstanceStartRetrun("Prefabs/GameSecne/Camera",goUIPanel.transform);
		}
		else{
			goPosCamera.SetActive(true);
		}

		if(!chkTweetDate()){
			goPosCamera.transform.FindChild ("Notice").gameObject.SetActive(false);
		}

		// The help bubble appears only in early play (section below 2, not cleared, no post yet),
		// and the side buttons are hidden through ClickHandler while it shows.
		if(gDM.iNowSection < 2 && gDM.clearFlg == 0 && gDM.sTweetTimeArray[0].Length == 0){
			goPosCamera.transform.FindChild ("Msg").gameObject.SetActive(true);
			ClickHandler.Instance.onHideBtnClick();
		}
		else{
			goPosCamera.transform.FindChild ("Msg").gameObject.SetActive(false);
		}
	}

	//右左カーテン(呼ばないと落ちる消さない)
	public void callCurtain(){
		// Always instantiates a new pair of curtains without destroying an old pair, so callers
		// either destroy the previous ones first or, as in endingProduction, call it only when
		// both fields are null.
		goCurtainRight	= MyMethod._ObjectInstanceStartRetrun("Prefabs/Common/CurtainRight", goUIPanel.transform);
		goCurtainLeft 	= MyMethod._ObjectInstanceStartRetrun("Prefabs/Common/CurtainLeft", goUIPanel.transform);
	}
		
	void Awake() {

		// Components are fetched before the early return so that other objects reaching them
		// through this manager get valid references even when the scene is about to be left.
		gSTM 		= gameObject.GetComponent<GameStatusMng>();
		gDM 		= gameObject.GetComponent<GameDataMng>();
		gSEM 		= gameObject.GetComponent<GameSettingMng>();
		FTM 		= gameObject.GetComponent<FeverTimeManager>();
		GCtalkingframemanager = gameObject.GetComponent<TalkingFrameManager>();

		// Until the opening has been seen, the opening scene is loaded. Disabling this component
		// keeps Start and Update from running on the way out.
		if(PlayerPrefs.GetInt("iOPShowFlg", 0) == 0){
			Application.LoadLevel ("OpenningScene");
			enabled = false;
			return;
		}

		// This class only ever writes 0 or 1 for this flag, so after this line the title check in
		// Start always passes.
		if(PlayerPrefs.GetInt("iTitleShowFlg", 1) == 0){
			PlayerPrefs.SetInt ("iTitleShowFlg" , 1);
			PlayerPrefs.Save();
		}

		// Arrays are sized from gSEM counts plus one for indexing from 1; gSEM must already hold
		// its values when Awake runs.
		goItem 					= new GameObject[gSEM.iMaxItemNum + 1];
		goItemPos 				= new Vector3[gSEM.iMaxItemNum + 1];
		goCounter 				= new GameObject[gSEM.iMaxItemNum + 1];
		goGuage					= new GameObject[gSEM.iMaxItemNum + 1];
		uisGuage				= new UISprite[gSEM.iMaxItemNum + 1];
		iItemChildNum 			= new int[gSEM.iMaxItemNum ];
		goItemChild 			= new GameObject[gSEM.iMaxItemNum + 1, gSEM.iMaxItemChildNum + 1];
		goItemChildPos 			= new Vector3[gSEM.iMaxItemNum + 1, gSEM.iMaxItemChildNum + 1];
		iItemValue 				= new int[gSEM.iMaxItemNum + 1];

		iDressUpPos = new int[16];

		// Buttons stay locked until chkTutorialEnd has built the UI and sets the flag to true.
		BtnActController.MsButtonFlg = false;
	}

	//初期動作
	public void Start() {

		// The order of calls matters. chkTutorialEnd picks the quota table and builds the counters
		// before callMainChara and callParts run, and the background comes after. Only then does
		// the code choose between resuming a pending ending and normal play.
		AdsManager.instance.ctrlShowBanner(1,true);

		//イメージ埋め込みの為一度non表示の状態で表示
		goAMRU = transform.FindChild("AdfurikunMovieRewardUtility").gameObject;
		goAMRU.SetActive(true);
		aur.setMovieRewardSrcObject(gameObject);

		if(gDM.iNowSection == 1) bMabatakiFlg = false;

		if(bDebugFlg){
			goResetBtn = MyMethod._ObjectInstanceStartRetrun("Prefabs/Common/BtnResetWigdet",goUIPanel.transform);
			goDebugBtn.SetActive(true);
		}

		GCtalkingframemanager = GetComponent<TalkingFrameManager>();

		//初回起動時タイトルロゴを表示。
		if(PlayerPrefs.GetInt("iTitleShowFlg", 1) == 1){
			StartCoroutine ("callTitle");
		}

		chkTutorialEnd();

		callMainChara();

		//立ち絵初期化
		switch(PlayerPrefs.GetInt("iSkinChangeFlg", 0)){
				case 1:
					GCtalkingframemanager.faceDefault();
					break;
				}
			//パーツ葺き替え
			for (int i = 1; i < gSEM.iTotalPartsKind; i++) {
				callParts(i);
			}
		// After a clear, each tap adds the larger iTapKeisuClear amount.
		if(gDM.clearFlg == 1)gSEM.iTapKeisu = gSEM.iTapKeisuClear;

		callBgAndBGM();

		// EndingPlay is 1 when breakEffect reached the last section before the app closed. The
		// game UI is held back, and iGameFlg 0 makes endingPlay, which callTitle calls during its
		// fade, delay the doll talk by 1.5 s.
		if(PlayerPrefs.GetInt("EndingPlay") == 1){
			ClickHandler.Instance.onHideBtnClick();
			CM.StopAnimation();
			//停止
			Destroy(goSettingBtn);
			goSettingBtn = null;
			PlayerPrefs.SetInt("iGameFlg" , 0);
		}
		else{
			FTM.setSuperFeverBtn();
			FTM.setFeverBtn();

			// From section 2 onward the stand starts its idle animation one second after
			// appearing.
			if(gDM.iNowSection > 1) StartCoroutine ("defaultAnimationStart");
			bMabatakiFlg = true;
			PlayerPrefs.SetInt("iGameFlg" , 1);
		}

		DateTime date1= System.DateTime.Now;

		Debug.Log(gDM.iPartsNo [7]);
		Debug.Log(gDM.iPartsNo [8]);
		Debug.Log(gDM.iPartsNo [9]);
	}

	public void callOverlay(int iDepth = 10){
		// Each call creates a new overlay and overwrites goOverlay, so delOverlay removes only the
		// newest one. uisOverlay is filled only when a depth other than 10 is requested;
		// callCompRoom relies on the depth-600 overlay from callSetting having set it.
		goOverlay = MyMethod._ObjectInstanceStartRetrun("Prefabs/Common/ReadOverlay",goUIPanel.transform);
		if(iDepth != 10){
			uisOverlay = goOverlay.GetComponent<UISprite> ();
			uisOverlay.depth = iDepth;
		}
	}

	public void delOverlay(){
		// Destroying a null reference does nothing in Unity, so this is harmless when no overlay
		// exists.
		Destroy(goOverlay);
		goOverlay = null;
	}

	/// <summary>
	/// Chooses the background and music from the local hour: 6-16 gives Bg1/BGM1, 17-18 Bg2/BGM2,
	/// and 19-5 Bg3/BGM3. At 18:30, for example, the hour is 18 and the result is Bg2. A change of
	/// band destroys the background and forces the music to restart; passing true restarts the
	/// music even when the band is unchanged.
	/// </summary>
	public void callBgAndBGM(bool bBgmChangeFlg = false){

		//時間から状況を更新
		nowHour = System.DateTime.Now.Hour;
		bool bChangeFlg=false;


		if( 6 <= nowHour && (nowHour < 17)){
			if(bgObjName != "Bg1"){
				bgObjName = "Bg1";
				bgmName = "BGM1";
				bChangeFlg = true;
			}
		}
		else if(17 <= nowHour && (nowHour < 19)){
			if(bgObjName != "Bg2" ){
				bgObjName = "Bg2";
				bgmName = "BGM2";
				bChangeFlg = true;
			}
		}
		else if(19 <= nowHour || nowHour < 6){
			if(bgObjName != "Bg3"){
				bgObjName = "Bg3";
				bgmName = "BGM3";
				bChangeFlg = true;
			}
		} 
		//リセットなどで背景ができない場合などはすべて再召喚。リセット時は音楽も止める
		if(bChangeFlg){
			Destroy(goBg);
			goBg = null;
			bBgmChangeFlg = true;
		}

		if(bBgmChangeFlg){
		AudioManager.instance._BGM_StopALL(false);
		AudioManager.instance._BGM_DestroyALL(false);
		AudioManager.instance._BGM_SetData(bgmName,false,fBGMVolume,true);
		AudioManager.instance._BGM_Play(bgmName);
		}
		
		// With no background present, the one saved last time (gDM.sBgName) is laid at depth 2 and
		// faded out over the new one when it differs, and destroyed after 15.5 s. The new name is
		// then written to gDM and PlayerPrefs for the next launch.
		if(goBg == null){
			//前回分(エンディング時)
			if(gDM.sBgName != bgObjName && gDM.sBgName != string.Empty){
				
				goBgBefore =  MyMethod._ObjectInstanceStartRetrun("Prefabs/" + gDM.sBgName,goUIPanel.transform);

				UISprite uisGoBgBefore = goBgBefore.GetComponent<UISprite> ();

				uisGoBgBefore.depth = 2;

				TweenAlpha twaGobgBefore = goBgBefore.GetComponent<TweenAlpha> ();
				twaGobgBefore.enabled = true;

				Destroy (goBgBefore,15.5f);
				goBgBefore = null;
			}

			goBg = MyMethod._ObjectInstanceStartRetrun("Prefabs/" + bgObjName,goUIPanel.transform);
			GyroComponent = goBg.GetComponent<GyroControl>();
			//次回時のため保存
			PlayerPrefs.SetString("sBgName",bgObjName);
			gDM.sBgName = bgObjName;
		}
		else{
			goBg.SetActive(true);
		}
	} 

	/// <summary>
	/// Restarts the music for the current hour. bgmName changes only when bgObjName is not the
	/// band's background; otherwise the name already set is played again. soundOnOff calls this
	/// when sound comes back on.
	/// </summary>
	public void PlayBGM(){
		//時間から状況を更新
		nowHour = System.DateTime.Now.Hour;

		if( 6 <= nowHour && (nowHour < 17)){
			if(bgObjName != "Bg1" ){
				bgmName = "BGM1";
			}
		}
		else if(17 <= nowHour && (nowHour < 19)){
			if(bgObjName != "Bg2"){
				bgmName = "BGM2";
			}
		}
		else if(19 <= nowHour || nowHour < 6){
			if(bgObjName != "Bg3" ){
				bgmName = "BGM3";
			}
		} 
			AudioManager.instance._BGM_StopALL(false);
			AudioManager.instance._BGM_DestroyALL(false);
			AudioManager.instance._BGM_SetData(bgmName,false,fBGMVolume,true);
			AudioManager.instance._BGM_Play(bgmName);
	}

	//タイトル召喚
	IEnumerator callTitle(){

		// Title sequence, timed from its start. A full-screen collider blocks taps. The logo
		// shakes at 0.3 s, and at 1 s sounds are cleared and the title voice plays. At 3.5 s a 1.5
		// s fade begins, with any pending ending started during it, and at 5 s the title and
		// collider are removed. At 6.5 s the share buttons and the fever timer are restored.
		goDummyColliderFull = MyMethod._ObjectInstanceStartRetrun("Prefabs/GameSecne/dummyColliderFull",goUIPanel.transform);//全体を覆うクリック処理
		goTitle				= MyMethod._ObjectInstanceStartRetrun("Prefabs/Title/Title",goUIPanel.transform);
		goLogo				= MyMethod._ObjectInstanceStartRetrun("Prefabs/Title/Logo",goUIPanel.transform);

		iTween.ShakePosition(goLogo, iTween.Hash("y", 0.1f, "time", 0.5f, "easeType", "linear", "delay", 0.3f));
		yield return new WaitForSeconds (1f);
		AudioManager.instance._SE_StopALL(false);
		AudioManager.instance._SE_DestroyALL(false);
		GCtalkingframemanager.playVoice("System/Title",0);
		yield return new WaitForSeconds (2.5f);

		TweenAlpha.Begin(goTitle,1.5f,0f);
		TweenAlpha.Begin(goLogo,1.5f,0f);
		if(PlayerPrefs.GetInt("EndingPlay") == 1)endingPlay();

		yield return new WaitForSeconds (1.5f);
		Destroy(goTitle);
		Destroy(goLogo);
		goTitle 	= null;
		goLogo		= null;

		Destroy (goDummyColliderFull);//全体を覆うクリック処理
		goDummyColliderFull = null;

		Resources.UnloadUnusedAssets();

		yield return new WaitForSeconds (1.5f);
		//1章クリア後はシェアボタン再表示――
		if(gDM.iNowSection >= 2 || gDM.clearFlg == 1){
			if(PlayerPrefs.GetInt("EndingPlay") == 0) ClickHandler.Instance.onShowBtnClick();
		}
		if(gDM.iTutorialEndFlg == 1){
			System.DateTime dtNow = System.DateTime.Now;
			// The date is built by joining year, month and day without padding, and is written
			// only when it differs from the stored one.
			string thisDay = dtNow.Year.ToString() + dtNow.Month.ToString() + dtNow.Day.ToString();
			if(PlayerPrefs.GetString("gameStart", string.Empty) != thisDay){
				PlayerPrefs.SetString("gameStart", thisDay);
				PlayerPrefs.Save();
			}
			if(PlayerPrefs.GetInt("EndingPlay") == 0) FTM.bTimeAddFlg = true;
		}

	}

	//アニメーション起動コルーチン
	IEnumerator defaultAnimationStart(){

		// Idle animation one second after the stand appears. The pre-skin stand waits a further
		// second and plays the face animation; with the skin it plays the body animation. Many
		// paths call CM.StopAnimation and then start this again by name.
		yield return new WaitForSeconds(1f);

		//立ち絵が現れて１秒後に立ち絵がタップしたようなアニメーションを起動
		if(gDM.iPartsNo [1] < 1){
			yield return new WaitForSeconds(1f);
			CM.changeAnimationName("CharaStand@Face");
		}
		else{
			CM.changeAnimationName("CharaStand@Body");
		}
		CM.playAnimation();
	}

	//チュートリアルの表示有無を判定＆召喚
	void chkTutorialEnd(){

		// Picks the quota table (test, after-clear or normal) and adds the first iSectionNum
		// entries into iTotalTapNum, which caluGagePer uses as its denominator. For example,
		// quotas 100, 200, 300 with iSectionNum 3 give 600.
		if(bTestFlg)iItemValue = gSEM.iItemEnduranceValueTest; 
		else if(gDM.clearFlg == 1)	iItemValue = gSEM.iItemEnduranceValueSecond; 
		else iItemValue = gSEM.iItemEnduranceValue; 

		iTotalTapNum = 0;
		for(int i = 0; i < gSEM.iSectionNum; i++){
			iTotalTapNum += iItemValue[i];
		}

		//初期起動(チュートリアル終了フラグがたっていないときのみ表示)
		if(gDM.iTutorialEndFlg == 0){
			goTutorialPanel = Instantiate(Resources.Load ("Prefabs/GameSecne/Tutorial/TutorialPanel"))	as GameObject;
			uisTutorialPanel = goTutorialPanel.GetComponent<UISprite>();
			MyMethod.setParrent(ref goTutorialPanel, ref goUIPanel, Vector3.one, goTutorialPanel.transform.localPosition);
		}
		else if(PlayerPrefs.GetInt("EndingPlay") == 0){
			callPosCamera();
		}
		goSettingBtn		= MyMethod._ObjectInstanceStartRetrun("Prefabs/Common/BtnSettingWigdet",goUIPanel.transform);

		callItems();
		BtnActController.MsButtonFlg = true;
	}

	//カウンター類
	public void callItems(){

		// Nothing is built once the section reaches iSectionNum, because the ending takes over
		// from there.
		if(gDM.iNowSection >= gSEM.iSectionNum) return;

		//累計タップ数
		if(goTotalCounter == null){
			goTotalCounter = MyMethod._ObjectInstanceStartRetrun("Prefabs/GameSecne/Counter/TotalCounter",goUIPanel.transform);
			uilTotalCounter = goTotalCounter.transform.FindChild ("Number").gameObject.GetComponent<UILabel>();
			uisTotalCounterGuage = goTotalCounter.transform.FindChild ("Guage").gameObject.GetComponent<UISprite>();
			uisTotalCounterText = goTotalCounter.transform.FindChild ("Text").gameObject.GetComponent<UISprite>();
			// The second-to-last section uses a different counter caption, gauge_text2.
			// finishProduction chooses it again after each section change.
			if(gDM.iNowSection == gSEM.iSectionNum - 2){
				uisTotalCounterText.spriteName = "gauge_text2";
			}else{
				uisTotalCounterText.spriteName = "gauge_text";
			}
		}
		changeCounterLabel();

		//各パーツ個々の数とゲージ
		if(goItemParent == null && goGuageParent == null){
			goItemParent = MyMethod._ObjectInstanceStartRetrun("Prefabs/GameSecne/Item/Items",goUIPanel.transform);
			goGuageParent = MyMethod._ObjectInstanceStartRetrun("Prefabs/GameSecne/Counter/Guages",goUIPanel.transform);
		}

		// Items are looked up by child name "Item1", "Item2" and so on, and their start positions
		// cached the first time. A saved tap value at or above its quota is lowered to quota minus
		// 1 and saved again, so loading can never finish a section by itself; for example, 120
		// taps against a quota of 100 become 99.
		for (int i = 1; i <= gSEM.iMaxItemNum; i++) {

			if (goItem [i] == null) {
				goItem [i] 				= goItemParent.transform.FindChild("Item" + i.ToString()).gameObject;
				goItemPos [i] 			= goItem [i].transform.localPosition;
			}
			if (gDM.iItemTapValue [gDM.iNowSection,i] >= iItemValue [i]) {
				gDM.iItemTapValue [gDM.iNowSection, i] = iItemValue [i] -1;
				PlayerPrefs.SetInt ("iItem" + gDM.iNowSection + "_" + i.ToString () + "TapValue", gDM.iItemTapValue [gDM.iNowSection, i]);
				PlayerPrefs.Save();
			}
		}
		caluGagePer();

		// Assumes gSEM.iMaxItemNum is at least 5, since items 1 to 5 are read directly.
		Item1Pos = goItem [1].transform.localPosition;
		Item2Pos = goItem [2].transform.localPosition;
		Item3Pos = goItem [3].transform.localPosition;
		Item4Pos = goItem [4].transform.localPosition;
		Item5Pos = goItem [5].transform.localPosition;
	}

	//ゲージのFillAmountを算出
	void caluGagePer(){
		// Sets each item gauge to the item's taps summed over all sections divided by
		// iTotalTapNum. For example, 30 + 20 taps against a total of 500 give a fill of 0.1.
		// Gauges are looked up again by path on every call.
		for (int i = 1; i <= gSEM.iMaxItemNum; i++) {
			for (int j = 0; j < gSEM.iSectionNum; j++) {
				iItemTapNum += gDM.iItemTapValue [j, i];
			}

			fTapPer = (float)iItemTapNum / (float)iTotalTapNum;
			iItemTapNum = 0;

			goGuage [i]		= goGuageParent.transform.FindChild("Guage" + i + "/Guage").gameObject;
			uisGuage[i] 	= goGuage[i].GetComponent<UISprite>();

			if(fTapPer == 1){
				uisGuage [i].fillAmount = 1f;
			}
			else{
				uisGuage [i].fillAmount = fTapPer;
			}


		}
	}

	//黒透過
	public void blackAlpha (float fChangeTime = 1f, float fChangeAlpha = 1f, bool bDestroyFlg = false) {
		// Fades a black cover to fChangeAlpha over fChangeTime, creating the cover if needed. With
		// bDestroyFlg the object is destroyed once the fade ends and the field is cleared at once,
		// so the next call creates a fresh cover instead of tweening one that is about to vanish.
		if (goBlack == null) {
			goBlack = MyMethod._ObjectInstanceStartRetrun ("Prefabs/Black", goUIPanel.transform);
		}
		TweenAlpha.Begin (goBlack, fChangeTime,fChangeAlpha);

		if (bDestroyFlg) {
			Destroy (goBlack,fChangeTime);
			goBlack = null;
			Resources.UnloadUnusedAssets();
		}
	}

	//白透過
	public void whiteAlpha (float fChangeTime = 1f, float fChangeAlpha = 1f, bool bDestroyFlg = false) {
		// Same as blackAlpha with the white cover, but without unloading unused assets.
		if (goWhite == null) {
			goWhite = MyMethod._ObjectInstanceStartRetrun ("Prefabs/White", goUIPanel.transform);
		}
		TweenAlpha.Begin (goWhite, fChangeTime,fChangeAlpha);

		if (bDestroyFlg) {
			Destroy (goWhite,fChangeTime);
			goWhite = null;
		}
	}

	//--------------------------------以下イベント関係

	//パーツ使い方確認画面召喚
	public void callAnswerButton(){
		// Shows the yes/no answer buttons and unlocks button input so they can be pressed.
		goAnswerButton = MyMethod._ObjectInstanceStartRetrun("Prefabs/Event/AnswerButton", goUIPanel.transform);
		BtnActController.MsButtonFlg = true;
	}

	//立ち絵表示変更
	void partsShow(){

		// Applies the part slot earned in the section just entered. Section 5 earns two slots, 7
		// the accessories (callParts(7) builds all three), and 6 has nothing new because its
		// change goes through changePartsExec.
		switch(gDM.iNowSection){
			case 1:
				callParts(gSEM.iPartsNo1); 
				break;
			case 2:
				callParts(gSEM.iPartsNo2); 
				break;
			case 3:
				callParts(gSEM.iPartsNo3); 
				break;
			case 4:
				callParts(gSEM.iPartsNo4); 
				break;
			case 5:
				callParts(gSEM.iPartsNo5); 
				callParts(gSEM.iPartsNo6); 
				break;
			case 7:
				callParts(gSEM.iPartsNo7); 
				break;
			default:
				break;
		}

	}

	//会話フレーム召喚
	void partsMsgShow(){

		// Shows the message after a part event. Section 6 uses the newly drawn part saved in
		// iChangeParts. Section 7 joins the three accessory texts with "@", the same separator
		// callCommonText turns into line breaks, and removes the play UI for the ending.
		GCtalkingframemanager.loadCSV(LoadCsvName);

		if(gDM.iNowSection == 6){
			GCtalkingframemanager.commonTextChange(PlayerPrefs.GetInt ("iChangeParts") - 1);
			CM.StopAnimation();
			StartCoroutine ("defaultAnimationStart");
		}
		else if(gDM.iNowSection == 7){

			//パーツ制作を止める
			FTM.bTimeAddFlg = false;
			FTM.fCourseTime = 0;

			// Accessory numbers are used directly as row indices here, while the branch below
			// subtracts 1 from part numbers.
			string fStrTxt = GCtalkingframemanager.stLoadTextCommonVoice[gDM.iPartsNo[gSEM.iPartsNo7],0];
			fStrTxt += "@";
			fStrTxt += GCtalkingframemanager.stLoadTextCommonVoice[gDM.iPartsNo[gSEM.iPartsNo8],0];
			fStrTxt += "@";
			fStrTxt += GCtalkingframemanager.stLoadTextCommonVoice[gDM.iPartsNo[gSEM.iPartsNo9],0];
			GCtalkingframemanager.ViewText(fStrTxt);

			//ゲーム内容をすべて破棄
			for (int i = 1; i <= gSEM.iMaxItemNum; i++) {
				Destroy(goItem [i]);
				goItem [i] = null;
				Destroy(goGuage [i]);
				goGuage [i] = null;
			}
			Destroy(goSettingBtn);
			goSettingBtn = null;
			Destroy(goTotalCounter);
			goTotalCounter = null;
			Resources.UnloadUnusedAssets();

		}else{

			// Part numbers start at 1 and CSV rows at 0, so a section 3 draw of part 2 reads row
			// 1. In section 5 the first text must be read before LoadCsvName_2 is loaded, because
			// loadCSV replaces stLoadTextCommonVoice.
			int iLoadTxt=0;
			int iLoadTxt_2=0;
			//章ごとに指定した文言を呼び出す
			switch(gDM.iNowSection){
				case 1: iLoadTxt = 1; break;
				case 2: iLoadTxt = 2; break;
				case 3: iLoadTxt = 3; break;
				case 4: iLoadTxt = 4; break;
				case 5: iLoadTxt = 5; iLoadTxt_2 = 6; break;
				default: break;
			}
			string fStrTxt = GCtalkingframemanager.stLoadTextCommonVoice[gDM.iPartsNo[iLoadTxt]-1,0];
			if(LoadCsvName_2 != string.Empty){
			 GCtalkingframemanager.loadCSV(LoadCsvName_2);
			 fStrTxt += "@";
			 fStrTxt += GCtalkingframemanager.stLoadTextCommonVoice[gDM.iPartsNo[iLoadTxt_2]-1,0];
			}
			GCtalkingframemanager.ViewText(fStrTxt);

			CM.StopAnimation();
			StartCoroutine ("defaultAnimationStart");
		}
	}

	//特定ボタン押下後のパーツ生成までの流れ
	public IEnumerator newPartsProduction(){

		// Reveals a new part. A loading screen shows for 3.5 s; then the parts are applied, a
		// break effect and white flash play (the flash fades over 2.5 s after a 0.5 s delay) and
		// the curtains open over 3 s. After 3 s the time-of-day background and music come back and
		// the message is shown. It is started by name so skipEvent can stop it partway.
		Destroy(goAnswerButton);
		goAnswerButton = null;

		goSerifFotter.SetActive(false);

		goLoading = MyMethod._ObjectInstanceStartRetrun("Prefabs/Event/Loading",goUIPanel.transform);
		goLoadingMsg = MyMethod._ObjectInstanceStartRetrun("Prefabs/Event/LoadingMsg",goUIPanel.transform);

		yield return new WaitForSeconds (3.5f);

		Destroy(goLoading);
		goLoading = null;
		Destroy(goLoadingMsg);
		goLoadingMsg = null;

		uisEyes.enabled = true;
		goChair.SetActive(true);
		goSerifFotter.SetActive(false);

		//立ち絵表示変更
		partsShow();
		goBreakEffect = Instantiate(Resources.Load ("Prefabs/Common/Effect/BreakEffect"))	as GameObject;
		MyMethod.setParrent(ref goBreakEffect, ref goUIPanel, Vector3.one, new Vector3(0,0,0));
		AudioManager.instance._SE_PlayVolume("kaijyo",0.4f,false);

		goWhite = MyMethod._ObjectInstanceStartRetrun("Prefabs/WhiteForOpEd" , goUIPanel.transform);
		TweenAlpha.Begin(goWhite,2.5f ,0f);
		goWhite.GetComponent<TweenAlpha> ().delay = 0.5f;

		if(gDM.iNowSection < gSEM.iSectionNum){
			changeCounterLabel();
		}
		goCharaStand.SetActive(true);
		// The first skin has no eyelid or mouth offsets, and its eye sprite comes from the slot
		// numbered like the section.
		if(gDM.iNowSection == 1){
			goMabuta.transform.localPosition = Vector3.zero;
			goMouth.transform.localPosition = Vector3.zero;
			uisEyes.spriteName = "face_eye" + gDM.iPartsNo[gDM.iNowSection].ToString();
		}
		else if(gDM.iNowSection == 3){
			GCtalkingframemanager.faceDefault();
		}
		TweenAlpha.Begin(goBreakEffect,3f,0f);
		iTween.MoveTo(goCurtainRight, iTween.Hash("x", 350, "easeType", "linear", "isLocal", true, "time", 3f));
		iTween.MoveTo(goCurtainLeft, iTween.Hash("x", -350, "easeType", "linear", "isLocal", true, "time", 3f));
		AudioManager.instance._SE_PlayVolume("curtain",0.2f,false);

		yield return new WaitForSeconds (3f);

		//背景をもとに変える。
		if(gDM.iNowSection < gSEM.iSectionNum) callBgAndBGM(true);

		Destroy(goBreakEffect);
		goBreakEffect = null;

		Destroy(goCurtainRight);
		goCurtainRight = null;

		Destroy(goCurtainLeft);
		goCurtainLeft = null;
		Destroy(goWhite);
		goWhite = null;

		goSerifFotter.SetActive(true);

		partsMsgShow();

		goSerifFotterBtn.SetActive(true);
	}

	//演出終了後にゲームへ戻る
	public void finishProduction(){
		// Returns to play after an event. If fever time is still running, its gauge, frame and
		// music resume and the settings button stays hidden; otherwise the fever buttons,
		// time-of-day music and settings button come back. Taps, voice and the idle animation are
		// re-enabled, and the item-tap CSV is loaded again.
		callItems();
		callPosCamera();
		FTM.bTimeAddFlg = true;
		bEyesMoveFlg = false;

		if(FTM.bFeverTimeFlg || FTM.bSuperFeverTimeFlg){
			FTM.bFeverTimeMinusFlg = true;
			FTM.goGuage.SetActive(true);
			FTM.goWaku.SetActive(true);
			AudioManager.instance._BGM_StopALL(false);
			AudioManager.instance._BGM_DestroyALL(false);
			AudioManager.instance._BGM_SetData("fever",false,fBGMVolume,true);
			AudioManager.instance._BGM_Play("fever");
			goSettingBtn.SetActive(false);
		}
		else{
			FTM.showHideFeverBtn(true);
			if(gDM.iNowSection < gSEM.iSectionNum) callBgAndBGM(true);
			goSettingBtn.SetActive(true);
		}
		bTapOKFlg = true;
		GCtalkingframemanager.bVoiceOKFlg = true;
		GCtalkingframemanager.loadItemTapCSV();
		if(goCharaStand != null) bcCharaStand.enabled = true;
		BtnActController.MsButtonFlg = true;
		bEffectFlg = false;
		StartCoroutine ("defaultAnimationStart");
		bMabatakiFlg = true;

		// The counter caption is chosen again because the section number has changed since
		// callItems built it.
		uisTotalCounterText = goTotalCounter.transform.FindChild ("Text").gameObject.GetComponent<UISprite>();
		if(gDM.iNowSection == gSEM.iSectionNum - 2){
			uisTotalCounterText.spriteName = "gauge_text2";
		}else{
			uisTotalCounterText.spriteName = "gauge_text";
		}
		goTotalCounter.SetActive(true);

		ClickHandler.Instance.onShowBtnClick();
		ClickHandler.Instance.onReloadBtnClick();
		AdsManager.instance.ctrlShowInters(true, 9999f);

		Destroy(goIllust);
		goIllust = null;
		Destroy(goSkipEventBtn);
		goSkipEventBtn = null;
		// Cleared so section 5's second CSV does not add text to later part messages.
		LoadCsvName_2 = string.Empty;
	}

	//イベントスキップ
	void skipEvent(){
		// Skips a running section event. It stops the event coroutines by name, destroys whichever
		// temporary objects the event had created so far, and applies the new parts as
		// newPartsProduction would. Section 6 has no message and goes straight back to play; other
		// sections show the part message and wire the footer button to continueGame.
		StopCoroutine("breakEffect");
		StopCoroutine("newPartsProduction");

		if(goIllust != null){
			Destroy(goIllust);
			goIllust = null;
		}
		if(goAnswerButton != null){
			Destroy(goAnswerButton);
			goAnswerButton = null;
		}
		if(goLoading != null){
			Destroy(goLoading);
			goLoading = null;
		}
		if(goLoadingMsg != null){
			Destroy(goLoadingMsg);
			goLoadingMsg = null;
		}
		if(goBreakEffect != null){
			Destroy(goBreakEffect);
			goBreakEffect = null;
		}
		if(goCurtainRight != null){
			Destroy(goCurtainRight);
			goCurtainRight = null;
		}
		if(goCurtainLeft != null){
			Destroy(goCurtainLeft);
			goCurtainLeft = null;
		}
		if(goWhite != null){
			Destroy(goWhite);
			goWhite = null;
		}
		Destroy(goSkipEventBtn);
		goSkipEventBtn = null;
		Destroy(goLoadingAnimation);
		goLoadingAnimation = null;

		uisEyes.enabled = true;
		goChair.SetActive(true);
		GCtalkingframemanager.resetIndex();

		//立ち絵表示変更
		partsShow();
		goCharaStand.SetActive(true);
		bcCharaStand.enabled = true;

		if(gDM.iNowSection == 1){
			goMabuta.transform.localPosition = Vector3.zero;
			goMouth.transform.localPosition = Vector3.zero;
		}
		else if(gDM.iNowSection >= 3){
			GCtalkingframemanager.faceDefault();
		}

		if(gDM.iNowSection != 6){
			if(goSerifFotter == null){
				goSerifFotter		= MyMethod._ObjectInstanceStartRetrun("Prefabs/GameSecne/FooterSerif",goUIPanel.transform);
				goSerifFotterBtn	= goSerifFotter.transform.FindChild("FooterBtn").gameObject;
			}
			else{
				goSerifFotter.SetActive(true);
			}
			partsMsgShow();
			goSerifFotterBtn.gameObject.GetComponent<AppButtonManager>().functionName = "continueGame";
			goSerifFotterBtn.SetActive(true);
		}
		else{
			Destroy(goPartsChangePanel);
			goPartsChangePanel = null;
			finishProduction();
			itemAciveChange(true);
			itemAlphaChange(0.3f,1f);
			Destroy(goSerifFotter);
			goSerifFotter = null;
			Resources.UnloadUnusedAssets();
		}
	}

	//会話終了後にゲーム続行かエンディングへ
	void continueGame(){
		// After the part message, the last section goes to the ending; other sections resume play
		// with items fading in over 0.3 s.
		Destroy(goSerifFotter);
		goSerifFotter = null;

		if(gDM.iNowSection == gSEM.iSectionNum){
			endingPlay();
		}
		else{
			finishProduction();
			itemAciveChange(true);
			itemAlphaChange(0.3f,1f);
		}
	}

	//パーツ取得情報の保存
	void savePartsGetInfo(int iPratsNo, int iPartsSortNo){
		// Records that a part has been obtained, for the completion room and dress-up, under
		// "GetData_{slot}_{number}"; slot 3 number 2 writes GetData_3_2. An entry already set is
		// left alone.
		if(PlayerPrefs.GetInt("GetData_" + iPratsNo.ToString() + "_" + iPartsSortNo.ToString()) == 0){
			PlayerPrefs.SetInt("GetData_" + iPratsNo.ToString() + "_" + iPartsSortNo.ToString(), 1);
		}
	}

	//章ごとのパーツ決定
	public void installingParts(){
		// Decides and saves the parts for the section just entered; one PlayerPrefs.Save at the
		// end covers every case. Section 1 fixes part 1 and the skin flag, section 3 also decides
		// the personality, section 5 draws a second slot uniformly from 1 to 7 (Range's int upper
		// bound is exclusive), and section 7 draws three accessories. Section 6 has no case and
		// draws nothing here.
		int iGetParts = 0;

		switch(gDM.iNowSection){
			case 1:
				LoadCsvName = "/Event/Parts1";
				GCtalkingframemanager.loadCSV(LoadCsvName);
				PlayerPrefs.SetInt("iSkinChangeFlg", 1);
				gDM.iPartsNo[gSEM.iPartsNo1] = 1;
				goCharaStand.GetComponent<BoxCollider>().enabled = false;
				PlayerPrefs.SetInt("iPartsNo" + gSEM.iPartsNo1.ToString(), 1);
				savePartsGetInfo(gSEM.iPartsNo1, 1);
				break;
			case 2:
				LoadCsvName = "/Event/Parts2";
				GCtalkingframemanager.loadCSV(LoadCsvName);
				iGetParts = judgeParts();
				gDM.iPartsNo[gSEM.iPartsNo2] = iGetParts;
				PlayerPrefs.SetInt("iPartsNo" + gSEM.iPartsNo2.ToString(), iGetParts);
				savePartsGetInfo(gSEM.iPartsNo2, iGetParts);
				break;
			case 3:
				LoadCsvName = "/Event/Parts3";
				GCtalkingframemanager.loadCSV(LoadCsvName);
				iGetParts = judgeParts();
				gDM.iPartsNo[gSEM.iPartsNo3] = iGetParts;
				PlayerPrefs.SetInt("iPartsNo" + gSEM.iPartsNo3.ToString(), iGetParts);
				savePartsGetInfo(gSEM.iPartsNo3, iGetParts);
				branchPersonality();
				break;
			case 4:
				LoadCsvName = "/Event/Parts4";
				GCtalkingframemanager.loadCSV(LoadCsvName);
				iGetParts = judgeParts();
				gDM.iPartsNo[gSEM.iPartsNo4] = iGetParts;
				PlayerPrefs.SetInt("iPartsNo" + gSEM.iPartsNo4.ToString(), iGetParts);
				savePartsGetInfo(gSEM.iPartsNo4, iGetParts);
				break;
			case 5:
				LoadCsvName = "/Event/Parts5";
				GCtalkingframemanager.loadCSV(LoadCsvName);
				iGetParts = judgeParts();
				gDM.iPartsNo[gSEM.iPartsNo5] = iGetParts;
				PlayerPrefs.SetInt("iPartsNo" + gSEM.iPartsNo5.ToString(), iGetParts);
				savePartsGetInfo(gSEM.iPartsNo5, iGetParts);

				LoadCsvName_2 = "/Event/Parts6";
				GCtalkingframemanager.loadCSV(LoadCsvName_2);
				iGetParts = UnityEngine.Random.Range(1, 8);
				gDM.iPartsNo[gSEM.iPartsNo6] = iGetParts;
				PlayerPrefs.SetInt("iPartsNo" + gSEM.iPartsNo6.ToString(), iGetParts);
				savePartsGetInfo(gSEM.iPartsNo6, iGetParts);
				break;
			case 7:
				LoadCsvName = "/Event/Accessory";
				GCtalkingframemanager.loadCSV(LoadCsvName);
				// Three accessories are drawn without repeats: each draw removes its entry and
				// weight from the lists and takes the weight off iAccessoryPerTotal. A result of 0
				// is drawn once more. All three are recorded under slot iPartsNo7.
				for(int i = 0; i < 3; i++){
					iGetParts = judgeAccessory();
					if(iGetParts == 0) iGetParts = judgeAccessory();

					gDM.iPartsNo[gSEM.iPartsNo7 + i] = gSEM.iAccessoryArray[iGetParts];
					PlayerPrefs.SetInt("iPartsNo" + (gSEM.iPartsNo7 + i).ToString(), gSEM.iAccessoryArray[iGetParts]);
					savePartsGetInfo(gSEM.iPartsNo7, gSEM.iAccessoryArray[iGetParts]);

					//同じアクセサリーは再度出さない
					gSEM.iAccessoryArray.RemoveAt(iGetParts);
					gSEM.iAccessoryPerTotal -= gSEM.iAccessoryArrayPer[iGetParts];
					gSEM.iAccessoryArrayPer.RemoveAt(iGetParts);

					// Drawing an accessory numbered 1 to 5 removes every other 1-5 entry, so at
					// most one from that group is worn. Setting j to 0 restarts the scan after a
					// removal shifts the list; the loop's j++ resumes it at index 1, and index 0
					// is never removed by a draw.
					if(gDM.iPartsNo[gSEM.iPartsNo7 + i] >= 1 && gDM.iPartsNo[gSEM.iPartsNo7 + i] <= 5){
						for(int j = 0; j < gSEM.iAccessoryArray.Count; j++){
							if(gSEM.iAccessoryArray[j] >= 1 && gSEM.iAccessoryArray[j] <= 5){
								gSEM.iAccessoryArray.RemoveAt(j);
								gSEM.iAccessoryPerTotal -= gSEM.iAccessoryArrayPer[j];
								gSEM.iAccessoryArrayPer.RemoveAt(j);
								j = 0;
							}
						}
					}
				}
				break;
		}
		PlayerPrefs.Save();
	}

	//CSVの出現率からパーツを抽選
	int judgeParts(){
		// Weighted draw of a part. Column 1 of each CSV row is its weight, and a table holds each
		// row number plus 1 repeated weight times. Weights 5, 3, 2 give ten slots, five of them
		// part 1, so part 1 comes up half the time. It returns a part number starting at 1,
		// reloads LoadCsvName first, and int.Parse throws on a weight that is not an integer.
		GCtalkingframemanager.loadCSV(LoadCsvName);

		int iTotalPer = 0;
		for(int i = 0; i < GCtalkingframemanager.stLoadTextCommonVoice.GetLength(0); i++){
			iTotalPer += int.Parse(GCtalkingframemanager.stLoadTextCommonVoice[i,1]);
		}

		int[] iLotTable = new int[iTotalPer];
		int iOffset = 0;
		for(int i = 0; i < GCtalkingframemanager.stLoadTextCommonVoice.GetLength(0); i++){
			for(int j = 0; j < int.Parse(GCtalkingframemanager.stLoadTextCommonVoice[i,1]); j++){
				iLotTable[j + iOffset] = i + 1;
			}
			iOffset += int.Parse(GCtalkingframemanager.stLoadTextCommonVoice[i,1]);
		}

		int iLotNo = UnityEngine.Random.Range(0, iLotTable.Length);
		return iLotTable[iLotNo];
	}

	//アクセサリーの抽選
	int judgeAccessory(){
		// Weighted draw of an accessory. The table holds indices into gSEM.iAccessoryArray, not
		// accessory numbers; installingParts maps them through the array. The table is sized from
		// iAccessoryPerTotal, and any slot the loop leaves unfilled stays 0, the value
		// installingParts draws again once.
		int[] iLotTable = new int[gSEM.iAccessoryPerTotal];
		int iOffset = 0;
		for(int i = 1; i < gSEM.iAccessoryArrayPer.Count - 1; i++){
			for(int j = 0; j < gSEM.iAccessoryArrayPer[i]; j++){
				iLotTable[j + iOffset] = i;
			}
			iOffset += gSEM.iAccessoryArrayPer[i];
		}

		int iLotNo = UnityEngine.Random.Range(0, iLotTable.Length);
		return iLotTable[iLotNo];
	}

	//タップ数から性格を決定
	void branchPersonality(){
		// Sets the personality from the taps on items 1 to 3 across all sections; the largest
		// total wins and ties go to the lower number. Totals 40, 40, 10 give 1, and 10, 40, 40
		// give 2. The result is marked as unlocked for dress-up and saved.
		int iItem1Tap = 0;
		int iItem2Tap = 0;
		int iItem3Tap = 0;

		for(int i = 1; i <= gSEM.iMaxItemNum; i++){
			for(int j = 0; j < gSEM.iSectionNum; j++){
				if(i == 1){
					iItem1Tap += gDM.iItemTapValue[j, i];
				}
				else if(i == 2){
					iItem2Tap += gDM.iItemTapValue[j, i];
				}
				else if(i == 3){
					iItem3Tap += gDM.iItemTapValue[j, i];
				}
			}
		}

		if(iItem1Tap >= iItem2Tap && iItem1Tap >= iItem3Tap){
			gDM.iPersonality = 1;
		}
		else if(iItem2Tap > iItem1Tap && iItem2Tap >= iItem3Tap){
			gDM.iPersonality = 2;
		}
		else if(iItem3Tap > iItem1Tap && iItem3Tap > iItem2Tap){
			gDM.iPersonality = 3;
		}
		else{
			gDM.iPersonality = 1;
		}

		if(PlayerPrefs.GetInt("iGetPersonality" + gDM.iPersonality.ToString(), 0) == 0){
			PlayerPrefs.SetInt("iGetPersonality" + gDM.iPersonality, 1);
		}
		PlayerPrefs.SetInt("iPersonality", gDM.iPersonality);
		PlayerPrefs.Save();
	}

	//章変更演出
	IEnumerator breakEffect(int iTargetNo){

		// Section change. It locks input and pauses fever time, advances and saves the section,
		// resets the section tap total, and draws and saves the new parts straight away. It then
		// fades the items, closes the curtains over one second, swaps the stand for the section
		// illustration with event music, and starts the event talk. bEffectFlg keeps a second
		// start from running.
		if(bEffectFlg) yield break;

		ClickHandler.Instance.onHideBtnClick();

		if(goCharaStand != null){
			bcCharaStand.enabled = false;
			StopCoroutine("girlTap");
		}

		// A pending delayed faceDefault would change the face in the middle of the event, so it is
		// cancelled.
		if(GCtalkingframemanager.IsInvoking("faceDefault")){
			GCtalkingframemanager.CancelInvoke("faceDefault");
		}

		bEffectFlg = true;
		FTM.bTimeAddFlg = false;
		FTM.fCourseTime = 0;
		CM.StopAnimation();

		gDM.iNowSection++;
		PlayerPrefs.SetInt("iNowSection", gDM.iNowSection);
		gDM.iTotalTapValue = 0;
		PlayerPrefs.SetInt("iTotalTapValue", 0);

		if(gDM.iNowSection != 6){
			installingParts();
			// Reaching the last section saves EndingPlay 1, which Start and callTitle check to
			// resume the ending after a restart.
			if(gDM.iNowSection == gSEM.iSectionNum){
				PlayerPrefs.SetInt("EndingPlay", 1);
			}
		}

		bMabatakiFlg = false;
		bEyesMoveFlg = true;
		bTapOKFlg = false;
		GCtalkingframemanager.bVoiceOKFlg = false;

		// An active fairy and its sounds are removed, and the iTween paths cleared.
		if(FTM.goFairy != null){
			Destroy(FTM.goFairy);
			FTM.goFairy = null;
			AudioManager.instance._SE_Stop(new string[]{"Fairy1"});
			AudioManager.instance._SE_Destroy(new string[]{"Fairy1"});
			AudioManager.instance._SE_Stop(new string[]{"Fairy2"});
			AudioManager.instance._SE_Destroy(new string[]{"Fairy2"});
			iTweenPath.paths.Clear();
		}
		if(FTM.IsInvoking("delFairy")){
			FTM.CancelInvoke("delFairy");
		}

		if(FTM.bFeverTimeFlg || FTM.bSuperFeverTimeFlg){
			FTM.bFeverTimeMinusFlg = false;
			FTM.goGuage.SetActive(false);
		}
		FTM.showHideFeverBtn(false);
		if(FTM.goWaku != null){
			FTM.goWaku.SetActive(false);
		}

		bMabatakiFlg = false;
		StopCoroutine("WaitForIt");
		StopCoroutine("moveEyes");
		fBlinkTime = 0;

		if(goSettingPanel != null){
			closeSettingPanel();
		}

		GCtalkingframemanager.hideSerif();
		itemAlphaChange(1f, 0f);
		goGuageParent.SetActive(false);

		yield return new WaitForSeconds (1f);

		goTotalCounter.SetActive(false);
		itemAciveChange(false);

		//カーテンを閉じる
		callCurtain();
		goCurtainRight.transform.localPosition = new Vector3(350f,0f,0f);
		goCurtainLeft.transform.localPosition = new Vector3(-350f,0f,0f);
		float fCurtainTime = 1f;
		iTween.MoveTo(goCurtainRight, iTween.Hash("x", 0, "easeType", "linear", "isLocal", true, "time", fCurtainTime));
		iTween.MoveTo(goCurtainLeft, iTween.Hash("x", 0, "easeType", "linear", "isLocal", true, "time", fCurtainTime));
		AudioManager.instance._SE_PlayVolume("curtain",0.2f,false);

		yield return new WaitForSeconds (fCurtainTime);

		goCharaStand.SetActive(false);
		AudioManager.instance._Audio_StopALL();
		AudioManager.instance._Audio_DestroyALL();
		Resources.UnloadUnusedAssets();

		if(gDM.iNowSection == gSEM.iSectionNum){
			AudioManager.instance._BGM_SetData("BGMOP",false,fBGMVolume,true);
			AudioManager.instance._BGM_Play("BGMOP");
		}
		else{
			AudioManager.instance._BGM_SetData("BGM5",false,fBGMVolume,true);
			AudioManager.instance._BGM_Play("BGM5");
		}

		goSkipEventBtn = MyMethod._ObjectInstanceStartRetrun("Prefabs/Event/SkipEventBtn",goUIPanel.transform);

		if(gDM.iNowSection != 6){
			goIllust = MyMethod._ObjectInstanceStartRetrun("Prefabs/Event/IllustSection" + gDM.iNowSection.ToString(),goUIPanel.transform);
		}
		else{
			goIllust = MyMethod._ObjectInstanceStartRetrun("Prefabs/Event/Manual",goUIPanel.transform);
		}
		TweenAlpha.Begin(goIllust,0.5f,1f);
		goChair.SetActive(false);

		// The footer is built only once; its text field is handed to the talk manager so event
		// lines appear in it.
		if(goSerifFotter == null){
			goSerifFotter		= MyMethod._ObjectInstanceStartRetrun("Prefabs/GameSecne/FooterSerif",goUIPanel.transform);
			goSerifFotterBtn	= goSerifFotter.transform.FindChild("FooterBtn").gameObject;
			gbmSerifFotter		= (GameButtonManager)goSerifFotterBtn.GetComponent("GameButtonManager");
			goDummyCollider		= goSerifFotter.transform.FindChild("dummyCollider").gameObject;
			GCtalkingframemanager.goTextField = goSerifFotter.transform.FindChild("Text").gameObject;
			GCtalkingframemanager.uLbTextField  = (null != GCtalkingframemanager.goTextField ) ? GCtalkingframemanager.goTextField.GetComponent( "UILabel" ) as UILabel : null;
		}
		else{
			goSerifFotter.SetActive(true);
		}

		GCtalkingframemanager.loadEventCSV();
		BtnActController.MsButtonFlg = true;
		GCtalkingframemanager.StartTalkingEvent();
		Resources.UnloadUnusedAssets();
	}

	//パーツの反映
	public void callParts(int iPartsPlace){

		// Applies one part slot to the stand. Slots 3 to 7 show only once the section that earns
		// them has been reached, or in gallery or dress-up mode. Slot 1 rebuilds the whole stand,
		// so callers loop from slot 1 and then reapply the rest. Slot 6 sets the right sock only,
		// and slot 7 creates all three accessories from slots 7, 8 and 9 without destroying
		// earlier ones, which callers remove themselves.
		if(iPartsPlace == 1 && gDM.iPartsNo[gSEM.iPartsNo1] >= 1){
			if(goCharaStand != null){
				Destroy(goCharaStand);
				goCharaStand = null;
			}
			callMainChara();
			GCtalkingframemanager.faceDefault();
		}
		else if(iPartsPlace == 2 && gDM.iPartsNo[gSEM.iPartsNo2] >= 1){
			uisEyes.spriteName = "face_eye" + gDM.iPartsNo[gSEM.iPartsNo2].ToString();
			goEyes.transform.localPosition = Vector3.zero;
			if(!bEffectFlg && gDM.iPartsNo[gSEM.iPartsNo2] >= 1){
				uisEyes.enabled = true;
			}
			GCtalkingframemanager.faceDefault();
		}
		else if(iPartsPlace == 3 && (gDM.iNowSection >= 2 || gDM.bGalleryFlg || gDM.bDressUpFlg)){
			goHairGroup.SetActive(true);

			goHairFrontWidget		= goHairGroup.transform.FindChild("HairFrontWidget").gameObject;
			uisHairFrontWidget		= goHairFrontWidget.transform.FindChild("HairFront").gameObject.GetComponent<UISprite>();
			uisHairFrontWidget.spriteName = "Hair" + gDM.iPartsNo[iPartsPlace].ToString() + "_front";

			goHairBuckWidget		= goHairGroup.transform.FindChild("HairBuckWidget").gameObject;
			uisHairBuckWidget		= goHairBuckWidget.transform.FindChild("HairBuck").gameObject.GetComponent<UISprite>();
			uisHairBuckWidget.spriteName = "Hair" + gDM.iPartsNo[iPartsPlace].ToString() + "_buck";

			// Every hair except hair 1 puts its back sprite at depth 8.
			if(gDM.iPartsNo[iPartsPlace] != 1){
				uisHairBuckWidget.depth = 8;
			}

			// Hair styles 1 and 3 have an extra child group named "HairGroup1" or "HairGroup3";
			// the previously shown one is hidden first.
			if(goHairOption != null){
				goHairOption.SetActive(false);
			}
			if(gDM.iPartsNo[gSEM.iPartsNo3] == 1 || gDM.iPartsNo[gSEM.iPartsNo3] == 3){
				goHairOption = goHairGroup.transform.FindChild("HairGroup" + gDM.iPartsNo[gSEM.iPartsNo3].ToString()).gameObject;
				goHairOption.SetActive(true);
			}
		}
		else if(iPartsPlace == 4 && (gDM.iNowSection >= 3 || gDM.bGalleryFlg || gDM.bDressUpFlg)){
			uisBottoms.spriteName = "botomusu" + gDM.iPartsNo[iPartsPlace].ToString();
			goBottoms.SetActive(true);
		}
		else if(iPartsPlace == 5 && (gDM.iNowSection >= 3 || gDM.bGalleryFlg || gDM.bDressUpFlg)){
			uisTops.spriteName = "tops" + gDM.iPartsNo[iPartsPlace].ToString();
			goTops.SetActive(true);
		}
		else if(iPartsPlace == 6 && (gDM.iNowSection >= 4 || gDM.bGalleryFlg || gDM.bDressUpFlg)){
			uisSoxRight.spriteName = "sox" + gDM.iPartsNo[iPartsPlace].ToString();
			goSoxRight.SetActive(true);
		}
		else if(iPartsPlace == 7 && (gDM.iNowSection >= 7 || gDM.bGalleryFlg || gDM.bDressUpFlg)){
			goAccessory1 = callAccessory(iPartsPlace);
			goAccessory2 = callAccessory(iPartsPlace + 1);
			goAccessory3 = callAccessory(iPartsPlace + 2);
		}
	}

	//アクセサリー召喚
	public GameObject callAccessory(int iAccessoryNo){

		// Creates the object for the accessory in the given slot and returns it. Number 14 uses a
		// separate wing prefab on the chest. The others share one prefab, whose parent, offset and
		// depth are chosen by number: 9, for example, goes under the bust with sprite
		// "accessory_9" at depth 85. Numbers 1 to 5 hide the right arm and clear bArmChangeFlg.
		// tmpObjPos is reset at the end, so branches that leave it alone place the accessory at
		// zero.
		GameObject goAccessory;

		if(gDM.iPartsNo[iAccessoryNo] == 14){
			goAccessory = Instantiate(Resources.Load ("Prefabs/GameSecne/Accessory/AccessoryWing"))	as GameObject;
			MyMethod.setParrent(ref goAccessory, ref goChest, Vector3.one, new Vector3(0,0,0));
		}
		else{
			goAccessory = Instantiate(Resources.Load ("Prefabs/GameSecne/Accessory/AccessoryParts"))	as GameObject;

			switch(gDM.iPartsNo[iAccessoryNo]){
				case 1:
				case 2:
				case 3:
				case 4:
				case 5:
					tmpObjPos = Vector3.zero;
					parentObj = goCharaStand;
					uisArmRight.enabled = false;
					bArmChangeFlg = false;
					break;
				case 8:
				case 9:
				case 10:
					parentObj = goCharaStand.transform.FindChild("Body-NoAnimation/Chest/Bast").gameObject;
					break;
				case 6:
				case 11:
					tmpObjPos = new Vector3(0f,-208f,0f);
					parentObj = goCharaStand.transform.FindChild("Body-NoAnimation/HeadGroup").gameObject;
					break;
				case 13:
					tmpObjPos = Vector3.zero;
					parentObj = goFace;
					break;
				case 14:
					parentObj = goCharaStand;
					tmpObjPos = Vector3.zero;
					break;
				default:
					parentObj = goCharaStand;
					tmpObjPos = Vector3.zero;
					break;
			}

			// The animated widgets are set back to rest rotation before the accessory is placed,
			// so it does not inherit a mid-animation pose.
			MyMethod.setParrent(ref goAccessory, ref parentObj, Vector3.one, tmpObjPos);
			goAccessory.transform.localRotation = Quaternion.Euler(0f,0f,0f);
			widgetRotateReset();

			UISprite uisAccessory = goAccessory.GetComponent<UISprite>();
			uisAccessory.spriteName = "accessory_" + gDM.iPartsNo[iAccessoryNo].ToString();

			// Depth sets the draw order: 1-5 go on top at 120, 6 at 110, 7 to 13 from 89 down to
			// 81, and 14-15 behind the body at 6.
			if(gDM.iPartsNo[iAccessoryNo] == 1 || gDM.iPartsNo[iAccessoryNo] == 2 || gDM.iPartsNo[iAccessoryNo] == 3 || gDM.iPartsNo[iAccessoryNo] == 4 || gDM.iPartsNo[iAccessoryNo] == 5){
				uisAccessory.depth = 120;
			}
			else if(gDM.iPartsNo[iAccessoryNo] == 6){
				uisAccessory.depth = 110;
			}
			else if(gDM.iPartsNo[iAccessoryNo] == 7){
				uisAccessory.depth = 89;
			}
			else if(gDM.iPartsNo[iAccessoryNo] == 8){
				uisAccessory.depth = 86;
			}
			else if(gDM.iPartsNo[iAccessoryNo] == 9){
				uisAccessory.depth = 85;
			}
			else if(gDM.iPartsNo[iAccessoryNo] == 10){
				uisAccessory.depth = 84;
			}
			else if(gDM.iPartsNo[iAccessoryNo] == 11){
				uisAccessory.depth = 83;
			}
			else if(gDM.iPartsNo[iAccessoryNo] == 12){
				uisAccessory.depth = 82;
			}
			else if(gDM.iPartsNo[iAccessoryNo] == 13){
				uisAccessory.depth = 81;
			}
			else if(gDM.iPartsNo[iAccessoryNo] == 14 || gDM.iPartsNo[iAccessoryNo] == 15){
				uisAccessory.depth = 6;
			}
			parentObj = null;
		}

		goAccessory.transform.localRotation = Quaternion.Euler(0f,0f,0f);
		tmpObjPos = Vector3.zero;
		return goAccessory;
	}

	//各ウィジェットの回転を戻す
	void widgetRotateReset(){
		// Sets the leg, face and body widgets, and the hair widgets once slot iPartsNo2 is set,
		// back to zero local rotation.
		goLegLeftWidget.transform.localRotation = Quaternion.Euler(0f,0f,0f);
		goLegRightWidget.transform.localRotation = Quaternion.Euler(0f,0f,0f);
		goFace.transform.localRotation = Quaternion.Euler(0f,0f,0f);
		goCharaStand.transform.FindChild("Body-NoAnimation").gameObject.transform.localRotation = Quaternion.Euler(0f,0f,0f);

		if(gDM.iPartsNo[gSEM.iPartsNo2] >= 1){
			goHeadGroup.transform.FindChild("HairGroup/HairFrontWidget").gameObject.transform.localRotation = Quaternion.Euler(0f,0f,0f);
			goHeadGroup.transform.FindChild("HairGroup/HairBuckWidget").gameObject.transform.localRotation = Quaternion.Euler(0f,0f,0f);
		}
	}

	//パーツ変更確認
	void changeParts(int iPartsPlace = 0){
		// Asks whether to redraw the part in the given slot. Yes calls changePartsExec with the
		// slot number and No calls callPartsChangePanel. The footer button and its dummy collider
		// are disabled so only the answer buttons take input.
		callAnswerButton();
		goSerifFotter.SetActive(true);
		goSerifFotterBtn.SetActive(false);
		goDummyCollider = goSerifFotter.transform.FindChild("dummyCollider").gameObject;
		goDummyCollider.SetActive(false);

		GameObject goBtnYes = goAnswerButton.transform.FindChild("BtnYes").gameObject;
		goBtnYes.gameObject.GetComponent<AppButtonManager>().intArgument = iPartsPlace;
		goBtnYes.gameObject.GetComponent<AppButtonManager>().functionName = "changePartsExec";

		GameObject goBtnNo = goAnswerButton.transform.FindChild("BtnNo").gameObject;
		goBtnNo.gameObject.GetComponent<AppButtonManager>().intArgument = iPartsPlace;
		goBtnNo.gameObject.GetComponent<AppButtonManager>().functionName = "callPartsChangePanel";

		Destroy(goPartsChangePanel);
		goPartsChangePanel = null;
	}

	//パーツ変更実行
	void changePartsExec(int iPartsPlace = 0){
		// Redraws the part in a slot from its CSV, calling itself again until the result differs
		// from the part already worn. The new part is saved both per slot and as iChangeParts,
		// which partsMsgShow reads for section 6; then the reveal starts. A slot with no case
		// keeps the previous LoadCsvName.
		switch(iPartsPlace){
			case 2:
				LoadCsvName = "/Event/Parts2";
				break;
			case 3:
				LoadCsvName = "/Event/Parts3";
				break;
			case 4:
				LoadCsvName = "/Event/Parts4";
				break;
			case 5:
				LoadCsvName = "/Event/Parts5";
				break;
			case 6:
				LoadCsvName = "/Event/Parts6";
				break;
			case 7:
				LoadCsvName = "/Event/Parts7";
				break;
		}

		int iNewParts = judgeParts();
		//同じパーツなら再抽選
		if(gDM.iPartsNo[iPartsPlace] == iNewParts){
			changePartsExec(iPartsPlace);
			return;
		}

		gDM.iPartsNo[iPartsPlace] = iNewParts;
		PlayerPrefs.SetInt("iPartsNo" + iPartsPlace.ToString(), iNewParts);
		PlayerPrefs.SetInt("iChangeParts", iNewParts);
		savePartsGetInfo(iPartsPlace, iNewParts);

		Destroy(goAnswerButton);
		goAnswerButton = null;

		callParts(iPartsPlace);
		StartCoroutine ("newPartsProduction");

		if(iPartsPlace == 2){
			uisEyes.spriteName = "face_eye" + iNewParts.ToString();
		}
	}

	public void callPartsChangePanel(){
		// Shows the part-change panel in place of the answer buttons, illustration and footer.
		if(goAnswerButton != null){
			Destroy(goAnswerButton);
			goAnswerButton = null;
		}
		goPartsChangePanel = MyMethod._ObjectInstanceStartRetrun("Prefabs/Event/PartsChangePanel",goUIPanel.transform);
		if(goIllust != null){
			goIllust.SetActive(false);
		}
		goSerifFotter.SetActive(false);
	}

	void delPartsChangePanel(){
		// Closes the part-change panel and returns the stand. The curtains open over 3 s and are
		// destroyed once that ends. Fever music plays if fever time is running, otherwise the
		// time-of-day track.
		Destroy(goPartsChangePanel);
		goPartsChangePanel = null;
		GCtalkingframemanager.EndTalking();

		goCharaStand.SetActive(true);
		goChair.SetActive(true);

		iTween.MoveTo(goCurtainRight, iTween.Hash("x", 350, "easeType", "linear", "isLocal", true, "time", 3f));
		iTween.MoveTo(goCurtainLeft, iTween.Hash("x", -350, "easeType", "linear", "isLocal", true, "time", 3f));
		AudioManager.instance._SE_PlayVolume("curtain",0.2f,false);

		Destroy(goCurtainRight,3f);
		goCurtainRight = null;
		Destroy(goCurtainLeft,3f);
		goCurtainLeft = null;

		if(FTM.bFeverTimeFlg || FTM.bSuperFeverTimeFlg){
			AudioManager.instance._BGM_StopALL(false);
			AudioManager.instance._BGM_DestroyALL(false);
			AudioManager.instance._BGM_SetData("fever",false,fBGMVolume,true);
			AudioManager.instance._BGM_Play("fever");
		}
		else{
			callBgAndBGM(true);
		}
	}

	public void callDummyColliderFull(){
		goDummyColliderFull = MyMethod._ObjectInstanceStartRetrun("Prefabs/GameSecne/DummyColliderFull",goUIPanel.transform);
	}

	public void callWebView(){
		// Only NullReferenceException is caught and logged; any other exception passes to the
		// caller.
		try{
			DevConnector.Instance.OpenURL_DevWeb();
		}
		catch(NullReferenceException ex){
			Debug.Log("ERROR NullReferenceException >> " + ex);
		}
	}

	public void delWebView(){
	}

	//設定画面召喚
	public void callSetting(){

		// Opens the settings panel. It is refused during fever time, events and the tutorial. It
		// pauses fever time and taps, reflects the sound and gyro state, greys out review once
		// done and dress-up before a clear, and dims the post button during its cooldown. It hides
		// the play UI, so goSettingBtn, goTotalCounter and goPosCamera must already exist.
		if(FTM.bFeverTimeFlg || FTM.bSuperFeverTimeFlg || bEffectFlg || gDM.iTutorialEndFlg == 0) return;

		callOverlay(600);
		bTapOKFlg = false;
		ClickHandler.Instance.onHideBtnClick();

		iSettingShowCnt++;
		if(iSettingShowCnt % 3 == 0){
			iSettingShowCnt = 0;
			AdsManager.instance.ctrlShowInters(true, 9999f);
		}

		AudioManager.instance._VOICE_Play("System/Setting",false,true);
		AudioManager.instance._SE_Play("ok",false);
		GCtalkingframemanager.hideSerif();
		FTM.delFairy();
		FTM.bTimeAddFlg = false;
		bTapOKFlg = false;

		goSettingPanel		= MyMethod._ObjectInstanceStartRetrun("Prefabs/GameSecne/SettingPanel",goUIPanel.transform);

		goSoundSettingBtn	= goSettingPanel.transform.FindChild("MngFrameSound/Sound").gameObject;
		uisSoundSettingBtn	= goSoundSettingBtn.GetComponent<UISprite>();
		if(!gDM.bSoundFlg){
			uisSoundSettingBtn.spriteName = "button_off";
		}

		goGyroSettingBtn	= goSettingPanel.transform.FindChild("MngFrameSound/Gyro").gameObject;
		uisGyroSettingBtn	= goGyroSettingBtn.GetComponent<UISprite>();
		if(!gDM.bGyroFlg){
			uisGyroSettingBtn.spriteName = "button_off";
		}

		if(gDM.getReviewFlg() == 1){
			goReviewBtn 				= goSettingPanel.transform.FindChild("Btn/Review").gameObject;
			uisReviewBtn 				= goReviewBtn.GetComponent<UISprite>();
			uisReviewBtn.color 			= new Color(0.2f,0.2f,0.2f,1f);
			bcReviewBtn = goReviewBtn.GetComponent<BoxCollider>();
			bcReviewBtn.enabled = false;
			goSettingPanel.transform.FindChild("Btn/Review/MngFrame2").gameObject.GetComponent<UISprite>().spriteName = "review2";
		}

		//クリア前は着せ替え不可
		if(gDM.clearFlg == 0){
			goSettingPanel.transform.FindChild("Btn/DressUp").gameObject.GetComponent<BoxCollider>().enabled = false;
			goSettingPanel.transform.FindChild("Btn/DressUp").gameObject.GetComponent<UISprite>().spriteName = "button_dress_up2";
			goSettingPanel.transform.FindChild("Btn/DressUp/MngFrame7").gameObject.GetComponent<UISprite>().spriteName = "setting10";
		}

		if(!chkTweetDate()){
			goSettingPanel.transform.FindChild("Btn/Twitter/MngFrame").gameObject.GetComponent<UISprite>().alpha = 0.16f;
		}

		FTM.showHideFeverBtn(false);
		itemOnOff(false);
		goCharaStand.SetActive(false);
		goSettingBtn.SetActive(false);
		goTotalCounter.SetActive(false);
		goPosCamera.SetActive(false);
	}

	//設定画面を閉じる
	public void closeSettingPanel(){

		// Closes settings. In gallery mode the play UI stays hidden and only the panel and overlay
		// go. Dress-up mode skips the cancel sound, since callDressUp closes settings itself.
		// delOverlay removes the overlay that callSetting created.
		if(!gDM.bGalleryFlg){
			ClickHandler.Instance.onShowBtnClick();
		}

		if(!gDM.bGalleryFlg){
			FTM.bTimeAddFlg = true;
			if(!gDM.bDressUpFlg){
				AudioManager.instance._SE_Play("Cancel",false);
			}
			itemOnOff(true);
			goCharaStand.SetActive(true);
			StartCoroutine ("defaultAnimationStart");
			goSettingBtn.SetActive(true);
			FTM.setSuperFeverBtn();
			FTM.setFeverBtn();
			FTM.showHideFeverBtn(true);
			bTapOKFlg = true;
			goTotalCounter.SetActive(true);
			goPosCamera.SetActive(true);
		}

		AudioManager.instance._VOICE_Destroy(new string[]{"System/Setting"});
		BtnActController.MsButtonFlg = true;

		Destroy (goSettingPanel);
		goSettingPanel 		= null;
		goGyroSettingBtn	= null;
		goSoundSettingBtn 	= null;
		delOverlay();
		Resources.UnloadUnusedAssets();
	}

	//各セリフをはずした時点でパーツ変更処理へ
	void changeMsg(){
		// Two-step tutorial ending. Step 0 shows page 3 with a settings button that cannot be
		// pressed yet and a cursor. Step 1 removes the tutorial, builds the items, enables the
		// button and starts play.
		if(ichangeMsgStep == 0){
			
			goTutorialPanel.GetComponent<UISprite>().spriteName = "Tutorial3";
			goSettingBtn		= MyMethod._ObjectInstanceStartRetrun("Prefabs/Common/BtnSettingWigdet",goUIPanel.transform);
			goSettingBtn.GetComponent<BoxCollider>().enabled = false;

			goCursor				= MyMethod._ObjectInstanceStartRetrun("Prefabs/GameSecne/Tutorial/Cursor",goUIPanel.transform);

			AudioManager.instance._SE_Play("window",false);

		}
		else if(ichangeMsgStep == 1){
			
			Destroy(goTutorialPanel);
			goTutorialPanel = null;

			Destroy(goCursor);
			goCursor = null;

			Resources.UnloadUnusedAssets();

			callItems();

			AudioManager.instance._SE_Play("Cancel",false);
			goSettingBtn.GetComponent<BoxCollider>().enabled = true;
			FTM.bTimeAddFlg = true;
			bTapOKFlg = true;
		}
		ichangeMsgStep++;
	}
	//Effect タップSE
	void tapSE(){
		AudioManager.instance._SE_PlayVolume("tap", 0.2f, false);
	}

	//ファイルへのリンクボタン押下時
	void callGallery(){
		// Opens the gallery. bGalleryFlg is set before closeSettingPanel so the play UI stays
		// hidden, and a depth-1200 overlay covers the scene. After an ending (bEDProductionFlg),
		// it asks which file to save to and offers a back button.
		StopCoroutine("moveEyes");

		if(GCtalkingframemanager.IsInvoking("voiceFlgOn")){
			GCtalkingframemanager.CancelInvoke("voiceFlgOn");
		}

		if(goEDGalleryButton != null){
			Destroy(goEDGalleryButton);
			goEDGalleryButton = null;
		}

		goGallery = MyMethod._ObjectInstanceStartRetrun("Prefabs/GalleryScene/GalleryBg" , goUIPanel.transform);
		gDM.bGalleryFlg = true;

		closeSettingPanel();

		callOverlay(1200);
		FTM.bTimeAddFlg = false;
		bTapOKFlg = false;

		if(bEDProductionFlg){
			callCommonText("どのファイルに@保存しますか?");
			goNonSaveBtn = MyMethod._ObjectInstanceStartRetrun("Prefabs/ED/NonSaveBtn", goUIPanel.transform);
		}
	}

	//ファイルへの保存
	void saveGallery(int iGalleryNo){

		// Saves the current outfit to a gallery file. Parts are first read back from PlayerPrefs,
		// because saveConfirmGallery had replaced gDM.iPartsNo with the file's preview. The stand
		// is rebuilt unless the ending was 4, which hides it. Then the parts array, personality
		// and ending type are stored under keys numbered by file, and the footer button moves on
		// to callResetButton.
		for (int i = 1; i <= gSEM.iTotalPartsKind; i++) {
			gDM.iPartsNo[i] = PlayerPrefs.GetInt("iPartsNo" + i.ToString());
		}
		gDM.iPartsNo[gSEM.iPartsNo8] = PlayerPrefs.GetInt("iPartsNo" + gSEM.iPartsNo8.ToString());
		gDM.iPartsNo[gSEM.iPartsNo9] = PlayerPrefs.GetInt("iPartsNo" + gSEM.iPartsNo9.ToString());
		gDM.iPartsNo[gSEM.iPartsNo11] = PlayerPrefs.GetInt("iPartsNo" + gSEM.iPartsNo11.ToString());
		gDM.iPartsNo[gSEM.iPartsNo12] = PlayerPrefs.GetInt("iPartsNo" + gSEM.iPartsNo12.ToString());

		Destroy(goCharaStand);
		goCharaStand = null;
		Destroy(goAccessory1);
		goAccessory1 = null;
		Destroy(goAccessory2);
		goAccessory2 = null;
		Destroy(goAccessory3);
		goAccessory3 = null;
		if(iEndingType != 4){
			callMainChara();
			GCtalkingframemanager.faceDefault();

			for (int i = 1; i <= gSEM.iTotalPartsKind; i++) {
				callParts(i); 
			}
		}

		PlayerPrefsX.SetIntArray("GalleryPartsNo" + iGalleryNo.ToString(), gDM.iPartsNo);
		PlayerPrefs.SetInt("GalleryPersonality" + iGalleryNo.ToString(), gDM.iPersonality);
		PlayerPrefs.SetInt("GalleryEndindType" + iGalleryNo.ToString(), iEndingType);
		PlayerPrefs.Save();
		bEDProductionFlg = false;

		delOverlay();
		delCommonText();
		GCtalkingframemanager.ViewText("ファイルが保存されました。");
		goSerifFotterBtn.gameObject.GetComponent<AppButtonManager>().functionName = "callResetButton";
		goSerifFotter.SetActive(true);

		Destroy(goConfirmGallery);
		goConfirmGallery = null;
		Destroy(goGallery);
		goGallery = null;
		Destroy(goNonSaveBtn);
		goNonSaveBtn = null;
	}

	//保存先の確認
	void saveConfirmGallery(int iGalleryNo){
		// Previews the chosen file: the panel's Yes button receives the file number, and
		// gDM.iPartsNo is replaced with the saved array (zeros of the same length when empty)
		// before the stand is rebuilt.
		goGallery.SetActive(false);
		goNonSaveBtn.SetActive(false);
		goConfirmGallery = MyMethod._ObjectInstanceStartRetrun("Prefabs/ED/EDGalleryConfirm" , goUIPanel.transform);
		goConfirmGallery.transform.FindChild ("BtnYes").gameObject.GetComponent<AppButtonManager>().intArgument = iGalleryNo;
		gDM.iPartsNo = PlayerPrefsX.GetIntArray("GalleryPartsNo" + iGalleryNo.ToString(), 0, gDM.iPartsNo.Length);

		Destroy (goCommonText);
		goCommonText = null;
		Destroy(goCharaStand);
		goCharaStand = null;
		Destroy(goAccessory1);
		goAccessory1 = null;
		Destroy(goAccessory2);
		goAccessory2 = null;
		Destroy(goAccessory3);
		goAccessory3 = null;
		callMainChara();
		for (int i = 1; i <= gSEM.iTotalPartsKind; i++) {
			callParts(i);
		}
		delOverlay();
	}

	void delConfirmGallery(){
		// Cancels the preview, restores parts 0 to iPartsNum-1 from PlayerPrefs, and shows the
		// file list again.
		for (int i = 0; i < gDM.iPartsNum; i++) {
			gDM.iPartsNo[i] = PlayerPrefs.GetInt("iPartsNo" + i.ToString());
		}
		Destroy(goConfirmGallery);
		goConfirmGallery = null;
		goGallery.SetActive(true);
		goNonSaveBtn.SetActive(true);
		callCommonText("どのファイルに@保存しますか?");
		callOverlay(1200);
	}

	//コンプルームの召喚・各パーツ情報の更新
	void callCompRoom(){

		// Opens the completion room. The settings panel is destroyed directly, so its depth-600
		// overlay stays and is turned opaque black through uisOverlay. The Next and Back buttons
		// get the neighbouring page numbers, wrapping to the last page.
		Destroy (goSettingPanel);
		goSettingPanel 		= null;
		goGyroSettingBtn	= null;
		goSoundSettingBtn 	= null;
		Resources.UnloadUnusedAssets();

		FTM.bTimeAddFlg = false;
		bTapOKFlg = false;
		uisOverlay.color = new Color(0,0,0,1f);

		goCompRoom = MyMethod._ObjectInstanceStartRetrun("Prefabs/CompRoom/CompRoom" , goUIPanel.transform);

		bgmNext = goCompRoom.transform.FindChild ("Btn/Next").gameObject.GetComponent<GameButtonManager>();
		bgmNext.intArgument = iCompRoomPage + 1;
		bgmBack = goCompRoom.transform.FindChild ("Btn/Back").gameObject.GetComponent<GameButtonManager>();
		bgmBack.intArgument = iCompRoomMaxPage;

		goPageContent = MyMethod._ObjectInstanceStartRetrun("Prefabs/CompRoom/PageContent" , goCompRoom.transform);
		goPartsLeft  = goPageContent.transform.FindChild ("PartsLeft").gameObject;
		goPartsRight  = goPageContent.transform.FindChild ("PartsRight").gameObject;

		uilPartsRight = goPartsRight.GetComponent<UILabel>();
		uilPartsLeft = goPartsLeft.GetComponent<UILabel>();

		changePageContent(iCompRoomPage);

		ullClearNum = goCompRoom.transform.FindChild ("Record/ClearNum/Num").gameObject.GetComponent<UILabel>();
		ullClearNum.text = gDM.iClearNum.ToString () + "回";
		ullPartsGetPer = goCompRoom.transform.FindChild ("Record/ClothNum/Num").gameObject.GetComponent<UILabel>();
		// Each collected part adds 1/iTotalPartsNum. With 30 of 60 collected the label reads 50%.
		// Part slots run from 1 to iTotalPartsKind-1, and accessories are read under the key for
		// slot iTotalPartsKind.
		float fGetPer = 0f;
		for(int i = 1; i < gSEM.iTotalPartsKind ; i++){
			for(int j = 1; j <= gSEM.iPartsNoNum[i] ; j++){
				if(PlayerPrefs.GetInt ("GetData_" + i.ToString () + "_" + j.ToString (),0) == 1){
					fGetPer += 1f / gSEM.iTotalPartsNum;
				}
			}
		}
		for(int i = 1; i < gSEM.iAccessoryPerTmp.Length; i++){
			if(PlayerPrefs.GetInt ("GetData_" + gSEM.iTotalPartsKind.ToString () + "_" + i.ToString (),0) == 1) fGetPer += 1f / gSEM.iTotalPartsNum;
		}
		fGetPer = fGetPer * 100;
		ullPartsGetPer.text = Mathf.Round(fGetPer).ToString () + "%";

		// Nine personality-by-ending records (ED_1_1 to ED_3_3) are counted and divided by
		// gSEM.iEDNum; 3 of 10 shows 30%.
		int iCompEDnum = 0;
		for(int i = 1; i <= 3; i++){
			for(int j = 1; j <= 3; j++){
				if(PlayerPrefs.GetInt ("ED_" + i.ToString () + "_" + j.ToString()) == 1) iCompEDnum++;
			}
		}
		ullEDGetPer = goCompRoom.transform.FindChild ("Record/EdPer/Num").gameObject.GetComponent<UILabel>();
		ullEDGetPer.text = Mathf.Round(((float)iCompEDnum / (float)gSEM.iEDNum)*100).ToString () + "%";
		FTM.bTimeAddFlg = false;
	}

	void changeCompRoom(int iRoomPage){

		// Changes page. Leaving the last page rebuilds the page content, because that page swapped
		// the right column for the ending layout. The button arguments wrap: with 4 pages, page 4
		// sets Next to 1 and Back to 3, and page 1 sets Back to 4.
		FTM.bTimeAddFlg = false;

		AudioManager.instance._SE_Play("ok",false);

		if(iBeforePage == iCompRoomMaxPage){
			Destroy (goPageContent);
			goPageContent = null;
			goPageContent = MyMethod._ObjectInstanceStartRetrun("Prefabs/CompRoom/PageContent" , goCompRoom.transform);
			goPartsLeft  = goPageContent.transform.FindChild ("PartsLeft").gameObject;
			goPartsRight  = goPageContent.transform.FindChild ("PartsRight").gameObject;
			uilPartsRight = goPartsRight.GetComponent<UILabel>();
			uilPartsLeft = goPartsLeft.GetComponent<UILabel>();
		}
		iBeforePage = iRoomPage;
		changePageContent(iRoomPage);

		//数字の調整
		if(iRoomPage >= iCompRoomMaxPage){
			bgmNext.intArgument = 1;
		}
		else{
			bgmNext.intArgument = iRoomPage + 1;
		}
		if(iRoomPage == 1){
			bgmBack.intArgument = iCompRoomMaxPage;
		}
		else{
			bgmBack.intArgument = iRoomPage - 1;
		}

	}

	void changePageContent(int iRoomPage){

		// Fills one page. Page n loads CSV pair 2n, shows slot 2n-1 on the left and slot 2n on the
		// right; page 2 shows slots 3 and 4. Row 0 of each CSV is the heading. Rows not yet
		// collected show "???????" in dark grey, collected rows whose column 1 is "1" or "2" get
		// sprite Rare1 or Rare2, and rows beyond the CSV up to 11 are hidden.
		int iFlgNo = iRoomPage*2;
		int i;

		GCtalkingframemanager.loadCompRoomCSV(iFlgNo);
		int iMax = GCtalkingframemanager.stLoadTextCompRoom1.GetLength(0)-1;

		iRareNum = 0;
		goPartsRight.SetActive(true);


		uilPartsLeft.text = "◆" + GCtalkingframemanager.stLoadTextCompRoom1[0,0] + "◆";

		for(i=1; i <= iMax; i++){

			goPartsChild = goPartsLeft.transform.FindChild ("Parts" + i.ToString () ).gameObject;
			goPartsChild.SetActive(true);

			uilParts = goPartsChild.GetComponent<UILabel>();
			// The last page uses a smaller font.
			if(iRoomPage == 4){
				uilParts.fontSize = 20;
			}
			else{
				uilParts.fontSize = 25;
			}
			goPartsRare [i] = goPartsChild.transform.FindChild ("Rare").gameObject;

			if(PlayerPrefs.GetInt ("GetData_" + (iFlgNo - 1).ToString () + "_" + i.ToString (),0) == 0){
				uilParts.text = "???????";
				uilParts.color = new Color(0.2f,0.2f,0.2f,1f);
				goPartsRare [i].SetActive(false);
			}
			else{
				uilParts.text = GCtalkingframemanager.stLoadTextCompRoom1[i,0];
				uilParts.color = new Color(1f,1f,1f,1f);

				if(GCtalkingframemanager.stLoadTextCompRoom1[i,1] == "1" || GCtalkingframemanager.stLoadTextCompRoom1[i,1] == "2"){
					uisPartsRare = goPartsRare[i].GetComponent<UISprite>();
					goPartsRare[i].SetActive(true);
					uisPartsRare.spriteName = "Rare" + GCtalkingframemanager.stLoadTextCompRoom1[i,1];
					iRareNum++;
				}
				else{
					goPartsRare [i].SetActive(false);
				}
			}
			//ループ終了時
			goPartsChild =  null;
		}
		for(i = iMax + 1; i <= 11; i++){

			goPartsChild = goPartsLeft.transform.FindChild ("Parts" + i.ToString () ).gameObject;
			goPartsChild.SetActive(false);
			goPartsChild =  null;
		}


		if(iRoomPage < iCompRoomMaxPage){
			//右
			int j;
			int iMax2 = GCtalkingframemanager.stLoadTextCompRoom2.GetLength(0)-1;
			uilPartsRight.text = "◆" + GCtalkingframemanager.stLoadTextCompRoom2[0,0] + "◆";

			for(j=1; j <= iMax2; j++){

				goPartsChild = goPageContent.transform.FindChild ("PartsRight/Parts" + j.ToString () ).gameObject;
				goPartsChild.SetActive(true);
				uilParts = goPartsChild.GetComponent<UILabel>();
				goPartsRare [j] = goPartsChild.transform.FindChild ("Rare").gameObject;

				if(PlayerPrefs.GetInt ("GetData_" + (iFlgNo).ToString () + "_" + j.ToString (),0) == 0){
					uilParts.text = "???????";
					uilParts.color = new Color(0.2f,0.2f,0.2f,1f);
					goPartsRare [j].SetActive(false);
				}
				else{
					uilParts.text = GCtalkingframemanager.stLoadTextCompRoom2[j,0];
					uilParts.color = new Color(1f,1f,1f,1f);

					if(GCtalkingframemanager.stLoadTextCompRoom2[j,1] == "1" || GCtalkingframemanager.stLoadTextCompRoom2[j,1] == "2"){
						uisPartsRare = goPartsRare[j].GetComponent<UISprite>();
						goPartsRare[j].SetActive(true);
						uisPartsRare.spriteName = "Rare" + GCtalkingframemanager.stLoadTextCompRoom2[j,1];
						iRareNum++;
					}
					else{
						goPartsRare [j].SetActive(false);
					}
				}
				//ループ終了時
				goPartsChild =  null;
			}
			for(j = iMax2 + 1; j <= 11; j++){
				goPartsChild = goPageContent.transform.FindChild ("PartsRight/Parts" + j.ToString () ).gameObject;
				goPartsChild.SetActive(false);
				goPartsChild =  null;
			}
		}
		else{
			Destroy (goPartsRight);
			goPartsRight = null;
			//右
			goPartsRight = Instantiate(Resources.Load ("Prefabs/CompRoom/PartsRightED"))	as GameObject;
			MyMethod.setParrent(ref goPartsRight, ref goPageContent, Vector3.one, goPartsRight.transform.localPosition,"None");
			uilPartsRight = goPartsRight.GetComponent<UILabel>();
			uilPartsRight.text = "◆" + GCtalkingframemanager.stLoadTextCompRoom2[0,0] + "◆";
			int k = 1;
			for(int j=1; j <= 3; j++){
				for(int l=1; l <= 3; l++){
					goPartsChild = goPartsRight.transform.FindChild ("Parts" + l.ToString () +  "_" + j.ToString () ).gameObject;
					uilParts = goPartsChild.GetComponent<UILabel>();

					if(j == 1){
						if(l == 1){
							k = 1;
						}
						else if(l == 2){
							k = 2;
						}
						else if(l == 3){
							k = 3;
						}
					}
					else if(j == 2){
						if(l == 1){
							k = 4;
						}
						else if(l == 2){
							k = 5;
						}
						else if(l == 3){
							k = 6;
						}
					}
					else if(j == 3){
						if(l == 1){
							k = 7;
						}
						else if(l == 2){
							k = 8;
						}
						else if(l == 3){
							k = 9;
						}
					}

					if(PlayerPrefs.GetInt ("ED_" + l.ToString() + "_" + j.ToString(), 0) == 1){
						uilParts.text = GCtalkingframemanager.stLoadTextCompRoom2[k,0];
						uilParts.color = new Color(1f,1f,1f,1f);

						if(GCtalkingframemanager.stLoadTextCompRoom2[k,1] == "1" || GCtalkingframemanager.stLoadTextCompRoom2[k,1] == "2"){
							goPartsRare [iRareNum] = goPartsChild.transform.FindChild ("Rare").gameObject;
							uisPartsRare = goPartsRare[iRareNum].GetComponent<UISprite>();
							goPartsRare[iRareNum].SetActive(true);
							uisPartsRare.spriteName = "Rare" + GCtalkingframemanager.stLoadTextCompRoom2[k,1];
							iRareNum++;
						}
					}
				}
				//睡眠最終イベント
				if(PlayerPrefs.GetInt ("ED_" + "4" , 0) == 1){
					goPartsChild = goPartsRight.transform.FindChild ("Parts4"  ).gameObject;
					uilParts = goPartsChild.GetComponent<UILabel>();
					uilParts.text = "BADEND：04";
					uilParts.color = new Color(1f,1f,1f,1f);
				}
					goPartsChild =  null;
			}
			for(i = iMax + 1; i <= 11; i++){

				goPartsChild = goPartsLeft.transform.FindChild ("Parts" + i.ToString () ).gameObject;
				goPartsChild.SetActive(false);
				goPartsChild =  null;
			}
		}
	}

	void delCompRoom(){
		// Closes the completion room. closeSettingPanel restores the play UI, and the page is set
		// back to 1 for the next visit.
		for (int i = 0; i < iRareNum; i++) {
			if(goPartsRare[i]){
				Destroy(goPartsRare[i]);
				goPartsRare[i] = null;
			}
		}
		iRareNum = 0;
		closeSettingPanel();
		delOverlay();

		Destroy(goPageContent);
		goPageContent = null;

		Destroy(goCompRoom);
		goCompRoom = null;
		Resources.UnloadUnusedAssets();
		iCompRoomPage = 1;

		FTM.bTimeAddFlg = true;

	}

	void callDressUp(){

		// Enters dress-up. The part array is replaced with 13 zeros with only the skin set, the
		// stand is rebuilt, and the camera button switches to the dress-up share code at a raised
		// depth. Cursors kept from an earlier visit in this session are applied again; empty ones
		// fall back to the first collected eyes and the first unlocked personality.
		AudioManager.instance._BGM_StopALL(false);
		AudioManager.instance._BGM_DestroyALL(false);
		Resources.UnloadUnusedAssets();

		AudioManager.instance._BGM_SetData("BGM5",false,fBGMVolume,true);
		AudioManager.instance._BGM_Play("BGM5");

		gDM.bDressUpFlg = true;
		gDM.iPartsNo = new int[13];
		gDM.iPartsNo [gSEM.iPartsNo1] = 1;
		bMabatakiFlg = false;
		bArmChangeFlg = true;

		Destroy(goCharaStand);
		goCharaStand = null;
		callMainChara();

		uisEyes.spriteName = "face_eye1";
		uisMabuta.spriteName = "face_mabuta8";
		goPosCamera.gameObject.GetComponent<AppButtonManager>().intArgument = POSTING_DRESSUP;
		goPosCamera.transform.FindChild ("Notice").GetComponent<UISprite>().depth = 1110;

		closeSettingPanel();
		FTM.bTimeAddFlg = false;
		bTapOKFlg = false;
		FTM.showHideFeverBtn(false);
		itemOnOff(false);

		goSettingBtn.SetActive(false);
		goTotalCounter.SetActive(false);

		ClickHandler.Instance.onHideBtnClick();

		if(iDressUpPos [14] > 0){
			goBg.SetActive(false);
			goBgDressUp =  MyMethod._ObjectInstanceStartRetrun("Prefabs/Bg" + iDressUpPos [14] ,goUIPanel.transform);
		}

		goDressUpPanel = MyMethod._ObjectInstanceStartRetrun("Prefabs/DressUp/DressUpPanel" , goUIPanel.transform);
		goPosCamera.GetComponent<UISprite>().depth = 1100;

			for (int i = 1; i <= gSEM.iTotalPartsKind; i++) {
				if(iDressUpPos [i] > 0){
					gDM.iPartsNo [i] = iDressUpPos [i];
				}
				// At the last part kind, the two slots after it are copied too, so dress-up
				// accessory choices come back.
				if(i == gSEM.iTotalPartsKind){
					gDM.iPartsNo [i + 1] = iDressUpPos [i + 1];
					gDM.iPartsNo [i + 2] = iDressUpPos [i + 2];
				}
				callParts(i); 
			}

			if(iDressUpPos [1] == 0){
				for(int i=1; i <= gSEM.iPartsNoNum[gSEM.iPartsNo2] ; i++){
					if(PlayerPrefs.GetInt ("GetData_" + gSEM.iPartsNo2.ToString () + "_" + i.ToString (),0) == 1){
						gDM.iPartsNo [gSEM.iPartsNo2] = i;
						callParts(gSEM.iPartsNo2); 
						break;
					}
				}
			}

			if(iDressUpPos [15] == 0){
				bool bChkFlg = false;
				// The inner loop repeats the same check, so in effect the first personality marked
				// unlocked is used.
				for(int i=1; i <= 3; i++){
					for(int j=1; j <= 3 ; j++){
						if(PlayerPrefs.GetInt ("iGetPersonality" + i.ToString () , 0) == 1){
							iDressUpCSVNo = i;
							gDM.iPersonality = i;
							GCtalkingframemanager.faceDefault ();
							bChkFlg = true;
							break;
						}
					}
					if(bChkFlg) break;
				}
			}

			GCtalkingframemanager.loadDressUpCSV(iDressUpCSVNo);


		if(iDressUpPos [13] > 0){
			uisArmLeft.spriteName =  "arm" + iDressUpPos [13].ToString ();
			uisArmRight.spriteName =  "arm" + iDressUpPos [13].ToString ();
		}
	}

	void delDressUp(){
		// Leaves dress-up. Parts and personality are restored from PlayerPrefs, accessory slots
		// are cleared, the stand is rebuilt, and the dress-up background is removed. bDressUpFlg
		// is cleared before callSetting reopens the settings panel that dress-up was entered from.
		// The camera button returns to the normal post code and depth.
		for (int i = 0; i < gSEM.iTotalPartsKind; i++) {
			gDM.iPartsNo[i] = PlayerPrefs.GetInt ("iPartsNo" + i.ToString ());
		}
		gDM.iPartsNo [gSEM.iPartsNo7] = 0;
		gDM.iPartsNo [gSEM.iPartsNo8] = 0;
		gDM.iPartsNo [gSEM.iPartsNo9] = 0; 

		if(goAccessory1){
			Destroy(goAccessory1);
			goAccessory1 = null;
		}
		if(goAccessory2){
			Destroy(goAccessory2);
			goAccessory2 = null;
		}
		if(goAccessory3){
			Destroy(goAccessory3);
			goAccessory3 = null;
		}
		Destroy(goCharaStand);
		goCharaStand = null;
		callMainChara();
		for (int i = 1; i < gSEM.iTotalPartsKind; i++) {
			callParts(i); 
		}
		iEndingType = 0;
		gDM.iPersonality = PlayerPrefs.GetInt("iPersonality");
		bArmChangeFlg = true;
		if(gDM.iPartsNo [gSEM.iPartsNo1] >= 1)GCtalkingframemanager.faceDefault ();
		if(gDM.iPartsNo [gSEM.iPartsNo3] >= 1)goFace.transform.FindChild ("Face2" ).gameObject.SetActive(false);

		Destroy(goDressUpPanel);
		goDressUpPanel = null;
		if(goBgDressUp){
			Destroy(goBgDressUp);
			goBgDressUp = null;
		}

		goBg.SetActive (true);
		Resources.UnloadUnusedAssets();
		gDM.bDressUpFlg = false;
		callSetting ();

		goPosCamera.GetComponent<UISprite>().depth = 500;
		goPosCamera.gameObject.GetComponent<AppButtonManager>().intArgument = TWEET_SNS_NO;
		if(chkTweetDate())goPosCamera.transform.FindChild ("Notice").gameObject.SetActive(true);



	}

	void dressUpChange(int iPartsPlace){

		// Advances one dress-up slot each tap and applies it. Arm changes are refused while an
		// arm-hiding accessory is worn. On the first tap, the background skips one extra step
		// while Bg1 is showing so the choice differs from the screen, and the arms start at 2 so
		// the first result is arm3.
		if(!bArmChangeFlg && iPartsPlace == 13)return;

		if(goBg.GetComponent<UISprite>().spriteName == "bg1" && iPartsPlace == 14 && iDressUpPos[14] == 0){
			iDressUpPos[iPartsPlace] ++;
		}
		else if(iPartsPlace == 13 && iDressUpPos[13] == 0){ 
			iDressUpPos[13] = 2;
		}

		iDressUpPos[iPartsPlace] ++;

		// Part slots step to the next collected number and drop to 0, meaning none, past the last
		// one. With 5 parts of which 1 and 3 are collected, cursor 1 becomes 3, and cursor 3 steps
		// through 4 and 5 and ends at 0.
		if(iPartsPlace <= 6){

			for (int i = iDressUpPos[iPartsPlace] ; i <= gSEM.iPartsNoNum[iPartsPlace]; i++) {
				if(PlayerPrefs.GetInt ("GetData_" + iPartsPlace.ToString () + "_" + i.ToString (),0) == 0){
					iDressUpPos[iPartsPlace] ++;
					if(iDressUpPos[iPartsPlace] > gSEM.iPartsNoNum[iPartsPlace]){
						iDressUpPos[iPartsPlace] = 0;
						break;
					}
				}
				else{
					break;
				}
			}

			if(iDressUpPos[iPartsPlace] > gSEM.iPartsNoNum[iPartsPlace]) iDressUpPos[iPartsPlace] = 0;

			gDM.iPartsNo[iPartsPlace] = iDressUpPos[iPartsPlace];

			callParts(iPartsPlace);
			Resources.UnloadUnusedAssets();
		}
		else if(iPartsPlace >= 7 && iPartsPlace <= 9){
			if(iDressUpPos[iPartsPlace] >= gSEM.iAccessoryArrayPer.Count - 1){
				iDressUpPos[iPartsPlace] = 0;
			}
			else{
				bool bZeroFlg = false;
				for (int i = iDressUpPos[iPartsPlace] ; i < gSEM.iAccessoryArrayPer.Count; i++) {
					if(PlayerPrefs.GetInt ("GetData_" + gSEM.iPartsNo7.ToString () + "_" + i.ToString (),0) == 0){
						iDressUpPos[iPartsPlace] ++;
						if(iDressUpPos[iPartsPlace] >= gSEM.iAccessoryArrayPer.Count - 1){
							iDressUpPos[iPartsPlace] = 0;
							bZeroFlg = true;
							break;
						}
					}
					else{
						for(int j = 0; j < 3; j++){
							if(iDressUpPos[iPartsPlace] == gDM.iPartsNo[7] || iDressUpPos[iPartsPlace] == gDM.iPartsNo[8] ||iDressUpPos[iPartsPlace] == gDM.iPartsNo[9]){
								iDressUpPos[iPartsPlace] ++;
								if(iDressUpPos[iPartsPlace] >= gSEM.iAccessoryArrayPer.Count - 1) iDressUpPos[iPartsPlace] = 0;
								break;
							}
							else{
								bZeroFlg = true;
								break;
							}
						}
						if(bZeroFlg)break;
					}
				}
			}

			gDM.iPartsNo[iPartsPlace] = iDressUpPos[iPartsPlace];
			uisArmRight.enabled = true;
			bArmChangeFlg = true;

			if(iPartsPlace == 7){
				Destroy(goAccessory1);
				goAccessory1 = null;
				goAccessory1 = callAccessory(iPartsPlace);
			}
			else if(iPartsPlace == 8){
				Destroy(goAccessory2);
				goAccessory2 = null;
				goAccessory2 = callAccessory(iPartsPlace);
			}
			else if(iPartsPlace == 9){
				Destroy(goAccessory3);
				goAccessory3 = null;
				goAccessory3 = callAccessory(iPartsPlace);
			}
			if(gDM.iPartsNo[7] >= 1 && gDM.iPartsNo[7] <= 5 || gDM.iPartsNo[8] >= 1 && gDM.iPartsNo[8] <= 5 || gDM.iPartsNo[9] >= 1 && gDM.iPartsNo[9] <= 5){
				uisArmRight.enabled = false;
				uisArmLeft.enabled = false;
				bArmChangeFlg = false;
			}
		}
		else if(iPartsPlace == 11){
			if(iDressUpPos[iPartsPlace] > 7){
				iDressUpPos[iPartsPlace] = 1;
			}
			uisEyebrows.spriteName = "face_eyebrows" + iDressUpPos[iPartsPlace].ToString();
		}
		else if(iPartsPlace == 12){
			if(iDressUpPos[iPartsPlace] > 10 || iDressUpPos[iPartsPlace] < 2){
				iDressUpPos[iPartsPlace] = 2;
			}
			uisMouth.spriteName = "face_mouth" + iDressUpPos[iPartsPlace].ToString();
		}
		else if(iPartsPlace == 13){
			if(iDressUpPos[iPartsPlace] > 8 || iDressUpPos[iPartsPlace] < 2){
				iDressUpPos[iPartsPlace] = 2;
			}
			uisArmLeft.spriteName = "arm" + iDressUpPos[iPartsPlace].ToString();
			uisArmRight.spriteName = "arm" + iDressUpPos[iPartsPlace].ToString();
		}
		else if(iPartsPlace == 14){
			goBg.SetActive(false);

			if(iDressUpPos[iPartsPlace] > 3){
				iDressUpPos[iPartsPlace] = 1;
			}
			if (goBgDressUp) {
				Destroy (goBgDressUp);
				goBgDressUp = null;
			}

			goBgDressUp =  MyMethod._ObjectInstanceStartRetrun("Prefabs/Bg" + iDressUpPos[iPartsPlace] ,goUIPanel.transform);
		}
		else if(iPartsPlace == 15){
			if(iDressUpPos[iPartsPlace] > 8 || iDressUpPos[iPartsPlace] < 2){
				iDressUpPos[iPartsPlace] = 1;
			}

			if(iDressUpPos [iPartsPlace] == 1){
				iDressUpCSVNo = 1;
			}
			else if(iDressUpPos [iPartsPlace] == 3){
				iDressUpCSVNo = 2;
			}
			else if(iDressUpPos [iPartsPlace] == 5){
				iDressUpCSVNo = 3;
			}
			else{
				iDressUpCSVNo = 4;
			}

			if(iDressUpCSVNo != 4){

				for(int i=1; i <= 3 ; i++){
					if(PlayerPrefs.GetInt ("iGetPersonality" + iDressUpCSVNo.ToString () , 0) == 0){
						iDressUpCSVNo ++;
						if(iDressUpCSVNo > 3){
							iDressUpCSVNo = 1;
						}
						if(iDressUpCSVNo == 1){
							iDressUpPos[iPartsPlace] = 1;
						}
						else if(iDressUpCSVNo == 2){
							iDressUpPos[iPartsPlace] = 3;
						}
						else if(iDressUpCSVNo == 3){
							iDressUpPos[iPartsPlace] = 5;
						}
					}
					else{
						break;
					}
				}
			}

			gDM.iPersonality = iDressUpCSVNo;
			GCtalkingframemanager.loadDressUpCSV(iDressUpCSVNo);
			uisMabuta.spriteName = "face_mabuta" + iDressUpPos[iPartsPlace];
			uisaMabuta.namePrefix= "face_mabuta" + iDressUpPos[iPartsPlace];
		}

		FTM.bTimeAddFlg = false;
		bTapOKFlg = false;
	}

	void onOffDressUpBtn(){
		// Toggles every child of the dress-up panel. The button's function name follows whichever
		// child was handled last: "onOffDressUpBtn" if it was hidden, "dressUpTap" if it was
		// shown.
		string fStrBtnType = string.Empty;
		foreach (Transform objOnOff in goDressUpPanel.transform){
			if(objOnOff.gameObject.activeSelf){
				objOnOff.gameObject.SetActive(false);
				fStrBtnType ="onOffDressUpBtn";
			}
			else{
				objOnOff.gameObject.SetActive(true);
				fStrBtnType ="dressUpTap";
			}
		}
		goDressUpPanel.gameObject.GetComponent<GameButtonManager> ().functionName = fStrBtnType;
	}

	void delGallery(){
		// Leaves the gallery. It restores the play UI, the camera button and the time-of-day
		// background and music, then rebuilds the stand from gDM.iPartsNo and applies every slot
		// up to iTotalPartsKind.
		AudioManager.instance._SE_StopALL(false);
		AudioManager.instance._SE_DestroyALL(false);
		gDM.bGalleryFlg = false;
		FTM.bTimeAddFlg = true;
		Destroy(goGallery);
		goGallery = null;
		delOverlay();
		delCommonText();
		itemOnOff(true);
		goPosCamera.gameObject.SetActive(true);
		goPosCamera.gameObject.GetComponent<AppButtonManager>().intArgument = TWEET_SNS_NO;
		goPosCamera.GetComponent<UISprite>().depth = 500;
		if(chkTweetDate())goPosCamera.transform.FindChild ("Notice").gameObject.SetActive(true);
		callBgAndBGM(true);

		Destroy(goCharaStand);
		goCharaStand = null;
		Resources.UnloadUnusedAssets();
		callMainChara();

		for (int i = 1; i <= gSEM.iTotalPartsKind; i++) {
			callParts(i); 
		}
		StartCoroutine ("defaultAnimationStart");
		goTotalCounter.SetActive(true);
		goSettingBtn.SetActive(true);
		FTM.showHideFeverBtn(true);
		bTapOKFlg = true;

		ClickHandler.Instance.onShowBtnClick();
	}

	public void callCommonText(string showTxt){
		// "@" in the text becomes a line break.
		goCommonText = MyMethod._ObjectInstanceStartRetrun("Prefabs/Common/CommonText", goUIPanel.transform);
		uilCommonText = goCommonText.transform.FindChild ("Text").gameObject.GetComponent<UILabel>();
		uilCommonText.text = showTxt.Replace('@','\n');
	}

	public void delCommonText(){
		Destroy (goCommonText);
		goCommonText = null;
	}

	//サウンドのON・OFFをする
	void soundOnOff(){
		// Toggles sound. Off stops and destroys all audio; on sets the flag and restarts the music
		// through PlayBGM.
		AudioManager.instance._SE_Play("kati",false);
		if(gDM.bSoundFlg){
			gDM.bSoundFlg = false;
			uisSoundSettingBtn.spriteName = "button_off";

			AudioManager.instance._Audio_StopALL();
			AudioManager.instance._Audio_DestroyALL();
			Resources.UnloadUnusedAssets();
		}
		else{
			gDM.bSoundFlg = true;
			uisSoundSettingBtn.spriteName = "button_on";
			PlayBGM();
		}
	}

	//ジャイロのON・OFFをする
	void GyroOnOff(){
			// Toggles the gyro on the current background's GyroControl, so it depends on
			// callBgAndBGM having created one.
			AudioManager.instance._SE_Play("kati",false);
		if(gDM.bGyroFlg){
			gDM.bGyroFlg = false;
			uisGyroSettingBtn.spriteName = "button_off";
			GyroComponent.enabled = false;
		}
		else{
			gDM.bGyroFlg = true;
			uisGyroSettingBtn.spriteName = "button_on";
			GyroComponent.enabled = true;
		}
	}

	//Twitter投稿
	public void callTwitter(){
		// Posting only works after the cooldown. It grants the fever reward, stamps the post time,
		// greys and disables the post button, and opens the address from gSEM.
		if(!chkTweetDate())return;

		gDM.calucFeverNum(TWEET_SNS_NO);
		FTM.setFeverBtn();
		FTM.showHideFeverBtn(false);
		gDM.setTweetTime();
		goTwitterBtn 				= goSettingPanel.transform.FindChild("Btn/Twitter").gameObject;
		uisTwitterBtn 				= goTwitterBtn.GetComponent<UISprite>();
		uisTwitterBtn.color 		= new Color(0.2f,0.2f,0.2f,1f);
		//Twitterへの導入リンク	
		bcTwitterBtn = goTwitterBtn.GetComponent<BoxCollider>();
		bcTwitterBtn.enabled = false;
		AudioManager.instance._SE_Play("ok",false);
		Application.OpenURL(gSEM.getTwitterURL());
	}

	/// <summary>
	/// Checks whether the post cooldown has passed. An empty first entry means no post yet and
	/// returns true. Otherwise six strings (year to second) become a DateTime, and the elapsed
	/// hours are truncated to whole hours. With a 24-hour span, 23.9 hours gives false and 24.5
	/// gives true; at least one hour is always required, and a clock set backwards gives false.
	/// int.Parse throws on a malformed entry.
	/// </summary>
	bool chkTweetDate(){
		//初回時とれるので
		if(gDM.sTweetTimeArray [0].Length == 0) return true;
		System.DateTime dt1 = new System.DateTime(int.Parse(gDM.sTweetTimeArray [0]), int.Parse(gDM.sTweetTimeArray [1]), int.Parse(gDM.sTweetTimeArray [2]), int.Parse(gDM.sTweetTimeArray [3]), int.Parse(gDM.sTweetTimeArray [4]), int.Parse(gDM.sTweetTimeArray [5]));
		System.TimeSpan ts = System.DateTime.Now - dt1;
		int iPassedHours = (int)ts.TotalHours;

		if(iPassedHours >= gSEM.iTweetIncentiveSpanHour && iPassedHours > 0){
			return true;
		}
		else{
			return false;
		}
	}
	//レビュー画面へ
	public void reviewMove(){
		// Works only once: it sets the review flag, grants the super fever reward, greys out the
		// button and opens the review address.
		if(gDM.getReviewFlg() == 1)return;
		gDM.setReviewFlg();
		gDM.calucSuperFeverNum(TWEET_SNS_NO);
		goReviewBtn 				= goSettingPanel.transform.FindChild("Btn/Review").gameObject;
		uisReviewBtn 				= goReviewBtn.GetComponent<UISprite>();
		uisReviewBtn.color 			= new Color(0.2f,0.2f,0.2f,1f);
		goSettingPanel.transform.FindChild("Btn/Review/MngFrame2").gameObject.GetComponent<UISprite>().spriteName = "review2";
		bcReviewBtn = goReviewBtn.GetComponent<BoxCollider>();
		bcReviewBtn.enabled = false;
		AudioManager.instance._SE_Play("ok",false);
		Application.OpenURL(gSEM.getReviewURL());

	}

	public IEnumerator showVideoAd(){
		// Stops all audio and plays the reward movie; the fever button colliders are disabled for
		// 10 seconds.
		AudioManager.instance._Audio_StopALL();
		AudioManager.instance._Audio_DestroyALL();
		aur.playMovieReward();
		FTM.buttonColliderOnOff(false);
		yield return new WaitForSeconds (10f);
		FTM.buttonColliderOnOff(true);
	}

	public void setVideoRewardFairy(){
		// Reward callback. The banner is shown again, the message appears after 1 s, and the super
		// fever reward is granted. Both fever buttons are destroyed and rebuilt 0.25 s later
		// through Invoke; Destroy takes effect only at the end of the frame.
		AdsManager.instance.ctrlShowBanner(1,false);
		AdsManager.instance.ctrlShowBanner(1,true);
		FTM.Invoke("showAddMsg",1.0f);
		FTM.delMoviePanel();
		gDM.calucSuperFeverNum(TWEET_SNS_NO);
		Destroy(FTM.goSuperFeverBtn);
		FTM.goSuperFeverBtn = null;
		FTM.Invoke("setSuperFeverBtn",0.25f);

		Destroy(FTM.goFeverBtn);
		FTM.goFeverBtn = null;
		FTM.Invoke("setFeverBtn",0.25f);

	}

	//リセット確認
	void resetConfirm(){

		// Swaps the settings panel and its overlay for the reset confirmation panel.
		Destroy (goSettingPanel);
		goSettingPanel 		= null;
		goGyroSettingBtn	= null;
		goSoundSettingBtn 	= null;
		delOverlay();
		Resources.UnloadUnusedAssets();

		goResetPanel = MyMethod._ObjectInstanceStartRetrun("Prefabs/Common/ResetPanel",goUIPanel.transform);

	}

	//リセット確認（コルーチン使用）
	IEnumerator callPreDataReset(){
		// Stops blinking, disables the Yes button, calls ctrlShowInters, and resets progress two
		// seconds later.
		StopCoroutine("WaitForIt");
		StopCoroutine("moveEyes");

		goResetPanel.transform.FindChild("BtnYes").gameObject.GetComponent<BoxCollider>().enabled = false;

		AdsManager.instance.ctrlShowInters(true, 9999f);
		yield return new WaitForSeconds (2f);
		callDataReset();
	}

	void callDataReset(){

		// Removes the stand and the item and gauge groups, then runs dataResetPrefs with type 2,
		// which rebuilds the scene in place instead of reloading.
		Destroy(goCharaStand);
		goCharaStand = null;
		if(goItemParent != null){
			Destroy(goItemParent);
			goItemParent = null;
		}
		if(goGuageParent != null){
			Destroy(goGuageParent);
			goGuageParent = null;
		}

		PlayerPrefs.SetInt ("iDataReset" , 0);
		Resources.UnloadUnusedAssets();
		StartCoroutine ("dataResetPrefs",2);

		uisTotalCounterText.spriteName = "gauge_text";

	}

	//リセットパネル削除
	void delResetPanel(){
		// Removes the reset panel and returns to play through closeSettingPanel.
		Destroy(goResetPanel);
		goResetPanel = null;
		closeSettingPanel();
	}

	//進行データのリセット
	public IEnumerator dataResetPrefs(int iResetType){

		// Resets progress while keeping collected parts, gallery files, ending records and the
		// clear flag; after a clear, the after-clear quotas are therefore chosen again. The
		// accessory draw lists are rebuilt, with the weight list starting with a 0 placeholder so
		// weight index i holds iAccessoryPerTmp[i-1]. After a 0.5 s white flash, type 1 reloads
		// the opening scene and any other value rebuilds the play UI.
		if(bTestFlg)iItemValue = gSEM.iItemEnduranceValueTest; 
		else if(gDM.clearFlg == 1)	iItemValue = gSEM.iItemEnduranceValueSecond; 
		else iItemValue = gSEM.iItemEnduranceValue; 

		ClickHandler.Instance.onHideBtnClick();

		if(goClearMsg != null){
			Destroy(goClearMsg);
			goClearMsg = null;
		}
		if(goGalleryMsg != null){
			Destroy(goGalleryMsg);
			goGalleryMsg = null;
		}
		if(goResetPanel != null){
			Destroy(goResetPanel);
			goResetPanel = null;
		}
		if(goED != null){
			StartCoroutine ("delEndingObj");
		}
		Destroy(goClearResetBtn);
		goClearResetBtn = null;
		Destroy(goEDLogo);
		goEDLogo = null;
		Destroy(goMusicBox);
		goMusicBox = null;
		Destroy(goCredit);
		goCredit = null;
		if(goHint != null){
			Destroy(goHint);
			goHint = null;
		}

		BtnActController.MsButtonFlg = true;

		for(int i = 1; i <= gSEM.iMaxItemNum; i++){
			for(int j = 0; j < gSEM.iSectionNum; j++){
				PlayerPrefs.SetInt("iItem" + j.ToString() + "_" + i.ToString() + "TapValue", 0);
				gDM.iItemTapValue[j, i] = 0;
			}
			gDM.iRandomTarget.Add(i);
		}

		for(int i = 1; i <= 9; i++){
			PlayerPrefs.SetInt("iPartsNo" + i.ToString(), 0);
			gDM.iPartsNo[i] = 0;
		}

		//アクセサリー抽選データの初期化
		gSEM.iAccessoryArray = new List<int>();
		for(int i = 0; i < gSEM.iAccessoryPerTmp.Length; i++){
			gSEM.iAccessoryArray.Add(i);
		}
		gSEM.iAccessoryArrayPer = new List<int>();
		gSEM.iAccessoryArrayPer.Add(0);
		for(int i = 0; i < gSEM.iAccessoryPerTmp.Length; i++){
			gSEM.iAccessoryArrayPer.Add(gSEM.iAccessoryPerTmp[i]);
		}
		gSEM.iAccessoryPerTotal = 0;
		for(int i = 1; i < gSEM.iAccessoryArrayPer.Count; i++){
			gSEM.iAccessoryPerTotal += gSEM.iAccessoryArrayPer[i];
		}

		PlayerPrefs.SetInt("iGameFlg", 1);
		PlayerPrefs.SetInt("EndingPlay", 0);
		PlayerPrefs.SetInt("iTotalTapValue", 0);
		PlayerPrefs.SetInt("iTotalTapValueAllSection", 0);
		PlayerPrefs.SetInt("iPersonality", 0);
		PlayerPrefs.SetInt("iNowSection", 0);
		PlayerPrefs.SetInt("iSkinChangeFlg", 0);
		PlayerPrefs.SetInt("resetFlg", 0);

		gDM.iNowSection = 0;
		gDM.iPersonality = 0;
		gDM.iTotalTapValue = 0;

		whiteAlpha(0.5f,1f,false);
		yield return new WaitForSeconds (0.5f);

		AudioManager.instance._Audio_StopALL();
		AudioManager.instance._Audio_DestroyALL();
		callBgAndBGM(true);
		delOverlay();
		Resources.UnloadUnusedAssets();
		PlayerPrefs.Save();

		if(iResetType == 1){
			whiteAlpha(0.5f,0f,true);
			Application.LoadLevel ("OpenningScene");
			yield break;
		}

		if(goCharaStand == null){
			callMainChara();
		}
		callItems();
		itemAciveChange(true);
		itemAlphaChange(0.3f,1f);
		whiteAlpha(0.5f,0f,true);

		yield return new WaitForSeconds (1f);

		StartCoroutine ("defaultAnimationStart");

		if(goSettingBtn == null){
			goSettingBtn = MyMethod._ObjectInstanceStartRetrun("Prefabs/Common/BtnSettingWigdet",goUIPanel.transform);
		}
		else{
			goSettingBtn.SetActive(true);
		}
		goTotalCounter.SetActive(true);
		callPosCamera();

		bEffectFlg = false;
		bTapOKFlg = true;
		bMabatakiFlg = true;
		FTM.bTimeAddFlg = true;
		bEyesMoveFlg = false;
		bArmChangeFlg = true;
		gDM.bDressUpFlg = false;

		// Each tap adds the after-clear amount or 1, and while fever time is running it is
		// multiplied by the fever factor; clear 2 with fever 3 adds 6 per tap.
		if(gDM.clearFlg == 1){
			gSEM.iTapKeisu = gSEM.iTapKeisuClear;
		}
		else{
			gSEM.iTapKeisu = 1;
		}

		if(FTM.bFeverTimeFlg || FTM.bSuperFeverTimeFlg){
			if(FTM.bFeverTimeFlg){
				gSEM.iTapKeisu = gSEM.iTapKeisu * gSEM.iFeverTimeKeisu;
			}
			else if(FTM.bSuperFeverTimeFlg){
				gSEM.iTapKeisu = gSEM.iTapKeisu * gSEM.iSuperFeverTimeKeisu;
			}
			FTM.bFeverTimeMinusFlg = true;
			FTM.goGuage.SetActive(true);
			FTM.goWaku.SetActive(true);
			goSettingBtn.SetActive(false);
			AudioManager.instance._BGM_StopALL(false);
			AudioManager.instance._BGM_DestroyALL(false);
			AudioManager.instance._BGM_SetData("fever",false,fBGMVolume,true);
			AudioManager.instance._BGM_Play("fever");
		}
		else{
			FTM.setSuperFeverBtn();
			FTM.setFeverBtn();
			FTM.showHideFeverBtn(true);
		}

		ClickHandler.Instance.onShowBtnClick();
	}

	public void DestroyMainChara(){
		// Removes the stand, item and gauge groups and the background; OnDestroy calls it when the
		// scene closes.
		if(goItemParent != null){
			Destroy(goItemParent);
			goItemParent = null;
		}
		if(goGuageParent != null){
			Destroy(goGuageParent);
			goGuageParent = null;
		}
		Destroy(goCharaStand);
		goCharaStand = null;
		Destroy(goBg);
		goBg = null;
		Resources.UnloadUnusedAssets();
	}

	//全データのリセット(デバッグ用)
	public void allResetPrefs(){
		// Debug-only full wipe. It clears every progress, collection, gallery and ending key,
		// including the opening flag, then reloads MainScene, where Awake sends play to the
		// opening scene.
		BtnActController.MsButtonFlg = true;
		bEDProductionFlg = false;

		if(bDebugFlg){
			for(int i = 1; i <= gSEM.iMaxItemNum; i++){
				for(int j = 0; j < gSEM.iSectionNum; j++){
					PlayerPrefs.SetInt("iItem" + j.ToString() + "_" + i.ToString() + "TapValue", 0);
					gDM.iItemTapValue[j, i] = 0;
				}
				gDM.iRandomTarget.Add(i);
			}

			for(int i = 1; i <= 9; i++){
				PlayerPrefs.SetInt("iPartsNo" + i.ToString(), 0);
			}

			for(int i = 1; i <= gDM.iGalleryNum; i++){
				if(PlayerPrefs.GetInt("GalleryEndindType" + i.ToString(), 0) > 0){
					PlayerPrefsX.SetIntArray("GalleryPartsNo" + i.ToString(), new int[1]);
					PlayerPrefs.SetInt("GalleryPersonality" + i.ToString(), 0);
					PlayerPrefs.SetInt("GalleryEndindType" + i.ToString(), 0);
				}
			}

			for(int i = 1; i < gSEM.iTotalPartsKind; i++){
				for(int j = 1; j <= gSEM.iPartsNoNum[i]; j++){
					PlayerPrefs.SetInt("GetData_" + i.ToString() + "_" + j.ToString(), 0);
				}
			}
			for(int i = 0; i < 3; i++){
				for(int j = 0; j < gSEM.iAccessoryArray.Count; j++){
					PlayerPrefs.SetInt("GetData_" + (i + gSEM.iTotalPartsKind).ToString() + "_" + j.ToString(), 0);
				}
			}

			for(int i = 1; i <= 3; i++){
				for(int j = 1; j <= 3; j++){
					PlayerPrefs.SetInt("ED_" + j.ToString() + "_" + i.ToString(), 0);
				}
			}

			PlayerPrefs.SetInt("GetData_2_1", 0);
			PlayerPrefs.SetInt("iClearNum", 0);
			PlayerPrefs.SetString("PartsCompPer", "0");
			PlayerPrefs.SetInt("EDper", 0);
			PlayerPrefs.SetInt("ED6", 0);
			iTweenPath.paths.Clear();
			PlayerPrefs.SetInt("iPersonality", 0);
			PlayerPrefs.SetInt("iNowSection", 0);
			PlayerPrefs.SetInt("iOPShowFlg", 0);
			PlayerPrefs.SetInt("iTotalTapValue", 0);
			PlayerPrefs.SetInt("iTotalTapValueAllSection", 0);
			PlayerPrefs.SetInt("iFirstMovieFlg", 0);
			PlayerPrefs.SetInt("resetFlg", 0);
			PlayerPrefs.SetInt("clearFlg", 0);
			PlayerPrefs.SetInt("iTutorialEndFlg", 0);
			PlayerPrefs.SetInt("iFirstEDFlg", 0);
			PlayerPrefs.SetInt("iReviewFlg", 0);
			PlayerPrefs.SetInt("iSuperFeverNum", 0);
			PlayerPrefs.SetInt("iFeverNum", 0);
			PlayerPrefs.SetInt("iReviewFlg", 0);
			gDM.sTweetTimeArray = new string[6];
			PlayerPrefsX.SetStringArray("sTweetTimeArray", gDM.sTweetTimeArray);
			PlayerPrefs.SetInt("EndingPlay", 0);
			PlayerPrefs.SetInt("iSkinChangeFlg", 0);
			PlayerPrefs.Save();

			Application.LoadLevel ("MainScene");
		}
	}

	void OnApplicationQuit(){
	}

	void OnDestroy(){
		// The title is shown again the next time the scene starts.
		PlayerPrefs.SetInt("iTitleShowFlg", 1);
		PlayerPrefs.Save();
		DestroyMainChara();
	}

	//シェア
	void OnShareBtn(int iShareType){
		// Prepares a screenshot share by hiding what should not be captured for the given type;
		// dress-up takes precedence over the type passed in. A normal post is refused during fever
		// time. WaitSS captures and restores, and a share made after the cooldown grants the same
		// fever reward as callTwitter.
		if(goDressUpPanel != null){
			goDressUpPanel.SetActive(false);
			goPosCamera.gameObject.GetComponent<AppButtonManager>().intArgument = POSTING_DRESSUP;
		}
		//表示関数たち
		else if(iShareType == TWEET_SNS_NO){
			if(FTM.bFeverTimeFlg || FTM.bSuperFeverTimeFlg){
				//ツイート時はフィーバー中無し
				return;
			}
			FTM.showHideFeverBtn(false);
			FTM.bTimeAddFlg = false;
			if(goSettingPanel != null){
				closeSettingPanel();
			}
			itemOnOff(false);
			goSettingBtn.SetActive(false);
			goTotalCounter.SetActive(false);
			bTapOKFlg = false;
			goPosCamera.SetActive(false);
		}else if(iShareType == POSTING_GALLERY){
			Destroy(goPosting);
			goPosting = null;
		}
		else if(iShareType == POSTING_ED){

			goPosCamera.SetActive(false);
			goSerifFotter.SetActive(false);
			if(goIllust != null){
				goIllust.SetActive(false);
			}
		}

		StartCoroutine ("WaitSS",iShareType);

		if(chkTweetDate()){
			gDM.calucFeverNum(TWEET_SNS_NO);
			gDM.setTweetTime();
			if(goPosCamera)goPosCamera.transform.FindChild ("Notice").gameObject.SetActive(false);
		}
	}

	IEnumerator WaitSS(int iShareType){
		string StrFileName = "Screenshot.png"; 	//スクリーンショット名を保存
		yield return new WaitForSeconds (0.1f);
		Application.CaptureScreenshot (StrFileName);
		yield return new WaitForSeconds (1.3f);
		//ファイルの作成終了を監視(おそらく１秒内)
		long filesize = 0;
		// Captures after 0.1 s so the hidden UI is gone from the frame. After 1.3 s it polls every
		// frame, for up to about 3 s, until the file at the shared path exists with a non-zero
		// size, then opens the share sheet anyway and restores what OnShareBtn hid.
		time = 0;
		while(filesize == 0){
			time += Time.deltaTime;
			if(time > 3){
				break;
			}
			yield return null;
			FileInfo fi = new FileInfo (Application.persistentDataPath + "/"+ StrFileName);
			if (fi.Exists) {
				filesize = fi.Length;
			}
		}
		//シェア画面を表示
		SocialConnector.Share (gSEM.getTwitterURL()," http://app.example/share", Application.persistentDataPath + "/"+ StrFileName);	//友達へのURLシェア
		if(goDressUpPanel != null){
			goDressUpPanel.SetActive(true);
		}
		else if(iShareType == TWEET_SNS_NO){
			FTM.bTimeAddFlg = true;
			itemOnOff(true);
			goSettingBtn.SetActive(true);
			goTotalCounter.SetActive(true);
			bTapOKFlg = true;
			callPosCamera();
			FTM.setFeverBtn();
			FTM.showHideFeverBtn(true);
		}else if(iShareType == POSTING_GALLERY){

			callGallerySelect();
		}
		else if(iShareType == POSTING_ED){
			callPosCamera();
			goSerifFotter.SetActive(true);
			if(goIllust != null){
				goIllust.SetActive(true);
			}
		}
	}

	void OnApplicationPause(bool pauseStatus){
		if(goWebViewClose != null && pauseStatus){
			delWebView();
		}
	}

	public void itemOnOff(bool bOnOff){
		// Shows or hides the item and gauge groups; both must exist.
		goItemParent.SetActive(bOnOff);
		goGuageParent.SetActive(bOnOff);
	}

	//ちゅっ(タップした時)特殊演出が発動しなければランダムタップへ
	public IEnumerator girlTap(){

		// Tap on the character. It taps a random item, plays the tap sound and a move animation
		// (the skin version after part 1), and after 1.5 s returns to idle. It is started by name
		// so breakEffect can stop it.
		if( gDM.iTutorialEndFlg == 0 || !bTapOKFlg || bEndingPlay || bEffectFlg || gDM.bGalleryFlg)yield break;

		randomTap();
		girlTapSE();
		CM.StopAnimation();
		if(PlayerPrefs.GetInt("iSkinChangeFlg", 0) == 0){
			CM.changeAnimationName("CharaStand@Move");
		}
		else{
			CM.changeAnimationName("CharaStand@MoveSkin");
		}
		CM.playAnimation();
		bGirlMoveFlg = false;
		yield return new WaitForSeconds (1.5f);
		CM.StopAnimation();
		StartCoroutine ("defaultAnimationStart");
	}

	void girlTapSE(){
		AudioManager.instance._SE_PlayVolume("tapGirl", 0.2f, false);
	}

	//ランダムタップ
	public void randomTap(){
		// Picks an item from gDM.iRandomTarget, which must hold at least one entry, and taps it
		// through itemTap.
		if(gDM.iTutorialEndFlg == 0 || !bTapOKFlg || bEndingPlay)return;

		if(gDM.iRandomTarget.Count >= 2){
			iRandomNumber = gDM.iRandomTarget [UnityEngine.Random.Range(0, gDM.iRandomTarget.Count)];
		}
		else{
			iRandomNumber = gDM.iRandomTarget [0];
		}
		StartCoroutine("itemTap" ,iRandomNumber);
	}

	void tutorialStep(){
		// Advances the tutorial; itemTap calls it every 10 taps. With iTutorialEnd 5: step 3 adds
		// a cursor, step 4 swaps it for a settings cursor bobbing 10 units every 2 s, and step 5
		// removes the tutorial, saves its end and starts fever time.
		iTutorialStep++;
		if(iTutorialStep >= iTutorialEnd){
			Destroy(goTutorialCursor);
			goTutorialCursor = null;
			Destroy(goTutorialPanel);
			goTutorialPanel = null;
			gDM.iTutorialEndFlg = 1;
			PlayerPrefs.SetInt("iTutorialEndFlg", 1);
			callPosCamera();
			FTM.bTimeAddFlg = true;
		}
		else{
			if(iTutorialStep == iTutorialEnd -2){
				goTutorialCursor = MyMethod._ObjectInstanceStartRetrun("Prefabs/GameSecne/Tutorial/Cursor",goUIPanel.transform);

			}
			else if(iTutorialStep == iTutorialEnd -1){
				Destroy(goTutorialCursor);
				goTutorialCursor = null;

				goTutorialCursor = MyMethod._ObjectInstanceStartRetrun("Prefabs/GameSecne/Tutorial/CursorSetting",goUIPanel.transform);		
				iTween.MoveTo(goTutorialCursor,iTween.Hash("y", goTutorialCursor.transform.localPosition.y-10,
				                                           "easeType","linear",
				                                           "isLocal",true,
				                                           "time",2.0f,
				                                           "looptype",iTween.LoopType.pingPong));

			}
			uisTutorialPanel.spriteName = "Tutorial" + iTutorialStep.ToString();
		}
	}

	void changeCounterLabel(){

		// The counter shows the taps left in the section, never below 0, and the gauge shows the
		// share done; a quota of 200 with 150 taps shows 50 and a fill of 0.75.
		int iRestTapNum = iItemValue [gDM.iNowSection] - gDM.iTotalTapValue;
		if (iRestTapNum < 0) {
			iRestTapNum = 0;
		}

		uilTotalCounter.text = iRestTapNum.ToString ();
		fTapPer = (float)gDM.iTotalTapValue / (float)iItemValue [gDM.iNowSection];
		uisTotalCounterGuage.fillAmount = fTapPer;
	}

	//アイテムをタップした時
	public IEnumerator itemTap(int iTargetNo = 0){

		// Handles one item tap. It stops blinking, adds iTapKeisu to the item, section and overall
		// totals, saving each, and plays the tap effect at the pointer, the "+N" popup and a
		// shake. When the section quota is used up it locks input and starts breakEffect;
		// otherwise it plays a tap line or, during the tutorial, advances it on every multiple of
		// 10 taps.
		if(!bTapOKFlg || bEndingPlay || gDM.bGalleryFlg)yield break;

		bMabatakiFlg = false;
		uisaMabuta.enabled = false;
		fBlinkTime = 0;
		StopCoroutine("WaitForIt");
		StopCoroutine("moveEyes");

		gDM.iItemTapValue[gDM.iNowSection,iTargetNo] += gSEM.iTapKeisu;
		PlayerPrefs.SetInt("iItem" + gDM.iNowSection + "_" + iTargetNo.ToString() + "TapValue" , gDM.iItemTapValue[gDM.iNowSection,iTargetNo]);
		gDM.iTotalTapValue +=  gSEM.iTapKeisu;
		PlayerPrefs.SetInt("iTotalTapValue" ,  gDM.iTotalTapValue);
		gDM.iTotalTapValueAllSection +=  gSEM.iTapKeisu;
		PlayerPrefs.SetInt("iTotalTapValueAllSection" ,  gDM.iTotalTapValueAllSection);
		PlayerPrefs.Save();
		
		changeCounterLabel();

		string serifType = string.Empty;

		if(!bGirlTapFlg){
			tapSE();
		}
		serifType = "ItemTap";
		
		GameObject particles = (GameObject)Instantiate(goTapEffect);

		MyMethod.setParrent(ref particles, ref goUIPanel, Vector3.one, Vector3.zero,"Under");
		// The pointer's screen position is turned into a world position through the main camera,
		// so the effect appears where the player touched.
		Vector3 screenToWorldPointPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		particles.transform.position = screenToWorldPointPosition;

		effectPos = goItemPos [iTargetNo];
		//エフェクトだけ
		StartCoroutine ("waitForAddTapMob");

		//シェイク
		caluGagePer();
		StartCoroutine("shakeItem",iTargetNo);

		//章変更判定
		if(iItemValue [gDM.iNowSection] - gDM.iTotalTapValue <= 0){
			if(goSettingBtn != null) goSettingBtn.SetActive(false);
			if(goPosCamera != null) goPosCamera.SetActive(false);
			BtnActController.MsButtonFlg = false;
			StartCoroutine("breakEffect",iTargetNo);
			bTapOKFlg = false;
			//章変更(演出・カウンターパーツ変更)の実行
		}
		else{
			if(gDM.iTutorialEndFlg == 1){
				if(gDM.iNowSection > 0){
					GCtalkingframemanager.StartTalking(serifType);
				}
			}
			else{
				if(gDM.iTotalTapValue % 10 == 0 && goTutorialPanel.activeSelf){
					tutorialStep();
				}
			}
		}

		bAutoFlg = false;
		bGirlTapFlg = false;

		yield return new WaitForSeconds(1f);
		Destroy(particles);
		particles = null;
		fBlinkTime = 0;
	}

	//経過あり＋演出
	IEnumerator waitForAddTapMob(){

		// Clones the "+N" label at effectPos showing the current iTapKeisu, raises it 100 units
		// over one second, then destroys it.
		GameObject goTmpLabel = (GameObject)Instantiate(goAddMobNo);
		MyMethod.setParrent(ref goTmpLabel, ref goUIPanel, Vector3.one, effectPos, "Under");

		goTmpLabel.GetComponent<UILabel>().text = "+"+ gSEM.iTapKeisu.ToString();
		iTween.MoveTo(goTmpLabel,iTween.Hash("y", goTmpLabel.transform.localPosition.y+100,
		                                     "easeType","linear",
		                                     "isLocal",true,
		                                     "time",1.0f));

		yield return new WaitForSeconds(1.0f);
		Destroy(goTmpLabel);
		goTmpLabel = null;
	}

	//シェイク演出
	IEnumerator shakeItem(int iTargetNo){

		//画面全体の揺らし度
		fShakeX = 0.02f;
		// Outside fever time the tapped item shakes and is put back at its cached position after
		// 0.2 s; during fever time the whole panel shakes and goes back to zero.
		fShakeY = 0.01f;

		//フィーバー時は演出キャンセル
		if(!FTM.bFeverTimeFlg && !FTM.bSuperFeverTimeFlg){

			// Range(-1, 1) on ints returns -1 or 0, and 0 becomes 1, so the shake direction is
			// flipped or not with even odds.
			iShakeKeisu = UnityEngine.Random.Range (-1, 1);
			if (iShakeKeisu == 0) {
				iShakeKeisu = 1;
			}
			fShakeX = fShakeX * iShakeKeisu;
			fShakeY = fShakeY * iShakeKeisu;

			iTween.ShakePosition(goItem[iTargetNo], iTween.Hash("x", fShakeX,"y", fShakeY, "time", 0.1f,"easeType","linear"));
			yield return new WaitForSeconds (0.2f);
			goItem [iTargetNo].transform.localPosition = goItemPos [iTargetNo];
		}
		else{
			iTween.ShakePosition(goUIPanel, iTween.Hash("x", fShakeX,"y", fShakeY, "time", 0.1f,"easeType","linear"));
			yield return new WaitForSeconds (0.2f);
			goUIPanel.transform.localPosition = Vector3.zero;

		}

	}

	public void endingPlay(){

		// Starts the ending once. It locks input and freezes the face. Outside the gallery it
		// decides the ending, records it as ED_{personality}_{type} or ED_4 and counts the clear;
		// in gallery replay it shows the camera button for sharing instead. Missing accessories
		// are reattached, the clear flag is saved, and the doll talk follows, delayed 1.5 s after
		// a restart (iGameFlg 0) so the title can finish.
		if(bEndingPlay || bEDBranchFlg)return;

		bEndingPlay = true;

		FTM.bTimeAddFlg				= false;
		FTM.fCourseTime 			= 0;
		bMabatakiFlg 				= false;
		bEyesMoveFlg				= true;
		bTapOKFlg 					= false;
		BtnActController.MsButtonFlg        = true;

		goEyes.transform.localPosition = Vector3.zero;

		if(goSkipEventBtn != null){
			Destroy(goSkipEventBtn);
			goSkipEventBtn				= null;
		}

		//ファイルの有無判別
		if(gDM.bGalleryFlg == false){

			judgeEnding();

			if(iEndingType != 4){
				PlayerPrefs.SetInt("ED_" + gDM.iPersonality.ToString() + "_" + iEndingType.ToString(),1);
			}
			else{
				PlayerPrefs.SetInt("ED_" + iEndingType.ToString(),1);
			}
			
			gDM.iClearNum++;
			PlayerPrefs.SetInt("iClearNum" , gDM.iClearNum);
		}
		else{

			bMabatakiFlg = false;
			bEyesMoveFlg = true;
			bTapOKFlg = false;

			callPosCamera();
			goPosCamera.gameObject.GetComponent<AppButtonManager> ().intArgument = POSTING_ED;
			goPosCamera.GetComponent<UISprite>().depth = 5000;
			goPosCamera.transform.FindChild ("Notice").gameObject.SetActive(false);
		}

		//プレゼント・立ち絵情報をかく

		if(iEndingType != 4){
			// The saved accessory numbers are written into the three slots starting at
			// gSEM.iSectionNum, which callAccessory then reads.
			if(goAccessory1 == null){
				gDM.iPartsNo [gSEM.iSectionNum]	=	PlayerPrefs.GetInt("iPartsNo" + gSEM.iPartsNo7.ToString());
				goAccessory1	= callAccessory(gSEM.iSectionNum);
			}
			if(goAccessory2 == null){
				gDM.iPartsNo [gSEM.iSectionNum + 1]	=	PlayerPrefs.GetInt("iPartsNo" + gSEM.iPartsNo8.ToString());
				goAccessory2	= callAccessory(gSEM.iSectionNum + 1);
			}
			if(goAccessory3 == null){
				gDM.iPartsNo [gSEM.iSectionNum + 2]	=	PlayerPrefs.GetInt("iPartsNo" + gSEM.iPartsNo9.ToString());
				goAccessory3	= callAccessory(gSEM.iSectionNum + 2);
			}
		}
		else{
			CM.StopAnimation();
		}

		PlayerPrefs.SetInt("clearFlg" , 1);
		PlayerPrefs.Save();
		gDM.clearFlg = 1;

		FTM.showHideFeverBtn(false);

		FTM.bTimeAddFlg = false;

		bMabatakiFlg = false;
		StopCoroutine("WaitForIt");
		StopCoroutine("moveEyes");
		
		fBlinkTime = 0;

		if( PlayerPrefs.GetInt("iGameFlg") == 0)
			Invoke ("endingDollTalk",1.5f);
		else
		endingDollTalk();
	}

	int judgeEnding(){

		//合計タップ数を算出
		int iTotalTap = 0;
		// Every entry of iItemValue is summed, and the item percentages below are taken against
		// this total.
		for(int i = 0; i < iItemValue.Length; i++){
			iTotalTap += iItemValue[i];
		}

		//各アイテムの総タップ数を算出
		int iTotalItem1Tap = 0;
		int iTotalItem2Tap = 0;
		int iTotalItem3Tap = 0;
		int iTotalItem4Tap = 0;
		int iTotalItem5Tap = 0;

		for (int i = 0; i < gSEM.iSectionNum; i++) {
			for (int j = 1; j <= gSEM.iMaxItemNum ; j++) {
				if(j == 1){
					iTotalItem1Tap += gDM.iItemTapValue [i, j];
				}
				else if(j == 2){
					iTotalItem2Tap += gDM.iItemTapValue [i, j];
				}
				else if(j == 3){
					iTotalItem3Tap += gDM.iItemTapValue [i, j];
				}
				else if(j == 4){
					iTotalItem4Tap += gDM.iItemTapValue [i, j];
				}
				else if(j == 5){
					iTotalItem5Tap += gDM.iItemTapValue [i, j];
				}
			}
		}

		//各アイテムが占める割合を算出
		float fItem1Per = (float)iTotalItem1Tap / (float)iTotalTap *100;
		// With a total of 1000, 500 taps on item 1 give 50%.
		float fItem2Per = (float)iTotalItem2Tap / (float)iTotalTap *100;
		float fItem3Per = (float)iTotalItem3Tap / (float)iTotalTap *100;
		float fItem4Per = (float)iTotalItem4Tap / (float)iTotalTap *100;
		float fItem5Per = (float)iTotalItem5Tap / (float)iTotalTap *100;

		if(bTestFlg){
			goTestMsg = MyMethod._ObjectInstanceStartRetrun("Prefabs/GameSecne/Text",goUIPanel.transform);
			goTestMsg.transform.localPosition = new Vector3(-20f,600f,0f);
			UILabel uilTestMsg = goTestMsg.transform.FindChild ("Bg").gameObject.GetComponent<UILabel>();
			uilTestMsg.text = "性格 : " + gDM.iPersonality + "  \n霊 :::  " + iTotalItem1Tap + "  動 :::  " + iTotalItem2Tap + "  聖 :::  " + iTotalItem3Tap + "  \n仙 :::  " + iTotalItem4Tap + "  天 :::  " + iTotalItem5Tap + "  \n動割合 :::  " + fItem1Per + "  霊割合 :::  " + fItem2Per + " \n 聖割合 :::  " + fItem3Per + " 仙割合 :::  " + fItem4Per + "  \n天割合 :::  " + fItem5Per;
		}

		// Each personality has a main item and two sub items: 1 uses item 1 with items 2 and 4, 2
		// uses item 2 with items 4 and 5, and 3 uses item 3 with items 2 and 5. Main and both subs
		// above threshold give 1. Main with either sub gives 2. Main with a low sub gives 3.
		// Anything else gives 2, but is checked for ending 4: item 5 high with items 1 to 3 all
		// low.
		bool bSuperBadChkFlg = false;
		if(gDM.iPersonality == 1){
			if(fItem1Per >= gSEM.iHappyEDThreshold && fItem2Per >= gSEM.iHappyEDThresholdSub1 && fItem4Per >= gSEM.iHappyEDThresholdSub2){
				iEndingType = 1;
			}
			else if(fItem1Per >= gSEM.iNomalEDThreshold && (fItem2Per >= gSEM.iNomalEDThresholdSub1 || fItem4Per >= gSEM.iNomalEDThresholdSub2)){
				iEndingType = 2;
			}
			else if(fItem1Per >= gSEM.iBadEDThreshold && fItem4Per < gSEM.iBadEDThresholdSub){
				iEndingType = 3;
			}
			else{
				iEndingType = 2;
				bSuperBadChkFlg = true;
			}
		}
		else if(gDM.iPersonality == 2){
			if(fItem2Per >= gSEM.iHappyEDThreshold && fItem4Per >= gSEM.iHappyEDThresholdSub1 && fItem5Per >= gSEM.iHappyEDThresholdSub2){
				iEndingType = 1;
			}
			else if(fItem2Per >= gSEM.iNomalEDThreshold && (fItem4Per >= gSEM.iNomalEDThresholdSub1 || fItem5Per >= gSEM.iNomalEDThresholdSub2)){
				iEndingType = 2;
			}
			else if(fItem2Per >= gSEM.iBadEDThreshold && fItem5Per < gSEM.iBadEDThresholdSub){
				iEndingType = 3;
			}
			else{
				iEndingType = 2;
				bSuperBadChkFlg = true;
			}
		}
		else if(gDM.iPersonality == 3){
			if(fItem3Per >= gSEM.iHappyEDThreshold && fItem2Per >= gSEM.iHappyEDThresholdSub1 && fItem5Per >= gSEM.iHappyEDThresholdSub2){
				iEndingType = 1;
			}
			else if(fItem3Per >= gSEM.iNomalEDThreshold && (fItem2Per >= gSEM.iNomalEDThresholdSub1 || fItem5Per >= gSEM.iNomalEDThresholdSub2)){
				iEndingType = 2;
			}
			else if(fItem3Per >= gSEM.iBadEDThreshold && fItem2Per < gSEM.iBadEDThresholdSub){
				iEndingType = 3;
			}
			else{
				iEndingType = 2;
				bSuperBadChkFlg = true;
			}
		}
		if(bSuperBadChkFlg){
			if(fItem5Per >= gSEM.iSuperBadEDThreshold && fItem1Per < gSEM.iSuperBadEDThresholdSub && fItem2Per < gSEM.iSuperBadEDThresholdSub && fItem3Per < gSEM.iSuperBadEDThresholdSub){
				iEndingType = 4;
			}
		}
		return iEndingType;
	
	}

	void delTestMsg(){
		Destroy(goTestMsg);
		goTestMsg = null;
	}
	
	public void endingDollTalk(){

		// Opens the ending with the doll's line from "/Event/EDDollTalk{personality}". Row 0 holds
		// the eyelid, eyebrow and mouth suffixes in columns 1 to 3 (an empty one leaves the sprite
		// unchanged), the text in column 7 and the voice in column 0. The footer button is set to
		// EDFrameTap.
		GCtalkingframemanager.loadCSV("/Event/EDDollTalk" + gDM.iPersonality.ToString());

		//目元口元(表情変更だから)
		if(GCtalkingframemanager.stLoadTextCommonVoice[0,1].Length > 0) uisMabuta.spriteName = "face_mabuta" + GCtalkingframemanager.stLoadTextCommonVoice[0,1];
		if(GCtalkingframemanager.stLoadTextCommonVoice[0,2].Length > 0) uisEyebrows.spriteName = "face_eyebrows" + GCtalkingframemanager.stLoadTextCommonVoice[0,2];
		if(GCtalkingframemanager.stLoadTextCommonVoice[0,3].Length > 0)uisMouth.spriteName = "face_mouth" + GCtalkingframemanager.stLoadTextCommonVoice[0,3];

		if(goSerifFotter == null){
			goSerifFotter		= MyMethod._ObjectInstanceStartRetrun("Prefabs/GameSecne/FooterSerif",goUIPanel.transform);
			goSerifFotterBtn	= goSerifFotter.transform.FindChild("FooterBtn").gameObject;
			GCtalkingframemanager.goTextField = goSerifFotter.transform.FindChild("Text").gameObject;
			GCtalkingframemanager.uLbTextField  = (null != GCtalkingframemanager.goTextField ) ? GCtalkingframemanager.goTextField.GetComponent( "UILabel" ) as UILabel : null;
		}

		GCtalkingframemanager.ViewText(GCtalkingframemanager.stLoadTextCommonVoice[0,7]);

		AudioManager.instance._VOICE_Play("ItemTap/" + GCtalkingframemanager.stLoadTextCommonVoice[0,0],false,true);
		goSerifFotter.SetActive(true);
		goSerifFotterBtn.gameObject.GetComponent<AppButtonManager>().functionName = "EDFrameTap";
		GCtalkingframemanager.EndMark = string.Empty;
	}

	public IEnumerator endingProduction(){
		// Plays the ending reveal once. After a break effect and white flash, the curtains open
		// over 2.5 s inside the ending frame. Endings 1 to 3 play their music, scale the stand,
		// background and chair to 2x and pan them from y 600 to y -340 over 3 s; ending 4 hides
		// the stand. The first ending line and voice follow, with the footer button set to
		// EDTxtFrameTap.
		if(bEDProductionFlg)yield break;

		if(goPosCamera != null){
			goPosCamera.SetActive(false);
		}

		if(goIllust != null){
			Destroy(goIllust);
			goIllust = null;
		}

		goBreakEffect = Instantiate(Resources.Load ("Prefabs/Common/Effect/BreakEffect"))	as GameObject;
		MyMethod.setParrent(ref goBreakEffect, ref goUIPanel, Vector3.one, new Vector3(0,0,0));
		AudioManager.instance._SE_PlayVolume("kaijyo",0.4f,false);
		whiteAlpha(2f,1f,false);

		goSerifFotter.SetActive(false);

		bEDProductionFlg = true;

		yield return new WaitForSeconds (1.2f);
		if(goCurtainRight == null && goCurtainLeft == null) callCurtain();
		
		iTween.MoveTo(goCurtainRight, iTween.Hash("x", 350, "easeType", "linear", "isLocal", true, "time", 2.5f));
		iTween.MoveTo(goCurtainLeft, iTween.Hash("x", -350, "easeType", "linear", "isLocal", true, "time", 2.5f));
		goEDWaku	= MyMethod._ObjectInstanceStartRetrun("Prefabs/ED/EDWaku",goUIPanel.transform);

		yield return new WaitForSeconds (2.5f);

		Destroy(goBreakEffect);
		goBreakEffect = null; 

		if(goWhite != null){
			whiteAlpha(2f,0f,true);
		}

		Destroy(goCurtainRight);
		goCurtainRight = null;
		Destroy(goCurtainLeft);
		goCurtainLeft = null;

		if(iEndingType != 4){

			EDBGMName = "END" + iEndingType.ToString();
			AudioManager.instance._BGM_StopALL(false);
			AudioManager.instance._BGM_DestroyALL(false);
			AudioManager.instance._BGM_SetData(EDBGMName,false,fBGMVolume,true);
			AudioManager.instance._BGM_Play(EDBGMName);

			GCtalkingframemanager.faceDefault();
			goCharaStand.transform.localScale = new Vector3(2f,2f,1f);
			goBg.transform.localScale = new Vector3(2f,2f,1f);
			goChair.transform.localScale = new Vector3(2f,2f,1f);

			float fMovePos = 600f;

			goCharaStand.transform.localPosition = new Vector3(0f,fMovePos,0f);

			vBgPos = goBg.transform.localPosition;
			goBg.transform.localPosition = new Vector3(0f,fMovePos,0f);

			vChairPos = goChair.transform.localPosition;
			goChair.transform.localPosition = new Vector3(0f,fMovePos,0f);

			// Accessories numbered 1 to 5 are hidden for the ending, and bArmChangeFlg is set
			// again.
			if(gDM.iPartsNo[gSEM.iPartsNo7]>= 1 &&gDM.iPartsNo[gSEM.iPartsNo7] <= 5){
				goAccessory1.SetActive(false);
				bArmChangeFlg = true;
			}
			if(gDM.iPartsNo[gSEM.iPartsNo8]>= 1 &&gDM.iPartsNo[gSEM.iPartsNo8] <= 5){
				goAccessory2.SetActive(false);
				bArmChangeFlg = true;
			}
			if(gDM.iPartsNo[gSEM.iPartsNo9]>= 1 &&gDM.iPartsNo[gSEM.iPartsNo9] <= 5){
				goAccessory3.SetActive(false);
				bArmChangeFlg = true;
			}

			GCtalkingframemanager.loadCSV ("/ED/ED" +  gDM.iPersonality.ToString() + "_" + iEndingType.ToString());
			GCtalkingframemanager.faceChange(GCtalkingframemanager.stLoadTextCommonVoice,0);

			float fMoveTime = 3f;

			fMovePos = -340f;

			iTween.MoveTo(goCharaStand,iTween.Hash(
				"y", fMovePos,
				"easeType","linear",
				"isLocal",true,
				"time",fMoveTime));
		
			iTween.MoveTo(goBg,iTween.Hash(
				"y", fMovePos,
				"easeType","linear",
				"isLocal",true,
				"time",fMoveTime));
		
			iTween.MoveTo(goChair,iTween.Hash(
				"y", fMovePos,
				"easeType","linear",
				"isLocal",true,
				"time",fMoveTime));

			yield return new WaitForSeconds (fMoveTime);
		}
		else{

			GCtalkingframemanager.loadCSV ("/ED/ED_" + iEndingType.ToString());
			goCharaStand.SetActive(false);
		}

		goSerifFotter.SetActive(true);
		GCtalkingframemanager.ViewText(GCtalkingframemanager.stLoadTextCommonVoice[0,7]);
		if(GCtalkingframemanager.stLoadTextCommonVoice[0,0] != string.Empty){
			GCtalkingframemanager.bVoiceOKFlg = true;
			GCtalkingframemanager.playVoice("ED/" + GCtalkingframemanager.stLoadTextCommonVoice[0,0],1);
		}
		goSerifFotterBtn.gameObject.GetComponent<AppButtonManager>().functionName = "EDTxtFrameTap";
		GCtalkingframemanager.EndMark = string.Empty;
		goSerifFotter.SetActive(true);
	}

	//フレームタップ時か次の画面へ送ってくれる
	IEnumerator endingFinish (int iEDStep) {

		// Moves the ending on. In gallery replay it returns to the file list, restores the
		// background, parts and personality, and clears the ending flags. Step 1 shows the ending
		// logo and makes it tappable after 1 s; any other step plays the credits, clears
		// EndingPlay, saves resetFlg 1 and removes the play items.
		if(gDM.bGalleryFlg && !bEDBranchFlg){
			goOverlay.SetActive(true);
			goGallery.SetActive(true);
			goCommonText.SetActive(true);
			goGallery.GetComponent<GalleryScene> ().goBackBtn.SetActive(true);
			goBg.transform.localScale = new Vector3(1f,1f,1f);
			goChair.transform.localScale = new Vector3(1f,1f,1f);
			goBg.transform.localPosition = vBgPos;
			goChair.transform.localPosition = vChairPos;
			Destroy(goIllust);
			goIllust = null; 
			for(int i=1; i <= gDM.iGalleryNum; i++){
				goGallery.transform.FindChild("GalleryBtn" + i.ToString()).gameObject.SetActive(true);
			}
			for (int i = 0; i < gSEM.iTotalPartsKind; i++) {
				gDM.iPartsNo[i] = PlayerPrefs.GetInt("iPartsNo" + i.ToString());
			}
			iEndingType = 0;
			gDM.iPersonality = PlayerPrefs.GetInt("iPersonality");

			Destroy(goIllust);
			goIllust = null; 
			Destroy(goSerifFotter);
			goSerifFotter = null;
			Destroy(goEDWaku);
			goEDWaku = null;
			bEndingPlay = false;
			bEDProductionFlg = false;
			yield break;
		}

		if(iEDStep == 1){
			goSerifFotter.SetActive(false);
			goEDLogo			= MyMethod._ObjectInstanceStartRetrun("Prefabs/ED/EDLogo",goUIPanel.transform);
			UISprite uisEDLogo	= goEDLogo.transform.FindChild("EDLogoImg").gameObject.GetComponent<UISprite>();

			string fileNoName;
			if ( iEndingType == 4 )
				{
					fileNoName = "10";
				}
				else
				{
					// The logo number is personality + 3 × (type - 1); personality 2 with ending 3
					// gives 8, "ED8_rogo", and ending 4 always uses 10.
					fileNoName = ( gDM.iPersonality + 3 * ( iEndingType - 1 ) ).ToString();
				}

			uisEDLogo.spriteName = "ED" + fileNoName + "_rogo";

			yield return new WaitForSeconds (1f);
			goEDLogo.GetComponent<BoxCollider>().enabled = true;
		}
		else{
			bEndingPlay = false;
			Destroy(goEDLogo);
			goEDLogo = null;
			goBreakEffect = Instantiate(Resources.Load ("Prefabs/Common/Effect/BreakEffect"))	as GameObject;
			MyMethod.setParrent(ref goBreakEffect, ref goUIPanel, Vector3.one, new Vector3(0,0,0));
			AudioManager.instance._SE_PlayVolume("kaijyo",0.4f,false);
			whiteAlpha(2f,1f,false);
			AudioManager.instance._BGM_EffectStop(EDBGMName,0.5f);

			yield return new WaitForSeconds (2.5f);
			
			AudioManager.instance._BGM_Destroy();
			
			AudioManager.instance._BGM_SetData("BGM4",false,fBGMVolume,true);
			AudioManager.instance._BGM_Play("BGM4");

			goBg.transform.localScale = new Vector3(1f,1f,1f);
			goChair.transform.localScale = new Vector3(1f,1f,1f);
			goBg.transform.localPosition = vBgPos;
			goChair.transform.localPosition = vChairPos;
			Destroy(goIllust);
			goIllust = null;

			yield return new WaitForSeconds(1.5f);

			goMusicBox	= MyMethod._ObjectInstanceStartRetrun("Prefabs/ED/MusicBox",goUIPanel.transform);
			goCredit	= MyMethod._ObjectInstanceStartRetrun("Prefabs/ED/Credit",goUIPanel.transform);

			PlayerPrefs.SetInt ("EndingPlay" , 0);
			PlayerPrefs.SetInt ("resetFlg" , 1);
			PlayerPrefs.Save();

			if(goItemParent != null){
				Destroy(goItemParent);
				goItemParent = null;
			}
			if(goGuageParent != null){
				Destroy(goGuageParent);
				goGuageParent = null;
			}
			Destroy(goIllust);
			goIllust = null; 
			Destroy(goEDWaku);
			goEDWaku = null;
			goCharaStand.SetActive ( false ) ;
			
			Destroy(goBreakEffect);
			goBreakEffect = null;

			whiteAlpha(1f,0f,true);
			yield return new WaitForSeconds (1f);
			Resources.UnloadUnusedAssets();
		}
	}

	/// <summary>
	/// Changes the ending scene. White fades in over 1.5 s, and after 0.5 s the illustration
	/// becomes the "Pumps" prefab at depth 1. At 4 s the stand and Hason layer are hidden and the
	/// white fades back, at 5.5 s the next ending line is shown, at 7 s the stand fades back in,
	/// and at 8.5 s the voice from the second-to-last CSV row plays.
	/// </summary>
	public IEnumerator endingBgChange(){

		if(goWhite == null){
			goWhite = MyMethod._ObjectInstanceStartRetrun("Prefabs/White",goUIPanel.transform);
		}
		goSerifFotter.SetActive(false);
		TweenAlpha.Begin(goWhite,1.5f,1f);

		yield return new WaitForSeconds(0.5f);

		Destroy(goIllust);
		goIllust = null; 

		goIllust = MyMethod._ObjectInstanceStartRetrun("Prefabs/ED/Pumps",goUIPanel.transform);
		goIllust.GetComponent<UISprite>().spriteName = "ed";
		goIllust.GetComponent<UISprite>().depth = 1;
		goIllust.GetComponent<UISprite>().alpha = 1f;

		//背景変更
		yield return new WaitForSeconds(3.5f);

		goCharaStand.SetActive(false);
		TweenAlpha.Begin(goCharaStand,0.1f,0f);

		if(goHason.activeSelf){
			goHason.SetActive(false);
		}

		goWhite.GetComponent<TweenAlpha>().PlayReverse();

		yield return new WaitForSeconds(1.5f);
		GCtalkingframemanager.EDTxtFrameTap();

		yield return new WaitForSeconds(1.5f);

		goCharaStand.SetActive(true);
		TweenAlpha.Begin(goCharaStand,0.3f,1f);

		yield return new WaitForSeconds(1.5f);
		goSerifFotter.SetActive(true);
		GCtalkingframemanager.playVoice("ED/" + GCtalkingframemanager.stLoadTextCommonVoice[GCtalkingframemanager.stLoadTextCommonVoice.GetLength(0) - 2,0],1);
	}

	void callClearMsg(){
		// Shows the clear message and voice, sets the footer button to callPostingSelect, and
		// disables the music box collider so it cannot be tapped meanwhile.
		goSerifFotter.SetActive(true);
		GCtalkingframemanager.ViewText("クリアおめでとうございます。");
		GCtalkingframemanager.bVoiceOKFlg = true;
		AudioManager.instance._VOICE_Play("ED/clear",false,true);
		goSerifFotterBtn.gameObject.GetComponent<AppButtonManager>().functionName = "callPostingSelect";
		goMusicBox.GetComponent<BoxCollider>().enabled = false;
	}

	void callPostingSelect(){

		// Calls ctrlShowInters, puts the stand back at normal scale and position after the zoomed
		// ending, shows the posting choices and fades out the music box and credits over one
		// second.
		AdsManager.instance.ctrlShowInters(true, 9999f);

		goCharaStand.transform.localScale 		= new Vector3(1f,1f,1f);
		goCharaStand.transform.localPosition 	= new Vector3(0f,0f,0f);

		goCharaStand.SetActive ( true ) ;
		goSerifFotter.SetActive(false);

		goPosting	= MyMethod._ObjectInstanceStartRetrun("Prefabs/ED/Posting",goUIPanel.transform);

		TweenAlpha.Begin(goMusicBox,1f,0f);
		TweenAlpha.Begin(goCredit,1f,0f);
	}
	
	void callGallerySelect(){
		// Replaces the posting choices with the button that opens the gallery save; WaitSS also
		// comes here after a gallery-type share.
		if(goPosting != null){
			Destroy(goPosting);
			goPosting = null;
		}

		goSerifFotter.SetActive(false);
		goEDGalleryButton	= MyMethod._ObjectInstanceStartRetrun("Prefabs/ED/EDGalleryButton",goUIPanel.transform);
	}

	void callResetButton(){

		// Final clean-up after an ending. It removes the stand, footer, gallery and save buttons,
		// text and overlay, then shows the clear message and the reset button. Every ending but 1
		// also shows a hint numbered like the ending logo: personality 1 with ending 3 shows
		// "hinto_ED7", and ending 4 "hinto_ED10".
		if(goCharaStand != null){
			Destroy(goCharaStand);
			goCharaStand = null;
		}

		//シェア用のボタン等もすべて消す。galleryの場合は削除。
		if(goSerifFotter != null){
			Destroy(goSerifFotter);
			goSerifFotter = null;
		}

		if(goGallery != null){
			Destroy(goGallery);
			goGallery = null;
		}
		if(goEDGalleryButton != null){
			Destroy(goEDGalleryButton);
			goEDGalleryButton = null;
		}
		if(goNonSaveBtn != null){
			Destroy(goNonSaveBtn);
			goNonSaveBtn = null;
		}

		delCommonText();
		delOverlay();

		goClearResetBtn	= MyMethod._ObjectInstanceStartRetrun("Prefabs/ED/BtnClearResetWigdet",goUIPanel.transform);

		goClearMsg		= MyMethod._ObjectInstanceStartRetrun("Prefabs/ED/ClearMsg",goUIPanel.transform);

		if(iEndingType != 1){

			goHint			= MyMethod._ObjectInstanceStartRetrun("Prefabs/ED/Hint",goUIPanel.transform);
			uisHint			= goHint.GetComponent<UISprite>();

			//メリバ以外のヒント
			if(iEndingType == 4){
				uisHint.spriteName = "hinto_ED" + 10;
			}
			else{
				uisHint.spriteName = "hinto_ED" + ((3 * (iEndingType -1)) + gDM.iPersonality);
			}

		}

		bEDBranchFlg 				= false;
		bEDProductionFlg 			= false;

	}

	//アイテムのアルファ変更
	public void itemAlphaChange(float fDulation,float fAlpha){
		// Fades every item to fAlpha over fDulation seconds; items must exist.
		for(int i=1;i <= gSEM.iMaxItemNum;i++){
			TweenAlpha.Begin(goItem[i], fDulation, fAlpha);
		}
	}

	//アイテムのアクティブ変更
	public void itemAciveChange(bool bActive){
		// Shows or hides every item together with the gauge group.
		for(int i=1;i <= gSEM.iMaxItemNum;i++){
			goItem[i].SetActive(bActive);
		}
		goGuageParent.SetActive(bActive);
	}

	IEnumerator playRedBg(){
		// Flashes a red cover three times: 0.2 s down and 0.2 s up each time, 1.2 s in all. It
		// then destroys the cover; the checks skip the tween if the cover is gone.
		goRed	= MyMethod._ObjectInstanceStartRetrun("Prefabs/Red",goUIPanel.transform);
			float flashInterval = 0.2f;
			for (int i = 0; i < 3; i ++){
				if(goRed){
					TweenAlpha.Begin(goRed,flashInterval,0);
				}
				yield return new WaitForSeconds (flashInterval);
			
				if(goRed){
					TweenAlpha.Begin(goRed,flashInterval,1f);
				}
				yield return new WaitForSeconds (flashInterval);
			}
		Destroy(goRed);
		goRed = null;
	}

}
