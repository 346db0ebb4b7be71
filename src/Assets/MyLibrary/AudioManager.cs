/*
 * Plays sounds by clip name on three channels (BGM, SE and VOICE), each a dictionary from name to
 * an AudioSource added to this one object. getSource creates a source the first time a name is
 * used, or again after that source was destroyed, and loads its clip, so later calls reuse the
 * same source with whatever volume and loop were last set on it. The public _BGM, _SE and _VOICE
 * methods are thin wrappers over setData/play, stop and destroy. Stopping can fade out through the
 * fadeOut coroutine, and destroying also drops the name from its channel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MyLibrary {

	//BGM・SE・VOICEをクリップ名で鳴らす(Resources/Sound/<系統>/<名前>)
	public class AudioManager : MonoBehaviour {

		static AudioManager _instance;
		public static AudioManager instance {
			get {
				// The Unity null test also catches an instance that was destroyed, so a fresh
				// object and component are made on the next access.
				if(!_instance){
					_instance = new GameObject("AudioManager").AddComponent<AudioManager>();
				}
				return _instance;
			}
		}

		const float FADE_TIME = 0.5f;

		[System.NonSerialized] public Dictionary<string, AudioSource> dicBGM = new Dictionary<string, AudioSource>();
		[System.NonSerialized] public Dictionary<string, AudioSource> dicSE = new Dictionary<string, AudioSource>();
		[System.NonSerialized] public Dictionary<string, AudioSource> dicVOICE = new Dictionary<string, AudioSource>();

		AudioSource getSource(Dictionary<string, AudioSource> dicChannel, string sChannel, string sName){
			AudioSource asSource;
			// A name whose source was destroyed but is still in the dictionary fails the !asSource
			// test and gets a new source in its place.
			if(!dicChannel.TryGetValue(sName, out asSource) || !asSource){
				asSource = gameObject.AddComponent<AudioSource>();
				asSource.clip = Resources.Load<AudioClip>("Sound/" + sChannel + "/" + sName);
				dicChannel[sName] = asSource;
			}
			return asSource;
		}

		AudioSource setData(Dictionary<string, AudioSource> dicChannel, string sChannel, string sName, float fVolume, bool bLoop){
			AudioSource asSource = getSource(dicChannel, sChannel, sName);
			asSource.volume = fVolume;
			asSource.loop = bLoop;
			return asSource;
		}

		void play(Dictionary<string, AudioSource> dicChannel, string sChannel, string sName, float fVolume, bool bLoop){
			setData(dicChannel, sChannel, sName, fVolume, bLoop).Play();
		}

		void stop(Dictionary<string, AudioSource> dicChannel, IEnumerable<string> sNames, bool bFadeFlg){
			foreach(string sName in sNames){
				AudioSource asSource;
				// Names never played, or whose source is gone, are skipped, so stopping an unknown
				// sound does nothing.
				if(!dicChannel.TryGetValue(sName, out asSource) || !asSource) continue;
				if(bFadeFlg) StartCoroutine(fadeOut(asSource, FADE_TIME));
				else asSource.Stop();
			}
		}

		void destroy(Dictionary<string, AudioSource> dicChannel, IEnumerable<string> sNames, bool bFadeFlg){
			// sNames is often dicChannel.Keys, and removing entries while enumerating those keys
			// would throw, so the names are copied to a list first.
			foreach(string sName in new List<string>(sNames)){
				AudioSource asSource;
				if(!dicChannel.TryGetValue(sName, out asSource)) continue;
				if(bFadeFlg) StartCoroutine(fadeOut(asSource, FADE_TIME));
				// With a fade, destruction is delayed by FADE_TIME so the fade can finish. The
				// entry is still removed at once, so playing the same name meanwhile makes a new
				// source.
				Destroy(asSource, bFadeFlg ? FADE_TIME : 0f);
				dicChannel.Remove(sName);
			}
		}

		/// <summary>
		/// The volume falls linearly with game time. For example, a start volume of 0.8 with fTime
		/// 0.5 gives 0.4 at f = 0.25. The loop ends early if the source is destroyed.
		/// </summary>
		IEnumerator fadeOut(AudioSource asSource, float fTime){
			float fStartVolume = asSource.volume;
			for(float f = 0f; f < fTime && asSource; f += Time.deltaTime){
				asSource.volume = fStartVolume * (1f - f / fTime);
				yield return null;
			}
			if(asSource){
				asSource.Stop();
				// The volume is put back after the stop so the next Play of this source starts at
				// its old loudness, not at the faded value.
				asSource.volume = fStartVolume;
			}
		}

		public void _BGM_SetData(string sName, bool bPlayFlg, float fVolume, bool bLoop){
			AudioSource asSource = setData(dicBGM, "BGM", sName, fVolume, bLoop);
			if(bPlayFlg) asSource.Play();
		}
		/// <summary>
		/// Leaves volume and loop as _BGM_SetData last set them; a name never set up plays at the
		/// AudioSource defaults.
		/// </summary>
		public void _BGM_Play(string sName){ getSource(dicBGM, "BGM", sName).Play(); }
		public void _BGM_StopALL(bool bFadeFlg){ stop(dicBGM, dicBGM.Keys, bFadeFlg); }
		public void _BGM_DestroyALL(bool bFadeFlg){ destroy(dicBGM, dicBGM.Keys, bFadeFlg); }
		/// <summary>
		/// Like a faded stop, but with the caller's fade time instead of FADE_TIME.
		/// </summary>
		public void _BGM_EffectStop(string sName, float fTime){
			AudioSource asSource;
			if(dicBGM.TryGetValue(sName, out asSource) && asSource) StartCoroutine(fadeOut(asSource, fTime));
		}
		public void _BGM_Destroy(){ _BGM_DestroyALL(false); }

		public void _SE_Play(string sName, bool bLoop = false){ play(dicSE, "SE", sName, 1f, bLoop); }
		public void _SE_PlayVolume(string sName, float fVolume, bool bLoop = false){ play(dicSE, "SE", sName, fVolume, bLoop); }
		public void _SE_Stop(string[] sNames){ stop(dicSE, sNames, false); }
		public void _SE_StopALL(bool bFadeFlg){ stop(dicSE, dicSE.Keys, bFadeFlg); }
		public void _SE_Destroy(string[] sNames){ destroy(dicSE, sNames, false); }
		public void _SE_DestroyALL(bool bFadeFlg){ destroy(dicSE, dicSE.Keys, bFadeFlg); }

		public void _VOICE_Play(string sName, bool bLoop = false, bool bStopOtherFlg = false){
			// Other voices are cut without a fade before the new one starts.
			if(bStopOtherFlg) _VOICE_StopALL(false);
			play(dicVOICE, "VOICE", sName, 1f, bLoop);
		}
		public void _VOICE_Stop(string sName){ stop(dicVOICE, new string[]{sName}, false); }
		public void _VOICE_StopALL(bool bFadeFlg){ stop(dicVOICE, dicVOICE.Keys, bFadeFlg); }
		public void _VOICE_Destroy(string[] sNames){ destroy(dicVOICE, sNames, false); }
		public void _VOICE_DestroyALL(){ destroy(dicVOICE, dicVOICE.Keys, false); }
		/// <summary>
		/// Goes through getSource, so asking for a length creates and registers the voice's source
		/// if it did not exist.
		/// </summary>
		public float _VOICE_ReturnAudioLength(string sName){ return getSource(dicVOICE, "VOICE", sName).clip.length; }

		public void _Audio_StopALL(){
			_BGM_StopALL(false);
			_SE_StopALL(false);
			_VOICE_StopALL(false);
		}
		public void _Audio_DestroyALL(){
			_BGM_DestroyALL(false);
			_SE_DestroyALL(false);
			_VOICE_DestroyALL();
		}
	}
}
