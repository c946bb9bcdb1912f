/*
 * Tweens the hue of every background material with DOTween over one duration. A second group of
 * materials is optionally moved either to another hue or to a colour. The float.MaxValue and
 * default(Color) parameter values mean "not given", so the additional group is left alone and the
 * time falls back to _FadeTime.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

namespace Assets.NordeDor.Unity.Framework.MonoBehaviours {
	public class HueThemeFader : MonoBehaviour {
		#region PublicProperties
		public List<DynamicMaterial> _BacgroundGraphics;
		public List<DynamicMaterial> _AditionalGraphics;
		public float _FadeTime=1f;

		#endregion



		#region PublicMethods
		/// <summary>
		/// Each material is copied into a local so each tween closure keeps its own element;
		/// additional items change hue only when a hue value is passed.
		/// </summary>
		public void FadeHue(float hueValue, float aditionalItemshueValue = float.MaxValue, float fadeAnimationTime = float.MaxValue) {
			var time = fadeAnimationTime == float.MaxValue ? _FadeTime : fadeAnimationTime;

			foreach (var material in _BacgroundGraphics) {
				var mat = material;
				DOTween.To(() => mat._Hue, x => mat.SetHue(x), hueValue, time);
			}
			if (aditionalItemshueValue != float.MaxValue && _AditionalGraphics.Any()) {
				foreach (var material in _AditionalGraphics) {
					var mat = material;
					DOTween.To(() => mat._Hue, x => mat.SetHue(x), aditionalItemshueValue, time);
				}
			}
		}
		/// <summary>
		/// This overload tweens the additional items' colour instead; a fully transparent black
		/// target equals default(Color) and is ignored.
		/// </summary>
		public void FadeHue(float hueValue, Color aditionalItemshueValue = default(Color), float fadeAnimationTime = float.MaxValue) {
			var time = fadeAnimationTime == float.MaxValue ? _FadeTime : fadeAnimationTime;

			foreach (var material in _BacgroundGraphics) {
				var mat = material;
				DOTween.To(() => mat._Hue, x => mat.SetHue(x), hueValue, time);
			}
			if (aditionalItemshueValue != default(Color) && _AditionalGraphics.Any()) {
				foreach (var material in _AditionalGraphics) {
					var mat = material;
					DOTween.To(() => mat._Color , x => mat.SetColor(x), aditionalItemshueValue, time);
				}
			}
		}
		#endregion
	}
}
