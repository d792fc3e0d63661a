using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness.Client;

//-------------------------------------------
// 사운드 관리자
//-------------------------------------------
public sealed class EodSoundManager : MonoBehaviour
{
    public static class GameObjectName
    {
        public const string Owner = "SoundManager";
        public const string FXEffect = "Effect";
    }

    public static EodSoundManager Get
    {
        get { return EodGameManager.Get.SoundManager; }
    }

    public void Initialize()
    {
        LoadSoundRegistry();
    }

    public void ClearClips()
    {
        // 현재 획득된 클립 정보를 모두 제거한다.
        clipTable.Clear();
    }

    bool swichBGM = true;
    bool swichEffectSound = true;

    public void LoadSoundRegistry()
    {
        CSountState sound = new CSountState();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eSoundState,
        sound,
        eClass.None))
        {
            SetSwichBGM(sound.bBackgroundSound);
            SetSwichEffectSound(sound.bEffectSound);
        }
        else
        {
            SetSwichBGM(true);
            SetSwichEffectSound(true);
        }
    }

    //------------------------------------------------------------------
    // 사운드 출력하기.
    //------------------------------------------------------------------
    public void PlaySound(Vector3 position, string key)
    {
        // 카메라가 초기화 되지 않은 경우는 리턴한다.
        EodEntity owner = EodCamera.Get.FollowingTarget;
        // Positional effects are measured against the camera's follow target; with no target
        // nothing plays.
        if (owner == null)
        {
            return;
        }

        // 사용 가능한 음원 하나준다.
        AudioSource audioSource = GetUsableAudioSource();
        // The cheap checks run before GetClip, so a dropped sound never loads or refreshes a clip.
        if (audioSource == null)
        {
            return;
        }

        // 거리 추출.
        float sqrDistance = Vector3.SqrMagnitude(owner.Position - position);
        // Squared distances avoid a square root. With the default 15 units the limit is 225. The
        // squared value is only computed in Awake, so changing SoundFXMaxDistance later has no
        // effect.
        bool bTooFar = sqrDistance > SoundFXMaxDistanceSQR;
        if (bTooFar)
        {
            return;
        }

        // 클립 받기.
        SoundClip clip = GetClip(key);
        if (clip == null)
        {
            return;
        }

        // 클립 재생.

        audioSource.transform.position = position;
        audioSource.clip = clip.clip;
        // For example, with fxVolume 0.5 and a clip baseVolume of 0.8, the source plays at 0.4.
        audioSource.volume = fxVolume * clip.data.baseVolume;
        audioSource.Play();
    }

    public void StopSound(string fxName)
    {
    }

    //-------------------------------------------
    // 배경 음악
    //-------------------------------------------

    public AudioClip[] bgmClips;                // 배경 음악 목록
    AudioSource bgmSource;               // 배경 음악 음원
    float bgmVolume = 1f;               // 배경 음악 볼륨

    public float BGMVolume
    {
        get { return bgmVolume; }
        set
        {
            bgmVolume = value;
            if (bgmSource != null)
            {
                bgmSource.volume = value;
            }
        }
    }

    //-------------------------------------------
    // 사운드 효과
    //-------------------------------------------

    // 최대 출력 가능한 거리.    
    public float SoundFXMaxDistance = 15;
    float SoundFXMaxDistanceSQR;

    // 사운드 클립 해제 장치.
    public float ClipReleaseDelay = 30;

    // 사운드 효과 볼륨.
    float fxVolume = 1f;
    public float FXVolume
    {
        get { return fxVolume; }
        set
        {
            fxVolume = value;


            //@{ 효과음 볼륨 조정 - 네기브는 따로 만들어짐.
            NGUITools.soundVolume = fxVolume;
            //@}

            SetFXVolume();
        }
    }

    // 게임에 사용중인 사운드 클립
    Dictionary<string, SoundClip> clipTable = new Dictionary<string, SoundClip>();

    // 사운드 효과 오디오 음원들
    AudioSource[] audioSourceArray;

    //-------------------------------------------
    // 클립 관련
    //-------------------------------------------

    // 클립 만들기.
    SoundClip CreateClip(string fxName)
    {
        // key 로부터 경로 정보를 참조한다.
        PelveBex.EvilOfDarkness.GameDatascript.SoundClip clip = EodGameDatascriptManager.Get.SoundClipTable.GetData(fxName);
        if (clip == null)
        {
            return null;
        }

        // 클립 로딩하기.
        string name = Path.GetFileNameWithoutExtension(clip.fileName);
        string fxPath = "GameData/Sound/" + clip.path + name;

        AudioClip audioClip = EodResourceManager.Get.LoadSoundClip(fxPath);
        if (audioClip == null)
        {
            return null;
        }

        // 클립 정보를 만든다.
        SoundClip newClip = new SoundClip();
        newClip.lastAccessTime = Time.time;
        newClip.clip = audioClip;
        newClip.data = clip;

        // 클립을 쌓아둔다.
        clipTable.Add(fxName, newClip);


        return newClip;
    }

    // 클립 참조하기.
    SoundClip GetClip(string key)
    {
        // 존재하지 않으면 만들기.
        if (clipTable.ContainsKey(key) == false)
        {
            SoundClip newClip = CreateClip(key);

            return newClip;
        }

        // 존재하면 참조해서 갱신시간을 갱신한다.
        SoundClip clip = clipTable[key];
        // Each access refreshes the timestamp that ReleaseClips checks, so a sound in regular use
        // is never dropped.
        clip.lastAccessTime = Time.time;

        return clip;
    }

    //-------------------------------------------
    // 배경 음악
    //-------------------------------------------

    /// <summary>
    /// 배경음악 재생을 바로 해버림. 씬로드시 깜빡임 문제때문에
    /// 하지만 box-iOS 771 에서 게임이 종료되는 문제를 발생시킴
    /// </summary>
    public void DirectPlayBGM(int index)
    {
        if (index < 0 || index >= bgmClips.Length)
        {
            return;
        }

        if (bgmClips[index] == null)
        {
            return;
        }

        // Asking for the track that is already current does nothing, even if it was stopped.
        if (currentBGMIndex == index)
        {
            return; // 이미 함.
        }

        // The index is recorded before the switch check only in PlayBGM. This one has no swichBGM
        // check, so it plays even when BGM is turned off.
        currentBGMIndex = index;

        bgmSource.clip = bgmClips[index];
        bgmSource.volume = bgmVolume;

        bgmSource.Play();
    }

    //-------------------------------------------
    // 사운드 이펙트
    //-------------------------------------------
    int currentBGMIndex = -1;

    public void PlayBGM(int index)
    {
        // bgm이 꺼저 있으면
        if (swichBGM == false)
        {
            return;
        }

        // 허용되지 않은 인덱스라면 중지한다.
        if (index < 0 || index >= bgmClips.Length)
        {
            return;
        }

        // 음원이 준비되지 않았다면 중지한다.
        if (bgmClips[index] == null)
        {
            return;
        }

        // 같은 인덱스라면 즉시 리턴한다.
        if (currentBGMIndex == index)
        {
            return;
        }

        // 현재 인덱스를 기록한다.
        currentBGMIndex = index;

        // power vr. 사운드 재생시 크레시 문제로 년루한다.
        StopAllCoroutines();
        StartCoroutine(UpdateReleaseClips());
        StartCoroutine(PlayBGMProcess());
    }

    public void SetSwichBGM(bool swich)
    {
        swichBGM = swich;
        if (swichBGM == true)
        {
            bgmSource.mute = false;
            // Turning BGM on forces the source volume to 1 rather than to bgmVolume. This needs
            // bgmSource, so it must run after Awake.
            bgmSource.volume = 1.0f;
        }
        else
        {
            bgmSource.mute = true;
            bgmSource.volume = 0.0f;
        }
    }
    public void SetSwichEffectSound(bool swich)
    {
        swichEffectSound = swich;
        if (swichEffectSound == true)
        {
            NGUITools.soundVolume = 1.0f;
            // This writes the field directly and skips SetFXVolume, so the effect sources keep
            // their old volume until PlaySound sets it for each sound.
            fxVolume = 1.0f;
        }
        else
        {
            NGUITools.soundVolume = 0.0f;
            fxVolume = 0f;
        }


    }

    // 배경음은 거의 안바껴서 단순 코루틴으로 처리함.
    IEnumerator PlayBGMProcess()
    {
        // 배경출력기가 준비되지 않았다면 복귀한다.
        if (bgmSource != null)
        {
            // 배경출력기가 준비되었다면 소멸하면서 정지시킨다.
            while (bgmSource.volume > 0f)
            {
                // The fade-out takes about 1/1.5 s from volume 1. The fade-in at 0.5 per second
                // takes about 2 s to reach 1.
                bgmSource.volume -= Time.deltaTime * 1.5f;
                yield return null;
            }

            // 볼륨을 꺼주고.
            bgmSource.volume = 0;

            // 음악도 꺼준다.
            bgmSource.Stop();

            yield return null;
        }

        // 음원을 변경해주고,
        bgmSource.clip = bgmClips[currentBGMIndex];

        // 재생한다.
        bgmSource.Play();

        // 경음악 증폭, [0 ~ 원래 볼륨]
        while (bgmSource.volume < bgmVolume)
        {
            bgmSource.volume += Time.deltaTime * 0.5f;
            if (bgmSource.volume > bgmVolume)
            {
                bgmSource.volume = bgmVolume;
            }
            yield return null;
        }
    }

    //------------------------------------------
    // 초기화
    //------------------------------------------
    void Awake()
    {
        bgmSource = GetComponent<AudioSource>();

        // 사운드 효과용 음원을 찾아서 정보를 저장한다.
        Transform effectTransform = transform.FindChild(GameObjectName.FXEffect);
        if (effectTransform == null)
        {
            // If the Effect child is missing, this returns early and leaves both audioSourceArray
            // and the squared distance unset. With the distance at 0, every sound further away
            // than 0 is dropped.
            return;
        }

        audioSourceArray = effectTransform.GetComponentsInChildren<AudioSource>();

        // 자료 설정.
        SoundFXMaxDistanceSQR = SoundFXMaxDistance * SoundFXMaxDistance;
    }

    void Start()
    {
        StartCoroutine(UpdateReleaseClips());
    }

    //---------------------------------------
    // 클립 제거
    //---------------------------------------
    IEnumerator UpdateReleaseClips()
    {
        while (true)
        {
            ReleaseClips();

            // Clips are released within about ClipReleaseDelay + 10 seconds of their last use;
            // with the defaults that is 30 to 40 s.
            yield return new WaitForSeconds(10);
        }
    }

    void ReleaseClips()
    {
        // Keys are gathered first and removed afterwards, because removing while iterating the
        // dictionary would throw.
        List<string> removeList = new List<string>();

        foreach (KeyValuePair<string, SoundClip> item in clipTable)
        {
            SoundClip clip = item.Value;

            float diff = Time.time - clip.lastAccessTime;
            if (diff > ClipReleaseDelay)
            {
                // 사용 시간이 해제 유예시간을 넘어선 경우, 제거 리스트에 추가
                removeList.Add(item.Key);
            }
        }

        // 제거 리스트에 있는 효과음 정리, 재활용을 위해.
        removeList.ForEach(fxName =>
        {
            clipTable.Remove(fxName);
        });

        removeList.Clear();
    }

    //-------------------------------------------------
    // 사운드 출력 관련
    //-------------------------------------------------

    // 음원들에 볼륨을 설정한다.
    void SetFXVolume()
    {
        if (audioSourceArray == null)
        {
            return;
        }

        Array.ForEach<AudioSource>(audioSourceArray, audioSource =>
        {
            if (audioSource != null)
            {
                audioSource.volume = fxVolume;
            }
        });
    }

    // 사용 가능한 사운드 오디오 음원들 구하기.
    // 한 번에 동시에 출력 할수 있는 목록을 구한다.
    AudioSource GetUsableAudioSource()
    {
        foreach (AudioSource audioSource in audioSourceArray)
        {
            if (audioSource == null)
            {
                // A destroyed source ends the search early instead of being skipped. Any free
                // sources listed after it go unused.
                return null;
            }

            if (audioSource.isPlaying == false)
            {
                return audioSource;
            }
        }

        return null;
    }
}
