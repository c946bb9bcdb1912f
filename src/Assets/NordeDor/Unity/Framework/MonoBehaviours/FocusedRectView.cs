/*
 * Dims the screen around a focus rectangle with four translucent panels (Top, Bottom, Left and
 * Right), which can also block input outside it. An optional transparent clickable area over the
 * rectangle re-dispatches its clicks as VIEW_PORT_CLICK. Editor buttons build the panels and the
 * area; SetRectangle stores a new rectangle and RedrawBackground resizes and places every piece
 * from it. _VisibleRect.position is treated as the rectangle's centre in local coordinates.
 */
using UnityEngine;
 
using UnityEngine.UI;

using strange.extensions.signal.impl;
using Assets.External_Assets.Utils;
using Assets.External_Assets.Utils.extensions;
using Assets.Main.EditorAtributes;
using Assets.Main.src.app.utils;

namespace Assets.NordeDor.Unity.Framework.MonoBehaviours {
	public class FocusedRectView : UpdateInEditor, IInspectable {
		#region PublicProperties
		public GameObject Top;
		public GameObject Bottom;
		public GameObject Left;
		public GameObject Right;
		[Range(0f, 1f)]
		public float _Alpha=0.75f;
		public Rect _VisibleRect;
		public GameObject _ViewSelector;
		public GameObject _ClickAbleArea;
		public float _ZLayer =-99;
		public bool _MouseBlock = true;
		public Signal VIEW_PORT_CLICK = new Signal();
		#endregion


		/// <summary>
		/// The click relay is wired only once, at Start, so a clickable area created later is not
		/// connected until the next Start.
		/// </summary>
		void Start() {
			if (!_ClickAbleArea.IsNullOrDestroyed()) {
				_ClickAbleArea.GetComponent<SaveMouseDown>().CLICK.AddListener(()=> {VIEW_PORT_CLICK.Dispatch();});
			}
		}

 

		#region PublicMethods
		/// <summary>
		/// Destroys any existing panels, builds four fresh ones with the current _Alpha, then lays
		/// them out for _VisibleRect.
		/// </summary>
		[ShowAsButton("Create Background")]
		public void CreateBackground() {
			Top.DestroySave();
			Bottom.DestroySave();
			Left.DestroySave();
			Right.DestroySave();

			Top = Create("Top");
			Bottom = Create("Bottom");
			Left = Create("Left");
			Right = Create("Right");

			RedrawBackground();

		}
		/// <summary>
		/// Adopts an existing clickable area's rect as the visible rectangle before replacing it,
		/// so the new area keeps its size; the rect's own position is also taken as the centre.
		/// </summary>
		[ShowAsButton("Create ClickAble Area")]
		public void CreateClickAbleArea() {
			if (_ClickAbleArea) {
				SetRectangle(_ClickAbleArea.GetComponent<RectTransform>().rect);
			}
			_ClickAbleArea.DestroySave();
			_ClickAbleArea = CreateClickAbleArea("ClickAbleArea");		
			RedrawBackground();	
		}
 

		private GameObject CreateClickAbleArea(string name) {
			var item = new GameObject(name, new[] { typeof(RectTransform), typeof(BoxCollider2D), typeof(Image), typeof(SaveMouseDown) });

			item.transform.SetParent(transform, false);
			item.GetComponent<Image>().color = new Color(0, 0, 0, 0);
			((RectTransform)item.transform).SetAnchor(AnchorPresets.MiddleCenter);

			return item;
		}

		/// <summary>
		/// Each panel gets a collider and an Image, so it can block clicks as well as dim, and is
		/// anchored middle-centre to match the layout maths.
		/// </summary>
		private GameObject Create(string name) {
			var item = new GameObject(name, new[] { typeof(RectTransform), typeof(BoxCollider2D), typeof(Image) });

			item.transform.SetParent(transform, false);
			item.GetComponent<Image>().color = new Color(0, 0, 0, _Alpha);
			((RectTransform)item.transform).SetAnchor(AnchorPresets.MiddleCenter);
			
			return item;
		}
		public void SetRectangle(Rect visibleRect) {
			_VisibleRect = visibleRect;
			RedrawBackground();
		}
		public void SetBackgroundActive(bool isActive) {
			gameObject.SetActive(isActive);
		}

