/*
 * Renders the main camera into a small off-screen texture, blurs it with LinearBlur and returns
 * the result as a sprite, restoring the camera's target afterwards.
 */
using UnityEngine;

namespace Assets.Main.src.app.components
{
    public static class ScreenshotHelper
    {
        public static Sprite TakeScreenshot(int widthSize = 75, int blurRadius = 2, int blurIterations = 2)
        {
            float ratio = (float)Screen.height / (float)Screen.width;

            int width = widthSize;
            // Height keeps the screen aspect; a 1080x1920 screen at width 75 gives 75 * 1.777… =
            // 133 after truncation.
            int height = (int)(width * ratio);

            RenderTexture toTexture = new RenderTexture(width, height, 24, RenderTextureFormat.Default);
            Camera.main.targetTexture = toTexture;

            Camera.main.Render();
            RenderTexture.active = toTexture;

            Texture2D screenShot = new Texture2D(width, height, TextureFormat.RGB24, false);
            screenShot.ReadPixels(new Rect(0, 0, width, height), 0, 0);
            screenShot.Apply();

            LinearBlur linear = new LinearBlur();
            screenShot = linear.Blur(screenShot, blurRadius, blurIterations);

            // Returns rendering to the screen before the temporary texture is destroyed, so
            // nothing still points at it.
            RenderTexture.active = null;
            Camera.main.targetTexture = null;
            RenderTexture.active = null;
            Object.Destroy(toTexture);

            linear.Dispose();
            linear = null;

            var finalReturnSprite = Sprite.Create(screenShot, new Rect(0, 0, width, height), new Vector2(.5f, .5f), 1);

            
            return finalReturnSprite;
        }
    }
}
