/*
 * A pooled UI point sprite that flies between two positions using its MoveFromCircle script, with
 * chainable sprite and size setters. Move registers a sound for when the flight nears its goal,
 * starts the flight and plays a launch sound. AddMoveFinishedCallback attaches to the completion
 * signal, which drops its listeners after firing, so callbacks must be added again for each
 * flight.
 */
using Assets.NordeDor.Unity.Framework.MonoBehaviours;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.NordeDor.Unity.Framework.UI
{
    public class PoolablePointGraphic : PoolableGameObject
    {
        public Image _Graphic;
        public MoveFromCircle _MoveFromCircleScript;

        public PoolablePointGraphic SetSprite(Sprite sprite)
        {
            this._Graphic.sprite = sprite;
            return this;
        }

        public PoolablePointGraphic SetSize(Vector2 size)
        {
            this.GetComponent<RectTransform>().sizeDelta = size;
            return this;
        }

        public Vector2 GetSize()
        {
            return this.GetComponent<RectTransform>().sizeDelta; ;
        }

        public void Move(Vector3 from, Vector3 to)
        {
            // MoveFromCircle clears this signal after dispatching, so every Move needs a fresh
            // registration.
            this._MoveFromCircleScript.SIGNAL_BEFORE_FINISH.AddListener(() =>
            {
                this.PlaySound(true);
            });
            this._MoveFromCircleScript.Init(from, to, 1f);
            this.PlaySound(false);
        }

        public PoolablePointGraphic AddMoveFinishedCallback(Action callback)
        {
            this._MoveFromCircleScript.SIGNAL_COMPLETED.AddListener(callback);
            return this;
        }

        private void PlaySound(bool destroy)
        {
            var sound = this.GetComponent<SoundEffect>();
            // The SoundEffect component is optional; without one, the graphic moves silently.
            if (sound)
            {
                // true plays the effect's on-disable sound near the goal; false plays its
                // on-enable sound at launch.
                if (destroy)
                {
                    sound.PlayOnDisable();
                }
                else
                {
                    sound.PlayOnEnable();
                }
            }
        }
    }
}
