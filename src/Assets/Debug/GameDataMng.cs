/*
 * Holds the player's saved progress in memory and mirrors it to PlayerPrefs. Awake sizes its
 * arrays from the GameSettingMng on the same GameObject, then loads each field from its own
 * PlayerPrefs key. The counter, flag and timestamp methods change a field and write it back to
 * PlayerPrefs at once. The two skip methods write a set of progress keys, save, and reload
 * MainScene so that Awake reads those keys back. changeResetFlg only swaps the reset button's
 * sprite.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GameDataMng : MonoBehaviour {

    public GameObject goResetBtn;

    UISprite uisResetBtn;
    /// <summary>
    /// Records which of the two sprite names changeResetFlg last set on the reset button, so the
    /// next call picks the other one.
    /// </summary>
    bool resetFlg;

    //GameStatusMng
    GameStatusMng gsMng;

    GameSettingMng gSEM;

    [System.NonSerialized]
    public int[] iPartsNo;

    [System.NonSerialized]
    public int iPartsNum =6;
    [System.NonSerialized]
    public int iGalleryNum =10;
    [System.NonSerialized]
    public int clearFlg;
    [System.NonSerialized]
    public int iClearNum;
    //エンディング管理用フラグ(ボイス用)
    [System.NonSerialized]
    public int iEd1Flg;
    //エンディング管理用フラグ(ボイス用)
    [System.NonSerialized]
    public int iEd2Flg;
    //エンディング管理用フラグ(ボイス用)
    [System.NonSerialized]
    public int iEd3Flg;
    //エンディング管理用フラグ(ボイス用)
    [System.NonSerialized]
    public int iEd4Flg;
    //エンディング管理用フラグ(ボイス用)
    [System.NonSerialized]
    public int iEd5Flg;
    [System.NonSerialized]
    public bool bGalleryFlg;
    [System.NonSerialized]
    public bool bDressUpFlg;
    [System.NonSerialized]
    public int iTutorialEndFlg;
    [System.NonSerialized]
    public int iFirstMovieFlg;

    [System.NonSerialized]
    public bool bGalleryCompFlg;
    [System.NonSerialized]
    public int iOPShowFlg = 0;
    [System.NonSerialized]
    public int iPersonality; // 1:交友型 2:学校型
    [System.NonSerialized]
    public string sBgName = string.Empty;

    [System.NonSerialized]
    public bool bSoundFlg = true;
    [System.NonSerialized]
    public bool bGyroFlg  = true;
    [System.NonSerialized]
    public int iSuperFeverNum;
    [System.NonSerialized]
    public int iFeverNum;
    [System.NonSerialized]
    public string[] sTweetTimeArray;
    [System.NonSerialized]
    public string sMovieTime;
    [System.NonSerialized]
    public int[,] iItemTapValue;
    [System.NonSerialized]
    public List<int> iRandomTarget = new List<int>();
    [System.NonSerialized]
    public int[] iItemBreak;

    [System.NonSerialized]
    public int iTotalTapValue; //1セクションで累計したタップ値
    [System.NonSerialized]
    public int iTotalTapValueAllSection; //全セクションで累計したタップ値
    [System.NonSerialized]
    public int iNowSection; //現在のセクション（何周目か）

    void Awake(){

        // GameSettingMng must sit on this same GameObject, because every array size below comes
        // from it. For example, 3 sections and 5 items give a 3x6 tap table, whose column 0 stays
        // unused because item numbers start at 1.
        gSEM = GetComponent<GameSettingMng>();

        //セクション数＊アイテム数のタップ値配列を生成
        iItemTapValue
            = new int[gSEM.iSectionNum,gSEM.iMaxItemNum+1]; //アイテムNo1始まり

        //アイテム数の配列を生成
        iItemBreak = new int[gSEM.iMaxItemNum+1];

        // The size is fixed at 13, so the parts loop further down needs iTotalPartsKind to be at
        // most 13, and the iPartsNo1..6 indices used by the skip methods must also be below 13.
        iPartsNo = new int[13];
        sTweetTimeArray = new string[6];

        //プレイヤー設定取得
        readSaveData("iPersonality",ref iPersonality);

        if(PlayerPrefs.GetInt("resetFlg") == 1){
            // The coroutine is started by its string name, so a GameManager on this GameObject
            // must define dataResetPrefs with one parameter.
            GetComponent<GameManager>().StartCoroutine("dataResetPrefs",99);
        }
        readSaveData("clearFlg",ref clearFlg);
        readSaveData("iClearNum",ref iClearNum);
	    readSaveData("iTutorialEndFlg",ref iTutorialEndFlg);

        getTweetTime();
        readSaveData("sMovieTime",ref sMovieTime);
        readSaveData("iSuperFeverNum",ref iSuperFeverNum);
        readSaveData("iFeverNum",ref iFeverNum);
        readSaveData("sBgName",ref sBgName);
        readSaveData("iOPShowFlg",ref iOPShowFlg);
        readSaveData("iPersonality",ref iPersonality);

        for(int i=1;i <= gSEM.iMaxItemNum;i++)
        {
            for(int j=0; j < gSEM.iSectionNum;j++)
            {
                // Keys combine section and item. For section 0 and item 3 the key is
                // "iItem0_3TapValue", read into iItemTapValue[0,3].
                readSaveData("iItem" + j + "_" + i + "TapValue",ref iItemTapValue[j ,i]);
            }

            // Adds each item number from 1 to iMaxItemNum once, so after Awake the list holds
            // every item exactly once, in order.
            iRandomTarget.Add(i);
        }

        for(int i=0;i < gSEM.iTotalPartsKind;i++){
            readSaveData("iPartsNo"+i,ref iPartsNo[i]);
        }

        readSaveData("iTotalTapValue",ref iTotalTapValue); //保存値
        readSaveData("iTotalTapValueAllSection",ref iTotalTapValueAllSection); //保存値

        readSaveData("iNowSection",ref iNowSection); //1スタート　保存値

        //初回起動チュートリアル終了していたら
        if(iTutorialEndFlg == 1 && iNowSection == 0) {

        }
    }

    public void changeResetFlg(){

        uisResetBtn = goResetBtn.GetComponent<UISprite>();
        if(!resetFlg){
            uisResetBtn.spriteName = "Button_ZoomCancel";
            resetFlg = true;
        } else {
            uisResetBtn.spriteName = "Button_Plus";
            resetFlg = false;
        }
    }

    /// <summary>
    /// Leaves the target untouched when the key is missing, so field initializers and earlier reads
    /// act as the defaults.
    /// </summary>
    void readSaveData(string sPpKey,ref string sObj){

        if (PlayerPrefs.HasKey(sPpKey))
        {
            sObj = PlayerPrefs.GetString(sPpKey);
        }
    }

    /// <summary>
    /// Integer overload with the same rule: a missing key keeps the current value.
    /// </summary>
    void readSaveData(string sPpKey,ref int iObj){

        if (PlayerPrefs.HasKey(sPpKey))
        {
            iObj = PlayerPrefs.GetInt(sPpKey);
        }
    }
    void OnApplicationPause(bool isPause){

        if(isPause){

        }


    }

    /// <summary>
    /// The argument is added as given, so a negative value lowers the count. The new total is saved
    /// at once, which lets it survive a crash or a kill.
    /// </summary>
    public void calucSuperFeverNum(int calucNum){
        iSuperFeverNum += calucNum;
        PlayerPrefs.SetInt("iSuperFeverNum",iSuperFeverNum);
        PlayerPrefs.Save();
    }

    public void calucFeverNum(int calucNum){
        iFeverNum += calucNum;
        PlayerPrefs.SetInt("iFeverNum",iFeverNum);
        PlayerPrefs.Save();
    }

    public int getReviewFlg(){

        // Gives 0 until the method below has stored 1 under the same key.
        return PlayerPrefs.GetInt("iReviewFlg",0);
    }

    public void setReviewFlg(){
        PlayerPrefs.SetInt("iReviewFlg",1);
        PlayerPrefs.Save();
    }

    public void getTweetTime(){

        // Replaces the whole array with the one stored under the key that setTweetTime writes,
        // passing 6 as the expected length.
        sTweetTimeArray = PlayerPrefsX.GetStringArray("sTweetTimeArray",string.Empty,6);
    }

    public void dressUpRel(){

        // Only the in-memory flag is set here. Nothing writes the clearFlg key in this method.
        clearFlg = 1;
        //着飾るボタンで着れる服を解放
        for(int i=1;i < gSEM.iAccessoryArrayPer.Count;i++){
            // Starts at index 1, so entry 0 of iAccessoryArrayPer gets no key. Keys have the form
            // "GetData_<iPartsNo7>_<i>".
            PlayerPrefs.SetInt("GetData_"+gSEM.iPartsNo7+"_"+i,1);
        }

        //コンプリート画面で着てる服も解放（インデックスのキーからパーツNoを割出して解放
        for(int i=1;i <= iPartsNum;i++){
            // iPartsNoNum is indexed from 1 to iPartsNum (6), so it needs at least 7 entries. Part
            // 2 with 3 variants marks GetData_2_1 through GetData_2_3.
            for(int j=1;j <= gSEM.iPartsNoNum[i];j++){

                PlayerPrefs.SetInt("GetData_"+i+"_"+j,1);
            }
        }

    }

    public void skipToAccesarry(){

        //開発デバッグ用スキップ処理　開発用のボタンに対して
        iPartsNo[gSEM.iPartsNo1] = 1;
        // Each part is set both in memory and in PlayerPrefs. After the scene reloads, Awake
        // restores the array from these keys.
        PlayerPrefs.SetInt("iPartsNo"+gSEM.iPartsNo1,1);

        iPartsNo[gSEM.iPartsNo2] = 1;
        PlayerPrefs.SetInt("iPartsNo"+gSEM.iPartsNo2,1);

        iPartsNo[gSEM.iPartsNo3] = 1;
        PlayerPrefs.SetInt("iPartsNo"+gSEM.iPartsNo3,1);

        iPartsNo[gSEM.iPartsNo4] = 1;
        PlayerPrefs.SetInt("iPartsNo"+gSEM.iPartsNo4,1);

        iPartsNo[gSEM.iPartsNo5] = 1;
        PlayerPrefs.SetInt("iPartsNo"+gSEM.iPartsNo5,1);

        iPartsNo[gSEM.iPartsNo6] = 1;
        PlayerPrefs.SetInt("iPartsNo"+gSEM.iPartsNo6,1);

        //交友型（セクション）6へ
        iNowSection = 6;
        // The section and the other keys are written before the Save and the reload below, so the
        // new MainScene starts in section 6.
        PlayerPrefs.SetInt("iNowSection",6);

        // Value 1 is the first personality type listed on the iPersonality field. Only the key is
        // written here; the field itself is refreshed when Awake reads it after the reload.
        PlayerPrefs.SetInt("iPersonality",1);

        //チュートリアル終了
        PlayerPrefs.SetInt("iTutorialEndFlg",1);

        //セーブ
        PlayerPrefs.Save();

        //シーン再会
        Application.LoadLevel("MainScene");
    }

    //学校型
    public void skipToChange(){

        //開発デバッグ用スキップ処理　開発用のボタンに対して
        iPartsNo[gSEM.iPartsNo1] = 1;
        // Same sequence as skipToAccesarry, except the section and personality values differ.
        PlayerPrefs.SetInt("iPartsNo"+gSEM.iPartsNo1,1);

        iPartsNo[gSEM.iPartsNo2] = 1;
        PlayerPrefs.SetInt("iPartsNo"+gSEM.iPartsNo2,1);

        iPartsNo[gSEM.iPartsNo3] = 1;
        PlayerPrefs.SetInt("iPartsNo"+gSEM.iPartsNo3,1);

        iPartsNo[gSEM.iPartsNo4] = 1;
        PlayerPrefs.SetInt("iPartsNo"+gSEM.iPartsNo4,1);

        iPartsNo[gSEM.iPartsNo5] = 1;
        PlayerPrefs.SetInt("iPartsNo"+gSEM.iPartsNo5,1);

        iPartsNo[gSEM.iPartsNo6] = 1;
        PlayerPrefs.SetInt("iPartsNo"+gSEM.iPartsNo6,1);

        //学校型（セクション）5へ
        iNowSection = 5;
        // Section 5 is written here, against section 6 in the other skip path.
        PlayerPrefs.SetInt("iNowSection",5);

        // Value 2 is the second personality type listed on the iPersonality field.
        PlayerPrefs.SetInt("iPersonality",2);

        //チュートリアル終了
        PlayerPrefs.SetInt("iTutorialEndFlg",1);

        //セーブ
        PlayerPrefs.Save();

        //シーン再会
        Application.LoadLevel("MainScene");
    }

    public void setTweetTime(){

        //時間分けて取得
        DateTime dtNow = DateTime.Now;
        // The array order is year, month, day, hour, minute, second, taken from local time.
        // Numbers are not zero-padded, so 09:05 is stored as "9" and "5".
        sTweetTimeArray[0] = dtNow.Year.ToString();
        sTweetTimeArray[1] = dtNow.Month.ToString();
        sTweetTimeArray[2] = dtNow.Day.ToString();
        sTweetTimeArray[3] = dtNow.Hour.ToString();
        sTweetTimeArray[4] = dtNow.Minute.ToString();
        sTweetTimeArray[5] = dtNow.Second.ToString();

        // This writes to the same key that getTweetTime reads, and the Save that follows stores it
        // at once.
        PlayerPrefsX.SetStringArray("sTweetTimeArray",sTweetTimeArray);
        PlayerPrefs.Save();
    }
}
