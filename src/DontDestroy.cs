/*
 * Keeps the music object across level loads and stores its AudioSource statically, so the static
 * play and pause calls reach that source from any script.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour {

	static AudioSource bgSound;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		bgSound = GetComponent<AudioSource>();

		// MusicTap keeps music % 2: 0 is on.
		if(PlayerPrefs.GetInt("music") != 1){
			bgSound.Play();
		}
	}

	public static void PlayBGSound()
	{
		bgSound.Play();
	}

	public static void PauseBGSound()
	{
		bgSound.Pause();
	}
}
