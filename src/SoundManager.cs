/*
 * Plays sound effects and background music through two AudioSource components that Awake adds to
 * this object: one for effects and one for music. Music therefore keeps playing while effects
 * start and stop. Awake must run before any play call, since both sources are null until then.
 */
using UnityEngine;

namespace FitIt2D
{
    /// <summary>
    /// Plays the game's sound effects and its background music.
    /// </summary>
    public class SoundManager : Singleton<SoundManager>
    {
        public AudioClip clickSound;
        public AudioClip gameOver;
        public AudioClip oneMoveSuccess;
        public AudioClip oneBoardClear;
        public AudioClip background;

        private AudioSource soundSource;
        private AudioSource musicSource;

        protected override void Awake()
        {
            // Registers this object as Instance before the sources exist.
            base.Awake();
            soundSource = gameObject.AddComponent<AudioSource>();
            musicSource = gameObject.AddComponent<AudioSource>();
        }

        /// <summary>
        /// A one-shot sound plays over the others; otherwise the clip replaces the sound playing.
        /// </summary>
        public void PlaySound(AudioClip clip, bool loop = false, bool isOneShot = true, float volume = 1)
        {
            if (isOneShot)
            {
                soundSource.PlayOneShot(clip, volume);
                return;
            }

            // The loop and volume settings only matter on this path, because PlayOneShot never
            // loops.
            soundSource.clip = clip;
            soundSource.loop = loop;
            soundSource.volume = volume;
            soundSource.Play();
        }

        public void PlayMusic(AudioClip clip, bool loop)
        {
            musicSource.clip = clip;
            musicSource.loop = loop;
            musicSource.Play();
        }

        public void StopMusic()
        {
            musicSource.Stop();
        }
    }
}