		/// <summary>
		/// Updates the selector and clickable area first, then the panels, which are skipped as a
		/// group if any of the four is missing. Alpha, z-layer and the _MouseBlock collider and
		/// raycast settings are reapplied on each call.
		/// </summary>
		public void RedrawBackground() {
			if (!_ViewSelector.IsNullOrDestroyed()) {
				_ViewSelector.transform.localPosition = new Vector3(_VisibleRect.position.x, _VisibleRect.position.y, _ZLayer);
			} 
			if (!_ClickAbleArea.IsNullOrDestroyed()) {
				_ClickAbleArea.transform.localPosition = new Vector3(_VisibleRect.position.x, _VisibleRect.position.y, _ZLayer);
				_ClickAbleArea.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(_VisibleRect.width, _VisibleRect.height);
				_ClickAbleArea.GetComponent<BoxCollider2D>().size = new Vector2(_VisibleRect.width, _VisibleRect.height);
			} 
			if ( Top.IsNullOrDestroyed() ||  Bottom.IsNullOrDestroyed() || Right.IsNullOrDestroyed() || Left.IsNullOrDestroyed()) {
				Log.Debug("Pozor treba nasetovat TOP< RIGHT< BOTTOM< LEFT itemy");
				return;
			}

			// The top panel is full width and fills from the rectangle's top edge up to the screen
			// edge. With a 1080x1920 screen and a 400x300 rectangle centred at (0,100), the height
			// is 960-100-150=710 and its centre y is 100+150+355=605, so it spans 250..960.
			var topSize = new Vector2(ScreenSizeHelper._ScreenWidth, ScreenSizeHelper._ScreenHeight / 2 - _VisibleRect.position.y -_VisibleRect.height / 2);
			Top.GetComponent<RectTransform>().sizeDelta = topSize;
			Top.GetComponent<BoxCollider2D>().size = topSize;
			Top.GetComponent<BoxCollider2D>().enabled = _MouseBlock;
			Top.GetComponent<Image>().raycastTarget = _MouseBlock;
			Top.GetComponent<Image>().color = new Color(0, 0, 0, _Alpha);
			Top.transform.localPosition = new Vector3(0, _VisibleRect.position.y + _VisibleRect.height / 2 + topSize.y / 2, _ZLayer);

			// The bottom panel mirrors the top panel. In the same example its height is
			// 960+100-150=910 and its centre is 100-150-455=-505, spanning -960..50.
			var bottomSize = new Vector2(ScreenSizeHelper._ScreenWidth, ScreenSizeHelper._ScreenHeight / 2 + _VisibleRect.position.y - _VisibleRect.height / 2);
			Bottom.GetComponent<RectTransform>().sizeDelta = bottomSize;
			Bottom.GetComponent<BoxCollider2D>().size = bottomSize;
			Bottom.GetComponent<BoxCollider2D>().enabled = _MouseBlock;
			Bottom.GetComponent<Image>().raycastTarget = _MouseBlock;
			Bottom.GetComponent<Image>().color = new Color(0, 0, 0, _Alpha);
			Bottom.transform.localPosition = new Vector3(0, _VisibleRect.position.y - _VisibleRect.height / 2 - bottomSize.y / 2, _ZLayer);

			// The side panels are only as tall as the rectangle and sit at its y. In the example
			// the left width is 540+0-200=340, centred at -370, spanning -540..-200.
			var leftSize = new Vector2(ScreenSizeHelper._ScreenWidth / 2 + _VisibleRect.position.x - _VisibleRect.width/2, _VisibleRect.height);
			Left.GetComponent<RectTransform>().sizeDelta = leftSize;
			Left.GetComponent<BoxCollider2D>().size = leftSize;
			Left.GetComponent<BoxCollider2D>().enabled = _MouseBlock;
			Left.GetComponent<Image>().raycastTarget = _MouseBlock;
			Left.GetComponent<Image>().color = new Color(0, 0, 0, _Alpha);
			Left.transform.localPosition = new Vector3(_VisibleRect.position.x - _VisibleRect.width / 2 - leftSize.x / 2, _VisibleRect.position.y, _ZLayer);

			// The right panel fills from the rectangle's right edge to the screen edge, 340 wide
			// and centred at 370 in the same example.
			var rightSize = new Vector2(ScreenSizeHelper._ScreenWidth / 2 - _VisibleRect.position.x - _VisibleRect.width / 2, _VisibleRect.height);
			Right.GetComponent<RectTransform>().sizeDelta = rightSize;
			Right.GetComponent<BoxCollider2D>().size = rightSize;
			Right.GetComponent<BoxCollider2D>().enabled = _MouseBlock;
			Right.GetComponent<Image>().raycastTarget = _MouseBlock;
			Right.GetComponent<Image>().color = new Color(0, 0, 0, _Alpha);
			Right.transform.localPosition = new Vector3(_VisibleRect.position.x + _VisibleRect.width / 2 + rightSize.x / 2, _VisibleRect.position.y, _ZLayer);
		}
		#endregion
	}
}
