/*
 * Plays one clip at a time from an inspector-assigned list through a single AudioSource; the
 * static access goes through whichever instance ran Awake last.
 */
using UnityEngine;

public class ISSoundMgr : MonoBehaviour
{
	public static ISSoundMgr Instance;
	
	public AudioClip[] m_sounds;
	public AudioSource m_source;

	// ------------------------------------------------------------------------
	// Awake is called once
	// ------------------------------------------------------------------------
	public void Awake()
	{
		Instance = this;
	}
	
	public static void Play(int _index)
	{
		if (Instance != null) {
			Instance.play(_index);
		}
	}

	public void play(int _index)
	{
		// Out-of-range indices are ignored; a valid one stops the current sound before starting
		// the new clip.
		if (_index >= 0 && _index < m_sounds.Length) {
			m_source.Stop();
			m_source.clip = m_sounds[_index];
			m_source.Play();
		}
	}
}
