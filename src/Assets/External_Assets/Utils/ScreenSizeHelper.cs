/*
 * Scales sizes from a fixed 540x960 reference layout to the device using screen size and
 * Screen.dpi, maps dpi to a density factor, and reads or adjusts CanvasScalerCustom values.
 */
using UnityEngine;

namespace Assets.External_Assets.Utils
{
    public static class ScreenSizeHelper
    {
        public static readonly float _ScreenHeight = 960f;
        public static readonly float _ScreenWidth = 540f;

        public static float GetDPIWitdth(float width)
        {
            float relative = width / _ScreenWidth;

            // Applies the width's share of 540 to the screen width divided by dpi/160; e.g. 270 on
            // a 1080-pixel, 320-dpi screen gives (1080 / 2) * 0.5 = 270.
            return (Screen.width / (GetDpi() / 160)) * relative;
        }

        public static float GetDPIHeight(float height)
        {
            float relative = height / _ScreenHeight;

            return (Screen.height / (GetDpi() / 160)) * relative;
        }

        private static float GetDpi()
        {
            return Screen.dpi;
        }

        public static Vector2 GetWinnigLineWidth(int width)
        {
            return new Vector2((200 * GetCanvasScale().y) / width, (200 * GetCanvasScale().y) / width);
        }

        public static double GetDevicePixelRatio()
        {
            double pixelDensity = 1.0;
            // Later bands override earlier ones; dpi at or below 120 keeps 1.0, and 300 dpi lands
            // in (240, 320], giving 1.5.
            if (GetDpi() > 120f && GetDpi() <= 160f)
            {
                pixelDensity = 0.75;
            }
            if (GetDpi() > 160f && GetDpi() <= 240f)
            {
                pixelDensity = 1.0;
            }
            if (GetDpi() > 240f && GetDpi() <= 320f)
            {
                pixelDensity = 1.50;
            }
            if (GetDpi() > 320f && GetDpi() <= 480f)
            {
                pixelDensity = 2.0;
            }
            if (GetDpi() > 480f && GetDpi() <= 640f)
            {
                pixelDensity = 3.0;
            }
            if (GetDpi() > 640f)
            {
                pixelDensity = 4;
            }
            return pixelDensity;
        }

        public static Vector3 GetCanvasScale()
        {
            // Falls back to Vector3.one while the stored canvas scale is null.
            return CanvasScalerCustom._CanvasScale == null ? Vector3.one : ((Vector3)CanvasScalerCustom._CanvasScale);
        }

        public static void SetCanvasShiftBottom(float shift)
        {
            CanvasScalerCustom.Instance._ShiftYBottom = shift;
        }
    }
}
