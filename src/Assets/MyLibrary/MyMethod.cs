/*
 * Loads a prefab from Resources and clones it under a parent. The clone takes the prefab's name,
 * unit scale and the prefab's own local position.
 */
using UnityEngine;

namespace MyLibrary {

	public static class MyMethod {

		//Resourcesのプレハブを親の下に生成して返す
		public static GameObject _ObjectInstanceStartRetrun(string sPath, Transform trParent){
			GameObject goPrefab = Resources.Load(sPath) as GameObject;
			// If the path does not load a GameObject, goPrefab is null and the calls below fail.
			GameObject goObj = Object.Instantiate(goPrefab);
			GameObject goParent = trParent.gameObject;
			goObj.name = goPrefab.name;
			setParrent(ref goObj, ref goParent, Vector3.one, goPrefab.transform.localPosition);
			return goObj;
		}

		//親子付け(sSortingLayerは描画レイヤー名: 描画のないここでは使わない)
		public static void setParrent(ref GameObject goChild, ref GameObject goParent, Vector3 v3Scale, Vector3 v3Position, string sSortingLayer = "None"){
			goChild.transform.parent = goParent.transform;
			goChild.transform.localScale = v3Scale;
			goChild.transform.localPosition = v3Position;
		}
	}
}
