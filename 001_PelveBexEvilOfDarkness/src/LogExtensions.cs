/*
 * Wraps Unity's Debug.Log in rich-text tags so console messages can carry a colour, font size,
 * bold or italic. The overloads turn their arguments into a hex colour string and a size, then
 * hand them to Result, which picks the tag nesting; the single-argument Log builds its own white
 * tag instead. Every public method is Conditional("DEBUG"), so calls, argument evaluation
 * included, vanish from builds without that symbol.
 */
namespace PelveBex.EvilOfDarkness
{
    using UnityEngine;
    using System.Diagnostics;

    public class LogExtensions
    {
        /// <summary>
        /// Opaque white, matching Result's default colour parameter.
        /// </summary>
        private static string defaultColor = "#FFFFFFFF";
        private static short defaultFontSize = 11;

        [Conditional("DEBUG")]
        public static void Log(object message)
        {
            string hexColor = string.Format("<color=white>{0}</color>", message);

            UnityEngine.Debug.Log(hexColor);
        }

        [Conditional("DEBUG")]
        public static void Log(object message, Color color)
        {
            var unityHexColor = ConvertColorToHexColor(color);

            // A null message throws here on ToString, whereas the single-argument Log formats null
            // as empty text.
            Result(message.ToString(), unityHexColor);
        }

        [Conditional("DEBUG")]
        public static void Log(object message, short size)
        {
            Result(message.ToString(), defaultColor, size);
        }

        [Conditional("DEBUG")]
        public static void LogItalic(object message, bool italic)
        {
            Result(message.ToString(), defaultColor, defaultFontSize, italic: italic);
        }

        [Conditional("DEBUG")]
        public static void LogBold(object message, bool bold)
        {
            Result(message.ToString(), defaultColor, defaultFontSize, bold: bold);
        }

        [Conditional("DEBUG")]
        public static void Log(object message, Color color, short size, bool bold = false, bool italic = false)
        {
            Result(message.ToString(), ConvertColorToHexColor(color), size, bold, italic);
        }

        /// <summary>
        /// Italic wraps outermost, then bold, size, and colour innermost; bold only at size 14 in
        /// red gives
        /// "&lt;b&gt;&lt;size=14&gt;&lt;color=#FF0000FF&gt;msg&lt;/color&gt;&lt;/size&gt;&lt;/b&gt;".
        /// </summary>
        private static void Result(object message, string color = "#FFFFFFFF", short size = 11, bool bold = false, bool italic = false)
        {
            if (italic)
            {
                if (bold)
                {
                    UnityEngine.Debug.Log($"<i><b><size={size}><color={color}>{message}</color></size></b></i>");
                }
                else
                {
                    UnityEngine.Debug.Log($"<i><size={size}><color={color}>{message}</color></size></i>");
                }
            }
            else
            {
                if (bold)
                {
                    UnityEngine.Debug.Log($"<b><size={size}><color={color}>{message}</color></size></b>");
                }
                else
                {
                    UnityEngine.Debug.Log($"<size={size}><color={color}>{message}</color></size>");
                }
            }
        }

        private static string ConvertColorToHexColor(Color color)
        {
            // Each 0..1 channel is scaled by 255 and truncated, not rounded: 0.5 becomes 127,
            // written "7F".
            return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", (int)(color.r * 255), (int)(color.g * 255), (int)(color.b * 255), (int)(color.a * 255));
        }
    }
}
