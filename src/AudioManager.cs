using UnityEngine;

/// <summary>
/// The game's sounds, one AudioSource each on a child of this object. The clips are missing art,
/// so the sources have none.
/// </summary>
public class AudioManager : MonoBehaviour
{
	public static AudioManager instance;

	public AudioSource accelaration;
	public AudioSource brakes;
	public AudioSource crash_front;
	public AudioSource fuel_low;
	public AudioSource game_over;
	public AudioSource horn;
	public AudioSource police;
	public AudioSource skid;
	public AudioSource skid_long;
	/// <summary>Several, so that coins taken close together can sound at once.</summary>
	public AudioSource[] coin = new AudioSource[4];

	void Awake()
	{
		instance = this;
		accelaration = source("accelaration");
		brakes = source("brakes");
		crash_front = source("crash_front");
		fuel_low = source("fuel_low");
		game_over = source("game_over");
		horn = source("horn");
		police = source("police");
		police.loop = true;
		skid = source("skid");
		skid_long = source("skid_long");
		for (int i = 0; i < coin.Length; i++)
		{
			coin[i] = source("coin");
		}
	}

	private AudioSource source(string name)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(transform);
		return child.AddComponent<AudioSource>();
	}

	/// <summary>A coin source that is not playing, or -1.</summary>
	public int freeCoinSoundIndex()
	{
		for (int i = 0; i < coin.Length; i++)
		{
			if (!coin[i].isPlaying)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>Stops the sounds of a run.</summary>
	public void StopGameplaySounds()
	{
		foreach (AudioSource s in new AudioSource[] { accelaration, brakes, crash_front, fuel_low, horn, police, skid, skid_long })
		{
			s.Stop();
		}
		foreach (AudioSource s in coin)
		{
			s.Stop();
		}
	}
}
