using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules, branches and refusals the jobs rest on.
public class RuleTests {

	//---- 抽選

	[Fact]
	public void PartsDraw_FollowsTheRatesOfThePartsFile(){
		// The fixed seed keeps the counts repeatable. Over 1000 draws the rates 50, 40 and 10 give
		// about 500, 400 and 100, and each range allows that plus or minus a margin.
		UnityEngine.Random.InitState(7);
		using var g = new TestGame(false, 0.1f, TestGame.Section(2));
		// Index 0 stays unused because part numbers start at 1.
		int[] aCount = new int[4];
		for(int i = 0; i < 1000; i++){
			g.gm.installingParts();
			aCount[PlayerPrefs.GetInt("iPartsNo2")]++;
		}
		//Parts2: 50, 40, 10
		Assert.InRange(aCount[1], 450, 550);
		Assert.InRange(aCount[2], 350, 450);
		Assert.InRange(aCount[3], 70, 130);
	}

	[Fact]
	public void Section5_DrawsTopsAndSocksAndNamesBoth(){
		using var g = new TestGame(TestGame.Section(4, ("iTotalTapValue", 29)));
		g.Send("itemTap", 1, 3f);
		int iTops = PlayerPrefs.GetInt("iPartsNo5"), iSocks = PlayerPrefs.GetInt("iPartsNo6");
		Assert.InRange(iTops, 1, 3);
		Assert.InRange(iSocks, 1, 7);
		g.TalkUntil(() => g.Shown("AnswerButton"));
		g.Send("newPartsProduction", 0, 8f);
		g.tfm.loadCSV("/Event/Parts5");
		string sTops = g.tfm.stLoadTextCommonVoice[iTops - 1, 0];
		g.tfm.loadCSV("/Event/Parts6");
		Assert.Equal(sTops + "\n" + g.tfm.stLoadTextCommonVoice[iSocks - 1, 0], g.Footer);
	}

	//手に持つアクセサリー(1〜5)は一つだけ
	[Fact]
	public void Accessories_AreThreeDifferentOnesWithOneInTheHandsAtMost(){
		// A single draw could meet the hand rule by chance, so forty seeds are tried.
		for(int iSeed = 1; iSeed <= 40; iSeed++){
			UnityEngine.Random.InitState(iSeed);
			using var g = new TestGame(false, 0.1f, TestGame.Section(6));
			// Setting the section on gDM after start makes the draw fill parts 7 to 9 without
			// playing through section 6.
			g.gDM.iNowSection = 7;
			g.gm.installingParts();
			int[] a = { PlayerPrefs.GetInt("iPartsNo7"), PlayerPrefs.GetInt("iPartsNo8"), PlayerPrefs.GetInt("iPartsNo9") };
			Assert.Equal(3, a.Distinct().Count());
			Assert.All(a, i => Assert.InRange(i, 1, 15));
			Assert.True(a.Count(i => i <= 5) <= 1, "seed " + iSeed + ": " + string.Join(",", a));
		}
	}

	[Theory]
	[InlineData(5, 5, 5, 1)]
	[InlineData(5, 10, 10, 2)]
	[InlineData(5, 5, 10, 3)]
	public void Personality_IsDecidedByTheMostTappedOfTheFirstThreeItems(int iItem1, int iItem2, int iItem3, int iExpected){
		// With 29 taps saved, one more tap reaches 30 and decides the personality. The rows expect
		// a three-way tie to give 1 and a tie between items 2 and 3 to give 2.
		using var g = new TestGame(TestGame.Section(2, ("iTotalTapValue", 29),
			("iItem0_1TapValue", iItem1), ("iItem0_2TapValue", iItem2), ("iItem0_3TapValue", iItem3)));
		g.Send("itemTap", 4, 3f);
		Assert.Equal(iExpected, PlayerPrefs.GetInt("iPersonality"));
		Assert.Equal(1, PlayerPrefs.GetInt("iGetPersonality" + iExpected));
	}

