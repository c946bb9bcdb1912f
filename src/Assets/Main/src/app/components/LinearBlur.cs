/*
 * Box-blurs a texture on the CPU. Blur reads the pixels once, then runs a horizontal and then a
 * vertical BlurPass for each iteration, each pass reading the output of the one before. The result
 * goes into a new texture, and the input texture's pixels are left as they were.
 */
using System;
using UnityEngine;

namespace Assets.Main.src.app.components
{
    /// <summary>Box blur of a texture: each pass averages every pixel with its neighbours within the radius,
    /// first along rows, then along columns.</summary>
    public class LinearBlur : IDisposable
    {
        public Texture2D Blur(Texture2D image, int radius, int iterations)
        {
            var pixels = image.GetPixels();
            for (var i = 0; i < iterations; i++)
            {
                pixels = BlurPass(pixels, image.width, image.height, radius, true);
                pixels = BlurPass(pixels, image.width, image.height, radius, false);
            }

            var result = new Texture2D(image.width, image.height);
            result.SetPixels(pixels);
            result.Apply();
            return result;
        }

        private static Color[] BlurPass(Color[] pixels, int width, int height, int radius, bool horizontal)
        {
            // Each pass writes to a new array, because writing into the array being read would
            // feed already blurred neighbours into later sums.
            var result = new Color[pixels.Length];
            for (var y = 0; y < height; y++)
            {
                for (var x = 0; x < width; x++)
                {
                    var sum = new Color(0, 0, 0, 0);
                    var count = 0;
                    // Only in-bounds samples are counted. With radius 1, a corner pixel averages 2
                    // samples per pass instead of 3.
                    for (var d = -radius; d <= radius; d++)
                    {
                        var sx = horizontal ? x + d : x;
                        var sy = horizontal ? y : y + d;
                        if (sx < 0 || sy < 0 || sx >= width || sy >= height)
                        {
                            continue;
                        }
                        sum += pixels[sy * width + sx];
                        count++;
                    }
                    // d = 0 is always in bounds, so count is at least 1 for any radius of 0 or
                    // more. Radius 0 copies the pixels unchanged.
                    result[y * width + x] = sum * (1f / count);
                }
            }
            return result;
        }

        public void Dispose()
        {
        }
    }
}
