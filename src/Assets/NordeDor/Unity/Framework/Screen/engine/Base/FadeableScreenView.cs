/*
 * Puts a full-screen image over a screen view and fades it. On Init the overlay starts opaque and
 * fades out. Before a switch it fades in and then asks ScreenHolder to show the next screen. Only
 * the alpha of the color from GetGameColor changes between the two fades.
 */
using Assets.Main.src.app.components;
using Assets.External_Assets.Utils;
using Assets.NordeDor.Unity.Framework.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.NordeDor.Unity.Framework.Screen.engine.Base
{
    public class FadeableScreenView : ScreenView
    {
        /// <summary>
        /// The overlay is enabled for each fade and disabled again only when the fade-out
        /// completes.
        /// </summary>
        public Image _FadeInBlack;


        public override void Init(params object[] initParams)
        {
            // FadeInit runs before base.Init, so the overlay is already opaque and tweening by the
            // time the init signal is dispatched.
            FadeInit();
            base.Init(initParams);
        }

        protected void FadeInit()
        {
            _FadeInBlack.enabled= true;
            _FadeInBlack.color = GetCurrentGameColor();
            // Alpha goes from 1 to 0 over 0.4 s, and FadeInComplete then disables the image so it
            // stops covering the screen.
            _FadeInBlack.DOFade(0f, 0.4f).SetEase(Ease.OutSine).OnComplete(FadeInComplete);
        }


        protected void FadeScreen(string screen, params object[] initParams)
        {
            EffectLayer.Instance.ParticleChanceScreen();
            _FadeInBlack.enabled = true;
            // The overlay starts transparent so the 0.2 s tween fades it in. The screen switch
            // waits for OnComplete, so the old screen is fully covered when the next one is shown.
            _FadeInBlack.color = GetCurrentGameColor(0f);
            _FadeInBlack.DOFade(1f, 0.2f)
                        .SetEase(Ease.OutSine)
                        .OnComplete(() => { ScreenHolder.Instance.ShowScreen(screen, initParams); });
        }

        protected void FadeScreen(ScreenItem screen, params object[] initParams)
        {
            EffectLayer.Instance.ParticleChanceScreen();
            _FadeInBlack.enabled = true;
            _FadeInBlack.color = GetCurrentGameColor(0f);
            _FadeInBlack.DOFade(1f, 0.2f)
                        .SetEase(Ease.OutSine)
                        .OnComplete(() => { ScreenHolder.Instance.ShowScreen(screen, initParams); });
            
        }


        protected void FadeInComplete()
        {
            _FadeInBlack.enabled = false;
        }


        public static Color GetCurrentGameColor(float alfa = 1f)
        {
            // Passes game id 0 to GetGameColor on every call.
            return GetGameColor(0, alfa);
        }

        public static Color GetGameColor(int gameId, float alfa = 1f)
        {
            switch (gameId)
            {
                // In the two listed cases the parsed hex color has its alpha replaced by alfa.
                case (int) GameIds.StockRace:
                {
                    var color = ColorHelper.HexToColor("#051700");
                    color.a = alfa;
                    return color;
                }
                    case (int) GameIds.FXRace:
                {
                    var color = ColorHelper.HexToColor("#051700");
                    color.a = alfa;
                    return color;
                }
                    default:
                    return ColorHelper.HexToColor("#A7967D");
                }
        }

    }
}
