/*
 * Drives the Inspector boost's visuals. Play grows the effect from zero scale, plays its sound,
 * and sends one reusable particle trail along a curve into the grid's bottom-left corner, after
 * which the trail circles the grid corners. AffectTiles gives each tile passed in its own trail
 * looping around that tile's corners, replacing the trails from the previous call. Disabling the
 * effect shrinks it and destroys the grid trail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.External_Assets.Utils;
using Assets.Scripts.src.game;
using Assets.Scripts.src.game.view;
using Assets.NordeDor.Unity.Framework;
using Assets.NordeDor.Unity.Framework.MonoBehaviours;
using Assets.NordeDor.Unity.Framework.UI;
using Assets.NordeDor.Unity.Framework.UI.ParticleEffects;
using Assets.DORDELIX;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.src.app.ui.Boosts
{
    public class InspectorEffect : BoostEffect
    {
        private ParticlesTrailEffectScript m_InspectorHighlightParticles;

        /// <summary>
        /// Per-tile trails from the last AffectTiles call, destroyed at the start of the next call.
        /// </summary>
        private readonly List<ParticlesTrailEffectScript> m_InspectorHelpHighlightParticles = new List<ParticlesTrailEffectScript>();

        /// <summary>
        /// Index 0 plays by default and index 1 when the options' _Player flag is set, so two
        /// entries are needed.
        /// </summary>
        public SoundEffect[] _TileSounds;

        public override void Play()
        {
            _EffectTranform.transform.localScale = Vector3.zero;
            _EffectTranform.transform.DOScale(Vector3.one, 0.8f);
            PlaySound();
            InspectorActivatedParticles();
        }

        private void InspectorActivatedParticles()
        {
            m_InspectorHighlightParticles = m_InspectorHighlightParticles ?? EffectLayer.Instance.PointsMovePathParticles();
            // Stopping the reused trail and killing its tweens first lets a repeated Play restart
            // the path from the new start point instead of mixing with an unfinished one.
            m_InspectorHighlightParticles.Stop();
            m_InspectorHighlightParticles.transform.DOKill(false);

            m_InspectorHighlightParticles.transform.position = _Options != null ? _Options._StartPosition : _EffectTranform.transform.position;
            m_InspectorHighlightParticles.Play();
            m_InspectorHighlightParticles.EnableBaseTrail(false)
                                         .SetRenderOrder(19)
                                         .NoiseTrailEmmision(5);

            Vector3[] gridCornerPoints = new Vector3[4];
            // GetWorldCorners fills the corners clockwise from the bottom-left: [0] bottom-left,
            // [1] top-left, [2] top-right, [3] bottom-right.
            InGameCore.Instace._GridSpaceView.GetComponent<RectTransform>().GetWorldCorners(gridCornerPoints);

            // This is the horizontal gap between the trail and the grid's left edge. When the
            // trail starts right of that edge, corner 0 plus this gap puts the first path point
            // directly under the trail, 10 units below the grid.
            float dif = Mathf.Abs(gridCornerPoints[0].x - m_InspectorHighlightParticles.transform.position.x);
            PointsMove move = m_InspectorHighlightParticles.GetComponent<PointsMove>();
            
            foreach (Vector3 point in gridCornerPoints)
            {
                move.AddPosition(point);
            }

            // Six points: that start point, then five curve points leading into corner 0.
            // Array.Copy needs CurvePointsBetween to return at least five points.
            Vector3[] allPositions = new Vector3[gridCornerPoints.Length + 2];
            allPositions[0] = gridCornerPoints[0] + new Vector3(dif, -10f);
            Array.Copy(MathHelper.CurvePointsBetween(gridCornerPoints[0] + new Vector3(dif * 0.8f, -10f), gridCornerPoints[0], new Vector2(5f, 25f), 3), 0, allPositions, 1, 5);
            m_InspectorHighlightParticles.transform.DOPath(allPositions, 2f, pathType: PathType.CatmullRom, pathMode: PathMode.Ignore, resolution: 5)
                                         .SetEase(Ease.Linear) 
                                         .OnComplete(() =>
                                                     {
                                                         // After the 2 s approach, the trail circles the
                                                         // corners at 100 times the canvas y scale (50 at a
                                                         // scale of 0.5), starting out facing up the left
                                                         // edge.
                                                         move._Speed = 100f * ScreenSizeHelper.GetCanvasScale().y;
                                                         m_InspectorHighlightParticles.SetLookingDirection(gridCornerPoints[1] - gridCornerPoints[0]);
                                                         move.Reset();
                                                         // Clearing the listeners first stops repeated Play
                                                         // calls from stacking direction handlers on the
                                                         // reused trail.
                                                         move.DIRECTION_CHANGE.RemoveAllListeners();
                                                         move.DIRECTION_CHANGE.AddListener((x) =>
                                                                                           {
                                                                                               m_InspectorHighlightParticles.SetLookingDirection(x);
                                                                                           });
                                                     });
        }

        public override void AffectTiles(List<TileView> tiles)
        {
            ClearHelpParticles();

            // The old trails are cleared before this check, so passing null or an empty list
            // simply removes the current highlights.
            if (tiles == null || !tiles.Any())
            {
                return;
            }

            _TileSounds[_Options != null && _Options._Player ? 1 : 0].Play();

            foreach (TileView tileView in tiles)
            {
                ParticlesTrailEffectScript particlesTrail = EffectLayer.Instance.PointsMovePathParticles();
                particlesTrail.Stop();
                Vector3[] tileCorners = new Vector3[4];
                tileView.GetComponent<RectTransform>().GetWorldCorners(tileCorners);

                PointsMove move = particlesTrail.GetComponent<PointsMove>();

                foreach (Vector3 point in tileCorners)
                {
                    move.AddPosition(point);
                }

                // Speed, size and length are multiplied by the canvas y scale, so size 8 becomes 4
                // at a scale of 0.5. Render order 20 draws these trails above the grid trail's 19.
                move._Speed = 250f * ScreenSizeHelper.GetCanvasScale().y;
                move.Reset();
                particlesTrail.AdjustSize(8 * ScreenSizeHelper.GetCanvasScale().y);
                particlesTrail.AdjustLenght(2 * ScreenSizeHelper.GetCanvasScale().y);
                particlesTrail.SetRenderOrder(20);
                particlesTrail.Play();
                particlesTrail.EnableNoiseTrail(false);
                if (_Options != null)
                {
                    particlesTrail.SetColor(_Options._Color);
                }

                m_InspectorHelpHighlightParticles.Add(particlesTrail);
            }
        }

        private void ClearHelpParticles()
        {
            if (m_InspectorHelpHighlightParticles != null && m_InspectorHelpHighlightParticles.Any())
            {
                m_InspectorHelpHighlightParticles.ForEach(x =>
                                                      {
                                                          Destroy(x.gameObject);
                                                      });
                m_InspectorHelpHighlightParticles.Clear();
            }
        }

        /// <summary>
        /// Destroying the grid trail and setting it to null makes the ?? in
        /// InspectorActivatedParticles build a fresh one on the next Play.
        /// </summary>
        protected void OnDisable()
        {
            _EffectTranform.transform.localScale = Vector3.zero;

            if (m_InspectorHighlightParticles != null)
            {
                Destroy(m_InspectorHighlightParticles.gameObject);
                m_InspectorHighlightParticles = null;
            }
        }
    }

    public class InspectorHint
    {
        public bool _PlayerTurnHint;
        public List<Assets.Scripts.src.game.ai.Position> _PossibleWinningPos;
    }
}
