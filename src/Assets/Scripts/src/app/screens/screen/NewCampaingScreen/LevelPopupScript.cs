/*
 * Shows a level-detail popup and starts the chosen level. SetDefinitions fills the text fields and
 * the symbols-to-win panel from a level definition, and SetStars and SetWins fill in progress.
 * Display scales the popup in from near zero, overshooting to 1.1 before settling at 1, and sets
 * _Visible only when that tween ends; Close runs the reverse. PlayLevel reads the level to play
 * from the game model rather than from _LevelDef, fades to the campaign grid screen with that
 * level's settings and hides the popup at once.
 */
using Assets;
using Assets.Scripts.src.app.model;
using Assets.Scripts.src.app.ui;
using Assets.Scripts.src.game;
using Assets.Scripts.src.game.def;
using Assets.NordeDor.Unity.Framework;
using Assets.NordeDor.Unity.Framework.MonoBehaviours;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using DG.Tweening;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.src.app.screens.screen.NewCampaingScreen
{
    public class LevelPopupScript : MonoBehaviour
    {
        public Text _Size;
        public Text _Win;
        public Text _Reward;
        public Text _Dificulty;
        public Text _LevelNumber;
        public SymbolsToWinPanelScript _SymbolsToWin;
        public Image[] _Stars;
        public LevelDefVO _LevelDef;

        public int _Mission;

        public bool _Visible;

        public void SetDefinitions(int levelnumber, LevelDefVO def)
        {
            _LevelNumber.text = levelnumber.ToString();
            _LevelDef = def;
            _Dificulty.text = ScriptLocalization.Get(_LevelDef._Caption);
            _Reward.text = _LevelDef._RewardForWin.ToString();
            _Size.text = _LevelDef._BoardDimension.X() + "x" + _LevelDef._BoardDimension.Y();

            // The symbols-to-win panel always shows circle tiles at a fixed 60x60 size, whatever
            // the level.
            _SymbolsToWin.SetSymbolsToWin(_LevelDef._SymbolsToWin, Tile.TYPE_CIRCLE, new Vector2(60f, 60f));
        }

        public void SetStars(int stars)
        {
            for (var i = 0; i < _Stars.Length; i++)
            {
                // Stars up to the given count are fully opaque and the rest drop to 0.2 alpha;
                // with three images and stars = 2 the alphas are 1, 1, 0.2. A zero duration
                // applies the fade immediately.
                _Stars[i].DOFade(i + 1 <= stars ? 1.0f : 0.2f, 0.0f);
            }
        }

        public void SetWins(int winReq, bool completed)
        {
            // Only two states are shown, none or all; winReq 3 gives "0/3" when not completed and
            // "3/3" when completed.
            _Win.text = (completed ? winReq : 0) + "/" + winReq;
        }

        public void Display()
        {
            // The popup counts as hidden only while its scale is near zero, so calling Display
            // while it is open or still growing does nothing.
            if (gameObject.transform.localScale.x < 0.01F)
            {
                var soundEffect = GetComponent<SoundEffect>();
                if (soundEffect)
                {
                    soundEffect.Play();
                }
                gameObject.transform.DOScale(new Vector3(1.1f, 1.1f), 0.5f).OnComplete(
                () =>
                    {
                        gameObject.transform.DOScale(new Vector3(1, 1), 0.1f);
                        // _Visible turns true only after the overshoot has finished, not when the
                        // popup starts growing.
                        _Visible = true;
                    });
            }
        }
        public void Display(Vector3 localPosition)
        {
            if (gameObject.transform.localScale.x < 0.01F)
            {
                // The popup starts at the given offset and slides to its parent's origin over 0.6s
                // while it scales in. Unlike the other Display overload, this one plays no sound.
                transform.localPosition = localPosition;
                transform.DOLocalMove(Vector3.zero, 0.6f);
                gameObject.transform.DOScale(new Vector3(1.1f, 1.1f), 0.5f).OnComplete(
                () =>
                {
                    gameObject.transform.DOScale(new Vector3(1, 1), 0.1f);
                    _Visible = true;
                });
            }
        }
        public void PlayLevel()
        {
            var level = GameModel.Instance._GameState._TicTacToeGameState._PlayLevel;
            // Every setting passed to the campaign grid screen comes from the model's current play
            // level, so that level must already be set before this runs.
            ScreenHolder.Instance.FadeScreen(ScreenIds.CampaignGridScreen, level._LevelDefinition._BoardDimension, level._LevelDefinition._SymbolsToWin, level._LevelDefinition._Difficulty, level._LevelDefinition._RewardForWin, null, level._LevelDefinition._ChanceToHumanStart, level._LevelDefinition._RotateChange, CampaignType.New);
            MainContext.Instance.GoogleAnalyticsV4.LogEvent("Level Play", "Level " + GameModel.Instance._GameState._TicTacToeGameState._PlayLevel.GetLevelNumber(), "Play level", 0L);
            // Setting the scale straight to zero lets a later Display pass its near-zero check
            // again.
            gameObject.transform.localScale = Vector3.zero;
        }

        public void Close()
        {
            gameObject.transform.DOScale(new Vector3(1.1f, 1.1f), 0.1f).OnComplete(
            () =>
            {
                gameObject.transform.DOScale(new Vector3(0, 0), 0.5f);
                // _Visible is cleared when the shrink begins, not when it ends, and Display cannot
                // reopen the popup until the scale falls below 0.01.
                _Visible = false;
            });
        }
    }
}
