/*
 * Keeps the music and sound-effect toggles in step with two saved booleans, "KeyMusic" and
 * "KeySoundFx". Start reads both and sets the on/off icons and the TDTK volumes. SetMusic and
 * SetSound flip the saved value and then rerun the matching reader, so icons and volume follow the
 * new state. Instance is reassigned on every Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using TDTK;


public class MyAudioControl : MonoBehaviour {
    public static MyAudioControl Instance;
    public GameObject MusicOn, MusicOff, SoundOn, SoundOff;
    // Use this for initialization
    void Awake()
    {
        Instance = this;

    }

    void Start () {
        MusicGet();
        SoundGet();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    void MusicGet()
    {

        if (ES2.Load<bool>("KeyMusic"))
        {
            MusicOn.SetActive(true);
            MusicOff.SetActive(false);
            // Enabled music plays at 0.7 rather than full volume, while enabled effects play at 1;
            // disabled sets either to 0.
            TDTK.AudioManager.SetMusicVolume(0.7f);
        }
        else
        {
            MusicOn.SetActive(false);
            MusicOff.SetActive(true);
            TDTK.AudioManager.SetMusicVolume(0f);
        }
    }

    void SoundGet()
    {
        if (ES2.Load<bool>("KeySoundFx"))
        {
            SoundOn.SetActive(true);
            SoundOff.SetActive(false);
            TDTK.AudioManager.SetSFXVolume(1f);
        }
        else
        {
            SoundOn.SetActive(false);
            SoundOff.SetActive(true);
            TDTK.AudioManager.SetSFXVolume(0f);
        }
    }

    public void SetMusic()
    {
        if (ES2.Load<bool>("KeyMusic"))
        {
            if(BgMusic.instance)
            {
                // BgMusic gets 0 when music is being turned off and 1 when it is turned on; the
                // call is skipped if no BgMusic instance exists.
                BgMusic.instance.OffBg(0);
            }           
           ES2.Save<bool>(false, "KeyMusic");
        }
        else
        {
            if (BgMusic.instance)
            {
                BgMusic.instance.OffBg(1);
            }
            ES2.Save<bool>(true, "KeyMusic");          
        }

        // Re-reading from storage applies the value just saved to the icons and volume.
        MusicGet();
    }

    public void SetSound()
    {
        if (ES2.Load<bool>("KeySoundFx"))
        {
            ES2.Save<bool>(false, "KeySoundFx");
        }
        else
        {
            ES2.Save<bool>(true, "KeySoundFx");
        }

        SoundGet();
    }
}
