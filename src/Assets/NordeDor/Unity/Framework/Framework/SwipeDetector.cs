/*
 * Turns a press-and-release into a Swipe direction by normalising the vector from press to release
 * and classifying it in GetSwipe. The first touch is tracked, and the mouse path also runs in the
 * same call. An optional rectangle limits where a press may start. m_touchStarted links a start
 * seen in one call to the release seen in a later one.
 */
using System;
using UnityEngine;
using src.app.utils;

namespace Assets.NordeDor.Unity.Framework.Framework {
	public class SwipeDetector {
		public const float DETECT_TRESHOLD = 0.1f;

		private Vector2 firstPressPos;
		private Vector2 secondPressPos;
		private Vector2 currentSwipe;
		private bool m_touchStarted;

		public Swipe DetectSwipe(GameObject detectRectangle = null) {
			// DETECT TOUCH SWIPE
			if (Input.touches.Length > 0) {
				var t = Input.GetTouch(0);
				if (t.phase == TouchPhase.Began) {
					if (detectRectangle == null) {
						m_touchStarted = true;
						firstPressPos = new Vector2(t.position.x, t.position.y);
					} else {
						var touchPoint = RectTransformUtility.RectangleContainsScreenPoint(detectRectangle.GetComponent<RectTransform>(), t.position, Camera.main);
						if (touchPoint) {
							firstPressPos = new Vector2(t.position.x, t.position.y);
							m_touchStarted = true;
						}
					}
				} else if (t.phase == TouchPhase.Ended && m_touchStarted) {
					// The release is honoured only after a recorded start, so a touch that began
					// outside the rectangle gives NotDetected.
					secondPressPos = new Vector2(t.position.x, t.position.y);
					currentSwipe = new Vector3(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
					currentSwipe.Normalize();
					m_touchStarted = false;
					var swipe = GetSwipe();
					ClearTouches();
					return swipe;
				}
			}

			// DETECT MOUSE SWIPE
			if (Input.GetMouseButtonDown(0)) {
				// Mouse input uses the same start and release rule as touch, with button 0 down
				// and up in place of Began and Ended.
				var touch = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
				if (detectRectangle == null) {
					m_touchStarted = true;
					firstPressPos = touch;
				} else {
					var touchPoint = RectTransformUtility.RectangleContainsScreenPoint(detectRectangle.GetComponent<RectTransform>(), touch, Camera.main);
					if (touchPoint) {
						firstPressPos = touch;
						m_touchStarted = true;
						Log.Debug("FirstTouch " + touch);
					}
				}
			}
			if (Input.GetMouseButtonUp(0) && m_touchStarted) {
				secondPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
				Log.Debug("FirstTouch " + secondPressPos);
				currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
				Log.Debug("Swipe " + currentSwipe);
				currentSwipe.Normalize();
				m_touchStarted = false;
				var swipe = GetSwipe();
				ClearTouches();
				return swipe;
			}

			return Swipe.NotDetected;
		}

		public void ClearTouches() {
			firstPressPos = Vector2.zero;
			secondPressPos = Vector2.zero;
			currentSwipe = Vector2.zero;
		}

		/// <summary>
		/// Classifies the unit swipe vector; a zero vector gives NotDetected. Up or down needs |x|
		/// &lt; 0.5, and left or right needs |y| &lt; 0.3, so the cases cannot overlap and
		/// diagonals fall through. For example, a drag of (30,100) normalises to (0.29,0.96) and
		/// gives Up. A drag of (100,50) becomes (0.89,0.45): x is too large for Up, and y too large
		/// for Right, so it gives NotDetected.
		/// </summary>
		public Swipe GetSwipe() {
			//Up swipe
			if (currentSwipe.y > DETECT_TRESHOLD) {
				if (currentSwipe.x > -0.5f && currentSwipe.x < 0.5f) {
					return Swipe.Up;
				}
			}

			//Down swipe
			if (currentSwipe.y < -DETECT_TRESHOLD) {
				if (currentSwipe.x > -0.5f && currentSwipe.x < 0.5f) {
					return Swipe.Down;
				}
			}
			//Left swipe
			if (currentSwipe.x < -DETECT_TRESHOLD) {
				if (currentSwipe.y > -0.3f && currentSwipe.y < 0.3f) {
					return Swipe.Left;
				}
			}
			//Right swipe
			if (currentSwipe.x > DETECT_TRESHOLD) {
				if (currentSwipe.y > -0.3f && currentSwipe.y < 0.3f) {
					return Swipe.Right;
				}
			}
			return Swipe.NotDetected;
		}
	}
}