	//全230タップのうちの各アイテムの割合で決まる
	[Theory]
	[InlineData(1, 92, 46, 46, 46, 0, "ED_1_1", 1)]
	[InlineData(1, 115, 115, 0, 0, 0, "ED_1_2", 2)]
	[InlineData(2, 0, 92, 0, 46, 92, "ED_2_1", 1)]
	[InlineData(3, 0, 0, 230, 0, 0, "ED_3_3", 3)]
	[InlineData(1, 0, 0, 0, 80, 150, "ED_4", 4)]
	[InlineData(1, 0, 0, 230, 0, 0, "ED_1_2", 2)]
	public void EndingType_ComesFromTheSharesOfTheItemTaps(int iPersonality, int i1, int i2, int i3, int i4, int i5, string sSaved, int iExpected){
		// Each row is a share of 230 taps: 92 is 40% and 46 is 20%. The same 230 taps on item 3
		// give ED_3_3 with personality 3 but ED_1_2 with personality 1.
		using var g = new TestGame(TestGame.Section(6, ("iNowSection", 7), ("EndingPlay", 1), ("iPersonality", iPersonality),
			("iPartsNo7", 6), ("iPartsNo8", 8), ("iPartsNo9", 12), ("iItem0_1TapValue", i1), ("iItem0_2TapValue", i2),
			("iItem0_3TapValue", i3), ("iItem0_4TapValue", i4), ("iItem0_5TapValue", i5)));
		Assert.Equal(iExpected, g.gm.iEndingType);
		Assert.Equal(1, PlayerPrefs.GetInt(sSaved));
	}

	//---- 会話・イベント

	[Fact]
	public void DollTalk_EachLineShowsItsOwnTear(){
		using var g = new TestGame(TestGame.Section(6, ("iNowSection", 7), ("EndingPlay", 1), ("iPersonality", 1),
			("iPartsNo7", 6), ("iPartsNo8", 8), ("iPartsNo9", 12), ("iItem0_1TapValue", 50)));
		const string TEAR = "CharaStandSkin/Body-NoAnimation/HeadGroup/FaceGroup/Tear";
		// The first line must leave the tear at alpha 0, so a tear shown by the second line comes
		// from that line itself.
		g.Click("FooterSerif/FooterBtn", 1f);
		Assert.Equal(0f, g.Sprite(TEAR).alpha);
		g.Click("FooterSerif/FooterBtn", 1f);
		//EDDollTalk1の2行目だけ涙
		Assert.Equal("face_tear1", g.Sprite(TEAR).spriteName);
		Assert.Equal(1f, g.Sprite(TEAR).alpha);
	}

	[Fact]
	public void SkipEvent_ShowsThePartAndTheFooterContinuesTheGame(){
		// One tap takes the saved 29 to 30 and starts the event, which is why the counter reads
		// "30" afterwards.
		using var g = new TestGame(TestGame.Section(2, ("iTotalTapValue", 29)));
		g.Send("itemTap", 1, 3f);
		g.Send("skipEvent", 0, 1f);
		Assert.False(g.Shown("SkipEventBtn"));
		// Part numbers start at 1 and table rows at 0, hence the minus one.
		Assert.Equal(g.tfm.stLoadTextCommonVoice[PlayerPrefs.GetInt("iPartsNo3") - 1, 0], g.Footer);
		g.Click("FooterSerif/FooterBtn");
		Assert.False(g.Shown("FooterSerif"));
		Assert.Equal("30", g.Counter);
		Assert.Equal(3, g.gDM.iNowSection);
	}

	[Fact]
	public void PartsChangePanel_ClosedWithoutAChangeEndsTheTalk(){
		using var g = new TestGame(TestGame.Section(5, ("iTotalTapValue", 29)));
		g.Send("itemTap", 1, 3f);
		g.TalkUntil(() => g.Shown("PartsChangePanel"));
		g.Send("changeParts", 4);
		g.Click("AnswerButton/BtnNo");
		Assert.True(g.Shown("PartsChangePanel"));
		g.Send("delPartsChangePanel", 0, 4f);
		Assert.False(g.Shown("PartsChangePanel"));
		Assert.False(g.Shown("FooterSerif"));
		// Section(5) saved part 4 as number 1, and closing the panel without a change keeps it.
		Assert.Equal(1, PlayerPrefs.GetInt("iPartsNo4"));
		Assert.Equal("30", g.Counter);
	}

