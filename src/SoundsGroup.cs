/*
 * Picks one random clip and plays it on the first AudioSource that is not already playing; when
 * every source is busy, the call plays nothing.
 */
using UnityEngine;

public class SoundsGroup : MonoBehaviour {

	[SerializeField] private AudioClip[] _soundClips;
	[SerializeField] private AudioSource[] _audioSource;

	public void PlayRandomSound()
	{
		int idx = Random.Range(0, _soundClips.Length);

		for (int i = 0 ; i < _audioSource.Length ; i++)
		{
			if (_audioSource[i].isPlaying == false)
			{
				_audioSource[i].clip = _soundClips[idx];
				_audioSource[i].Play();
				break;
			}
		}
	}
}
