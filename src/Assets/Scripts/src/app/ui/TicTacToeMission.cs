/*
 * Drives one mission screen of the tic-tac-toe level map. It reads the mission's level definitions
 * from GameSettings and its progress from the shared GameModel state, both matched by _MisionId.
 * OnEnable either shows the locked panel or fades in the background once every level is complete,
 * then sets _Redraw so the next Update rebuilds the constellation line through the level
 * positions. Clicking an unlocked level, or finishing the animated line to one, stores a play
 * setup in the game state and forwards it to an optional callback receiver. Scroll hooks hide the
 * particle effect and later place it on the furthest unlocked level.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Assets.NordeDor.Unity.Framework.MonoBehaviours;
using Assets.NordeDor.Unity.Framework.GameModels;
using Assets.Scripts.src.game.def;
using Assets.Scripts.src.app.model;
using DG.Tweening;
using UnityEngine.UI;
using Assets.NordeDor.Unity.Framework;

namespace Assets.Scripts.src.app.ui
{
    public class TicTacToeMission : Assets.NordeDor.Unity.Framework.MonoBehaviours.MonoMission<Assets.Scripts.src.game.def.LevelDefVO>
    {
        public ConstelationRenderer _ConstelatonRenderer;
        /// <summary>
        /// Set by Start and OnEnable and cleared by Update after one rebuild, so line setup runs
        /// once per state change rather than every frame.
        /// </summary>
        public bool _Redraw = false;
        /// <summary>
        /// When true, the segment to an unlocked but unfinished level is animated and its
        /// completion triggers LevelClick; when false that segment is drawn at once like a
        /// completed one.
        /// </summary>
        public bool _AnimateLine;

        public Text _Title;
        public Image _Background;
        public GameObject _LockedPanel;
        public GameObject _MissionPanel;

        public bool _Completed = false;
        public bool _Locked = false;

        public Transform _CallBackHolder;
        public string _CallbackMethod;

        public override List<LevelDefVO> GetLevelDefinitions()
        {
            // First throws if no mission key matches _MisionId, so every mission id used here must
            // exist in GameSettings.
            return GameSettings._TicTacToeMissionLevels.First(x => x.Key._ID == _MisionId).Value;
        }

        public void RotateBackground(Vector3 scale)
        {
            _MissionPanel.transform.localEulerAngles = scale;
        }

        public Vector3 GetRotateBackground()
        {
            return _MissionPanel.transform.localEulerAngles;
        }

        public void ScaleBackground(Vector3 scale)
        {
            _MissionPanel.transform.localScale = scale;
        }

        public Vector3 GetScaleBackground()
        {
            return _MissionPanel.transform.localScale;
        }

        public override void LevelClick(MonoLevel<LevelDefVO> tableLevel)
        {
            if (tableLevel._Level._IsLocked)
                return;

            Log.Debug("Level " + tableLevel._Id + " Clicked");
            // The setup is stored in the shared game state before the callback fires, so a
            // receiver can read it either from the message argument or from the game state.
            GameModel.Instance._GameState._TicTacToeGameState._PlayLevel = new TicTacToeGameLevelSetup()
            {
                _AiPlay = true,
                _Mission = _MisionId,
                _LevelDefinition = tableLevel._LevelDefinition,
                _Position = tableLevel.transform.localPosition
            };
            if (_CallBackHolder != null && !string.IsNullOrEmpty(_CallbackMethod)) {
                Log.Debug("Send callback");
                // DontRequireReceiver lets the holder lack the named method without Unity
                // reporting an error.
                _CallBackHolder.SendMessage(_CallbackMethod, GameModel.Instance._GameState._TicTacToeGameState._PlayLevel, SendMessageOptions.DontRequireReceiver);
            }
        }

        public override int GetLevelsInMission()
        {
            return GameSettings._TicTacToeMissionLevels.First(x => x.Key._ID == _MisionId).Value.Count;
        }

        public override Mission GetMissionData()
        {
            return GameModel.Instance._GameState._TicTacToeGameState._MissionStats.First(x => x._ID == _MisionId);
        }

        public override bool IsLocked()
        {
            return GetMissionData()._IsLocked;
        }

        void Start()
        {
            base.Start();
            
            _Completed = GetMissionData()._Levels.All(x => x._Completed);
            _Redraw = true;
        }
        
        public void OnEnable()
        {
            _Locked = GetMissionData()._IsLocked;
            var mission = GetMissionData();

            _Title.text = GetMissionData()._MissionTitle;

            if (_Locked)
            {
                _LockedPanel.Activate();
                // A zero duration applies 0.03 alpha immediately, leaving the background artwork
                // almost hidden.
                _Background.DOFade(0.03f, 0f);
                Log.Debug("Mission " + mission._ID + " Locked Activated");
                _Levels.ForEach(x =>
                {
                    Destroy(x.gameObject);
                });
                // The destroyed level objects are replaced with an empty list so later code does
                // not touch destroyed instances.
                _Levels = new List<MonoLevel<LevelDefVO>>();
                _Redraw = true;
            }
            else
            {
                _LockedPanel.Deactivate();
                Log.Debug("Mission " + mission._ID + " Locked DeActivated");

                // Integer division gives 1 only when all levels are completed: 5 of 5 gives 1,
                // while 3 of 5 gives 0 and dims the background.
                var compleatCount = GetMissionData()._Levels.Count(x => x._Completed) / GetLevelsInMission();
                if (compleatCount == 1)
                {
                    // A mission already marked complete snaps to full opacity; one that has only
                    // now become complete fades in over 2.5 seconds.
                    _Background.DOFade(1f, _Completed ? 0 : 2.5f);
                    _Completed = true;
                }
                else
                {
                    _Background.DOFade(0.03f, 0f);
                    _Completed = false;
                }

                LevelsChanged();

                _Redraw = true;
            }
        }

        public void OnScrollStart()
        {
            _ConstelatonRenderer.ParticlesActive(false);
        }
        public void OnScrollDisplay()
        {

            if (_Locked || _Completed)
                return;

            var lastLevel = GetMissionData()._Levels.LastOrDefault(x => !x._IsLocked);

            // Level IDs are 1-based while _LevelPositions is 0-based, so level ID 3 maps to index
            // 2; with no unlocked level the first level's position is used.
            _ConstelatonRenderer.SetParticlesPorsition(_LevelPositions[((lastLevel == null) ? GetMissionData()._Levels.First().ID : lastLevel.ID) - 1].position);

            DisplayParticlesReneder();
        }


        public void DisplayParticlesReneder()
        {

            _ConstelatonRenderer.ParticlesActive(!_Locked && !_Completed);
        }

        void LevelsChanged()
        {
            var compleatCount = GetMissionData()._Levels.Count(x => x._Completed);


            // Only sets completion and never clears it; clearing happens in OnEnable.
            if (compleatCount == GetLevelsInMission())
            {
                _Background.DOFade(1f, _Completed ? 0 : 2.5f);
                _Completed = true;
            }

            ReloadLevelStats();
        }

        

        void Update()
        {
            if (_Redraw)
            {
                SetupLines(GetMissionData()._Levels);
                _Redraw = false;
            }
        }

        void SetupLines(List<Level> levels)
        {
            foreach (var level in levels)
            {
               
                // The first level only sets the line's start and is never drawn as a segment, even
                // when completed.
                if (level.ID == 1)
                {
                    // first level
                    _ConstelatonRenderer.SetStart(_LevelPositions[level.ID - 1]);
                    continue;
                }

                // Locked levels match neither branch and add nothing, so the line ends at the last
                // reachable level.
                if (level._Completed || (!level._IsLocked && !_AnimateLine))
                {
                    // Intermediate stops are added before the level position so the line bends
                    // through them in order.
                    if (_LevelPositions[level.ID - 1].GetComponent<ConstelationLevelPosition>()._HasPathStops)
                    {
                        foreach (var pos in _LevelPositions[level.ID - 1].GetComponent<ConstelationLevelPosition>()._StopsOnPath)
                        {
                            _ConstelatonRenderer.AddPoint(pos);
                        }
                    }

                    _ConstelatonRenderer.AddPoint(_LevelPositions[level.ID - 1]);

                    _ConstelatonRenderer.SetParticlesPorsition(_LevelPositions[level.ID - 1].transform.position);
                    continue;
                }

                if (!level._IsLocked && _AnimateLine)
                {
                    
                    var levelIndex = level.ID - 1;


                    if (_LevelPositions[levelIndex].GetComponent<ConstelationLevelPosition>()._HasPathStops)
                    {
                        foreach (var pos in _LevelPositions[levelIndex].GetComponent<ConstelationLevelPosition>()._StopsOnPath)
                        {
                            _ConstelatonRenderer.AnimateLine(pos);
                        }
                    }

                    _ConstelatonRenderer.AnimateLine(_LevelPositions[levelIndex])
                        .OnCompleteAnimation(() =>
                        {
                            // levelIndex is declared inside the loop, so each callback clicks the
                            // level whose segment finished; this relies on _Levels having the same
                            // order as the level IDs.
                            LevelClick(_Levels[levelIndex]);
                        });
                    continue;
                }
            }
        }
	}
}