	//---- 受け付けないとき

	[Fact]
	public void Tutorial_IgnoresTheGirlAndTheSettingsAndTheGirlSaysNothing(){
		// No saved prefs, so the game starts in the tutorial with the counter at 50.
		using var g = new TestGame();
		g.Send("girlTap");
		g.Send("callSetting");
		Assert.Equal("50", g.Counter);
		Assert.False(g.Shown("SettingPanel"));
		g.Send("itemTap", 1);
		Assert.Equal("49", g.Counter);
		Assert.False(g.Shown("Serif"));
	}

	[Fact]
	public void TutorialPanel_ChangeMsgStepsItAwayInTwo(){
		using var g = new TestGame();
		g.Send("changeMsg");
		Assert.Equal("Tutorial3", g.Sprite("TutorialPanel(Clone)").spriteName);
		Assert.True(g.Shown("Cursor"));
		g.Send("changeMsg");
		Assert.False(g.Shown("TutorialPanel(Clone)"));
		Assert.False(g.Shown("Cursor"));
	}

	[Fact]
	public void Settings_AreRefusedDuringAnEvent(){
		using var g = new TestGame(TestGame.Section(1, ("iTotalTapValue", 29)));
		g.Send("itemTap", 1, 3f);
		g.Send("callSetting");
		Assert.False(g.Shown("SettingPanel"));
	}

	[Theory]
	[InlineData(23.5, 0)]
	[InlineData(24.5, 1)]
	public void Tweet_GivesAStockOnlyAfterTheSpan(double dHoursAgo, int iExpected){
		// Half an hour either side of 24 hours keeps the result steady while the test runs.
		DateTime dt = DateTime.Now.AddHours(-dHoursAgo);
		string[] aTime = { dt.Year.ToString(), dt.Month.ToString(), dt.Day.ToString(), dt.Hour.ToString(), dt.Minute.ToString(), dt.Second.ToString() };
		using var g = new TestGame(TestGame.Section(1, ("sTweetTimeArray", aTime)));
		g.Send("callSetting");
		g.Send("callTwitter");
		Assert.Equal(iExpected, PlayerPrefs.GetInt("iFeverNum"));
	}

	[Fact]
	public void ResetPanel_ClosedKeepsTheProgress(){
		using var g = new TestGame(TestGame.Section(3));
		g.Send("callSetting");
		g.Send("resetConfirm");
		g.Send("delResetPanel", 0, 3f);
		Assert.False(g.Shown("ResetPanel"));
		Assert.True(g.Shown("Items"));
		Assert.Equal(3, PlayerPrefs.GetInt("iNowSection"));
		Assert.Equal(1, PlayerPrefs.GetInt("iPartsNo3"));
	}

	//---- データ

	[Fact]
	public void ShippedCsvFiles_ParseIntoFullTables(){
		using var g = new TestGame(false, 0.1f);
		string sRoot = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", "CSV");
		foreach(string sFile in Directory.GetFiles(sRoot, "*.csv", SearchOption.AllDirectories)){
			string sName = Path.GetRelativePath(sRoot, sFile).Replace('\\', '/');
			// This strips ".csv" (four characters) and adds a leading slash, the form loadCSV
			// takes.
			g.tfm.loadCSV("/" + sName[..^4]);
			string[,] a = g.tfm.stLoadTextCommonVoice;
			Assert.True(File.ReadAllLines(sFile).Length == a.GetLength(0), sName);
			// A line with fewer fields than the widest one would leave null cells.
			Assert.True(a.Cast<string>().All(s => s != null), sName + " has a short line");
		}
	}
}
