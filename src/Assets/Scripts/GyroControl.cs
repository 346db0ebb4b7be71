using UnityEngine;

//背景の傾き(端末のジャイロが要るのでここではクラスのみ)
public class GyroControl : MonoBehaviour {
}
