/*
 * Plays looping background music on one pooled audio object and short sound effects spawned from a
 * pool, and saves the music and effect on/off switches in PlayerPrefs. Awake registers the static
 * instance and reads the saved switches. Start resolves the Sound pool and starts the menu track,
 * so the static calls that use ins need both to have run. Music requests go through the
 * PlayBackMusic coroutine, which spawns the music source on first use, sets a volume per track and
 * swaps in a clip loaded from Resources. Each effect is spawned, gets its pitch adjusted for
 * energy and coin pickups, is tracked in a shared list and is watched by ListForAudioStop, which
 * despawns it and fires any callback once it stops.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
using dradevan.Tools;

public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs keys; a stored 1 means on and any other stored value reads as off.
    /// </summary>
    private const string strKeySoundBack = "SoundBack";
    private const string strKeySoundEffect = "SoundEffect";

    /// <summary>
    /// Set in Awake to the latest instance; the static members reach instance state through it.
    /// </summary>
    public static SoundManager ins;
    private PathologicalGames.SpawnPool pool;

    /// <summary>
    /// Filled in Start with the Sound pool name; effect overloads without a pool argument spawn
    /// from it.
    /// </summary>
    private string strPoolName = string.Empty;
    private AudioSource audioBack;
    /// <summary>
    /// Effects that are playing or waiting for a delay; the pause and resume loops walk it, and
    /// ListForAudioStop removes each entry when its effect ends.
    /// </summary>
    private List<AudioSource> listSoundEffect = new List<AudioSource>();

    /// <summary>
    /// None means no track is active; PlayBackMusic compares against it to avoid restarting the
    /// same track.
    /// </summary>
    private Enum_SoundBack currentBack = Enum_SoundBack.None;

    public float fEnergySoundLastTime = 1.0f;       //吃能量的声音播放间隔
    /// <summary>
    /// -1 means no energy timer is running; otherwise it holds the TimeCounter key, so a new pickup
    /// resets that timer instead of adding another.
    /// </summary>
    private int iEnergyCounterKey = -1;
    /// <summary>
    /// Pitch for the next energy sound; it rises by fEnergyPitchDelta per pickup and returns to 1
    /// when the timer expires.
    /// </summary>
    private float fEnergyPitch = 1;
    public float fEnergyPitchDelta = 0.1f;          //音速的增量(每次播放声音会自动非音速)
    public float fCoinSoundLastTime = 1.0f;         //吃金币的声音播放间隔
    private int iCoinCounterKey = -1;
    private float fCoinPitch = 1;
    public float fCoinPitchDelta = 0.1f;            //音速的增量(每次播放声音会自动非音速)
    /// <summary>
    /// Static, so the setting outlives the instance; it stays true when no key has been saved.
    /// </summary>
    private static bool isSoundOn = true;           //背景音是否打开
    private static bool isSoundEffectOn = true;     //音效是否打开

    private void Awake()
    {
        ins = this;
        int iValue;
        if (PlayerPrefs.HasKey(strKeySoundBack))
        {
            iValue = PlayerPrefs.GetInt(strKeySoundBack);
            isSoundOn = iValue == 1;
        }

        if (PlayerPrefs.HasKey(strKeySoundEffect))
        {
            iValue = PlayerPrefs.GetInt(strKeySoundEffect);
            isSoundEffectOn = iValue == 1;
        }
    }

    private void Start()
    {
        strPoolName = Enum_PoolName.Sound.ToString();
        pool = PoolManager.Pools[strPoolName];
        PlaySoundBack(Enum_SoundBack.Back_Menu);
    }

    private void OnDestroy()
    {
        Resources.UnloadUnusedAssets();
    }

    //背景音是否播放
    public static bool soundOn
    {
        get { return isSoundOn; }
        set
        {
            isSoundOn = value;
            // Saved at once so the choice persists; turning music off stops the current track, but
            // turning it on does not start one.
            PlayerPrefs.SetInt(strKeySoundBack,isSoundOn?1:0);
            PlayerPrefs.Save();
            if (!isSoundOn && ins != null)
            {
                ins.ClearBackClip(); 
            }
        }
    } 

    //播放背景音效
    public static void PlaySoundBack(Enum_SoundBack back, bool isLoop,bool isReplay)
    {
        if (soundOn)
        {
            // Playback runs as a coroutine on the instance, so the new clip starts only after at
            // least one yield.
            ins.StartCoroutine(ins.PlayBackMusic(back, isLoop,isReplay));
        }
    }

    //播放背景音效
    public static void PlaySoundBack(Enum_SoundBack back, bool isLoop)
    {
        if (soundOn)
        {
            ins.StartCoroutine(ins.PlayBackMusic(back, isLoop,false));
        }
    }

    //播放背景音效
    public static void PlaySoundBack(Enum_SoundBack back)
    {
        if (ins == null)
        {
            return;
        }
        if (soundOn)
        {
            // Defaults: loop, and keep going if the same track is already playing.
            ins.StartCoroutine(ins.PlayBackMusic(back, true, false));
        }
    }

    //播放背景音效
    private IEnumerator PlayBackMusic(Enum_SoundBack back, bool isLoop,bool isReplay)
    {
        // The same track is already playing, so nothing happens unless isReplay forces a restart
        // from the beginning.
        if (currentBack == back && audioBack != null && audioBack.isPlaying && !isReplay)
            yield break;

        if (audioBack == null)
        {
            // The first request spawns the Back_Music prefab under this object, and its
            // AudioSource is reused for every later track.
            Transform trans = ObjectManager.LoadPrefab(strPoolName, "Back_Music", transform);
            yield return trans;
            if (trans != null)
            {
                audioBack = trans.GetComponent<AudioSource>();
            }
        }
        if (audioBack != null)
        {
            audioBack.loop = isLoop;
            // Tracks not listed keep the volume the source last had, including any halving or
            // doubling from SubSoundBackVolume or AddSoundBackVolume.
            switch (back)
            {
                case Enum_SoundBack.Account_Win:
                    audioBack.volume = 0.3f;
                    break;
                case Enum_SoundBack.Back_Lost:
                    audioBack.volume = 0.3f;
                    break;
                case Enum_SoundBack.Back_City:
                    audioBack.volume = 0.4f;
                    break;
                case Enum_SoundBack.Back_Menu:
                    audioBack.volume = 0.5f;
                    break;
                case Enum_SoundBack.Back_HurryUp:
                    audioBack.volume = 0.7f;
                    break;
            }

            // Stops and unloads the previous clip; this also resets currentBack to None, so
            // currentBack must be set after this call.
            ClearBackClip();
            currentBack = back;
            // The clip path is built from the enum name, such as Back_Menu; if no clip loads, the
            // source stays stopped.
            var path = ConstTools.GetPrefabPath(back.ToString(), Enum_PrefabType.Sound);
            var clip = Resources.Load(path) as AudioClip;
            yield return clip;
            if (clip != null)
            {
                audioBack.clip = clip;
                audioBack.Play();
            }
        }
    }

    //清除背景音乐
    public void ClearBackClip()
    {
        // Resetting to None lets the next PlayBackMusic call for any track go ahead.
        currentBack = Enum_SoundBack.None;
        if (audioBack != null)
        {
            if (audioBack.isPlaying)
            {
                audioBack.Stop(); 
            }

            Resources.UnloadAsset(audioBack.clip);
        }
    }

    //音效是否播放
    public static bool soundEffect
    {
        get { return isSoundEffectOn; }
        set
        {
            isSoundEffectOn = value;
            // Unlike soundOn, switching effects off leaves effects that are already playing
            // untouched.
            PlayerPrefs.SetInt(strKeySoundEffect, isSoundEffectOn ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Callback run by ListForAudioStop after an effect finishes and has been despawned.
    /// </summary>
    public delegate void SoundEffectOver();

    /// <summary>
    /// Returns null when effects are off or nothing spawns, and otherwise the spawned AudioSource;
    /// after a nonzero delay ListForAudioStop starts it.
    /// </summary>
    public static AudioSource PlayerSoundEffect(Enum_SoundEffect effect, float delay)
    {
        if (!soundEffect)
        {
            return null;
        }
        Transform tran = ObjectManager.LoadPrefab(ins.strPoolName, effect.ToString());
        if (tran != null)
        {
            AudioSource source = tran.GetComponent<AudioSource>();
            if (source != null)
            {
                // Pitch is adjusted before the effect is tracked, so quick repeated pickups sound
                // rising.
                CheckSoundType(effect,source);
                ins.listSoundEffect.Add(source);
                ins.StartCoroutine(ins.ListForAudioStop(source, null, delay, ins.strPoolName));
            }
            return source;
        }
        return null;
    }
    
    /// <summary>
    /// With zero delay ListForAudioStop never calls Play, so the spawned source must already be
    /// playing or it is despawned after one frame.
    /// </summary>
    public static AudioSource PlayerSoundEffect(Enum_SoundEffect effect)
    {
        if (!soundEffect)
        {
            return null;
        }
        if(ins == null)
        {
            return null;
        }
        Transform tran = ObjectManager.LoadPrefab(ins.strPoolName, effect.ToString());
        if (tran != null)
        {
            AudioSource source = tran.GetComponent<AudioSource>();
            if (source != null)
            {
                CheckSoundType(effect,source);
                ins.listSoundEffect.Add(source);
                ins.StartCoroutine(ins.ListForAudioStop(source, null, 0, ins.strPoolName));
            }
            return source;
        }
        return null;
    }
        

    /// <summary>
    /// Same as the zero-delay overload, but spawns from the given pool and returns the object to
    /// it.
    /// </summary>
    public static AudioSource PlayerSoundEffect(string poolName,Enum_SoundEffect effect)
    {
        if (!soundEffect)
        {
            return null;
        }
        Transform tran = ObjectManager.LoadPrefab(poolName, effect.ToString());
        if (tran != null)
        {
            AudioSource source = tran.GetComponent<AudioSource>();
            if (source != null)
            {
                CheckSoundType(effect, source);
                ins.listSoundEffect.Add(source);
                ins.StartCoroutine(ins.ListForAudioStop(source, null, 0, poolName));
            }
            return source;
        }
        return null;
    }

    //播放音效并且执行回调
    public static AudioSource PlayerSoundEffect(Enum_SoundEffect effect, SoundEffectOver deleEvent)
    {
        if (!soundEffect)
        {
            return null;
        }
        Transform tran = ObjectManager.LoadPrefab(ins.strPoolName, effect.ToString());
        if (tran != null)
        {
            AudioSource source = tran.GetComponent<AudioSource>();
            if (source != null)
            {
                CheckSoundType(effect, source);
                ins.listSoundEffect.Add(source);
                ins.StartCoroutine(ins.ListForAudioStop(source, deleEvent, 0, ins.strPoolName));
            }
            return source;
        }
        return null;
    }

    //等待音效播放完毕
    private IEnumerator ListForAudioStop(AudioSource src, SoundEffectOver deleEvent, float delay,string poolName)
    {
        // After a nonzero delay the source is started here; with zero delay the coroutine only
        // waits one frame before checking isPlaying.
        if (delay != 0)
        {
            yield return new WaitForSeconds(delay);
            src.Play();
        }
        else
        {
            yield return null;
        }

        // Keeps waiting while the source plays or GodBLL.isPauseGlobal is set, so an effect paused
        // during a global pause is not despawned.
        while ((src != null && src.isPlaying) || GodBLL.isPauseGlobal)
        {
            yield return null;   
        }
       
        // Removed first so the pause and resume loops stop touching an object about to return to
        // the pool.
        ins.listSoundEffect.Remove(src);
        if (src != null)
        {
            // Despawns into poolName, the pool it was spawned from.
            ObjectManager.Destroy(poolName,src.transform,transform);
        }
        if (deleEvent != null)
        {
            deleEvent.Invoke();
        }
    }

    //降低背景音量
    public static void SubSoundBackVolume()
    {
        // Each call halves the current volume, e.g. 0.5 becomes 0.25; AddSoundBackVolume doubles
        // it, so the two are meant to be used in pairs.
        if (ins.audioBack != null)
        {
            ins.audioBack.volume /= 2;
        }
    }

    //提高背景音量
    public static void AddSoundBackVolume()
    {
        if (ins.audioBack != null)
        {
            ins.audioBack.volume *= 2;
        }
    }

    //暂停播放背景音乐
    public static void PauseSoundBack()
    {
        if (ins.audioBack != null)
        {
            ins.audioBack.Pause();
        }
    }

    //继续播放背景音乐
    public static void ResumeSoundBack()
    {
        if (ins.audioBack != null)
        {
            ins.audioBack.Play();
        }
    }

    //暂停播放所有音效
    public static void PauseSoundEffect()
    {
        // ListForAudioStop keeps a paused effect alive only while GodBLL.isPauseGlobal is true.
        for (int i = ins.listSoundEffect.Count, j = 0; j < i; j++)
        {
            ins.listSoundEffect[j].Pause();
        }
    }

    //继续播放所有音效
    public static void ResumeSoundEffect()
    {
        for (int i = ins.listSoundEffect.Count, j = 0; j < i; j++)
        {
            ins.listSoundEffect[j].Play();
        }
    }

    //开始吃能量的计时器
    private void StartEnergyCounter()
    {
        // The first pickup creates a timer; later pickups reset it to the full interval, so pitch
        // keeps rising while pickups come within fEnergySoundLastTime of each other.
        if (iEnergyCounterKey == -1)
        {
            iEnergyCounterKey = TimeCounter.AddTimeData(fEnergySoundLastTime, CounterTimeOut_Energy, null, true);
        }
        else
        {
            TimeCounter.SetTimeData(iEnergyCounterKey, fEnergySoundLastTime, CounterTimeOut_Energy, null, true);
        }
    }
    //开始吃金币的计时器
    private void StartCoinCounter()
    {
        if (iCoinCounterKey == -1)
        {
            iCoinCounterKey = TimeCounter.AddTimeData(fCoinSoundLastTime, CounterTimeOut_Coin, null, true);
        }
        else
        {
            TimeCounter.SetTimeData(iCoinCounterKey, fCoinSoundLastTime, CounterTimeOut_Coin, null, true);
        }
    }
    //检验音效类型
    private static void CheckSoundType(Enum_SoundEffect type, AudioSource source)
    {
        if (ins == null)
        {
            return;
        }
        // With a delta of 0.1, three quick energy pickups play at pitch 1.0, 1.1 and 1.2; the
        // other effects keep their prefab pitch.
        switch (type)
        {
            case Enum_SoundEffect.Game_EatEnergy:
                source.pitch = ins.fEnergyPitch;
                ins.fEnergyPitch += ins.fEnergyPitchDelta;
                ins.StartEnergyCounter();
                break;
            case Enum_SoundEffect.Game_EatCoin:
                source.pitch = ins.fCoinPitch;
                ins.fCoinPitch += ins.fCoinPitchDelta;
                ins.StartCoinCounter();
                break;
        }
    }

    /// <summary>
    /// On timer expiry the key is cleared, so the next pickup adds a new timer, and pitch goes back
    /// to 1.
    /// </summary>
    private void CounterTimeOut_Energy(List<object> list)
    {
        iEnergyCounterKey = -1;
        this.fEnergyPitch = 1;
    }

    private void CounterTimeOut_Coin(List<object> list)
    {
        iCoinCounterKey = -1;
        this.fCoinPitch = 1;
    }
}
