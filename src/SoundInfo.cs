/*
 * Plays one sound-list entry at a time through an AudioSource on the same GameObject, looking up
 * its category and overlap settings from SoundManager by the stored sound name. Setup must run
 * before any other call, since it creates the AudioSource and clears all state. PlayClip either
 * replays the current clip or loads a new one asynchronously, and PlayInitialize then sets volume,
 * pitch and loop from the entry. Update then applies mute, fade-in, fade-out and squeeze ramps
 * every frame while the sound plays. The isLoading flag makes IsPlaying report true while a load
 * is pending.
 */
using System;
using UnityEngine;
using Master;

public class SoundInfo : MonoBehaviour {

     public string soundName { get; private set; }

     public AudioSource AudioSource { get; private set; }
     private float volume;     //音量
     private float fadeTime;   //フェード時間

     public ExcelSoundLists.OVERLAP_TYPE OverlapType
     {
          get
          {
               // The entry is looked up on every read, so after ResetParam empties soundName this
               // returns UNKNWON unless an entry has an empty name.
               SoundList list = SoundManager.Instance.GetSoundList( soundName );
               if( list == null )
               {
                    return ExcelSoundLists.OVERLAP_TYPE.UNKNWON;
               }
               else
               {
                    return ExcelSoundLists.overlayType( list.OverlapType );
               }
          }
     }

     public ExcelSoundLists.VOLUME_TYPE VolumeType
     {
          get
          {
               SoundList list = SoundManager.Instance.GetSoundList( soundName );
               if( list == null )
               {
                    return ExcelSoundLists.VOLUME_TYPE.UNKNWON;
               }
               else
               {
                    return ExcelSoundLists.volumeType( list.VolumeType );
               }
          }
     }

     //スクイーズ
     private bool  IsSqueeze;
     private float squeezeVolume;
     private float squeezeFadeTime;
     private float squeezeFadeTimer;
    
     public bool IsPlaying
     {
          get
          {
               // A pending async load counts as playing, so the component is not treated as idle
               // before the clip arrives.
               if( isLoading )
               {
                    return true;
               }

               if( AudioSource == null )
               {
                    Debug.LogWarning( "AudioSource is null" );
                    return false;
               }

               return AudioSource.isPlaying;
          }
     }

     //ロード中かどうか（非同期ロード時）
     private bool isLoading;

     public void Setup()
     {
          // Only the first call adds a component; later calls reuse it and just reset it.
          if( AudioSource == null )
          {
               AudioSource = gameObject.AddComponent<AudioSource>();
          }

          ResetAudioSource();
          ResetParam();
     }

     void Update()
     {
          if( AudioSource == null || AudioSource.clip == null )
          {
               return;
          }

          if( IsPlaying )
          {
               //ミュートの切り替え
               AudioSource.mute = SoundManager.Instance.MuteFlag;

               //フェードアウト
               if( AudioSource.time > AudioSource.clip.length - fadeTime )
               {
                    AudioSource.volume = volume * Mathf.Lerp( 1, 0, ( AudioSource.time - ( AudioSource.clip.length - fadeTime ) ) / fadeTime );
               }
               else if( AudioSource.time < fadeTime )
               {
                    AudioSource.volume = volume * Mathf.Lerp( 0, 1, ( AudioSource.time ) / fadeTime );
               }
               else if( IsSqueeze )
               {
                    squeezeFadeTimer += Time.deltaTime;

                    if( squeezeFadeTimer < squeezeFadeTime )
                    {
                         // With volume 0.8, squeezeVolume 0.5, squeezeFadeTime 2 and timer 1, this
                         // gives Lerp(0.8, 0.4, 0.5) = 0.6.
                         AudioSource.volume = Mathf.Lerp( volume, volume * squeezeVolume, squeezeFadeTimer / squeezeFadeTime );
                    }
                    else
                    {
                         AudioSource.volume = volume * squeezeVolume;
                    }
               }
          }
     }

     private void ResetAudioSource()
     {
          // This assumes Setup has already created the AudioSource.
          AudioSource audioSource = AudioSource;

          audioSource.clip             = null;
          audioSource.mute             = false;
          audioSource.bypassEffects    = false;
          audioSource.bypassListenerEffects = false;
          audioSource.playOnAwake      = false;
          audioSource.loop             = false;
          audioSource.priority         = 128;
          audioSource.volume           = 1.0f;
          audioSource.pitch            = 1.0f;
          audioSource.panStereo        = 0.0f;
     }
     private void ResetParam()
     {
          isLoading = false;

          soundName = string.Empty;
          fadeTime  = 0.0f;

          IsSqueeze         = false;
          squeezeVolume     = 0.0f;
          squeezeFadeTime   = 0.0f;
          squeezeFadeTimer  = 0.0f;
     }

