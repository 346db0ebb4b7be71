/*
 * Only holds a public reference to the back button object.
 */
using UnityEngine;

//ファイル画面
public class GalleryScene : MonoBehaviour {

	public GameObject goBackBtn;
}
