/*
 * Holds the game's fixed tuning numbers. Only Awake computes anything: it turns the accessory rate
 * table into the index and weight lists and the total used for a weighted draw.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//ゲームの設定値(GameManager・GameDataMngからgSEMとして参照)
public class GameSettingMng : MonoBehaviour {

	public int iSectionNum = 7;				//遊ぶセクションは0〜6、7はアクセサリーとエンディング
	public int iMaxItemNum = 5;				//アイテムNo1〜5
	public int iMaxItemChildNum = 3;
	public int iTotalPartsKind = 7;			//パーツ1〜6とアクセサリー

	//パーツの番号(7〜9はアクセサリー3つ、11は眉、12は口)
	public int iPartsNo1 = 1;
	public int iPartsNo2 = 2;
	public int iPartsNo3 = 3;
	public int iPartsNo4 = 4;
	public int iPartsNo5 = 5;
	public int iPartsNo6 = 6;
	public int iPartsNo7 = 7;
	public int iPartsNo8 = 8;
	public int iPartsNo9 = 9;
	public int iPartsNo11 = 11;
	public int iPartsNo12 = 12;

	//パーツ1〜6の種類数(Event/PartsとItemのCSVの行数)
	public int[] iPartsNoNum = {0, 1, 3, 3, 3, 3, 7};
	//アクセサリー1〜15の出現率(末尾は抽選されない番兵)
	public int[] iAccessoryPerTmp = {10, 10, 10, 10, 10, 8, 8, 8, 8, 8, 6, 6, 4, 2, 2, 0};
	/// <summary>
	/// Holds the indices 0 to 15, one per entry of iAccessoryPerTmp, the sentinel included.
	/// </summary>
	[NonSerialized] public List<int> iAccessoryArray;
	/// <summary>
	/// A leading 0 shifts the weights by one, so entry i+1 holds the weight of iAccessoryArray[i].
	/// With the table above that gives 17 entries: 0, 10, 10, …, 2, 2, 0.
	/// </summary>
	[NonSerialized] public List<int> iAccessoryArrayPer;
	/// <summary>
	/// The sum of all weights is 5×10 + 5×8 + 2×6 + 4 + 2×2 = 110.
	/// </summary>
	[NonSerialized] public int iAccessoryPerTotal;

	/// <summary>
	/// The part kinds of iPartsNoNum, 1+3+3+3+3+7 = 20, plus the 15 drawable accessories make 35.
	/// </summary>
	public int iTotalPartsNum = 35;			//パーツとアクセサリーの総数(コンプ率用)
	public int iEDNum = 9;

	//セクション0〜6のタップ数(0はチュートリアルの40タップより多く)
	public int[] iItemEnduranceValue = {50, 30, 30, 30, 30, 30, 30};
	public int[] iItemEnduranceValueSecond = {50, 20, 20, 20, 20, 20, 20};
	public int[] iItemEnduranceValueTest = {45, 5, 5, 5, 5, 5, 5};

	public int iTapKeisu = 1;
	public int iTapKeisuClear = 2;
	public int iFeverTimeKeisu = 2;
	public int iSuperFeverTimeKeisu = 3;
	public int iTweetIncentiveSpanHour = 24;

	//エンディング判定(全タップに占める割合%)
	public int iHappyEDThreshold = 30;
	public int iHappyEDThresholdSub1 = 15;
	public int iHappyEDThresholdSub2 = 15;
	public int iNomalEDThreshold = 20;
	public int iNomalEDThresholdSub1 = 10;
	public int iNomalEDThresholdSub2 = 10;
	public int iBadEDThreshold = 20;
	public int iBadEDThresholdSub = 10;
	public int iSuperBadEDThreshold = 50;
	public int iSuperBadEDThresholdSub = 20;

	void Awake(){
		//アクセサリー抽選データ(リセット時はdataResetPrefsで作り直す)
		iAccessoryArray = new List<int>();
		iAccessoryArrayPer = new List<int>{0};
		for(int i = 0; i < iAccessoryPerTmp.Length; i++){
			iAccessoryArray.Add(i);
			iAccessoryArrayPer.Add(iAccessoryPerTmp[i]);
			iAccessoryPerTotal += iAccessoryPerTmp[i];
		}
	}

	public string getTwitterURL(){
		return "https://app.example/tweet";
	}

	public string getReviewURL(){
		return "https://app.example/review";
	}
}