     public void StopClip()
     {
          AudioSource audioSource = AudioSource;

          // Volume is zeroed before stopping, and ResetParam clears soundName, so the next
          // PlayClip of the same entry reloads the clip.
          audioSource.volume = 0.0f;
          audioSource.Stop();
          audioSource.clip   = null;

          ResetParam();
     }

     public void PlayClip( SoundList soundData )
     {
          // This is set before anything else so IsPlaying is true for the whole load.
          isLoading = true;

          // BGM always gets a 1 second fade, while other types keep whatever fadeTime is already
          // stored, which is 0 after a reset.
          if( soundData.VolumeType.ToLower() == "bgm" )
          {
               fadeTime = 1.0f;
          }

          // A matching name means the clip is still assigned, so it is reinitialised and played
          // without reloading.
          if( soundData.Name == soundName )
          {
               PlayInitialize( soundData );

               //すでに再生されているor一時停止されているので単にplayで良い
               AudioSource.Play();

               isLoading = false;
          }
          else
          {
               // The name is stored before loading so that VolumeType inside PlayInitialize
               // resolves to the new entry.
               soundName = soundData.Name;

               //音源ロード
               SoundManager.Instance.LoadAudioClipAsync( soundData, ( clipData) =>
                    {
                         if( clipData != null )
                         {
                              PlayInitialize( soundData );

                              AudioSource.clip = clipData;
                              AudioSource.Play();
                         }
                         else
                         {
                              // On a failed load the AudioSource keeps its previous clip and
                              // settings.
                              Debug.Log( "cant play sound:" + soundData.Name + " (" + soundData.Filename + ")" );
                         }

                         // This is cleared on both success and failure, so IsPlaying falls back to
                         // the AudioSource state.
                         isLoading = false;
                    }
               );
          }
     }

     public void Replay()
     {
          if( AudioSource != null )
          {
               AudioSource.Stop();
               AudioSource.Play();
          }
     }

     //再生時の初期化
     private void PlayInitialize( SoundList soundData )
     {
          // Volume is the entry volume scaled by the category setting as a percentage. For an
          // unknown type, the previous volume is kept.
          if( VolumeType == ExcelSoundLists.VOLUME_TYPE.BGM )
          {
               volume        = soundData.Volume * SoundManager.Instance.VolumeBgm / 100.0f;
               squeezeVolume = SoundManager.Instance.squeezeBGMVolume;
               // Only BGM picks up squeeze here, and only when the global squeeze volume differs
               // from 1.
               IsSqueeze     = ( squeezeVolume != 1 );
          }
          else if( VolumeType == ExcelSoundLists.VOLUME_TYPE.SE )
          {
               volume = soundData.Volume * SoundManager.Instance.VolumeSe / 100.0f;
          }
          else if( VolumeType == ExcelSoundLists.VOLUME_TYPE.VOICE )
          {
               volume = soundData.Volume * SoundManager.Instance.VolumeVoice / 100.0f;
          }

          AudioSource.volume = volume;

          // Pitch is stored as a percentage, so 100 maps to normal pitch 1.0.
          AudioSource.pitch = soundData.Pitch / 100.0f;

          AudioSource.loop = soundData.Loop;

          AudioSource.mute = false;
     }

     //フェードアウト時間のセット
     public void FadeOut( float fadeTime )
     {
          // Update also uses this as the fade-in length at the start of the clip.
          this.fadeTime = fadeTime;
     }

     //スクイーズをセット
     public void Squeeze( float volume, float fadeTime )
     {
          squeezeVolume   = volume;
          squeezeFadeTime = fadeTime;

          // The timer is not reset, so a new squeeze continues from the timer's current value.
          IsSqueeze       = true;
     }

     //スクイーズを解除
     public void ResetSqueeze()
     {
          IsSqueeze         = false;
          squeezeVolume     = 0.0f;
          squeezeFadeTime   = 0.0f;
          squeezeFadeTimer  = 0.0f;

          // This restores the unsqueezed volume immediately.
          AudioSource.volume = volume;
     }

     //音量変更
     public void ChangeVolume()
     {
          // This recomputes the volume from the current category settings without touching squeeze
          // state, so a squeeze is reapplied by the next Update.
          SoundList soundData = SoundManager.Instance.GetSoundList( soundName );
          if( soundData == null )
          {
               return;
          }

          if( VolumeType == ExcelSoundLists.VOLUME_TYPE.BGM )
          {
               volume = soundData.Volume * SoundManager.Instance.VolumeBgm / 100.0f;
          }
          else if( VolumeType == ExcelSoundLists.VOLUME_TYPE.SE )
          {
               volume = soundData.Volume * SoundManager.Instance.VolumeSe / 100.0f;
          }
          else if( VolumeType == ExcelSoundLists.VOLUME_TYPE.VOICE )
          {
               volume = soundData.Volume * SoundManager.Instance.VolumeVoice / 100.0f;
          }

          AudioSource.volume = volume;
     }

}
