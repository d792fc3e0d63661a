/*
 * Captures console output while LogExtensions.Log runs and checks the rich-text markup it writes.
 */
using System;
using System.IO;
using PelveBex.EvilOfDarkness;
using Xunit;

namespace Game.Tests
{
    public class LogExtensionsTests
    {
        private static string Capture(Action log)
        {
            // Console.Out is process-wide, so the previous writer is restored in finally even when
            // the logging call throws.
            var previous = Console.Out;
            var writer = new StringWriter();
            Console.SetOut(writer);
            try { log(); } finally { Console.SetOut(previous); }
            return writer.ToString().Trim();
        }

        [Fact]
        public void RichTextTagsNestAndColourIsTruncatedHex()
        {
            // The tags nest italic, bold, size, colour from the outside in. Each channel is
            // truncated to a byte, so 0.5 × 255 = 127.5 becomes 7F.
            Assert.Equal("<i><b><size=14><color=#FF7F007F>hit</color></size></b></i>",
                Capture(() => LogExtensions.Log("hit", new UnityEngine.Color(1f, 0.5f, 0f, 0.5f), 14, true, true)));
            // A null message with no other arguments still prints an empty white colour tag, while
            // the overload taking a size throws on null.
            Assert.Equal("<color=white></color>", Capture(() => LogExtensions.Log(null)));
            Assert.Throws<NullReferenceException>(() => LogExtensions.Log(null, 11));
        }
    }
}
