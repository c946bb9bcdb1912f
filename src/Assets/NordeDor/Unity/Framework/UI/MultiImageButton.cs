/*
 * Extends Unity's Button so that, along with its normal transition, a set of extra images switches
 * to pressed sprites on press. Those images return to their original sprites when the button goes
 * back to Normal or Highlighted. The originals are captured from the images on the first press
 * only.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.NordeDor.Unity.Framework.UI
{
	/// <summary>
	/// Multiple changing image button.
	/// </summary>
	[Serializable]
	public class MultiImageButton: Button
	{
        /// <summary>
        /// Stays null until the first press, which is why restores are skipped while m_firstSwitch
        /// is true.
        /// </summary>
        private Sprite[]      _baseSprites;
        private bool          m_firstSwitch = true;

        public Image[]          _AditionalGraphics;
        public Sprite[]         _PressedSwitchSprites;
        
        protected override void DoStateTransition (SelectionState state, bool instant)
        {
            base.DoStateTransition(state, instant);
            switch (state)
            {
                case SelectionState.Normal:
                    // Before any press there are no captured sprites to restore.
                    if (!this.m_firstSwitch)
                    {
                        for (int i = 0; i < this._AditionalGraphics.Length; i++)
                        {
                            this._AditionalGraphics[i].sprite = this._baseSprites[i];
                        }
                    }
                    break;
                case SelectionState.Highlighted:
                    if (!this.m_firstSwitch)
                    {
                        for (int i = 0; i < this._AditionalGraphics.Length; i++)
                        {
                            this._AditionalGraphics[i].sprite = this._baseSprites[i];
                        }
                    }
                    break;
                case SelectionState.Pressed:
                    // The current sprites are captured only once, so later changes to these images
                    // are not picked up as base sprites.
                    if (this.m_firstSwitch)
                    {
                        this._baseSprites = new Sprite[this._AditionalGraphics.Length];
                    }
                    for (int i = 0; i < this._AditionalGraphics.Length; i++)
                    {
                        if (this.m_firstSwitch)
                        {
                            this._baseSprites[i] = this._AditionalGraphics[i].sprite;
                        }
                        // _PressedSwitchSprites needs at least as many entries as
                        // _AditionalGraphics, because the i-th sprite goes to the i-th image.
                        this._AditionalGraphics[i].sprite = this._PressedSwitchSprites[i];
                    }
                    this.m_firstSwitch = false;
                    break;
                // Other states, such as Disabled, leave the extra images as they are.
                default:
                    break;
            }
        }
	}
}
