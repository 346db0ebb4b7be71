/*
 * Manages the fever and super fever stock buttons, plus scene objects that its methods destroy.
 * The set methods create each button prefab under GameManager's UI panel on the first call. After
 * that they only rewrite its Num label with the count from GameManager's gDM. The show, hide and
 * collider switches skip buttons not yet created. A GameManager must sit on the same object, since
 * Awake fetches it.
 */
using System;
using UnityEngine;
using MyLibrary;

//フィーバーとスーパーフィーバーのストックとボタン
public class FeverTimeManager : MonoBehaviour {

	[NonSerialized] public bool bTimeAddFlg;
	[NonSerialized] public float fCourseTime;
	[NonSerialized] public bool bFeverTimeFlg;
	[NonSerialized] public bool bSuperFeverTimeFlg;
	[NonSerialized] public bool bFeverTimeMinusFlg;

	[NonSerialized] public GameObject goGuage;
	[NonSerialized] public GameObject goWaku;
	[NonSerialized] public GameObject goFairy;
	[NonSerialized] public GameObject goFeverBtn;
	[NonSerialized] public GameObject goSuperFeverBtn;
	[NonSerialized] public GameObject goMoviePanel;

	GameManager gameManagerObj;

	void Awake(){
		gameManagerObj = GetComponent<GameManager>();
	}

	//フィーバーボタン(ストック数表示)
	public void setFeverBtn(){
		goFeverBtn = setBtn(goFeverBtn, "FeverBtn", gameManagerObj.gDM.iFeverNum);
	}

	public void setSuperFeverBtn(){
		goSuperFeverBtn = setBtn(goSuperFeverBtn, "SuperFeverBtn", gameManagerObj.gDM.iSuperFeverNum);
	}

	GameObject setBtn(GameObject goBtn, string sBtnName, int iStockNum){
		if(goBtn == null){
			goBtn = MyMethod._ObjectInstanceStartRetrun("Prefabs/GameSecne/" + sBtnName, gameManagerObj.goUIPanel.transform);
		}
		// The label shows the plain count; for example, 3 stocks display "3". A prefab without a
		// Num child makes FindChild give null, and this line then throws.
		goBtn.transform.FindChild("Num").GetComponent<UILabel>().text = iStockNum.ToString();
		return goBtn;
	}

	public void showHideFeverBtn(bool bShow){
		// Unity's bool conversion treats a never-created or destroyed button as absent, so this
		// never throws before setFeverBtn runs.
		if(goFeverBtn) goFeverBtn.SetActive(bShow);
		if(goSuperFeverBtn) goSuperFeverBtn.SetActive(bShow);
	}

	public void buttonColliderOnOff(bool bOnOff){
		if(goFeverBtn) goFeverBtn.GetComponent<BoxCollider>().enabled = bOnOff;
		if(goSuperFeverBtn) goSuperFeverBtn.GetComponent<BoxCollider>().enabled = bOnOff;
	}

	public void delFairy(){
		Destroy(goFairy);
		// Destroy is deferred, so clearing the field now makes later checks in the same frame
		// already see no fairy.
		goFairy = null;
	}

	//ストック追加のお知らせ
	public void showAddMsg(){
		gameManagerObj.callCommonText("スーパーフィーバーが@1回分追加されました。");
		// This removes whatever object callCommonText left in goCommonText, two seconds later.
		Destroy(gameManagerObj.goCommonText, 2f);
	}

	public void delMoviePanel(){
		Destroy(goMoviePanel);
		goMoviePanel = null;
	}
}
