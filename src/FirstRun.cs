using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Saves the starting value of each key the scripts load, where nothing has saved it yet. Runs in
/// Awake, so the keys exist before any Start loads them.
/// </summary>
public class FirstRun : MonoBehaviour
{
	private void Awake()
	{
		SaveFirst("KeyMusic", true);
		SaveFirst("KeySoundFx", true);
		SaveFirst("KeyFirstPlay", 0);
		SaveFirst("KeyLimitPurchase", 0);
		SaveFirst("KeySpinNum", 0);
		SaveFirst("KeyPlayTime", 0);
		SaveFirst("Ads", 0);
		SaveFirst("TowerLevel", new List<int>(new int[8]));
		SaveFirst("KeyListQuest", new List<int>(new int[3]));
		SaveFirst("KeyHPQuest", new List<float>(new float[3]));
		SaveFirst("HighScore", new List<int>(new int[5]));
	}

	private void SaveFirst<T>(string Key, T Value)
	{
		if (!ES2.Exists(Key))
		{
			ES2.Save<T>(Value, Key);
		}
	}

	private void SaveFirst<T>(string Key, List<T> Value)
	{
		if (!ES2.Exists(Key))
		{
			ES2.Save<T>(Value, Key);
		}
	}
}
