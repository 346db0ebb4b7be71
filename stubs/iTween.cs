// Stand-in for iTween: MoveTo and ShakePosition as a component on the moved object, run on the game
// clock (linear, with time, delay, isLocal and pingPong looping), and iTweenPath's path table.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum LoopType { none, loop, pingPong }

	Hashtable args;
	bool bShake;
	bool bLocal;
	float fStartTime;
	Vector3 v3From;
	Vector3 v3To;
	bool bRunning;

	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, false); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, true); }

	//同じ種類の動きは後から来たものに置き換える
	static void Launch(GameObject target, Hashtable args, bool bShake)
	{
		foreach (Component c in target.lComponents.ToArray())
		{
			if (c is iTween it && it.bShake == bShake)
			{
				it.enabled = false;
				Destroy(it);
			}
		}
		iTween tw = target.AddComponent<iTween>();
		tw.args = args;
		tw.bShake = bShake;
		tw.bLocal = args.ContainsKey("isLocal") && (bool)args["isLocal"];
		tw.fStartTime = Time.time + Arg("delay", args, 0f);
	}

	static float Arg(string sKey, Hashtable args, float fDefault)
	{
		return args.ContainsKey(sKey) ? Convert.ToSingle(args[sKey]) : fDefault;
	}

	Vector3 Current
	{
		get { return bLocal ? transform.localPosition : transform.position; }
		set { if (bLocal) transform.localPosition = value; else transform.position = value; }
	}

	void Update()
	{
		if (Time.time < fStartTime) return;
		if (!bRunning)
		{
			bRunning = true;
			v3From = Current;
			v3To = new Vector3(Arg("x", args, v3From.x), Arg("y", args, v3From.y), Arg("z", args, v3From.z));
		}
		// Movement is linear. iTween's default easeOutExpo and any easetype argument are not
		// applied in this stub.
		float fTime = Arg("time", args, 1f);
		float f = fTime > 0f ? (Time.time - fStartTime) / fTime : 1f;
		if (args.ContainsKey("looptype") && (LoopType)args["looptype"] == LoopType.pingPong)
		{
			f %= 2f;
			Current = Vector3.Lerp(v3From, v3To, f < 1f ? f : 2f - f);
			return;
		}
		if (f >= 1f)
		{
			// When the tween ends, no oncomplete or other callback named in the hash is sent,
			// unlike in iTween.
			Current = bShake ? v3From : v3To;
			enabled = false;
			Destroy(this);
			return;
		}
		if (bShake)
		{
			//揺れ幅は時間とともに小さくなる
			float fAmount = 1f - f;
			Current = v3From + new Vector3(UnityEngine.Random.Range(-1f, 1f) * Arg("x", args, 0f), UnityEngine.Random.Range(-1f, 1f) * Arg("y", args, 0f), 0f) * fAmount;
		}
		else
		{
			Current = Vector3.Lerp(v3From, v3To, f);
		}
	}
}

public class iTweenPath : MonoBehaviour
{
	public static Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();
}
