/*
 * Plays game audio by creating, on first use, one GameObject with an AudioSource per sound slot
 * and keeping both in static fields. Clips are picked by fixed index from SoundBank.i.Sfx, and
 * most are routed to SoundBank.i.sfxMixer. PlayOneShot passes each SoundType through CanPlaySound,
 * which rate-limits walking and keeps meows from overlapping, then tunes or plays the slot for
 * that type. The dedicated Play and Stop methods drive looping or single clips directly. Several
 * types and methods share one slot, so a setting made by one changes what another hears. Init must
 * run, as SoundBank.Start does, before WALKING is requested.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public static class SoundManager
{
    /// <summary>
    /// The switches below match these values by name, not by number.
    /// </summary>
    public enum SoundType
    {
        WALKING,
        LANDING,
        JUMPING,
        MEOWING,
        SFX,
        BACKGORUNDSFX,
        MAP,
        NOTEBOOK,
        PICKUP,
        THROW,
        PUTDOWN,
        MOVINGMEOW,
        YARN,
        RAREYARN,
        INTERACTMEOW,
        PLATFORMIN,
        PLATFORMOUT,
        NPC,
        WIND,
        MUSIC,
        MUSICGAME,
        GOKUSOUND,
        GRAB,
        BOING,
        BEERWIN,
        BOOM,
        DORRALIO
    }
    
    /// <summary>
    /// Each slot pairs a GameObject with the AudioSource on it. The object is made with new
    /// GameObject, so it lives in the current scene and a scene load destroys it. Unity's
    /// overloaded == then reports the field as null, and the next call recreates both the object
    /// and its source.
    /// </summary>
    private static GameObject WalkingSoundObject;
    private static AudioSource WalkingAudioSource;
    
    private static GameObject JumpingSoundObject;
    private static AudioSource JumpingAudioSource;
    
    /// <summary>
    /// This slot is shared by LANDING and by the slide methods, which loop a clip on it.
    /// </summary>
    private static GameObject LandingSoundObject;
    private static AudioSource LandingAudioSource;
    
    private static GameObject BgSoundObject;
    private static AudioSource BgAudioSource;
    
    /// <summary>
    /// This slot is shared by MAP and NOTEBOOK, which differ only in clip index.
    /// </summary>
    private static GameObject MapSoundObject;
    private static AudioSource MapAudioSource;
    
    /// <summary>
    /// This slot is shared by PICKUP, THROW and PUTDOWN, so pitch and volume set by THROW carry
    /// over to the other two.
    /// </summary>
    private static GameObject PickUpSoundObject;
    private static AudioSource PickUpAudioSource;
    
    private static GameObject ParaglideSoundObject;
    private static AudioSource ParaglideAudioSource;
    
    /// <summary>
    /// This slot is shared by MEOWING, MOVINGMEOW and INTERACTMEOW, so the MEOWING check in
    /// CanPlaySound sees any of them playing.
    /// </summary>
    private static GameObject MeowSoundObject;
    private static AudioSource MeowAudioSource;

    private static GameObject NPCMeowSoundObject;
    private static AudioSource NPCMeowAudioSource;
    
    private static GameObject YarnSoundObject;
    private static AudioSource YarnAudioSource;
    
    private static GameObject RareYarnSoundObject;
    private static AudioSource RareYarnAudioSource;
    
    /// <summary>
    /// This slot is shared by PLATFORMIN, PLATFORMOUT and the clock methods.
    /// </summary>
    private static GameObject PlatformSoundObject;
    private static AudioSource PlatformAudioSource;
    
    /// <summary>
    /// This slot is used by both the WIND one-shot and PlayWind, so the two can sound together on
    /// one source.
    /// </summary>
    private static GameObject WindSoundObject;
    private static AudioSource WindAudioSource;
    
    private static GameObject MusicSoundObject;
    private static AudioSource MusicAudioSource;
    
    private static GameObject MusicGameSoundObject;
    private static AudioSource MusicGameAudioSource;
    
    private static GameObject GokuSoundSoundObject;
    private static AudioSource GokuSoundAudioSource;
    
    private static GameObject DeathSoundObject;
    private static AudioSource DeathAudioSource;
    
    private static GameObject GrabSoundObject;
    private static AudioSource GrabAudioSource;
    
    private static GameObject BoingSoundObject;
    private static AudioSource BoingAudioSource;
    
    private static GameObject BeerWinSoundObject;
    private static AudioSource BeerWinAudioSource;
    
    private static GameObject BoomSoundObject;
    private static AudioSource BoomAudioSource;
    
    private static GameObject ZanahoriaSoundObject;
    private static AudioSource ZanahoriaAudioSource;
    
    private static GameObject DorralioSoundObject;
    private static AudioSource DorralioAudioSource;



    /// <summary>
    /// Holds the last time, in Time.time seconds, at which each rate-limited type was allowed. Only
    /// WALKING is seeded or read. The table is null until Init runs.
    /// </summary>
    private static Dictionary<SoundType, float> _soundTimerDictionary;

    /// <summary>
    /// Creates a fresh timer table and seeds WALKING at 0, so the first walking request passes once
    /// Time.time exceeds 0.25. Each call, including one from every new SoundBank's Start, resets
    /// the limiter.
    /// </summary>
    public static void Init()
    {
        _soundTimerDictionary = new Dictionary<SoundType, float>();
        _soundTimerDictionary[SoundType.WALKING] = 0f;
    }

    /// <summary>
    /// PlayOneShot consults this gate before any slot is created or played. It returns true for
    /// every type except WALKING and MEOWING, which it may refuse.
    /// </summary>
    private static bool CanPlaySound(SoundType soundType)
    {
        switch (soundType)
        {
            case SoundType.WALKING:
                // If WALKING is missing from the table it is never throttled, but the lookup
                // itself needs Init to have created the table.
                if (_soundTimerDictionary.ContainsKey(soundType))
                {
                    float lastTimePlayed = _soundTimerDictionary[soundType];
                    float timerMax = .25f;
                    // A step is allowed only when more than 0.25 s have passed since the last
                    // allowed one, and the new time is stored only on success. Example: last
                    // allowed at 1.00, a request at 1.20 fails because 1.25 < 1.20 is false. A
                    // request at 1.30 passes and stores 1.30, so the next one must come after
                    // 1.55.
                    if (lastTimePlayed + timerMax < Time.time)
                    {
                        _soundTimerDictionary[soundType] = Time.time;
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                    
                }
                else
                {
                    return true;
                }
            case SoundType.MEOWING:

                // Before the meow slot exists nothing can be playing on it, so the request passes.
                // After that, a meow is refused while the shared source is still playing,
                // whichever type started it.
                if (MeowSoundObject == null)
                {
                    return true;
                }
                else if (MeowAudioSource.isPlaying)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            default:
                return true;
        }
    }

    /// <summary>
    /// Entry point for the enum-driven sounds. A refused request returns before any slot is created
    /// or touched, and an accepted WALKING request already has its timestamp stored by the gate.
    /// </summary>
    public static void PlayOneShot(SoundType soundType)
    {
        if (!CanPlaySound(soundType))
        {
            return;
        }

        // Types with no case here, such as MUSIC, BOOM or GOKUSOUND, pass the gate and do nothing.
        // Those sounds are played through their own methods below.
        switch (soundType)
        {
            case SoundType.WIND:
                // Every case first creates its slot if the field is null or its object was
                // destroyed, so the source used next is always present.
                if (WindSoundObject == null)
                {
                    WindSoundObject = new GameObject("WalkingSoundObject");
                    WindAudioSource = WindSoundObject.AddComponent<AudioSource>();
                }
                // PlayOneShot layers the clip over whatever the source is already playing,
                // including a looping clip started by PlayWind, instead of replacing it.
                WindAudioSource.PlayOneShot(SoundBank.i.Sfx[1]); 
                break;
            case SoundType.WALKING:
                if (WalkingSoundObject == null)
                {
                    WalkingSoundObject = new GameObject("WalkingSoundObject");
                    WalkingAudioSource = WalkingSoundObject.AddComponent<AudioSource>();
                }
                // Pitch and volume are drawn fresh for each request from inclusive float ranges,
                // here pitch 0.9 to 1.1, so repeated steps vary slightly. The values stay on the
                // source and apply to whatever it plays next.
                WalkingAudioSource.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
                WalkingAudioSource.volume = UnityEngine.Random.Range(0.8f, 1);
                break;
            case SoundType.JUMPING:
                if (JumpingSoundObject == null)
                {
                    JumpingSoundObject = new GameObject("JumpingSoundObject");
                    JumpingAudioSource = JumpingSoundObject.AddComponent<AudioSource>();
                }
                JumpingAudioSource.pitch = UnityEngine.Random.Range(0.8f, 1.2f);
                JumpingAudioSource.volume = UnityEngine.Random.Range(0.8f, 1);
                break;
            case SoundType.LANDING:
                if (LandingSoundObject == null)
                {
                    LandingSoundObject = new GameObject("LandingSoundObject");
                    LandingAudioSource = LandingSoundObject.AddComponent<AudioSource>();
                }
                LandingAudioSource.pitch = UnityEngine.Random.Range(0.8f, 1.2f);
                LandingAudioSource.volume = UnityEngine.Random.Range(0.8f, 1);
                break;    
            case SoundType.MAP:
                if (MapSoundObject == null)
                {
                    MapSoundObject = new GameObject("MapSoundObject");
                    MapAudioSource = MapSoundObject.AddComponent<AudioSource>();
                }
                // The mixer group is set again on every call, which also restores it on a source
                // recreated after a scene load.
                MapAudioSource.outputAudioMixerGroup = SoundBank.i.sfxMixer;
                // Clips are chosen by position in SoundBank.i.Sfx, so reordering that array in the
                // prefab changes which clip every index in this class plays.
                MapAudioSource.PlayOneShot(SoundBank.i.Sfx[0]); 
                break;
            case SoundType.NOTEBOOK:
                if (MapSoundObject == null)
                {
                    MapSoundObject = new GameObject("MapSoundObject");
                    MapAudioSource = MapSoundObject.AddComponent<AudioSource>();
                }
                MapAudioSource.outputAudioMixerGroup = SoundBank.i.sfxMixer;
                MapAudioSource.PlayOneShot(SoundBank.i.Sfx[1]);
                break;
            case SoundType.PICKUP:
                if (PickUpSoundObject == null)
                {
                    PickUpSoundObject = new GameObject("PickUpSoundObject");
                    PickUpAudioSource = PickUpSoundObject.AddComponent<AudioSource>();
                }
                break;
            case SoundType.THROW:
                if (PickUpSoundObject == null)
                {
                    PickUpSoundObject = new GameObject("PickUpSoundObject");
                    PickUpAudioSource = PickUpSoundObject.AddComponent<AudioSource>();
                }
                // THROW draws pitch from 0.8 to 1.2 on the shared pickup source. PICKUP and
                // PUTDOWN set no pitch, so they inherit the last THROW values.
                PickUpAudioSource.pitch = UnityEngine.Random.Range(0.8f, 1.2f);
                PickUpAudioSource.volume = UnityEngine.Random.Range(0.8f, 1);
                break;
            case SoundType.PUTDOWN:
                if (PickUpSoundObject == null)
                {
                    PickUpSoundObject = new GameObject("PickUpSoundObject");
                    PickUpAudioSource = PickUpSoundObject.AddComponent<AudioSource>();
                }
                break;
            case SoundType.MEOWING:
                if (MeowSoundObject == null)
                {
                    MeowSoundObject = new GameObject("MeowSoundObject");
                    MeowAudioSource = MeowSoundObject.AddComponent<AudioSource>();
                }
                // Each meow type overwrites pitch and volume on the shared source. MOVINGMEOW caps
                // pitch at 1.1 instead of 1.2.
                MeowAudioSource.pitch = UnityEngine.Random.Range(0.8f, 1.2f);
                MeowAudioSource.volume = UnityEngine.Random.Range(0.8f, 1);
                break;     
            case SoundType.MOVINGMEOW:
                if (MeowSoundObject == null)
                {
                    MeowSoundObject = new GameObject("MeowSoundObject");
                    MeowAudioSource = MeowSoundObject.AddComponent<AudioSource>();
                }
                MeowAudioSource.pitch = UnityEngine.Random.Range(0.8f, 1.1f);
                MeowAudioSource.volume = UnityEngine.Random.Range(0.8f, 1);
                break;    
            case SoundType.YARN:
                if (YarnSoundObject == null)
                {
                    YarnSoundObject = new GameObject("YarnObject");
                    YarnAudioSource = YarnSoundObject.AddComponent<AudioSource>();
                }
                YarnAudioSource.pitch = UnityEngine.Random.Range(0.8f, 1.2f);
                YarnAudioSource.volume = UnityEngine.Random.Range(0.8f, 1);
                break;     
            case SoundType.RAREYARN:
                if (RareYarnSoundObject == null)
                {
                    RareYarnSoundObject = new GameObject("RareYarnObject");
                    RareYarnAudioSource = RareYarnSoundObject.AddComponent<AudioSource>();
                }
                RareYarnAudioSource.pitch = UnityEngine.Random.Range(0.8f, 1.2f);
                RareYarnAudioSource.volume = UnityEngine.Random.Range(0.8f, 1);
                break; 
            case SoundType.INTERACTMEOW:
                if (MeowSoundObject == null)
                {
                    MeowSoundObject = new GameObject("MeowSoundObject");
                    MeowAudioSource = MeowSoundObject.AddComponent<AudioSource>();
                }
                MeowAudioSource.pitch = UnityEngine.Random.Range(0.8f, 1.2f);
                MeowAudioSource.volume = UnityEngine.Random.Range(0.8f, 1);
                break; 
            case SoundType.PLATFORMIN:
                if (PlatformSoundObject == null)
                {
                    PlatformSoundObject = new GameObject("PlatformSoundObject");
                    PlatformAudioSource = PlatformSoundObject.AddComponent<AudioSource>();
                }
                // PLATFORMIN and PLATFORMOUT only make sure the shared platform slot exists and is
                // routed to the SFX mixer; the clock methods play on this same source.
                PlatformAudioSource.outputAudioMixerGroup = SoundBank.i.sfxMixer;
                break;  
            case SoundType.PLATFORMOUT:
                if (PlatformSoundObject == null)
                {
                    PlatformSoundObject = new GameObject("PlatformSoundObject");
                    PlatformAudioSource = PlatformSoundObject.AddComponent<AudioSource>();
                }
                PlatformAudioSource.outputAudioMixerGroup = SoundBank.i.sfxMixer;
                break;   
            case SoundType.NPC:
                // NPC meows get their own slot, so they neither block the MEOWING check nor are
                // blocked by it.
                if (NPCMeowSoundObject == null)
                {
                    NPCMeowSoundObject = new GameObject("MeowSoundObject");
                    NPCMeowAudioSource = NPCMeowSoundObject.AddComponent<AudioSource>();
                }
                NPCMeowAudioSource.pitch = UnityEngine.Random.Range(0.8f, 1.2f);
                NPCMeowAudioSource.volume = UnityEngine.Random.Range(0.8f, 1);
                break; 
        }
    }

    /// <summary>
    /// Loops Sfx[5] on its own slot. Play restarts the clip from the beginning, so a second call,
    /// such as from a new SoundBank's Start, resets the loop instead of layering a copy.
    /// </summary>
    public static void PlayBackgroundNoise()
    {
        if (BgSoundObject == null)
        {
            BgSoundObject = new GameObject("BgSoundObject");
            BgAudioSource = BgSoundObject.AddComponent<AudioSource>();
        }
        BgAudioSource.clip = SoundBank.i.Sfx[5];
        BgAudioSource.loop = true;
        BgAudioSource.Play();
    }
    
    /// <summary>
    /// Starts a looping slide clip on the landing slot and creates that slot under its own object
    /// name if it is missing.
    /// </summary>
    public static void PlaySlideSound()
    {
        if (LandingSoundObject == null)
        {
            LandingSoundObject = new GameObject("ParglideObject");
            LandingAudioSource = LandingSoundObject.AddComponent<AudioSource>();
        }

        // This check lets repeated calls, for example one every frame while sliding, keep the loop
        // running instead of restarting it.
        if (LandingAudioSource.isPlaying)
        {
            return;
        }
        
        // LANDING requests retune the pitch and volume of this same source, including while the
        // slide loop plays.
        LandingAudioSource.outputAudioMixerGroup = SoundBank.i.sfxMixer;
        LandingAudioSource.loop = true;
        LandingAudioSource.clip = SoundBank.i.Sfx[2];
        LandingAudioSource.Play();
    }
    
    /// <summary>
    /// Returns without effect when the landing slot was never created or was destroyed; otherwise
    /// stops whatever is playing on it.
    /// </summary>
    public static void StopSlideNoise()
    {
        if (LandingSoundObject == null)
        {
            return;
        }
        
        LandingAudioSource.Stop();
    }

    /// <summary>
    /// Loops Sfx[0] on the wind slot through the SFX mixer, and each call restarts the loop from
    /// the beginning.
    /// </summary>
    public static void PlayWind()
    {
        if (WindSoundObject == null)
        {
            WindSoundObject = new GameObject("WindObject");
            WindAudioSource = WindSoundObject.AddComponent<AudioSource>();
        } 
        WindAudioSource.clip = SoundBank.i.Sfx[0];
        WindAudioSource.loop = true;
        WindAudioSource.outputAudioMixerGroup = SoundBank.i.sfxMixer;
        WindAudioSource.Play();
    }
    
    /// <summary>
    /// Loops Sfx[1] on a slot of its own, so it can run at the same time as the PlayMusicGame loop.
    /// </summary>
    public static void PlayMusic()
    {
        if (MusicSoundObject == null)
        {
            MusicSoundObject = new GameObject("MusicObject");
            MusicAudioSource = MusicSoundObject.AddComponent<AudioSource>();
        } 
        MusicAudioSource.clip = SoundBank.i.Sfx[1] ;
        MusicAudioSource.loop = true;
        MusicAudioSource.outputAudioMixerGroup = SoundBank.i.sfxMixer;
        MusicAudioSource.Play();
    }
    
    /// <summary>
    /// Loops Sfx[2], the same index PlaySlideSound uses, on a separate music slot.
    /// </summary>
    public static void PlayMusicGame()
    {
        if (MusicGameSoundObject == null)
        {
            MusicGameSoundObject = new GameObject("MusicGameObject");
            MusicGameAudioSource = MusicGameSoundObject.AddComponent<AudioSource>();
        } 
        MusicGameAudioSource.clip = SoundBank.i.Sfx[2] ;
        MusicGameAudioSource.loop = true;
        MusicGameAudioSource.outputAudioMixerGroup = SoundBank.i.sfxMixer;
        MusicGameAudioSource.Play();
    }
    
    /// <summary>
    /// Plays Sfx[3] once at a fixed pitch of 1.2 and volume of 0.6. Calling again while the clip
    /// plays restarts it, because Play replaces the clip instead of layering it.
    /// </summary>
    public static void PlayGokuSound()
    {
        if (GokuSoundSoundObject == null)
        {
            GokuSoundSoundObject = new GameObject("GokuSoundGameObject");
            GokuSoundAudioSource = GokuSoundSoundObject.AddComponent<AudioSource>();
        } 
        GokuSoundAudioSource.clip = SoundBank.i.Sfx[3];
        GokuSoundAudioSource.pitch = 1.2f;
        GokuSoundAudioSource.volume = 0.6f;
        GokuSoundAudioSource.outputAudioMixerGroup = SoundBank.i.sfxMixer;
        GokuSoundAudioSource.Play();
    }
    
    /// <summary>
    /// Plays Sfx[4] once with pitch drawn from 0.8 to 1.2 and volume from 0.8 to 1. A repeat call
    /// restarts the clip.
    /// </summary>
    public static void PlayDeath()
    {
        if (DeathSoundObject == null)
        {
            DeathSoundObject = new GameObject("DeathGameObject");
            DeathAudioSource = DeathSoundObject.AddComponent<AudioSource>();
        } 
        DeathAudioSource.clip = SoundBank.i.Sfx[4];
        DeathAudioSource.pitch = UnityEngine.Random.Range(0.8f, 1.2f);
        DeathAudioSource.volume = UnityEngine.Random.Range(0.8f, 1);
        DeathAudioSource.outputAudioMixerGroup = SoundBank.i.sfxMixer;
        DeathAudioSource.Play();
    }
    
    /// <summary>
    /// Grab, BeerWin, Boom, Zanahoria and Boing share one pattern: their own slot, a fixed clip
    /// index, pitch 0.8 to 1.2, a quieter volume of 0.6 to 0.8, the SFX mixer, then Play. Grab uses
    /// Sfx[6].
    /// </summary>
    public static void PlayGrab()
    {
        if (GrabSoundObject == null)
        {
            GrabSoundObject = new GameObject("GrabGameObject");
            GrabAudioSource = GrabSoundObject.AddComponent<AudioSource>();
        } 
        GrabAudioSource.clip = SoundBank.i.Sfx[6];
        GrabAudioSource.pitch = UnityEngine.Random.Range(0.8f, 1.2f);
        GrabAudioSource.volume = UnityEngine.Random.Range(0.6f, 0.8f);
        GrabAudioSource.outputAudioMixerGroup = SoundBank.i.sfxMixer;
        GrabAudioSource.Play();
    }
    
    /// <summary>
    /// Uses Sfx[8]; index 7 belongs to Boing below.
    /// </summary>
    public static void PlayBeerWin()
    {
        if (BeerWinSoundObject == null)
        {
            BeerWinSoundObject = new GameObject("BeerWinGameObject");
            BeerWinAudioSource = BeerWinSoundObject.AddComponent<AudioSource>();
        } 
        BeerWinAudioSource.clip = SoundBank.i.Sfx[8];
        BeerWinAudioSource.pitch = UnityEngine.Random.Range(0.8f, 1.2f);
        BeerWinAudioSource.volume = UnityEngine.Random.Range(0.6f, 0.8f);
        BeerWinAudioSource.outputAudioMixerGroup = SoundBank.i.sfxMixer;
        BeerWinAudioSource.Play();
    }
    
    /// <summary>
    /// Uses Sfx[9].
    /// </summary>
    public static void PlayBoom()
    {
        if (BoomSoundObject == null)
        {
            BoomSoundObject = new GameObject("BoomGameObject");
            BoomAudioSource = BoomSoundObject.AddComponent<AudioSource>();
        } 
        BoomAudioSource.clip = SoundBank.i.Sfx[9];
        BoomAudioSource.pitch = UnityEngine.Random.Range(0.8f, 1.2f);
        BoomAudioSource.volume = UnityEngine.Random.Range(0.6f, 0.8f);
        BoomAudioSource.outputAudioMixerGroup = SoundBank.i.sfxMixer;
        BoomAudioSource.Play();
    }
    
    /// <summary>
    /// Uses Sfx[10].
    /// </summary>
    public static void PlayZanahoria()
    {
        if (ZanahoriaSoundObject == null)
        {
            ZanahoriaSoundObject = new GameObject("ZanahoriaGameObject");
            ZanahoriaAudioSource = ZanahoriaSoundObject.AddComponent<AudioSource>();
        } 
        ZanahoriaAudioSource.clip = SoundBank.i.Sfx[10];
        ZanahoriaAudioSource.pitch = UnityEngine.Random.Range(0.8f, 1.2f);
        ZanahoriaAudioSource.volume = UnityEngine.Random.Range(0.6f, 0.8f);
        ZanahoriaAudioSource.outputAudioMixerGroup = SoundBank.i.sfxMixer;
        ZanahoriaAudioSource.Play();
    }
    
    /// <summary>
    /// Uses Sfx[11], the highest index read in this class, so the Sfx array needs at least twelve
    /// clips before this is called. Volume is fixed at 0.6, and the pitch stays at the source
    /// default because nothing sets it on this slot.
    /// </summary>
    public static void PlayDorralio()
    {
        if (DorralioSoundObject == null)
        {
            DorralioSoundObject = new GameObject("DorralioGameObject");
            DorralioAudioSource = DorralioSoundObject.AddComponent<AudioSource>();
        } 
        DorralioAudioSource.clip = SoundBank.i.Sfx[11];
        DorralioAudioSource.outputAudioMixerGroup = SoundBank.i.sfxMixer;
        DorralioAudioSource.volume = .6f;
        DorralioAudioSource.Play();
    }
    
    /// <summary>
    /// Uses Sfx[7] with the same pitch and volume ranges as Grab.
    /// </summary>
    public static void PlayBoing()
    {
        if (BoingSoundObject == null)
        {
            BoingSoundObject = new GameObject("BoingGameObject");
            BoingAudioSource = BoingSoundObject.AddComponent<AudioSource>();
        } 
        BoingAudioSource.clip = SoundBank.i.Sfx[7];
        BoingAudioSource.pitch = UnityEngine.Random.Range(0.8f, 1.2f);
        BoingAudioSource.volume = UnityEngine.Random.Range(0.6f, 0.8f);
        BoingAudioSource.outputAudioMixerGroup = SoundBank.i.sfxMixer;
        BoingAudioSource.Play();
    }

    /// <summary>
    /// Turns on looping and starts the paraglide slot. This is a separate source from the slide's
    /// landing slot even though both objects share a name. StopParaglidingNoise stops it.
    /// </summary>
    public static void PlayParaglideNoise()
    {
        if (ParaglideSoundObject == null)
        {
            ParaglideSoundObject = new GameObject("ParglideObject");
            ParaglideAudioSource = ParaglideSoundObject.AddComponent<AudioSource>();
        }
        ParaglideAudioSource.loop = true;
        ParaglideAudioSource.Play();
    }
    
    /// <summary>
    /// Loops whatever clip is set on the shared platform slot through the SFX mixer.
    /// </summary>
    public static void PlayClockNoise()
    {
        if (PlatformSoundObject == null)
        {
            PlatformSoundObject = new GameObject("PlatformSoundObject");
            PlatformAudioSource = PlatformSoundObject.AddComponent<AudioSource>();
        } 
        PlatformAudioSource.outputAudioMixerGroup = SoundBank.i.sfxMixer;
        PlatformAudioSource.loop = true;
        PlatformAudioSource.Play();
    }
    
    /// <summary>
    /// Returns when the platform slot does not exist; otherwise stops it, which also ends anything
    /// a platform request left playing on it.
    /// </summary>
    public static void StopClockNoise()
    {
        if (PlatformSoundObject == null)
        {
            return;
        }
        PlatformAudioSource.Stop();
    }

    /// <summary>
    /// Like the other stop methods, this does nothing when the slot does not exist.
    /// </summary>
    public static void StopParaglidingNoise()
    {
        if (ParaglideSoundObject == null)
        {
            return;
        }
        ParaglideAudioSource.Stop();
    }
}
