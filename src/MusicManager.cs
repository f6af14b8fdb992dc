/*
 * Plays background music and sound effects chosen by integer id. Each id maps to an AudioClip
 * assigned in the inspector, and the clip is forwarded to SoundTool. Start registers the component
 * as the shared instance and starts the main-menu music, so GetInstance returns null until this
 * component's Start has run. PlayBGM and PlaySE first check the matching SettingManager toggle.
 * Both then replace the caller's volume with fixed levels. PlaySE also routes each effect to one
 * of three SoundTool channels chosen by the source argument.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {

/// <summary>
/// Assigned in Start rather than in a static initializer, so it remains null before Start runs.
/// </summary>
static private MusicManager _instance;
public AudioClip bgmClipElectricRomeo;
public AudioClip bgmClipbg;
public AudioClip bgmClipmainmenu;
public AudioClip seClipDestroying;
public AudioClip seClipFallGround;
public AudioClip seClipDestroy;
public AudioClip seMagicLight;
public AudioClip seMagicFire;
public AudioClip seMagicYellow;
public AudioClip seMagicClock;
public AudioClip seCombo2;
public AudioClip seCombo3;
public AudioClip seCombo4;
public AudioClip seCombo5;
public AudioClip seCombo6;
public AudioClip seCombo7;
public AudioClip seMagicOrig;
public AudioClip seStageComplete;
public AudioClip seChainOut;
public AudioClip seWarning;
public AudioClip seCorns;
public AudioClip seUseCorns;
public AudioClip seSand;
public AudioClip seRock;
public AudioClip seComplete;
public AudioClip seIce;

public AudioClip buttonClick;
/// <summary>
/// BGM ids are numbered separately from SE ids. The same number, such as 1, means a different clip
/// in PlayBGM than in PlaySE.
/// </summary>
public const int BGM_CLIP_ELECTRIC_ROMEO = 1;
public const int BGM_CLIP_BG = 2;
public const int BGM_CLIP_MAINMENU = 3;
/// <summary>
/// An SE id plays only on a channel whose switch in PlaySE lists it. For example, SE_CLIP_COMBO_2
/// plays only with source 3, and SE_CLIP_WARNING only with source 2.
/// </summary>
public const int SE_CLIP_DESTROYING = 1;
public const int SE_CLIP_FALL_GROUND = 2;
public const int SE_CLIP_DESTROY = 3;
public const int SE_CLIP_MAGIC_LIGHT = 4;
public const int SE_CLIP_MAGIC_FIRE = 5;
public const int SE_CLIP_MAGIC_YELLOW = 6;
public const int SE_CLIP_MAGIC_CLOCK = 7;
public const int SE_CLIP_COMBO_2 = 8;
public const int SE_CLIP_COMBO_3 = 9;
public const int SE_CLIP_COMBO_4 = 10;
public const int SE_CLIP_COMBO_5 = 11;
public const int SE_CLIP_COMBO_6 = 12;
public const int SE_CLIP_COMBO_7 = 13;
public const int SE_CLIP_MGIC_ORIG = 14;
public const int SE_CLIP_STAGE_COMPLETE = 15;
public const int SE_CLIP_CHAIN_OUT = 16;
public const int SE_CLIP_WARNING = 17;
public const int SE_CLIP_CORNS = 18;
public const int SE_CLIP_USE_CORNS = 19;
public const int SE_CLIP_SAND = 20;
public const int SE_CLIP_ROCK = 21;
public const int SE_CLIP_COMPLETE = 22;
public const int SE_CLIP_ICE = 23;
    // Use this for initialization
    void Start () {
        // Must run before the PlayBGM call below, because that call goes through GetInstance.
        _instance = this;
        //play main menu here
        GetInstance().PlayBGM(BGM_CLIP_MAINMENU, 100);
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public static MusicManager GetInstance()
    {
        return _instance;
    }

    /// <summary>
    /// The volume argument is always overwritten: 0 when BGM is disabled, 100 otherwise. When
    /// disabled, the clip is still started, at volume 0. An id outside the three BGM constants
    /// plays nothing.
    /// </summary>
    public void PlayBGM(int id, int volume)
    {

        if (!SettingManager.GetInstance().IsBGMEnable())
        {
            volume = 0;
        }
        else
        {
            volume = 100;
        }
        switch (id)
        {
            case BGM_CLIP_ELECTRIC_ROMEO:
                SoundTool.PlaySoundBGM(bgmClipElectricRomeo, volume, 1.0f, true);

                break;
            case BGM_CLIP_BG:
                SoundTool.PlaySoundBGM(bgmClipbg, volume, 1.0f, true);
                break;
            //default bgm
            case BGM_CLIP_MAINMENU:
                SoundTool.PlaySoundBGM(bgmClipmainmenu, volume, 1.0f, true);
                break;
        }
    }

    /// <summary>
    /// Calls SoundTool.StopSound, while the StopSound method below calls SoundTool.StopSE.
    /// </summary>
    public void StopBGM()
    {
        SoundTool.StopSound();
    }

    public void StopSound()
    {
        SoundTool.StopSE();
    }

    public void PlaySEPending(int id, int volume)
    {

    }

    /// <summary>
    /// Returns without playing when effects are disabled. Otherwise the volume is fixed at 36
    /// whatever the caller passes. Source 1 uses PlaySoundSE, 2 uses PlaySoundSE2 and 3 uses
    /// PlaySoundSE3; any other source, or an id not listed under the chosen source, plays nothing.
    /// </summary>
    public void PlaySE(int id, int volume, int source = 1)
    {

        if(!SettingManager.GetInstance().IsSEEnable())
        {
            return;
        }
        volume = 36;
        switch(source)
        {
            case 1:
                // Channel 1 handles only the destroying, fall-ground and destroy effects.
                switch (id)
                {
                    case SE_CLIP_DESTROYING:
                        SoundTool.PlaySoundSE(seClipDestroying, volume, 1.0f, false);
                        break;
                    case SE_CLIP_FALL_GROUND:
                        SoundTool.PlaySoundSE(seClipFallGround, volume, 1.0f, false);
                        break;
                    case SE_CLIP_DESTROY:
                        SoundTool.PlaySoundSE(seClipDestroy, volume, 1.0f, false);
                        break;
                    default:
                        break;
                }
                break;
            case 2:
                // Channel 2 handles stage complete, chain out, warning, the two coin effects,
                // rock, ice, complete and magic light.
                switch (id)
                {
                    case SE_CLIP_STAGE_COMPLETE:
                        SoundTool.PlaySoundSE2(seStageComplete, volume, 1.0f, false);
                        break;
                    case SE_CLIP_CHAIN_OUT:
                        SoundTool.PlaySoundSE2(seChainOut, volume, 1.0f, false);
                        break;
                    case SE_CLIP_WARNING:
                        SoundTool.PlaySoundSE2(seWarning, volume, 1.0f, false);
                        break;
                    case SE_CLIP_CORNS:
                        SoundTool.PlaySoundSE2(seCorns, volume, 1.0f, false);
                        break;
                    case SE_CLIP_USE_CORNS:
                        SoundTool.PlaySoundSE2(seUseCorns, volume, 1.0f, false);
                        break;
                    case SE_CLIP_ROCK:
                        SoundTool.PlaySoundSE2(seRock, volume, 1.0f, false);
                        break;
                    case SE_CLIP_ICE:
                        SoundTool.PlaySoundSE2(seIce, volume, 1.0f, false);
                        break;
                    case  SE_CLIP_COMPLETE:                        
                        // Writes to the Unity log every time this effect plays.
                        Debug.Log("PlaySE enter 2222 SE_CLIP_COMPLETE");
                        SoundTool.PlaySoundSE2(seComplete, volume, 1.0f, false);
                        break;
                    case SE_CLIP_MAGIC_LIGHT:
                        SoundTool.PlaySoundSE2(seMagicLight, volume, 1.0f, false);
                        break;
                    default:
                        break;
                }
                break;
            case 3:
                // Channel 3 repeats channel 1's three effects and magic light from channel 2, and
                // adds the remaining magic, combo, orig and sand effects.
                switch (id)
                {
                    case SE_CLIP_DESTROYING:
                        SoundTool.PlaySoundSE3(seClipDestroying, volume, 1.0f, false);
                        break;
                    case SE_CLIP_FALL_GROUND:
                        SoundTool.PlaySoundSE3(seClipFallGround, volume, 1.0f, false);
                        break;
                    case SE_CLIP_DESTROY:
                        SoundTool.PlaySoundSE3(seClipDestroy, volume, 1.0f, false);
                        break;
                    case SE_CLIP_MAGIC_LIGHT:
                        SoundTool.PlaySoundSE3(seMagicLight, volume, 1.0f, false);
                        break;
                    case SE_CLIP_MAGIC_FIRE:
                        SoundTool.PlaySoundSE3(seMagicFire, volume, 1.0f, false);
                        break;
                    case SE_CLIP_MAGIC_YELLOW:
                        SoundTool.PlaySoundSE3(seMagicYellow, volume, 1.0f, false);
                        break;
                    case SE_CLIP_MAGIC_CLOCK:
                        SoundTool.PlaySoundSE3(seMagicClock, volume, 1.0f, false);
                        break;
                    case SE_CLIP_COMBO_2:
                        SoundTool.PlaySoundSE3(seCombo2, volume, 1.0f, false);
                        break;
                    case SE_CLIP_COMBO_3:
                        SoundTool.PlaySoundSE3(seCombo3, volume, 1.0f, false);
                        break;
                    case SE_CLIP_COMBO_4:
                        SoundTool.PlaySoundSE3(seCombo4, volume, 1.0f, false);
                        break;
                    case SE_CLIP_COMBO_5:
                        SoundTool.PlaySoundSE3(seCombo5, volume, 1.0f, false);
                        break;
                    case SE_CLIP_COMBO_6:
                        SoundTool.PlaySoundSE3(seCombo6, volume, 1.0f, false);
                        break;
                    case SE_CLIP_COMBO_7:
                        SoundTool.PlaySoundSE3(seCombo7, volume, 1.0f, false);
                        break;
                    case SE_CLIP_MGIC_ORIG:
                        SoundTool.PlaySoundSE3(seMagicOrig, volume, 1.0f, false);
                        break;
                    case SE_CLIP_SAND:
                        SoundTool.PlaySoundSE3(seSand, volume, 1.0f, false);
                        break;
                    default:
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Any positive volume becomes 0.36, which gives 36, the same level PlaySE uses. Zero or
    /// negative input passes through scaled, so 0 gives 0 and −0.5 gives −50.
    /// </summary>
    public static void SetSoundVolume(float volume)
    {
        Debug.Log("SetSoundVolume  volume=" + volume);
        if(volume > 0)
        {
            volume = 0.36f;
        }
        SoundTool.setVolumeSE((int)(volume * 100));

    }

    /// <summary>
    /// Follows the same rule as SetSoundVolume, so any positive input sets BGM to 36. PlayBGM, by
    /// contrast, passes 100 when BGM is enabled.
    /// </summary>
    public static void SetBGMVolume(float volume)
    {
        Debug.Log("SetBGMVolume  volume=" + volume);
        if(volume > 0)
        {
            volume = 0.36f;
        }
        SoundTool.setVolumeBGM((int)(volume * 100));
    }
}
