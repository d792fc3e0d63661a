// Stand-in for the Unity engine (UnityEngine.ColorUtility): colours to and from HTML hex strings.
using System;
using System.Globalization;

namespace UnityEngine
{
    public static class ColorUtility
    {
        static string X(float f) { return ((int)Math.Round(Mathf.Clamp01(f) * 255f)).ToString("X2"); }
        public static string ToHtmlStringRGB(Color c) { return X(c.r) + X(c.g) + X(c.b); }

        /// <summary>"#RGB", "#RGBA", "#RRGGBB" or "#RRGGBBAA"; a missing alpha is 1.</summary>
        public static bool TryParseHtmlString(string s, out Color color)
        {
            color = new Color(0, 0, 0, 1);
            if (string.IsNullOrEmpty(s) || s[0] != '#') return false;
            string h = s.Substring(1);
            if (h.Length == 3 || h.Length == 4) { var d = new char[h.Length * 2]; for (int i = 0; i < h.Length; i++) d[2 * i] = d[2 * i + 1] = h[i]; h = new string(d); }
            if (h.Length == 6) h += "FF";
            uint v;
            if (h.Length != 8 || !uint.TryParse(h, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v)) return false;
            color = new Color((v >> 24) / 255f, ((v >> 16) & 0xFF) / 255f, ((v >> 8) & 0xFF) / 255f, (v & 0xFF) / 255f);
            return true;
        }
    }
}
