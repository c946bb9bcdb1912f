/*
 * Plays sound effects picked at random from inspector lists: one from _OnEnableSounds on enable,
 * one from _OnDisableSounds on disable, and one from _OnEventSounds when a Button on the same
 * object is clicked or EventSound is called. Names go to SoundManager directly, or through
 * SoundManager.LoadFromGroup when they are marked with <Group>. Callback lets components such as
 * ParticleEventTrigger or MonoCallback trigger Play.
 */
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
using Assets.Main.src.app.utils;
using Assets.Main.EditorAtributes;
using UnityEngine.UI;

namespace Assets.NordeDor.Unity.Framework.MonoBehaviours
{
    public class SoundEffect : MonoBehaviour, IInspectable, ICallbackReciever
    {

        /// <summary>
        /// When this is off, float.MaxValue is passed to PlaySFX as the volume.
        /// </summary>
        public bool _UseCustomVolume;
        [Range(0, 1)]
        public float _Volume;

        public List<string> _OnEnableSounds = new List<string>();
        public List<string> _OnDisableSounds = new List<string>();
        public List<string> _OnEventSounds = new List<string>();



        void Start()
        {
            // The click is wired once at Start, and only if a Button is present.
            if (GetComponent<Button>())
            {
                GetComponent<Button>().onClick.AddListener(EventSound);
            }
            

        }

        void OnEnable()
        {
            // One entry is picked through Randomizer. If the pick yields nothing or an empty name,
            // nothing plays.
            var efect = Randomizer.RandomFromList(_OnEnableSounds, 1).FirstOrDefault();
            if (!string.IsNullOrEmpty(efect))
            {
                PlaySound(efect);
            }
        }

        void OnDisable()
        {
            var efect = Randomizer.RandomFromList(_OnDisableSounds, 1).FirstOrDefault();
            if (!string.IsNullOrEmpty(efect))
            {
                PlaySound(efect);
            }
        }

        public void EventSound()
        {
            var efect = Randomizer.RandomFromList(_OnEventSounds, 1).FirstOrDefault();
            if (!string.IsNullOrEmpty(efect))
            {
                PlaySound(efect);
            }
        }

        void PlaySound(string efect)
        {
            if (efect != null)
            {
                // The marker is removed and the rest is resolved by LoadFromGroup; for example,
                // <Group>Clicks becomes Clicks.
                if (efect.Contains("<Group>"))
                {
                    SoundManager.PlaySFX(SoundManager.LoadFromGroup(efect.Replace("<Group>", string.Empty)), false, 0, _UseCustomVolume ? _Volume : (float.MaxValue));
                }
                else
                {
                    SoundManager.PlaySFX(efect, false, 0, _UseCustomVolume ? _Volume : (float.MaxValue));
                }
            }
        }

        [ShowAsButton("Play")]
        public void Play()
        {
            // Plays one pick from each of the three lists at once by calling the handlers
            // directly, without changing the enabled state.
            EventSound();
            OnEnable();
            OnDisable();
        }
        public void PlayOnEnable()
        {
            OnEnable();
        }
        public void PlayOnDisable()
        {
            OnDisable();
        }
        public void Callback()
        {
            Play();
        }
    }
}
