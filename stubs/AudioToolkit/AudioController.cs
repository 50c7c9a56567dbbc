// Stand-in for ClockStone Audio Toolkit: AudioController (static facade), AudioObject and
// SingletonMonoBehaviour<T>. No sound device: it only remembers what was asked to play.
using System.Collections.Generic;
using UnityEngine;

public abstract class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	/// <summary>シーンにあるインスタンス（無ければ null）</summary>
	public static T Instance
	{
		get { return FindObjectOfType(typeof(T)) as T; }
	}
}

public class AudioObject : MonoBehaviour
{
}

public class AudioController : SingletonMonoBehaviour<AudioController>
{
	// 鳴らした音の ID（古い順）と今の BGM
	static readonly List<string> played = new List<string>();
	static string music;
	static bool paused;
	static readonly Dictionary<string, float> categoryVolume = new Dictionary<string, float>();

	/// <summary>
	/// In this stub, Play plays nothing and always returns null, unlike Audio Toolkit, which
	/// returns the AudioObject it starts.
	/// </summary>
	public static AudioObject Play(string audioID)
	{
		played.Add(audioID);
		return null;
	}

	public static AudioObject PlayMusic(string audioID)
	{
		played.Add(audioID);
		music = audioID;
		return null;
	}

	public static bool StopMusic()
	{
		bool wasPlaying = music != null;
		music = null;
		return wasPlaying;
	}

	/// <summary>流れている BGM か（効果音は鳴らした時に終わったものとする）</summary>
	public static bool IsPlaying(string audioID)
	{
		return music != null && music == audioID;
	}

	public static void PauseAll(float fadeOut = 0)
	{
		paused = true;
	}

	public static void UnpauseAll(float fadeIn = 0)
	{
		paused = false;
	}

	public static float GetCategoryVolume(string name)
	{
		float volume;
		return categoryVolume.TryGetValue(name, out volume) ? volume : 1f;
	}

	public static void SetCategoryVolume(string name, float volume)
	{
		categoryVolume[name] = volume;
	}
}
