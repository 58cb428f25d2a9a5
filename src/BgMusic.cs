using UnityEngine;

/// <summary>
/// The menu music. Only the first instance persists across scenes, as LoadingScene does.
/// </summary>
public class BgMusic : MonoBehaviour
{
	public static BgMusic instance;

	public AudioSource Music;

	private void Awake()
	{
		if (instance)
		{
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
		instance = this;
	}

	private void Start()
	{
		OffBg(ES2.Load<bool>("KeyMusic") ? 1 : 0);
	}

	/// <summary>
	/// 0 silences the music, 1 plays it.
	/// </summary>
	public void OffBg(int On)
	{
		if (On == 0)
		{
			Music.Stop();
		}
		else
		{
			Music.Play();
		}
	}

	public void DestroyBgMusic()
	{
		Destroy(gameObject);
	}
}
