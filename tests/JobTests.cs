/*
 * Drives the game end to end through TestGame, one fact per feature. Each fact starts from a saved
 * state built with TestGame.Section plus extra key/value pairs, then sends messages, clicks
 * buttons by hierarchy path and waits game seconds. It checks what is shown, sprite and label
 * text, PlayerPrefs keys and the AudioManager channel dictionaries. State passes between steps
 * only through the running game and PlayerPrefs, so the order of calls inside a fact matters.
 * Restart relaunches on the saved values, which is how persistence is checked.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job of ../shared/JOBS.md, each on the scene the example builds, driven by send/click/wait.
public class JobTests {

	/// <summary>
	/// Paths under the character's head; FACE ends in a slash so a part name can be appended.
	/// </summary>
	const string FACE = "CharaStandSkin/Body-NoAnimation/HeadGroup/FaceGroup/";
	const string HAIR = "CharaStandSkin/Body-NoAnimation/HeadGroup/HairGroup/HairFrontWidget/HairFront";

	/// <summary>
	/// Follows the wall clock, so the expected background and BGM depend on when the test runs:
	/// hours 6 to 16 give 1, 17 and 18 give 2, and any other hour gives 3. For example, 18:30
	/// expects Bg2 and BGM2.
	/// </summary>
	static string BgByHour(){
		int iHour = DateTime.Now.Hour;
		return iHour >= 6 && iHour < 17 ? "1" : iHour >= 17 && iHour < 19 ? "2" : "3";
	}

	[Fact]
	public void Start_ShowsTheMainScreenAndReadsBackSavedProgress(){
		// No saved section, so this is a first launch: the title is up first, and the opening flag
		// is saved only after the wait.
		using var g = new TestGame(false, 2f);
		Assert.True(g.Shown("Title"));
		g.Wait(6);
		Assert.Equal(1, PlayerPrefs.GetInt("iOPShowFlg"));
		Assert.False(g.Shown("Title"));
		Assert.True(g.Shown("TutorialPanel(Clone)"));
		// A fresh game in section 0 counts down from 50.
		Assert.Equal("50", g.Counter);
		for(int i = 1; i <= 5; i++){
			Assert.True(g.Shown("Items/Item" + i));
			Assert.True(g.Shown("Guages/Guage" + i + "/Guage"));
		}
		Assert.True(g.Shown("CharaStand"));
		Assert.True(g.Shown("BtnSettingWigdet"));
		Assert.False(g.Shown("Camera"));
		Assert.True(g.Shown("Bg" + BgByHour()));
		Assert.True(g.audio.dicBGM["BGM" + BgByHour()].isPlaying);

		// Three taps on item 2 take the counter from 50 to 47. After Restart, both the counter and
		// the tally iItemTapValue[0, 2] come back as saved; the first index is the section and the
		// second the item.
		g.Tap(2, 3);
		g.Restart();
		Assert.Equal("47", g.Counter);
		Assert.Equal(3, g.gDM.iItemTapValue[0, 2]);
		// The tutorial has not ended, so it is shown again on relaunch.
		Assert.True(g.Shown("TutorialPanel(Clone)"));
	}

	[Fact]
	public void Tutorial_StepsEveryTenthTapAndEndsWithTheCameraButton(){
		using var g = new TestGame();
		// The panel moves on one step per ten taps, whatever item is tapped: 10 taps give
		// Tutorial2 and 30 in all give Tutorial4. The 40th tap ends the tutorial and saves
		// iTutorialEndFlg.
		g.Tap(1, 10);
		Assert.Equal("Tutorial2", g.Sprite("TutorialPanel(Clone)").spriteName);
		g.Tap(3, 20);
		Assert.Equal("Tutorial4", g.Sprite("TutorialPanel(Clone)").spriteName);
		Assert.True(g.Shown("CursorSetting"));
		g.Tap(3, 10);
		Assert.False(g.Shown("TutorialPanel(Clone)"));
		Assert.False(g.Shown("CursorSetting"));
		Assert.True(g.Shown("Camera"));
		Assert.Equal(1, PlayerPrefs.GetInt("iTutorialEndFlg"));
	}

	[Fact]
	public void ItemTap_CountsSavesFillsTheGaugeAndTheGirlSaysALine(){
		using var g = new TestGame(TestGame.Section(1));
		// The save key carries the section and then the item, so section 1, item 2 is
		// iItem1_2TapValue.
		g.Send("itemTap", 2, 0.3f);
		Assert.Equal(1, PlayerPrefs.GetInt("iItem1_2TapValue"));
		Assert.Equal("29", g.Counter);
		// 230 matches the taps of the whole game as the ending test sets them up: 50 for section 0
		// plus 30 for each of sections 1 to 6. One tap therefore fills the gauge by 1/230.
		Assert.Equal(1f / 230, g.Sprite("Guages/Guage2/Guage").fillAmount, 5);
		Assert.Equal("+1", g.Label("AddMobNo(Clone)"));
		// The line must be column 7 of one of the rows of the item-tap voice table; which row is
		// picked is left open.
		var aLines = Enumerable.Range(0, g.tfm.stLoadTextItemTapVoice.GetLength(0)).Select(i => g.tfm.stLoadTextItemTapVoice[i, 7]);
		Assert.Contains(g.Label("Serif/Text"), aLines);
		// Two seconds are enough for both the speech bubble and the floating +1 to go away.
		g.Wait(2);
		Assert.False(g.Shown("Serif"));
		Assert.False(g.Shown("AddMobNo(Clone)"));
	}

	[Fact]
	public void GirlTap_TapsARandomItemAndPlaysTheTapAnimation(){
		using var g = new TestGame(TestGame.Section(2));
		g.Send("girlTap", 0, 0.3f);
		// The chosen item is random, so only the total over items 1 to 5 in section 2 is checked,
		// and it must be exactly one tap.
		Assert.Equal(1, Enumerable.Range(1, 5).Sum(i => g.gDM.iItemTapValue[2, i]));
		Assert.Equal("29", g.Counter);
		Assert.True(g.Component<Animation>("CharaStandSkin").IsPlaying("CharaStand@MoveSkin"));
	}

	[Fact]
	public void SectionClear_PlaysTheEventGivesThePartAndGoesOn(){
		// With 49 taps saved in section 0, this tap is the 50th, which clears the section. The
		// clear raises iNowSection to 1, sets part 1 to 1 and sets its collection flag
		// GetData_1_1.
		using var g = new TestGame(TestGame.Section(0, ("iTotalTapValue", 49)));
		g.Send("itemTap", 1, 3f);
		Assert.True(g.Shown("CurtainRight"));
		Assert.Equal(1, PlayerPrefs.GetInt("iNowSection"));
		Assert.Equal(1, PlayerPrefs.GetInt("iPartsNo1"));
		Assert.Equal(1, PlayerPrefs.GetInt("GetData_1_1"));
		Assert.Equal(g.tfm.stLoadTextEventVoice[0, 0], g.Footer);

		//Event1: 1行目は揺れと声、2行目は説明書のイラスト
		g.Send("FrameTap", 0, 0.3f);
		Assert.Equal(g.tfm.stLoadTextEventVoice[1, 0], g.Footer);
		Assert.True(g.audio.dicVOICE["ItemTap/" + g.tfm.stLoadTextEventVoice[1, 2]].isPlaying);
		g.Send("FrameTap", 0, 1.5f);
		Assert.True(g.Shown("Manual"));

		// TalkUntil keeps advancing the talk until the answer buttons appear; the part is then
		// made with newPartsProduction, which swaps CharaStand for CharaStandSkin.
		g.TalkUntil(() => g.Shown("AnswerButton"));
		g.Send("newPartsProduction", 0, 8f);
		Assert.Equal(g.tfm.stLoadTextCommonVoice[0, 0], g.Footer);
		Assert.True(g.Shown("CharaStandSkin"));
		Assert.False(g.Shown("CharaStand"));

		g.TalkUntil(() => !g.Shown("FooterSerif"));
		// Section 1 starts its own count at 30, the value that one tap in section 1 brought down
		// to 29 in the item test.
		Assert.Equal("30", g.Counter);
		Assert.True(g.Shown("Items/Item1"));
		Assert.True(g.Shown("BtnSettingWigdet"));
	}

	[Fact]
	public void PartsChange_DrawsADifferentPartForTheChosenPlace(){
		// 29 saved taps plus this one reach the clear of section 5, which ends on the parts change
		// panel instead of an answer.
		using var g = new TestGame(TestGame.Section(5, ("iTotalTapValue", 29)));
		g.Send("itemTap", 1, 3f);
		g.TalkUntil(() => g.Shown("PartsChangePanel"));

		// Place 3 is the hair, as the saved key iPartsNo3 and the HAIR sprite path show.
		g.Send("changeParts", 3);
		Assert.False(g.Shown("PartsChangePanel"));
		UnityEngine.Random.InitState(1);	//最初の抽選は今の髪(1)になり、引き直す
		g.Click("AnswerButton/BtnYes", 8f);
		int iNew = PlayerPrefs.GetInt("iPartsNo3");
		Assert.NotEqual(1, iNew);
		// The drawn part is saved twice, as the hair part and as iChangeParts. The footer line is
		// row iNew - 1 of the common table; for example, iNew 2 reads row 1 and shows Hair2_front.
		Assert.Equal(iNew, PlayerPrefs.GetInt("iChangeParts"));
		Assert.Equal(g.tfm.stLoadTextCommonVoice[iNew - 1, 0], g.Footer);
		Assert.Equal("Hair" + iNew + "_front", g.Sprite(HAIR).spriteName);

		g.TalkUntil(() => !g.Shown("FooterSerif"));
		Assert.Equal("30", g.Counter);
	}

	[Fact]
	public void Ending_JudgesSavesPlaysTheEndingAndResetsOnTheNextStart(){
		// Every section's tally is on item 1: 50 for section 0, 30 for each of sections 1 to 5,
		// and 29 for section 6, so the next tap is the game's 230th and last.
		using var g = new TestGame(TestGame.Section(6, ("iPersonality", 1), ("iTotalTapValue", 29),
			("iItem0_1TapValue", 50), ("iItem1_1TapValue", 30), ("iItem2_1TapValue", 30), ("iItem3_1TapValue", 30),
			("iItem4_1TapValue", 30), ("iItem5_1TapValue", 30), ("iItem6_1TapValue", 29)));
		g.Send("itemTap", 1, 3f);
		g.TalkUntil(() => g.Shown("AnswerButton"));
		g.Send("newPartsProduction", 0, 8f);
		// The line shown here spans three lines of text.
		Assert.Equal(3, g.Footer.Split('\n').Length);
		g.TalkUntil(() => g.tfm.EndMark == "End");
		g.Send("FrameTap", 0, 1f);

		//タップが全部アイテム1: 交友型のバッドエンド
		Assert.Equal(3, g.gm.iEndingType);
		// ED_1_3 is built from the personality (1) and the ending type (3), and the ending table
		// loaded below is named ED1_3 in the same way.
		Assert.Equal(1, PlayerPrefs.GetInt("ED_1_3"));
		Assert.Equal(1, PlayerPrefs.GetInt("iClearNum"));
		Assert.Equal(1, PlayerPrefs.GetInt("clearFlg"));
		Assert.Equal(g.tfm.stLoadTextCommonVoice[0, 7], g.Footer);
		// Advances the footer until its button calls EDTxtFrameTap, which is when the ending's own
		// text has taken over.
		g.ClickFooterUntil(() => g.host.Find("FooterSerif/FooterBtn")?.GetComponent<AppButtonManager>().functionName == "EDTxtFrameTap", 3f);
		Assert.Equal("ED1_3", g.tfm.csvCommonVoice.name);
		Assert.Equal(g.tfm.stLoadTextCommonVoice[0, 7], g.Footer);

		g.Click("FooterSerif/FooterBtn", 1f);
		g.Click("FooterSerif/FooterBtn", 1f);
		Assert.Equal("ed", g.Sprite("Pumps").spriteName);
		g.Wait(8);
		g.ClickFooterUntil(() => g.tfm.EndMark == "End", 1f);
		g.Click("FooterSerif/FooterBtn", 2f);
		Assert.Equal("ED7_rogo", g.Sprite("EDLogo/EDLogoImg").spriteName);

		// The credit step saves resetFlg, which is what makes the next launch start over.
		g.Send("endingFinish", 2, 7f);
		Assert.True(g.Shown("Credit"));
		Assert.Equal(1, PlayerPrefs.GetInt("resetFlg"));
		g.Send("callClearMsg");
		Assert.Equal("クリアおめでとうございます。", g.Footer);
		g.Click("FooterSerif/FooterBtn");
		Assert.True(g.Shown("Posting"));
		g.Send("callGallerySelect");
		Assert.True(g.Shown("EDGalleryButton"));
		g.Send("callResetButton");
		Assert.True(g.Shown("BtnClearResetWigdet"));
		Assert.Equal("hinto_ED7", g.Sprite("Hint").spriteName);

		// The relaunch honours resetFlg: the game is back in section 0 with the tallies wiped and
		// 50 to count, while iTapKeisu reads 2 after one clear.
		g.Restart();
		Assert.Equal(0, g.gDM.iNowSection);
		Assert.Equal(0, PlayerPrefs.GetInt("iItem0_1TapValue"));
		Assert.Equal("50", g.Counter);
		Assert.Equal(2, g.gm.gSEM.iTapKeisu);
	}

	[Fact]
	public void Settings_OpenSwitchSoundAndGyroAndClose(){
		using var g = new TestGame(TestGame.Section(1));
		g.Send("callSetting");
		// The settings panel hides the items and the fever button while it is open.
		Assert.True(g.Shown("SettingPanel"));
		Assert.False(g.Shown("Items"));
		Assert.False(g.Shown("FeverBtn"));

		g.Send("soundOnOff");
		Assert.Equal("button_off", g.Sprite("SettingPanel/MngFrameSound/Sound").spriteName);
		// The three channels are checked together; the a && part skips sources already destroyed.
		Assert.DoesNotContain(g.audio.dicBGM.Values.Concat(g.audio.dicSE.Values).Concat(g.audio.dicVOICE.Values), a => a && a.isPlaying);
		g.Send("soundOnOff");
		Assert.Equal("button_on", g.Sprite("SettingPanel/MngFrameSound/Sound").spriteName);
		Assert.True(g.audio.dicBGM["BGM" + BgByHour()].isPlaying);
		//フェードで止めた曲をもう一度鳴らすと元の音量
		g.audio._BGM_StopALL(true);
		// One second is longer than the 0.5 s fade, so fadeOut has finished and restored the
		// source's volume before it is played again.
		g.Wait(1);
		g.audio._BGM_Play("BGM" + BgByHour());
		Assert.Equal(g.gm.fBGMVolume, g.audio.dicBGM["BGM" + BgByHour()].volume);

		g.Send("GyroOnOff");
		// The gyro switch toggles only whether the GyroControl component is enabled.
		Assert.False(g.gm.GyroComponent.enabled);
		Assert.Equal("button_off", g.Sprite("SettingPanel/MngFrameSound/Gyro").spriteName);
		g.Send("GyroOnOff");
		Assert.True(g.gm.GyroComponent.enabled);

		g.Send("closeSettingPanel");
		Assert.False(g.Shown("SettingPanel"));
		Assert.True(g.Shown("Items"));
		Assert.True(g.Shown("FeverBtn"));
	}

	[Fact]
	public void Review_OpensTheReviewPageOnceForASuperFeverStock(){
		using var g = new TestGame(TestGame.Section(1));
		g.Send("callSetting");
		g.Send("reviewMove");
		Assert.Equal(1, PlayerPrefs.GetInt("iSuperFeverNum"));
		Assert.Equal(1, PlayerPrefs.GetInt("iReviewFlg"));
		// After its one reward, the button is dimmed (red 0.2) and its collider turned off, so a
		// second reviewMove gives nothing more and the page opens only once.
		Assert.Equal(0.2f, g.Sprite("SettingPanel/Btn/Review").color.r);
		Assert.False(g.Component<BoxCollider>("SettingPanel/Btn/Review").enabled);
		g.Send("reviewMove");
		Assert.Equal(1, PlayerPrefs.GetInt("iSuperFeverNum"));
		Assert.Single(g.Output.Split('\n'), l => l.Contains("OpenURL: https://app.example/review"));
	}

	[Fact]
	public void TweetAndShare_GiveAFeverStockOncePerSpanAndShareAScreenshot(){
		using var g = new TestGame(TestGame.Section(1));
		g.Send("callSetting");
		g.Send("callTwitter");
		Assert.Equal(1, PlayerPrefs.GetInt("iFeverNum"));
		// The tweet is stamped in a six-entry string array whose first entry holds the year, which
		// is what limits the stock to one per span.
		Assert.Equal(DateTime.Now.Year.ToString(), PlayerPrefsX.GetStringArray("sTweetTimeArray", "", 6)[0]);
		Assert.Contains("OpenURL: https://app.example/tweet", g.Output);
		Assert.False(g.Component<BoxCollider>("SettingPanel/Btn/Twitter").enabled);
		g.Send("callTwitter");
		Assert.Equal(1, PlayerPrefs.GetInt("iFeverNum"));
		g.Send("closeSettingPanel");

		// Sharing hides the items while the screenshot is taken into the save folder. It hands
		// that path to the share call, shows the items again and gives no extra fever stock.
		g.Send("OnShareBtn", 1);
		Assert.False(g.Shown("Items"));
		g.Wait(2);
		string sShot = Path.Combine(g.sDir, "Screenshot.png");
		Assert.True(File.Exists(sShot));
		Assert.Contains("SocialConnector.Share https://app.example/tweet  http://app.example/share " + sShot, g.Output);
		Assert.True(g.Shown("Items"));
		Assert.True(g.Shown("Camera"));
		Assert.Equal(1, PlayerPrefs.GetInt("iFeverNum"));
	}

	[Fact]
	public void FeverStocks_ShowOnTheButtonsAndTheVideoRewardAddsASuperFever(){
		using var g = new TestGame(TestGame.Section(1, ("iFeverNum", 2), ("iSuperFeverNum", 1)));
		Assert.Equal("2", g.Label("FeverBtn/Num"));
		Assert.Equal("1", g.Label("SuperFeverBtn/Num"));

		g.Send("showVideoAd");
		Assert.Contains("Adfurikun.playMovieReward", g.Output);
		// The button's collider stays off while the video is asked for and comes back by itself
		// within ten seconds. The reward is then delivered by sending setVideoRewardFairy
		// directly.
		Assert.False(g.Component<BoxCollider>("SuperFeverBtn").enabled);
		g.Wait(10);
		Assert.True(g.Component<BoxCollider>("SuperFeverBtn").enabled);

		g.Send("setVideoRewardFairy", 0, 1.5f);
		Assert.Equal(2, PlayerPrefs.GetInt("iSuperFeverNum"));
		Assert.Equal("2", g.Label("SuperFeverBtn/Num"));
		Assert.Equal("2", g.Label("FeverBtn/Num"));
		Assert.Contains("スーパーフィーバー", g.Label("CommonText/Text"));
	}

	[Fact]
	public void Reset_WipesProgressBackToSectionZero(){
		using var g = new TestGame(TestGame.Section(3, ("iItem0_1TapValue", 50), ("iTotalTapValue", 7)));
		g.Send("callSetting");
		g.Send("resetConfirm");
		Assert.True(g.Shown("ResetPanel"));
		Assert.False(g.Shown("SettingPanel"));
		// The reset zeroes the section, personality, parts and tallies, then rebuilds section 0:
		// plain CharaStand, 50 to count.
		g.Send("callPreDataReset", 0, 5f);
		Assert.Equal(0, g.gDM.iNowSection);
		foreach(string sKey in new[] { "iNowSection", "iPersonality", "iPartsNo1", "iPartsNo3", "iItem0_1TapValue", "iTotalTapValue" }){
			Assert.Equal(0, PlayerPrefs.GetInt(sKey));
		}
		Assert.False(g.Shown("ResetPanel"));
		Assert.True(g.Shown("CharaStand"));
		Assert.False(g.Shown("CharaStandSkin"));
		Assert.Equal("50", g.Counter);
		Assert.True(g.Shown("Items/Item1"));
	}

	[Fact]
	public void Gallery_ShowsASavedFileAndSavesTheEndingLook(){
		// iNowSection 7 with EndingPlay set puts the game after the ending, wearing hair 2 and
		// parts 6, 8 and 12 in places 7 to 9.
		using var g = new TestGame(TestGame.Section(6, ("iNowSection", 7), ("EndingPlay", 1), ("iPartsNo3", 2),
			("iPartsNo7", 6), ("iPartsNo8", 8), ("iPartsNo9", 12), ("iItem0_1TapValue", 50)));
		// File 1 already holds 13 part numbers, indexed by place, with hair (index 3) at 3.
		PlayerPrefsX.SetIntArray("GalleryPartsNo1", new[] { 0, 1, 1, 3, 1, 1, 1, 2, 3, 4, 0, 0, 0 });
		g.ClickFooterUntil(() => g.host.Find("FooterSerif/FooterBtn")?.GetComponent<AppButtonManager>().functionName == "EDTxtFrameTap", 3f);

		g.Send("callGallery");
		Assert.True(g.Shown("GalleryBg"));
		Assert.Equal("どのファイルに\n保存しますか?", g.Label("CommonText/Text"));
		g.Send("saveConfirmGallery", 1);
		Assert.True(g.Shown("EDGalleryConfirm"));
		Assert.False(g.Shown("GalleryBg"));
		// The confirm step previews file 1's saved look, so the hair shown is the saved 3, not the
		// worn 2.
		Assert.Equal("Hair3_front", g.Sprite(HAIR).spriteName);
		g.Send("delConfirmGallery");
		Assert.False(g.Shown("EDGalleryConfirm"));
		Assert.True(g.Shown("GalleryBg"));

		g.Send("saveGallery", 1);
		// Saving overwrites file 1 with the current look: index 3 becomes the worn hair 2, and
		// indices 7 to 9 become 6, 8 and 12.
		Assert.Equal(2, PlayerPrefsX.GetIntArray("GalleryPartsNo1")[3]);
		Assert.Equal(new[] { 6, 8, 12 }, PlayerPrefsX.GetIntArray("GalleryPartsNo1")[7..10]);
		Assert.Equal(1, PlayerPrefs.GetInt("GalleryPersonality1"));
		// The key is spelt GalleryEndindType1, as the game writes it.
		Assert.Equal(g.gm.iEndingType, PlayerPrefs.GetInt("GalleryEndindType1"));
		Assert.Equal("ファイルが保存されました。", g.Footer);
		Assert.False(g.Shown("GalleryBg"));
		g.Click("FooterSerif/FooterBtn");
		Assert.True(g.Shown("BtnClearResetWigdet"));
	}

	[Fact]
	public void Gallery_OpenedFromTheGameGoesBackToTheGame(){
		using var g = new TestGame(TestGame.Section(2));
		g.Send("callSetting");
		g.Send("callGallery");
		Assert.True(g.Shown("GalleryBg"));
		Assert.False(g.Shown("Items"));
		g.Send("delGallery");
		Assert.False(g.Shown("GalleryBg"));
		Assert.True(g.Shown("Items"));
		// Leaving a gallery opened from settings returns to the game screen with the dressed
		// character.
		Assert.True(g.Shown("CharaStandSkin"));
	}

	[Fact]
	public void CompletionRoom_ShowsTheRecordAndThePages(){
		// The record and the pages are built from the seeded flags: clear count 2, part flags
		// GetData_1_1 and GetData_2_3, and ending flag ED_1_1.
		using var g = new TestGame(TestGame.Section(1, ("iClearNum", 2), ("GetData_1_1", 1), ("GetData_2_3", 1), ("ED_1_1", 1)));
		g.Send("callSetting");
		g.Send("callCompRoom");
		Assert.Equal("2回", g.Label("CompRoom/Record/ClearNum/Num"));
		Assert.Equal("6%", g.Label("CompRoom/Record/ClothNum/Num"));
		Assert.Equal("11%", g.Label("CompRoom/Record/EdPer/Num"));
		Assert.Equal("◆パーツ1◆", g.Label("CompRoom/PageContent/PartsLeft"));
		Assert.Equal("素体", g.Label("CompRoom/PageContent/PartsLeft/Parts1"));
		// A part whose flag is not set shows as question marks; part 3 on the right has its flag
		// and also shows its rarity sprite.
		Assert.Equal("???????", g.Label("CompRoom/PageContent/PartsRight/Parts1"));
		Assert.Equal("つり目", g.Label("CompRoom/PageContent/PartsRight/Parts3"));
		Assert.Equal("Rare1", g.Sprite("CompRoom/PageContent/PartsRight/Parts3/Rare").spriteName);

		// Page 4 carries the ending list, where ED_1_1 shows as the first happy end.
		g.Send("changeCompRoom", 4);
		Assert.Equal("???????", g.Label("CompRoom/PageContent/PartsLeft/Parts15"));
		Assert.Equal("HAPPYEND：01", g.Label("CompRoom/PageContent/PartsRightED(Clone)/Parts1_1"));
		g.Send("delCompRoom");
		Assert.False(g.Shown("CompRoom"));
		Assert.True(g.Shown("Items"));
	}

	[Fact]
	public void DressUp_CyclesThroughWhatWasObtainedAndGoesBackToTheSettings(){
		using var g = new TestGame(TestGame.Section(1, ("clearFlg", 1), ("GetData_3_1", 1), ("GetData_3_2", 1), ("iGetPersonality1", 1)));
		g.Send("callSetting");
		g.Send("callDressUp");
		Assert.True(g.Shown("DressUpPanel"));
		Assert.False(g.Shown("SettingPanel"));
		// Changing place 3 cycles only through hair that is owned: 1 and 2, then back to 0.
		g.Send("dressUpChange", 3);
		Assert.Equal("Hair1_front", g.Sprite(HAIR).spriteName);
		g.Send("dressUpChange", 3);
		Assert.Equal("Hair2_front", g.Sprite(HAIR).spriteName);
		g.Send("dressUpChange", 3);
		Assert.Equal("Hair0_front", g.Sprite(HAIR).spriteName);
		// Place 12 is the mouth.
		g.Send("dressUpChange", 12);
		Assert.Equal("face_mouth2", g.Sprite(FACE + "Mouth").spriteName);

		g.Send("dressUpTap");
		Assert.Contains(g.audio.dicVOICE, v => v.Key.StartsWith("ItemTap/sakura_dress1") && v.Value.isPlaying);
		g.Send("delDressUp");
		Assert.False(g.Shown("DressUpPanel"));
		Assert.True(g.Shown("SettingPanel"));
		Assert.False(g.gDM.bDressUpFlg);
	}

	[Fact]
	public void Idle_TheGirlBlinksMovesHerEyesAndPlaysHerAnimation(){
		UnityEngine.Random.InitState(5);
		using var g = new TestGame(false, 2f, TestGame.Section(2));
		Assert.True(g.Component<Animation>("CharaStandSkin").IsPlaying("CharaStand@Body"));
		bool bEyesMoved = false, bBlinked = false, bWasOpen = false;
		// Runs up to 1800 steps of 0.1 s (180 game seconds) with seed 5, and stops as soon as both
		// movements have been seen.
		for(int i = 0; i < 1800 && !(bEyesMoved && bBlinked); i++){
			g.Wait(0.1f);
			bEyesMoved |= g.host.Find(FACE + "Eyes").transform.localPosition.x != 0;
			bool bBlinking = g.Component<UISpriteAnimation>(FACE + "Mabuta").enabled;
			// A blink counts only as a change from not animating to animating, so an animation
			// already running at the first sample is not taken as a blink.
			bBlinked |= bWasOpen && bBlinking;
			bWasOpen = !bBlinking;
		}
		Assert.True(bEyesMoved);
		Assert.True(bBlinked);
	}

	[Fact]
	public void DebugTools_SkipUnlockToggleAndWipe(){
		using var g = new TestGame(true, 8f, TestGame.Section(1));
		Assert.True(g.Shown("DebugBtn"));
		// The skip button jumps to section 6 with personality 1 and part 6 set.
		g.Click("DebugBtn/SkipToAccessory", 8f);
		Assert.Equal(6, g.gDM.iNowSection);
		Assert.Equal(1, g.gDM.iPersonality);
		Assert.Equal(1, g.gDM.iPartsNo[6]);

		g.Click("DebugBtn/DressUpRel");
		// Unlocking sets every collection flag, up to part 15 of place 7.
		Assert.Equal(1, PlayerPrefs.GetInt("GetData_6_7"));
		Assert.Equal(1, PlayerPrefs.GetInt("GetData_7_15"));

		g.Click("ResetFlgBtn");
		Assert.Equal("Button_ZoomCancel", g.Sprite("ResetFlgBtn").spriteName);
		g.Click("ResetFlgBtn");
		Assert.Equal("Button_Plus", g.Sprite("ResetFlgBtn").spriteName);

		// Wiping everything also clears the tutorial flag, so the tutorial comes back.
		g.Click("DebugBtn/AllReset", 8f);
		Assert.Equal(0, g.gDM.iNowSection);
		Assert.Equal(0, PlayerPrefs.GetInt("iTutorialEndFlg"));
		Assert.Equal(0, PlayerPrefs.GetInt("GetData_6_7"));
		Assert.True(g.Shown("TutorialPanel(Clone)"));
	}

	[Fact]
	public void WebView_AsksForTheDevelopersPage(){
		using var g = new TestGame(TestGame.Section(1));
		g.Send("callWebView");
		// The developer page goes through DevConnector, which here only logs the request.
		Assert.Contains("DevConnector.OpenURL_DevWeb", g.Output);
	}
}
