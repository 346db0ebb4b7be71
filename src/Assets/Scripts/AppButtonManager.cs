/*
 * Relays an NGUI click to GameManager's object as the message functionName with intArgument, while
 * input is allowed.
 */
using UnityEngine;

//プレハブのボタン: 押されるとGameManagerのオブジェクトへfunctionNameをintArgument付きで送る
public class AppButtonManager : MonoBehaviour {

	public string functionName;
	public int intArgument;

	//NGUIのクリック
	void OnClick(){
		if(!BtnActController.MsButtonFlg) return;
		FindObjectOfType<GameManager>().gameObject.SendMessage(functionName, intArgument);
	}
}
