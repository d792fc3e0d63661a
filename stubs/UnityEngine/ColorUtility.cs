// Stands in for UnityEngine.ColorUtility: colours to and from HTML hex strings ("#RGB", "#RGBA", "#RRGGBB", "#RRGGBBAA").
using System.Globalization;

namespace UnityEngine
{
    public static class ColorUtility
    {
        static int Byte(float v) { return (int)System.Math.Round(Mathf.Clamp01(v) * 255f); }

        public static string ToHtmlStringRGB(Color color)
        {
            return string.Format("{0:X2}{1:X2}{2:X2}", Byte(color.r), Byte(color.g), Byte(color.b));
        }

        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = new Color(0f, 0f, 0f, 1f);
            // Only hex after a '#' is read; Unity also accepts colour names such as red.
            if (string.IsNullOrEmpty(htmlString) || htmlString[0] != '#') return false;
            string hex = htmlString.Substring(1);
            if (hex.Length == 3 || hex.Length == 4)
            {
                var sb = new System.Text.StringBuilder();
                foreach (char c in hex) sb.Append(c).Append(c);
                hex = sb.ToString();
            }
            if (hex.Length != 6 && hex.Length != 8) return false;
            uint v;
            if (!uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v)) return false;
            if (hex.Length == 6) v = (v << 8) | 0xFF;
            color = new Color(((v >> 24) & 0xFF) / 255f, ((v >> 16) & 0xFF) / 255f, ((v >> 8) & 0xFF) / 255f, (v & 0xFF) / 255f);
            return true;
        }
    }
}
