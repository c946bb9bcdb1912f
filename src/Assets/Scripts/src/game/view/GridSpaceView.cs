using System;
using System.Collections.Generic;
using System.Linq;
using Line2D;
using Assets.Line2D.Core;
using Assets.External_Assets.Utils;
using Assets.Main.src.app.utils.timeoutManager;
using Assets.Scripts.src.game.ai;
using Assets.NordeDor.Unity.Framework;
using Assets.NordeDor.Unity.Framework.MonoBehaviours;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.src.game.view
{
	/// <summary>
	/// View of the game space
	/// </summary>
	public class GridSpaceView : MonoBehaviour
	{
		/// <summary>
		/// Width of the grid
		/// </summary>
		public int _Width = 3;

		/// <summary>
		/// Height of the grid
		/// </summary>
		public int _Height = 3;

		/// <summary>
		/// MUST SET! Rectransfomr object for one panel size refernce
		/// </summary>
		public RectTransform _RefSize;

		/// <summary>
		/// Spacing From left and right
		/// </summary>
		public float _PadingLeftRight = 20;

		/// <summary>
		/// Spacing from top and buttom
		/// </summary>
		public float _PadingTopBottom = 300;

		/// <summary>
		/// Regulate from wich side this is grid
		/// </summary>
		public bool _isTop;

		private int m_LastWidth;
		private int m_LastHeight;
		private Color? m_Inicialized = null;

		/// <summary>
		/// Pool for tile views
		/// </summary>
		public PoolFastGameObject _Pool;
		private GridLayoutGroup m_gridLayOutScript;
		private RectTransform m_RecTransform;
		private bool m_ShowedLine = false;
		private int m_showedLineType = 0;

		/// <summary>
		/// Internal lie animation
		/// </summary>
		private float m_showedLineTime = 0;
		private Vector2 m_shodedLineGoalPosition;
		private float m_animationLineTime = 1f;

		/// <summary>
		/// List of this grid folow tiles - GridView
		/// </summary>
		private List<TileView> m_Grid;

		/// <summary>
		/// Line render animation line.
		/// </summary>
		public Line2DRenderer Line2DRed;
		public GameObject LineStartRed;
		public GameObject LineGoaltRed;

		/// <summary>
		/// Line render animation line.
		/// </summary>
		public Line2DRenderer Line2DBlue;
		public GameObject LineStartBlue;
		public GameObject LineGoalBlue;

		/// <summary>
		/// Animator to play on grid load.
		/// </summary>
		public Animator _GridAnimator;

		/// <summary>
		/// Animation trigger
		/// </summary>
		public string _AnimationTrihgger;

		/// <summary>
		/// Play any sound?
		/// </summary>
		public SoundEffect[] _GameSoundsSounds;

		/// <summary>
		/// Inner animation syhift
		/// </summary>
		private float m_yShift;

		/// <summary>
		/// Refresh canvas after the load.
		/// </summary>
		private bool m_refreshCanvas = false;

		/// <summary>
		/// Animation repeat for restart
		/// </summary>
		private int m_gridAnimationRepeat = 1;

		/// <summary>
		/// Int repesenation of the winner (1X or 2O)
		/// </summary>
		private int m_winner = -1;

		/// <summary>
		/// Is loaded and ready to use
		/// </summary>
		private bool m_loaded = false;

		/// <summary>
		/// Hisotry of the grid aplyed when restart is played.
		/// </summary>
		public List<GridState> _History = new List<GridState>();

		/// <summary>
		/// Dispath click on a grid 
		/// </summary>
		public Signal <int, int> CLICK_ON_GRID = new Signal <int, int>();

		public Signal <int> RESTART_GRID_PANEL_MOVE = new Signal<int>();

		/// <summary>
		/// Is this grid end?
		/// </summary>
		/// <returns>@true retrun if grid has loaded or not</returns>
		public bool _Ready { get { return m_loaded; } }

		/// <summary>
		/// List of tiles of this grid
		/// </summary>
		public List<TileView> _Grid { get { return m_Grid; } }

		/// <summary>
		/// Check with the rest of the script
		/// </summary>
		public bool _IsInPlace { get {
				return m_RecTransform.localPosition.x == 0;
			} }

		//CALLBACKS
		// Use this for initialization
		/// <summary>
		/// Unity Awake methods - initialized the pool:
		/// And must be awake all the time to true
		/// </summary>
		void Awake()
		{
			var instance = _Pool.GetInstance();
			_Pool.SetToPool(instance);
		}

		/// <summary>
		/// Unity Start methods - set the grid and play the animaiton:
		/// After animation is finished, the script can be inacivated
		/// </summary>
		void Start()
		{
			TryToInit();
			// Set and clear grid
			SetGrid(_Width, _Height);
			Log.Debug(UnityEngine.Screen.width + "x" + UnityEngine.Screen.height);
			// Set offsets
			var height = _RefSize.sizeDelta.y;

			if(_isTop)
			{
				m_yShift = -height;

				if(height - _PadingTopBottom > m_gridLayOutScript.cellSize.y * _Height)
				{
					m_yShift += (height - _PadingTopBottom - m_gridLayOutScript.cellSize.y * _Height);
				}
			}
			else
			{
				m_yShift -= height - _PadingTopBottom;
			}

			m_yShift = UnityEngine.Screen.width > UnityEngine.Screen.height ? -750 : m_yShift;
		}

		/// <summary>
		/// Set style grey for all tiles
		/// </summary>
		public void SetStyleGrey()
		{
			for(int i = 0; i < m_Grid.Count; i++)
			{
				var tileView = m_Grid[i];
				tileView.SetStyleGrey();
			}

			// For animation are played
			// At finished set
			m_winner = 0;
		}

		/// <summary>
		/// Set style normal for all tiles
		/// </summary>
		public void SetStyleNormal()
		{
			for(int i = 0; i < m_Grid.Count; i++)
			{
				var tileView = m_Grid[i];
				tileView.SetStyleNormal();
			}
		}

		/// <summary>
		/// Set style normal only on specific tile
		/// </summary>
		/// <param name="x">X position on the grid</param>
		/// <param name="y">Y position on the grid</param>
		public void SetStyleNormalOnGrid(int x, int y)
		{
			var tileView = m_Grid[x + y * _Width];
			tileView.SetStyleNormal();
		}

		/// <summary>
		/// Play the winning sound
		/// </summary>
		public void PlayWinSound()
		{
			if(2 < _GameSoundsSounds.Length)
				_GameSoundsSounds[2].Play();
		}

		/// <summary>
		/// Play the losing player sound
		/// </summary>
		public void PlayLoseSound()
		{
			if(3 < _GameSoundsSounds.Length)
				_GameSoundsSounds[3].Play();
		}

		/// <summary>
		/// PLay a draw sound
		/// </summary>
		public void PlayDrawSound()
		{
			if(4 < _GameSoundsSounds.Length)
				_GameSoundsSounds[4].Play();
		}

		/// <summary>
		/// Plays a generic position inserstion sound
		/// </summary>
		public void PlayAnimateClearSound()
		{
			if(5 < _GameSoundsSounds.Length)
				_GameSoundsSounds[5].Play();
		}

		/// <summary>
		/// Gets the tile view specific to a postion
		/// </summary>
		/// <returns>The tile view.</returns>
		/// <param name="x">The x coordinate index.</param>
		/// <param name="y">The y coordinate index.</param>
		public TileView GetTileView(int x, int y)
		{
			return m_Grid[x + y * _Width];
		}

		/// <summary>
		/// Sets the dimensions and initialized the grid.
		/// </summary>
		/// <param name="w">The width.</param>
		/// <param name="h">The height.</param>
		public void SetGrid(int w, int h)
		{
			_Width = w;
			_Height = h;
			m_refreshCanvas = true;
			m_loaded = false;
		}



		/// <summary>
		/// Loads the grid and handles caching
		/// </summary>
		public void LoadGrid()
		{
			Log.Debug("Load grid");
			Clear(true);

			// If match, no need to reinitialize:
			if(_Width != m_LastWidth || _Height != m_LastHeight || m_LastHeight == 0 || m_LastWidth == 0)
			{
				// Set size for grid.
				RefreshCanvas();
				var length = _Width * _Height;

				for(int i = 0; i < length; i++)
				{
					// Get and set callbacks
					var tile = _Pool.GetInstance();
					// Set parent object in the scene!
					tile.transform.SetParent(this.gameObject.transform);
					tile.transform.localScale = Vector3.one;
					tile.CLICK.AddListener(OnGridClick);
					// Position of the grid in the centre
					tile._X = i % _Width;
					tile._Y = i / _Width;
					tile.SetSize(m_gridLayOutScript.cellSize.x);
					// Add to the list
					m_Grid.Add(tile);
				}
			}

			// Save last state
			m_LastWidth = _Width;
			m_LastHeight = _Height;
			m_loaded = true;
		}

		/// <summary>
		/// Setups the history grid.
		/// </summary>
		public void SetupHistoryGrid()
		{
			m_loaded = false;

			if (m_gridAnimationRepeat >= 1)
			{
				var prevHistory = _History[m_gridAnimationRepeat - 1];

				foreach (TileState state in prevHistory._GridState)
				{
					var tile = m_Grid[state._X + state._Y * _Width];
					tile.SetType(state._Type, false);
					tile.CLICK.RemoveListener(OnGridClick);

					if (state._IsWining)
					{
						tile.SetStyleNormal();
					}
					else
					{
						tile.SetStyleGrey();
					}
				}

				ClearLines();

				if (prevHistory._WinLineStart != prevHistory._WinLineEnd && prevHistory._Winner > 0)
				{
					RenderLine(prevHistory._WinLineStart, prevHistory._WinLineEnd, prevHistory._Winner, false);
				}
			}

			if (m_gridAnimationRepeat <= 1)
			{
				m_Grid.ForEach(delegate(TileView x) {
					x.CLICK.RemoveListener(OnGridClick);
					TimeoutSingleton.Add(1.5f, delegate {
						x.SetType(Tile.EMPTY, true);
					});
				});

				// Wave sounds
				TimeoutSingleton.Add(1.2f, PlayAnimateClearSound);

				TimeoutSingleton.Add(1.5f, delegate {
					ClearLines();
					if (m_winner != 0)
					{
						_History.Clear();
					}
					m_winner = -1;
				});

				TimeoutSingleton.Add(2.0f, LoadGrid);
			}

			DecrementResetCount();
		}


		public void RestartGridMoved()
		{
			Log.Debug("Grid retart moved " + m_gridAnimationRepeat);
			RESTART_GRID_PANEL_MOVE.Dispatch(m_gridAnimationRepeat);
		}


		/// <summary>
		/// Decrements the reset count which serves as animation endless looper.
		/// </summary>
		public void DecrementResetCount()
		{
			if (_GridAnimator)
			{
				m_gridAnimationRepeat--;
				_GridAnimator.SetInteger("repeat", m_gridAnimationRepeat);
			}
		}


		/// <summary>
		/// Shows the line.
		/// </summary>
		/// <param name="xStart">X start.</param>
		/// <param name="yStart">Y start.</param>
		/// <param name="xGoal">X goal.</param>
		/// <param name="yGoal">Y goal.</param>
		/// <param name="type">Type.</param>
		/// <param name="animate">If set to <c>true</c> animate.</param>
		/// <param name="time">Time.</param>
		public void ShowLine(int xStart, int yStart, int xGoal, int yGoal, int type, bool animate = true, float time = 1f)
		{
			TileView start = m_Grid[xStart + yStart * _Width];
			TileView end = m_Grid[xGoal + yGoal * _Width];
			Vector3 circleShift = end._SpriteCircle.gameObject.transform.localPosition; // Move center of the line

			Vector3 startPosition = start.gameObject.transform.localPosition + circleShift;
			Vector3 endPosition = end.gameObject.transform.localPosition + circleShift;

			RenderLine(startPosition, endPosition, type, animate, time);
		}


		/// <summary>
		/// Main logic for line rendering.
		/// </summary>
		/// <returns>The line.</returns>
		/// <param name="startPosition">Start position.</param>
		/// <param name="endPosition">End position.</param>
		/// <param name="type">Type.</param>
		/// <param name="animate">If set to <c>true</c> animate.</param>
		private void RenderLine(Vector3 startPosition, Vector3 endPosition, int type, bool animate, float time = 1f)
		{
			m_shodedLineGoalPosition = endPosition;
			m_ShowedLine = animate;
			m_showedLineType = type;
			m_winner = type;

			// Clean start position (move it if is already animated)
			m_showedLineTime = 0;
			m_animationLineTime = time;
			Vector3 scale;
			LineGoaltRed.transform.localScale = scale = new Vector3(7.0f / _Width, 7.0f / _Width, 1.0f);
			LineStartRed.transform.localScale = scale;
			LineGoalBlue.transform.localScale = scale = new Vector3(7.0f / _Width, 7.0f / _Width, 1.0f);
			LineStartBlue.transform.localScale = scale;

			// Red line
			if (type == Tile.TYPE_CROSS)
			{
				var animator = Line2DRed.gameObject.GetComponent<Line2DRendererAnimator>();
				animator._Width = ScreenSizeHelper.GetWinnigLineWidth(_Width);
				Line2DRed.gameObject.SetActive(true);
				Line2DRed.points[0].pos = startPosition;
				Line2DRed.points[1].pos = animate ? startPosition : endPosition;
				LineStartRed.SetActive(true);
				LineGoaltRed.SetActive(true);
				LineStartRed.transform.localPosition = startPosition;
				LineGoaltRed.transform.localPosition = endPosition;
			}

			// Blue line
			if (type == Tile.TYPE_CIRCLE)
			{
				var animator = Line2DBlue.gameObject.GetComponent<Line2DRendererAnimator>();
				animator._Width = ScreenSizeHelper.GetWinnigLineWidth(_Width);
				Line2DBlue.gameObject.SetActive(true);
				Line2DBlue.points[0].pos = startPosition;
				Line2DBlue.points[1].pos = animate ? startPosition : endPosition;
				LineStartBlue.transform.localPosition = startPosition;
				LineGoalBlue.transform.localPosition = endPosition;
				LineStartBlue.SetActive(true);
				LineGoalBlue.SetActive(true);
			}
		}


		/// <summary>
		/// Canvases the refresh.
		/// </summary>
		private void RefreshCanvas()
		{
			var parentWidth = _RefSize.sizeDelta.x;
			var parentHeight = _RefSize.sizeDelta.y;
			var width = parentWidth - _PadingLeftRight - _PadingLeftRight;
			var height = parentHeight - _PadingTopBottom;
			var wSize = width / _Width;
			var hSize = height / _Height;
			m_gridLayOutScript.cellSize = new Vector2(Math.Min(wSize, hSize), Math.Min(wSize, hSize));
			m_RecTransform.sizeDelta = new Vector2(m_gridLayOutScript.cellSize.x * _Width, m_gridLayOutScript.cellSize.y * _Height);
			m_RecTransform.anchoredPosition = new Vector2(((parentWidth - (m_RecTransform.sizeDelta.x)) / 2), m_yShift);
		}

		/// <summary>
		/// Setups the animation.
		/// </summary>
		private void Animate()
		{
			if (string.IsNullOrEmpty(_AnimationTrihgger))
			{
				SetAnimation(GridAnimationType.StartFromRight, 1);
			}

			// Restart mode
			if (_AnimationTrihgger == "reset" && m_gridAnimationRepeat == 0)
			{
				SetupHistoryGrid();
			}
			// Animate using unity
			else if (_GridAnimator)
			{
				_GridAnimator.SetTrigger(_AnimationTrihgger);
			}
			else
			{
				LoadGrid();
			}
		}

		/// <summary>
		/// Sets the animation.
		/// </summary>
		/// <param name="anim">Anim.</param>
		/// <param name="repeat">Repeat.</param>
		public void SetAnimation(GridAnimationType anim, int repeat = 1)
		{
			switch (anim)
			{
				case GridAnimationType.RefreshToLeft:
				_AnimationTrihgger = "away";
				break;
				case GridAnimationType.RestartToRight:
				_AnimationTrihgger = "reset";
				break;
				default:
				_AnimationTrihgger = "drop";
				break;
			}

			m_gridAnimationRepeat = repeat;
		}

		/// <summary>
		/// Event on click callback of the tiles
		/// </summary>
		/// <param name="tile">Tile.</param>
		private void OnGridClick(TileView tile)
		{
			CLICK_ON_GRID.Dispatch(tile._X, tile._Y);
		}

		void Update()
		{
			if(m_refreshCanvas)
			{
				RefreshCanvas();
				Animate();
				m_refreshCanvas = false;
			}

			// Animates the red and blue grid lines
			if(m_ShowedLine)
			{
				m_showedLineTime += (0.02f / m_animationLineTime) + m_showedLineTime / (15.0f * m_animationLineTime);

				if(m_showedLineType == Tile.TYPE_CROSS)
				{
					Line2DRed.points[1].pos = Vector2.Lerp(Line2DRed.points[0].pos, m_shodedLineGoalPosition, m_showedLineTime);

					if(Vector2.Distance(Line2DRed.points[1].pos, m_shodedLineGoalPosition) < 0.1f)
					{
						m_ShowedLine = false;
					}
				}

				if(m_showedLineType == Tile.TYPE_CIRCLE)
				{
					Line2DBlue.points[1].pos = Vector2.Lerp(Line2DBlue.points[0].pos, m_shodedLineGoalPosition, m_showedLineTime);

					if(Vector2.Distance(Line2DBlue.points[1].pos, m_shodedLineGoalPosition) < 0.1f)
					{
						m_ShowedLine = false;
					}
				}
			}
		}

		/// <summary>
		/// Sets the type.
		/// </summary>
		/// <param name="x">The x coordinate.</param>
		/// <param name="y">The y coordinate.</param>
		/// <param name="type">Type.</param>
		/// <param name="animatate">If set to <c>true</c> animatate.</param>
		public void SetType(int x, int y, int type, bool animatate = true)
		{
			var tile = m_Grid[x + y * _Width];
			tile.SetType(type, animatate);

			// Play symbol sound
			if (type != Tile.EMPTY && _GameSoundsSounds.Any())
			{
				_GameSoundsSounds[type - 1].Play();
			}
		}

		/// <summary>
		/// Clears the grid in the scene.
		/// </summary>
		public void Clear(bool saveHistory = true)
		{
			List<TileState> gridState = new List<TileState>();

			// Clean all objects
			for (int i = 0; i < m_Grid.Count; i++)
			{
				gridState.Add(new TileState
				{
					_X = m_Grid[i]._X,
					_Y = m_Grid[i]._Y,
					_Type = m_Grid[i]._Type,
					_IsWining = !m_Grid[i].IsGrey()
				});

				_Pool.SetToPool(m_Grid[i]);
			}

			// Save history
			if (gridState.Any() && saveHistory)
			{
				var history = new GridState
				{
					_Winner = m_winner,
					_GridState = gridState,
					_WinLineStart = m_showedLineType == Tile.TYPE_CROSS ? Line2DRed.points[0].pos : Line2DBlue.points[0].pos,
					_WinLineEnd = m_showedLineType == Tile.TYPE_CROSS ? Line2DRed.points[1].pos : Line2DBlue.points[1].pos
				};

				if (m_winner >= 0)
				{
					_History.Add(history);
				}
			}

			m_Grid.Clear();
			m_LastWidth = 0;
			m_LastHeight = 0;

			// Clear the line between the circles
			ClearLines();

			m_winner = -1;
		}

		/// <summary>
		/// Clears the lines.
		/// </summary>
		public void ClearLines()
		{
			Line2DRed.gameObject.SetActive(false);
			Line2DBlue.gameObject.SetActive(false);
			Line2DRed.points[0].pos = Vector3.zero;
			Line2DRed.points[1].pos = Vector3.zero;
			Line2DBlue.points[0].pos = Vector3.zero;
			Line2DBlue.points[1].pos = Vector3.zero;

			if(Application.isPlaying)
			{
				Line2DRed.Init();
				Line2DRed.Init2();
				Line2DBlue.Init();
				Line2DBlue.Init2();
				Line2DRed.Apply2();
				Line2DBlue.Apply2();
			}

			m_ShowedLine = false;
			LineStartRed.SetActive(false);
			LineGoaltRed.SetActive(false);
			LineStartBlue.SetActive(false);
			LineGoalBlue.SetActive(false);
		}

		/// <summary>
		/// Unity method triggered on enable
		/// </summary>
		void OnEnable()
		{
			TryToInit();
		}

		/// <summary>
		/// Dispatch method animation call is ended.
		/// </summary>
		public void AnimationFinished()
		{
			// Debuger:
			Debug.Log("PrintFloat is called with a value of ");
		}

		/// <summary>
		/// Setups the grid manualy
		/// </summary>
		public void SetupGrid()
		{
			RefreshCanvas();
			SetGrid(_Width, _Height);
		}

		#region Help to initialized objects

		/// <summary>
		/// Tries to init global variables.
		/// </summary>
		private void TryToInit()
		{
			if (m_Inicialized == null)
			{
				m_Inicialized = new Color();
				m_Grid = new List<TileView>();
				m_gridLayOutScript = GetComponent<GridLayoutGroup> ();
                m_RecTransform = GetComponent<RectTransform>();
			}
		}
		#endregion
	}
}
