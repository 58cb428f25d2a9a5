// Stand-in for the Tower Defense Toolkit: audio volumes, the waves and their spawning, and the game
// state. No battle is simulated: the player spawns waves, sets the life left and ends the game.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TDTK
{
    public static class AudioManager
    {
        public static float musicVolume = 1f, sfxVolume = 1f;

        public static void SetMusicVolume(float volume)
        {
            musicVolume = volume;
            Debug.Log("Music volume " + volume);
        }

        public static void SetSFXVolume(float volume)
        {
            sfxVolume = volume;
            Debug.Log("Sound effects volume " + volume);
        }
    }

    public class SubWave
    {
        public GameObject unit, path;
        public float overrideHP, overrideShield, overrideMoveSpd;
    }

    public class Wave
    {
        public List<SubWave> subWaveList = new List<SubWave>();
        public List<int> rscGainList = new List<int>();
    }

    public class ProceduralVariable
    {
        public float minValue, incMultiplier, devMultiplier;
    }

    public class ProceduralUnitSetting
    {
        public ProceduralVariable HP = new ProceduralVariable(), shield = new ProceduralVariable(), speed = new ProceduralVariable();
    }

    public class WaveGenerator
    {
        public List<ProceduralUnitSetting> unitSettingList = new List<ProceduralUnitSetting>();
    }

    public class SpawnManager : MonoBehaviour
    {
        public static SpawnManager instance;
        public List<Wave> waveList = new List<Wave>();
        public WaveGenerator waveGenerator = new WaveGenerator();
        int currentWaveID = -1;

        void Awake()
        {
            instance = this;
        }

        public static int GetCurrentWaveID() => instance.currentWaveID;

        /// <summary>Spawns the next wave; past the last one the list starts again.</summary>
        public void Spawn()
        {
            currentWaveID++;
            // In this stub the wave index wraps, so the fourth Spawn reuses the first of three
            // waves, and a wave is only logged with no units created, whereas the Tower Defense
            // Toolkit spawns the units.
            Wave wave = waveList[currentWaveID % waveList.Count];
            foreach (SubWave sub in wave.subWaveList)
                Debug.Log($"Wave {currentWaveID + 1}: {sub.unit.name} HP {sub.overrideHP} shield {sub.overrideShield} speed {sub.overrideMoveSpd}");
            Debug.Log($"Wave {currentWaveID + 1}: +{string.Join(" +", wave.rscGainList)} resources");
        }
    }

    public enum _GameState { Play, Pause, Over }

    public class GameControl : MonoBehaviour
    {
        public static GameControl instance;
        public _GameState gameState;
        public int playerLife = 20;
        public event Action<bool> onGameOverE;

        void Awake()
        {
            instance = this;
        }

        public static int GetPlayerLife() => instance.playerLife;

        public static void PauseGame()
        {
            instance.gameState = _GameState.Pause;
            Time.timeScale = 0f;
            Debug.Log("Game paused");
        }

        public static void RestartScene() => Engine.LoadScene(Engine.scene);

        public void GameOver(bool won)
        {
            gameState = _GameState.Over;
            Debug.Log(won ? "Game over: won" : "Game over: lost");
            onGameOverE?.Invoke(won);
        }
    }
}
