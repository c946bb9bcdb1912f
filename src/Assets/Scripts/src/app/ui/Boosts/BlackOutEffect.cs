/*
 * A boost effect that plays a sprite-sheet burst and pulls the affected tiles into it. Play plays
 * the sound, scales the effect transform up and starts its sprite sheet after 0.2s, then shrinks
 * it away after 2s. AffectTiles waits 0.3s, then makes each tile's graphic spin and circle inward
 * toward this object's position while it shrinks over 1.2s. When the pull ends, the tile's type on
 * the grid is cleared and the graphic's transform is restored.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Assets.Main.src.app.utils.timeoutManager;
using Assets.Scripts.src.game;
using Assets.Scripts.src.game.view;
using Assets.NordeDor.Unity.Framework.UI;

namespace Assets.Scripts.src.app.ui.Boosts
{
    public class BlackOutEffect : BoostEffect
    {
        public override void Play()
        {
            PlaySound();
            // Both timeouts are scheduled in the same call, so the burst is visible from about
            // 0.2s to 2s after Play.
            TimeoutSingleton.Add(
                0.2f,
                () =>
                {
                    _EffectTranform.transform.DOScale(Vector3.one, 0.25f);
                    _EffectTranform.GetComponent<SpriteSheet>().GotoAndPlay(0);

                }, 0);
            TimeoutSingleton.Add(
                2f,
                () =>
                    {
                        _EffectTranform.transform.DOScale(Vector3.zero, 0.15f);

                    }
                , 0);
        }

        public override void AffectTiles(List<TileView> tiles)
        {
            foreach (var tile in tiles)
            {
                // The graphic that gets animated belongs to the grid's own tile view, looked up by
                // the tile's X and Y.
                var animationTile = InGameCore.Instace._GridSpaceView.GetTileView(tile._X, tile._Y);
                TimeoutSingleton.Add(
                    0.3f,
                    () =>
                        {
                            var graphic = animationTile.GetGraphic();
                            var pos = graphic.transform.position;
                            var scale = graphic.transform.localScale;
                            var rotation = graphic.gameObject.AddComponent<ScaleComponent>();
                            var circleComponent = graphic.gameObject.AddComponent<CirclingComponent>();

                            rotation.animateRotation = true;
                            rotation._rotationSpeed = 0.5f;
                            var diff = transform.position - pos;
                            // This is the angle from the tile to the effect in degrees. An effect
                            // directly to the right of the tile gives 0, and one directly above
                            // gives 90.
                            float angle = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;

                            circleComponent._Baskwards = true;
                            circleComponent._rotationSpeed = 9;
                            // The starting radius equals the current distance, so the circling
                            // begins where the tile already sits.
                            circleComponent._Radius = Vector3.Distance(transform.position, pos);
                            circleComponent.SetAngleOffset(angle);
                            circleComponent.SetTargert(transform);

                            graphic.transform.DOScale(Vector3.zero, 1.2f);

                            // The radius is tweened to 0 over 1.2s, the same time as the
                            // scale-down, so the graphic reaches the centre just as it vanishes.
                            DOTween.To(() => circleComponent._Radius, x => circleComponent._Radius = x, 0, 1.2f).OnComplete(
                                () =>
                                    {
                                        // The tile is set to TYPE_NONE only once the pull
                                        // completes. The temporary components are then removed and
                                        // the graphic's position, scale and rotation are restored
                                        // so the view can show later tiles normally.
                                        InGameCore.Instace._GridSpaceView.SetType(animationTile._X, animationTile._Y, Tile.TYPE_NONE, false);
                                        Destroy(rotation);
                                        Destroy(circleComponent);
                                        graphic.transform.position = pos;
                                        graphic.transform.localScale = scale;
                                        graphic.transform.localEulerAngles = Vector3.zero;
                                    });

                        }, 0);
            }
        }
    }
}
