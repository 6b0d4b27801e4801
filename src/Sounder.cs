/*
 * A pool of AudioSource children for one-shot or looping sounds. Refresh makes sure there are
 * SourcesCount children. Each Play takes the first idle source, or a random busy one when none is
 * free, and replaces its clip. The static Play overloads go through the instance registered in
 * Start and use StaticData.Sound as volume; they do nothing when no instance exists. Named sounds
 * are looked up in StaticData.Audio.
 */
using UnityEngine;

public class Sounder : MonoBehaviour 
{
	/// <summary>
	/// Set in Start and cleared in OnDestroy, so static Play calls made before Start or after
	/// destruction are dropped.
	/// </summary>
	public static Sounder me;

	AudioSource[] sources;
	public int SourcesCount = 5;

	void Start () 
	{
		me = this;
		Refresh();
	}

	[ContextMenu("Refresh")]
	public void Refresh()
	{
		// The child count is the only check. When it matches, the existing children's AudioSources
		// are reused as they are.
		if (transform.childCount != SourcesCount)
		{
			// Going from the last child down keeps indices valid while removing. DestroyImmediate
			// deletes at once, so the new children are the only ones left, and it also works from
			// the editor context menu.
			for (int i = transform.childCount - 1; i >= 0; i--) 
			{
				DestroyImmediate(transform.GetChild(i).gameObject);
			}

			sources = new AudioSource[SourcesCount];

			for (int i = 0; i < SourcesCount; i++) 
			{
				GameObject nchild = new GameObject("Source" + (i+1));
				nchild.transform.parent = transform;
				nchild.transform.localPosition = Vector3.zero;
				sources[i] = nchild.AddComponent<AudioSource>();
				sources[i].playOnAwake = false;
				sources[i].loop = false;
			}
		}
		else
		{
			sources = GetComponentsInChildren<AudioSource>();
		}
	}

	public static void Play(string name)
	{ 
		if (me != null)
			me.Play(name, StaticData.Sound, false);
	}

	public static void Play(AudioClip audio)
	{ 
		if (me != null)
			me.Play(audio, StaticData.Sound, false);
	}

	public static void Play(string name, bool loop)
	{ 
		if (me != null)
			me.Play(name, StaticData.Sound, loop);
	}

	public void Play(AudioClip audio, float volume, bool loop)
	{ 
		foreach (AudioSource source in sources) 
		{
			if (!source.isPlaying)
			{
				source.clip = audio;
				source.volume = volume;
				source.loop = loop;
				source.Play();
				return;
			}
		}

		// With int bounds Random.Range excludes the upper bound, so the index is 0 to
		// SourcesCount-1. The sound already on that source is cut off.
		AudioSource rSource = sources[Random.Range(0, SourcesCount)];
		rSource.clip = audio;
		rSource.volume = volume;
		rSource.loop = loop;
		rSource.Play();
	}

	public void Play(string name, float volume, bool loop)
	{ 
		AudioClip audio = StaticData.Audio[name];
		foreach (AudioSource source in sources) 
		{
			if (!source.isPlaying)
			{
				source.clip = audio;
				source.volume = volume;
				source.loop = loop;
				source.Play();
				return;
			}
		}

		AudioSource rSource = sources[Random.Range(0, SourcesCount)];
		rSource.clip = audio;
		rSource.volume = volume;
		rSource.loop = loop;
		rSource.Play();
	}

	/// <summary>
	/// Matches by clip reference, so it also finds a clip that was started through the AudioClip
	/// overload.
	/// </summary>
	public bool IsPlaying(string name)
	{
		AudioClip audio = StaticData.Audio[name];
		foreach (AudioSource source in sources) 
			if (source.clip == audio && source.isPlaying) return true;

		return false;
	}

	public void PlayButtonSound()
	{
		Play("click");
	}

	public void OnDestroy()
	{
		me = null;
	}
}
