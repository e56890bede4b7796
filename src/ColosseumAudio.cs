/*
 * Plays a sound effect after a delay. PlaySe starts a coroutine on this singleton that waits
 * _delay seconds and then forwards the effect and channel to the AudioManager singleton. If the
 * caller omits the channel, it is 1.
 */
using System.Collections;
using CommonLib;
using UnityEngine;

public class ColosseumAudio : Singleton<ColosseumAudio>
{
	public void PlaySe(AudioManager.SE _se, int _se_channel = 1, float _delay = 0f)
	{
		base.StartCoroutine(this._PlaySe(_se, _se_channel, _delay));
	}

	private IEnumerator _PlaySe(AudioManager.SE _se, int _se_channel = -1, float _delay = 0f)
	{
		yield return new WaitForSeconds(_delay);
		Singleton<AudioManager>.instance.PlaySe(_se, _se_channel);
		yield break;
	}
}
