//ボタン入力の受付(falseの間は押しても送らない)
public class BtnActController {

	/// <summary>
	/// This starts false, so every AppButtonManager click is dropped until other code sets it.
	/// </summary>
	public static bool MsButtonFlg;
}
