/*
 * Parses hex colour strings into Unity colours by way of Color32.
 */
using System.Globalization;
using UnityEngine;

namespace Assets.NordeDor.Unity.Framework
{
    public static class ColorHelper
    {
        /// <summary>"#RRGGBB" or "#RRGGBBAA" to a colour (opaque when the alpha is left out).</summary>
        public static Color HexToColor(string hex)
        {
            // Fewer than 6 digits makes a Substring below throw. Any input shorter than 8 digits
            // counts as opaque.
            hex = hex.TrimStart('#');
            var r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
            var g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
            var b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
            var a = hex.Length >= 8 ? byte.Parse(hex.Substring(6, 2), NumberStyles.HexNumber) : (byte)255;
            // Color32 maps each 0..255 byte to 0..1, so ff becomes 1.
            return new Color32(r, g, b, a);
        }
    }
}
