/*
 * Keeps one music player alive across scenes and checks every two seconds whether a clip is
 * playing. If none is, it starts clip `next` and takes the following index from a playlist string,
 * which is reshuffled when it runs out.
 */
using System;
using UnityEngine;

[Serializable]
public class MusicaScript : MonoBehaviour 
{
	public AudioClip[] musica;
	public int next;
	private string playlist = string.Empty;

	public void Start ()  
	{
		DontDestroyOnLoad(gameObject);
		audio.ignoreListenerVolume = true;
		if (next < 0 || next >= musica.Length)
			next = UnityEngine.Random.Range (0, musica.Length);
		InvokeRepeating("musicaContinua", 1.5f, 2f);
	}
	
	public void suffle ()
	{
		int r;
		string s = string.Empty;
		for (int i = 0; i < musica.Length; i++)
		{
			// Builds the index string "012…", and then draws from it randomly without putting
			// values back.
			s = (s + i);
		}
		for (int i = 0; i < musica.Length; i++)
		{
			r = UnityEngine.Random.Range(0, s.Length);
			playlist = (playlist + s.Substring(r, 1));
			s = s.Remove(r, 1);
		}
	}
	
	public void playNext ()
	{
		audio.clip = musica[next];
		audio.Play (0);
		if (playlist == string.Empty)
			suffle ();
		// Each index is read as a single character.
		next = int.Parse (playlist.Substring (0, 1));
		playlist = playlist.Substring (1);
	}
	
	public void musicaContinua ()
	{
		if (!audio.isPlaying)
			playNext ();
	}

}
