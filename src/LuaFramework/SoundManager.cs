using System.Collections.Generic;
using UnityEngine;

namespace LuaFramework
{
    /// <summary>
    /// Background music on the manager's own AudioSource, effects played at a place, and named
    /// instances; both settings are kept in PlayerPrefs and on by default.
    /// </summary>
    public class SoundManager : Manager
    {
        #region public variable
        /// <summary>
        /// The default button click sound, played by ResourceManager's buttons.
        /// </summary>
        public string BtDefautSound;
        #endregion

        #region private variable
        private const string BackSoundKey = "BackSound";
        private const string SoundEffectKey = "SoundEffect";
        private AudioSource audioSource;
        private Dictionary<string, AudioClip> sounds = new Dictionary<string, AudioClip>();
        private Dictionary<string, AudioSource> instances = new Dictionary<string, AudioSource>();
        private string bgmName;
        private bool bgmLoop;
        #endregion

        #region MonoBehaviour method
        void Awake()
        {
            audioSource = gameObject.AddComponent<AudioSource>();
        }
        #endregion

        #region public method
        public void Add(string key, AudioClip clip)
        {
            sounds[key] = clip;
        }

        /// <summary>
        /// The cached clip, else one from Resources (cached when found); null when there is none.
        /// </summary>
        public AudioClip LoadAudioClip(string path)
        {
            AudioClip clip;
            if (sounds.TryGetValue(path, out clip))
            {
                return clip;
            }
            clip = Resources.Load<AudioClip>(path);
            if (clip != null)
            {
                sounds[path] = clip;
            }
            return clip;
        }

        public void Clear()
        {
            sounds.Clear();
            foreach (AudioSource source in instances.Values)
            {
                source.Stop();
                Destroy(source.gameObject);
            }
            instances.Clear();
        }

        public bool CanPlayBackSound()
        {
            return PlayerPrefs.GetInt(BackSoundKey, 1) == 1;
        }

        /// <summary>
        /// Off stops the background music; on plays the last one asked for again.
        /// </summary>
        public void SetPlayBackSound(bool canPlay)
        {
            PlayerPrefs.SetInt(BackSoundKey, canPlay ? 1 : 0);
            if (!canPlay)
            {
                audioSource.Stop();
            }
            else if (bgmName != null)
            {
                PlayBGM(bgmName, bgmLoop);
            }
        }

        public bool CanPlaySoundEffect()
        {
            return PlayerPrefs.GetInt(SoundEffectKey, 1) == 1;
        }

        public void SetPlaySoundEffect(bool canPlay)
        {
            PlayerPrefs.SetInt(SoundEffectKey, canPlay ? 1 : 0);
        }

        public void PlayBGM(string name)
        {
            PlayBGM(name, true);
        }

        public void PlayBGM(string name, bool loop)
        {
            bgmName = name;
            bgmLoop = loop;
            if (!CanPlayBackSound())
            {
                return;
            }
            audioSource.clip = LoadAudioClip(name);
            audioSource.loop = loop;
            audioSource.Play();
        }

        public void Play(AudioClip clip)
        {
            Play(clip, Vector3.zero);
        }

        public void Play(string name)
        {
            Play(name, Vector3.zero);
        }

        public void Play(string name, Vector3 pos)
        {
            Play(LoadAudioClip(name), pos);
        }

        public void Play(AudioClip clip, Vector3 pos)
        {
            if (clip != null && CanPlaySoundEffect())
            {
                AudioSource.PlayClipAtPoint(clip, pos);
            }
        }

        /// <summary>
        /// A child of that name holding the clip of that name, not playing; the same one on a second call.
        /// </summary>
        public AudioSource AddInstance(string name)
        {
            AudioSource source;
            if (!instances.TryGetValue(name, out source))
            {
                GameObject go = new GameObject(name);
                go.transform.SetParent(transform, false);
                source = go.AddComponent<AudioSource>();
                source.clip = LoadAudioClip(name);
                instances[name] = source;
            }
            return source;
        }

        public void PlayInstance(string name, Vector3 pos)
        {
            AudioSource source = AddInstance(name);
            source.transform.position = pos;
            if (CanPlaySoundEffect())
            {
                source.Play();
            }
        }

        public void StopInstance(string name)
        {
            AudioSource source;
            if (instances.TryGetValue(name, out source))
            {
                source.Stop();
            }
        }
        #endregion
    }
}
