using UnityEngine;

//ゲームの状態管理(GameManagerがgSTMとして持つ)
public class GameStatusMng : MonoBehaviour {
}
