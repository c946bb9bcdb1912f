using Assets.Scripts.src.game.ai;
using Assets.NordeDor.Unity.Framework;
using strange.extensions.signal.impl;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.src.game.view
{
	public class TileView : MonoBehaviour
	{
		/// <summary>
		/// X symbols1
		/// </summary>
		public Sprite[] _X1;
		/// <summary>
		/// X symbols2
		/// </summary>
		public Sprite[] _X2;
		/// <summary>
		/// X symbols3
		/// </summary>
		public Sprite[] _X3;

		/// <summary>
		/// X symbols reverse1
		/// </summary>
		public Sprite[] _X1r;
		/// <summary>
		/// X symbols reverse2
		/// </summary>
		public Sprite[] _X2r;
		/// <summary>
		/// X symbols reverse3
		/// </summary>
		public Sprite[] _X3r;

		/// <summary>
		/// O symbols1
		/// </summary>
		public Sprite[] _O1;
		/// <summary>
		/// O symbols2
		/// </summary>
		public Sprite[] _O2;
		/// <summary>
		/// O symbols3
		/// </summary>
		public Sprite[] _O3;

		/// <summary>
		/// O symbols reverse1
		/// </summary>
		public Sprite[] _O1r;
		/// <summary>
		/// O symbols reverse2
		/// </summary>
		public Sprite[] _O2r;
		/// <summary>
		/// O symbols reverse3
		/// </summary>
		public Sprite[] _O3r;

		/// <summary>
		/// Internal variable type (see Tile.TYPE static members)
		/// </summary>
		private int m_Type;
		/// <summary>
		/// Inner size of the tile
		/// </summary>
		private float m_Size;

		/// <summary>
		/// SpriteSheet for circle
		/// </summary>
		public SpriteSheet _SpriteCircle;

		/// <summary>
		/// SpriteSheet for cross
		/// </summary>
		public SpriteSheet _SpriteCross;

		/// <summary>
		/// Fade out effect animation for circle
		/// </summary>
		public SpriteSheet _SpriteCircleFadeOut;

		/// <summary>
		/// Fade out effect animation for cross
		/// </summary>
		public SpriteSheet _SpriteCrossFadeOut;

		/// <summary>
		/// Material to be grey out the circle spritesheet after the end
		/// </summary>
		public DynamicMaterial _DynamicMaterialCircle;

		/// <summary>
		/// Material to be grey out the cross spritesheet after the end
		/// </summary>
		public DynamicMaterial _DynamicMaterialCross;

		/// <summary>
		/// Material to fade out the the circle spritesheet animation
		/// </summary>
		public DynamicMaterial _DynamicMaterialCircleFade;

		/// <summary>
		/// Material to fade out the the cross spritesheet animation
		/// </summary>
		public DynamicMaterial _DynamicMaterialCrossFade;

		/// <summary>
		/// How much time the background should be greyed out on the end of the game
		/// </summary>
		public float m_GreyBrightness = -0.3f;

		/// <summary>
		/// How much time the background should be greyed out on the end of the game
		/// </summary>
		public float m_GoalBrightness = 0;

		/// <summary>
		/// Resolution
		/// </summary>
		public int _TextureSize = 128;

		/// <summary>
		/// Position X on thr grid
		/// </summary>
		public int _X;
		/// <summary>
		/// Position Y on thr grid
		/// </summary>
		public int _Y;

		/// <summary>
		/// Is thsi view in pool
		/// </summary>
		private bool m_InPool;

		/// <summary>
		/// Is this tile animated
		/// </summary>
		private bool m_canAnimate;

		/// <summary>
		/// Internal pointer to the background graphics.
		/// </summary>
		public RectTransform _Backround;

		/// <summary>
		/// Signal registrered when this tile is licked
		/// </summary>
		public Signal<TileView> CLICK = new Signal<TileView>();

		/// <summary>
		/// Type code of the tile (see Tile.TYPE)
		/// </summary>
		public int _Type { get { return m_Type; } }

		/// <summary>
		/// Unity method - add rigisteration to a nativly button component
		/// </summary>
		private void Awake()
		{
			var button = GetComponent<Button>();
			button.onClick.AddListener(OnClick);
		}

		/// <summary>
		/// Triggerer on nativ button component click
		/// </summary>
		private void OnClick()
		{
			CLICK.Dispatch(this);
		}

		/// <summary>
		/// Sets the sprites - random sprites
		/// </summary>
		/// <param name="type">Type.</param>
		public void SetSprites(int type)
		{
			int setIndex = Randomizer.RandomObject(new int[] { 1, 2, 3 });

			if (setIndex == 1)
			{
				_SpriteCircle.m_Sprites = _O1;
				_SpriteCircleFadeOut.m_Sprites = _O1r;
			}
			if (setIndex == 2)
			{
				_SpriteCircle.m_Sprites = _O2;
				_SpriteCircleFadeOut.m_Sprites = _O2r;
			}
			if (setIndex == 3)
			{
				_SpriteCircle.m_Sprites = _O3;
				_SpriteCircleFadeOut.m_Sprites = _O3r;
			}

			if (setIndex == 1)
			{
				_SpriteCross.m_Sprites = _X1;
				_SpriteCrossFadeOut.m_Sprites = _X1r;
			}
			if (setIndex == 2)
			{
				_SpriteCross.m_Sprites = _X2;
				_SpriteCrossFadeOut.m_Sprites = _X2r;
			}
			if (setIndex == 3)
			{
				_SpriteCross.m_Sprites = _X3;
				_SpriteCrossFadeOut.m_Sprites = _X3r;
			}
		}

		/// <summary>
		/// Gets the graphic of the tiles
		/// </summary>
		/// <returns>The graphic.</returns>
		public Transform GetGraphic()
		{
			if (m_Type == Tile.TYPE_CROSS)
			{
				return _SpriteCross.transform;
			}
			else if (m_Type == Tile.TYPE_CIRCLE)
			{
				return _SpriteCircle.transform;
			}
			return _Backround;
		}

		/// <summary>
		/// Gets .
		/// </summary>
		/// <returns>The filled type.</returns>
		public int GetFilledType()
		{
			return m_Type;
		}

		/// <summary>
		/// Sets style grey
		/// </summary>
		public void SetStyleGrey()
		{
			m_GoalBrightness = m_GreyBrightness;
			_DynamicMaterialCircleFade.SetBrightness(m_GreyBrightness, true);
			_DynamicMaterialCrossFade.SetBrightness(m_GreyBrightness, true);
			m_canAnimate = true;
		}

		/// <summary>
		/// Sets style normal, light
		/// </summary>
		public void SetStyleNormal()
		{
			m_GoalBrightness = 0;
			m_canAnimate = false;
			_DynamicMaterialCircle.SetBrightness(0, true);
			_DynamicMaterialCross.SetBrightness(0, true);
			_DynamicMaterialCircleFade.SetBrightness(0, true);
			_DynamicMaterialCrossFade.SetBrightness(0, true);
		}

		/// <summary>
		/// Is this tile grey state?
		/// </summary>
		/// <returns><c>true</c>, if grey was ised, <c>false</c> otherwise.</returns>
		public bool IsGrey()
		{
			return Math.Abs(m_GoalBrightness) > 0.01f;
		}

		/// <summary>
		/// Sets the type
		/// </summary>
		/// <param name="type">Type.</param>
		/// <param name="animation">If set to <c>true</c> animation.</param>
		public void SetType(int type, bool animation)
		{
			// URGET FIX SPRITES
			SetSprites(type);

			if (type == Tile.EMPTY)
			{
				_SpriteCross.gameObject.SetActive(false);
				_SpriteCircle.gameObject.SetActive(false);
				_SpriteCircleFadeOut.gameObject.gameObject.Deactivate();
				_SpriteCrossFadeOut.gameObject.gameObject.Deactivate();
				_SpriteCross.GotoAndStop(0);
				_SpriteCircle.GotoAndStop(0);

				if (animation && m_Type == Tile.TYPE_CROSS)
				{
					_SpriteCrossFadeOut.gameObject.SetActive(true);
					_SpriteCrossFadeOut.GotoAndPlay(0);
					_SpriteCrossFadeOut.gameObject.transform.localScale = new Vector3(m_Size / _TextureSize, m_Size / _TextureSize, 0);
				}

				if (animation && m_Type == Tile.TYPE_CIRCLE)
				{
					_SpriteCircleFadeOut.gameObject.SetActive(true);
					_SpriteCircleFadeOut.GotoAndPlay(0);
					_SpriteCircleFadeOut.gameObject.transform.localScale = new Vector3(m_Size / _TextureSize, m_Size / _TextureSize, 0);
				}
			}

			if (type == Tile.TYPE_CROSS)
			{
				_SpriteCross.gameObject.SetActive(true);
				_SpriteCircle.gameObject.SetActive(false);
				_SpriteCircleFadeOut.gameObject.gameObject.Deactivate();
				_SpriteCrossFadeOut.gameObject.gameObject.Deactivate();
				if (animation)
				{
					_SpriteCross.GotoAndPlay(0);
				}
				else
				{
					_SpriteCross.GotoAndPlay(_SpriteCross.m_Sprites.Length - 1);
				}
			}

			if (type == Tile.TYPE_CIRCLE)
			{
				_SpriteCross.gameObject.SetActive(false);
				_SpriteCircle.gameObject.SetActive(true);
				_SpriteCircleFadeOut.gameObject.gameObject.Deactivate();
				_SpriteCrossFadeOut.gameObject.gameObject.Deactivate();
				if (animation)
				{
					_SpriteCircle.GotoAndPlay(0);
				}
				else
				{
					_SpriteCircle.GotoAndPlay(_SpriteCircle.m_Sprites.Length - 1);
				}
			}

			m_Type = type;
		}

		/// <summary>
		/// Sets the size of the tiel
		/// </summary>
		/// <param name="size">Size.</param>
		public void SetSize(float size)
		{
#if (UNITY_EDITOR || UNITY_STANDALONE) || DEBUG_MODE
            if (AIEngine.DEBUG_MODE)
            {
				size = size * 0.3f;
            }
#endif

			m_Size = size;

			var scale = _SpriteCrossFadeOut.gameObject.transform;
			var cellSize = new Vector3(m_Size / _TextureSize, m_Size / _TextureSize, 0);
			_Backround.localScale = cellSize;
			_SpriteCross.gameObject.transform.localScale = cellSize;
			_SpriteCircle.gameObject.transform.localScale = cellSize;
			_SpriteCircleFadeOut.gameObject.transform.localScale = cellSize;
			scale.localScale = cellSize;
		}

		/// <summary>
		/// Restart the tile
		/// </summary>
		public void Clean()
		{
			_X = int.MaxValue;
			_Y = int.MaxValue;
			SetType(Tile.TYPE_NONE, false);
			SetStyleNormal();
			m_Type = Tile.TYPE_NONE;
			_SpriteCircleFadeOut.gameObject.gameObject.SetActive(false);
			_SpriteCrossFadeOut.gameObject.gameObject.SetActive(false);
		}

		public bool InPool
		{
			get
			{
				return m_InPool;
			}

			set
			{
				m_InPool = value;
			}
		}

		/// <summary>
        /// Unity method - update
		/// </summary>
		private void Update()
		{
			if (m_canAnimate)
			{
				_DynamicMaterialCircle._Brightness = _DynamicMaterialCircle._Brightness + ((m_GoalBrightness - _DynamicMaterialCircle._Brightness) / 25.0f);
				_DynamicMaterialCircle.SetBrightness(_DynamicMaterialCircle._Brightness, true);
				_DynamicMaterialCross.SetBrightness(_DynamicMaterialCircle._Brightness, true);
			}
		}
	}
}
