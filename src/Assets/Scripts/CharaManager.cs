/*
 * Plays or stops a clip on the object's Animation. playAnimation uses the name last stored by
 * changeAnimationName, which is empty until then.
 */
using UnityEngine;

//キャラクター(立ち絵)のアニメーション
public class CharaManager : MonoBehaviour {

	Animation anim;
	string sAnimationName = string.Empty;

	void Awake(){
		anim = GetComponent<Animation>();
	}

	public void changeAnimationName(string sName){
		sAnimationName = sName;
	}

	public void playAnimation(){
		anim.Play(sAnimationName);
	}

	public void StopAnimation(){
		anim.Stop();
	}
}
