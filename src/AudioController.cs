/*
 * Logs music and sound requests instead of playing audio; Menu_BG is remembered as the current
 * music, other types are sounds, and the pause flag mutes both.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 声音控制 (no audio engine here: it logs what it would play, following GlobalInf.ismusic / issfx)
/// </summary>
public class AudioController : MonoInstance<AudioController>
{
	private AudioType curmusic;
	private bool hasmusic;
	private bool ispause;

	public void play(AudioType type,float delay=0)
	{
		// A delayed call re-enters play from a coroutine, so the flags are checked when it fires.
		if(delay>0){
			StartCoroutine(delayplay(type,delay));
			return;
		}
		if(type==AudioType.Menu_BG){
			// The music is recorded even when muted, so turnOnMusic can log it later.
			curmusic=type;
			hasmusic=true;
			if(GlobalInf.ismusic && !ispause)
				Debug.Log("music: "+type);
		}else if(GlobalInf.issfx && !ispause){
			Debug.Log("sound: "+type);
		}
	}
	IEnumerator delayplay(AudioType type,float delay)
	{
		yield return new WaitForSeconds(delay);
		play(type);
	}
	public void pauseSounds()
	{
		ispause=true;
	}
	public void resumeSounds()
	{
		ispause=false;
	}
	public void stopAll()
	{
		// This also cancels delayed plays that are still waiting.
		StopAllCoroutines();
		stopgamemusic();
	}
	public void stopgamemusic()
	{
		if(hasmusic)
			Debug.Log("music stop: "+curmusic);
		hasmusic=false;
	}
	public void turnOffMusic()
	{
		if(hasmusic)
			Debug.Log("music off: "+curmusic);
	}
	public void turnOnMusic()
	{
		if(hasmusic)
			Debug.Log("music: "+curmusic);
	}
}
