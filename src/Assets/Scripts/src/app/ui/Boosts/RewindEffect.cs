/*
 * Shows the Rewind boost by playing its sound, opening the effect's vertical scale 0.2 s later and
 * closing it at 0.8 s, each change taking 0.15 s. Applies the boost by setting each given tile to
 * Tile.TYPE_NONE on the game grid.
 */
using System.Collections.Generic;
using Assets.Main.src.app.utils.timeoutManager;
using Assets.Scripts.src.game;
using Assets.Scripts.src.game.view;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.src.app.ui.Boosts
{
    public class RewindEffect : BoostEffect
    {
        public override void Play()
        {
            PlaySound();
            TimeoutSingleton.Add(0.2f,
                                 () =>
                                 {
                                     _EffectTranform.transform.DOScaleY(1f, 0.15f);
                                 });
            TimeoutSingleton.Add(0.8f,
                                 () =>
                                 {
                                     _EffectTranform.transform.DOScaleY(0f, 0.15f);
                                 });
        }

        public override void AffectTiles(List<TileView> tiles)
        {
            foreach (var tileView in tiles)
            {
                InGameCore.Instace._GridSpaceView.SetType(tileView._X, tileView._Y, Tile.TYPE_NONE, true); 
            }
        }
    }
}
