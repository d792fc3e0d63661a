/*
 * Converts free text or identifiers to PascalCase, camelCase or snake_case, and holds named
 * character constants. Each conversion first cuts the text into words at case changes with
 * SplitByWord, then splits each word again at separator characters, trims it and drops empty
 * pieces, and finally recases and joins the pieces. The notations differ only in that last step:
 * Pascal and camel capitalise pieces, camel then lowers the very first letter, and snake
 * lowercases pieces and joins them with underscores.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;

namespace PelveBex
{
    public static class TextUtility
    {
        #region Notation

        public enum Notation
        {
            Pascal,
            Camel,
            Snake
        }

        /// <summary>
        /// Default separators are space, underscore, carriage return and line feed; tabs and other
        /// characters stay inside pieces.
        /// </summary>
        public static string ToNotation(string text, Notation notation)
        {
            char[] seperators = new char[] { ' ', '_', '\r', '\n' };
            return ToNotation(text, notation, seperators);
        }

        public static string ToNotation(string text, Notation notation, params char[] seperators)
        {
            // Null or empty input gives an empty string for every notation, and a Notation value
            // outside the three cases also yields empty.
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            string result = string.Empty;
            switch (notation)
            {
                case Notation.Pascal:
                    result = ToNotationPascal(text, seperators);
                    break;
                case Notation.Camel:
                    result = ToNotationCamel(text, seperators);
                    break;
                case Notation.Snake:
                    result = ToNotationSnake(text, seperators);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Returns null, not an empty array, for null or empty text; otherwise peels words off the
        /// front of a working copy until it is empty.
        /// </summary>
        public static string[] SplitByWord(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }

            List<string> words = new List<string>();
            StringBuilder textBuilder = new StringBuilder(text);

            while (textBuilder.Length > 0)
            {
                string word = SplitFirstWord(textBuilder);
                if (string.IsNullOrEmpty(word))
                {
                    break;
                }

                words.Add(word);
            }

            return words.ToArray();
        }

        /// <summary>
        /// Cuts at the first case boundary: a lowercase letter followed by an uppercase one ends
        /// the word after the lowercase letter, and an uppercase letter followed by a lowercase one
        /// ends it before that uppercase letter unless it sits at index 0. So 'myValue' gives 'my',
        /// and 'HTMLParser' gives 'HTML' then 'Parser'. Digits and symbols count as lowercase
        /// positions but never trigger a cut.
        /// </summary>
        private static string SplitFirstWord(StringBuilder textBuilder)
        {
            int startLowerPosition = -1, lastLowerPosition = -1;
            int startUpperPosition = -1, lastUpperPosition = -1;

            char previousChar = '\0';
            for (int i = 0; i < textBuilder.Length; i++)
            {
                char letter = textBuilder[i];
                bool isUpper = char.IsUpper(letter);
                if (isUpper)
                {
                    if (startUpperPosition == -1)
                    {
                        startUpperPosition = i;
                    }

                    lastUpperPosition = i;
                }
                else
                {
                    if (startLowerPosition == -1)
                    {
                        startLowerPosition = i;
                    }

                    lastLowerPosition = i;
                }

                if (i > 0)
                {
                    if (isUpper && char.IsLower(previousChar))
                    {
                        // lastLowerPosition is i - 1 here, so the word ends with the lowercase
                        // letter just before the capital.
                        int wordStartLength = lastLowerPosition + 1;
                        char[] words = new char[wordStartLength];
                        textBuilder.CopyTo(0, words, 0, wordStartLength);
                        textBuilder.Remove(0, wordStartLength);
                        return new string(words);
                    }
                    else if (char.IsLower(letter) && char.IsUpper(previousChar) && lastUpperPosition != 0)
                    {
                        // lastUpperPosition is i - 1, so the capital that starts the next word
                        // stays in the builder.
                        int wordLength = lastUpperPosition;
                        char[] words = new char[wordLength];
                        textBuilder.CopyTo(0, words, 0, wordLength);
                        textBuilder.Remove(0, wordLength);
                        return new string(words);
                    }
                }

                previousChar = letter;
            }

            // When no boundary is found, the rest is the final word and the builder is emptied,
            // which ends the loop in SplitByWord.
            string lastWord = textBuilder.ToString();
            textBuilder.Remove(0, textBuilder.Length);
            return lastWord;
        }

        private static string ToNotationPascal(string text, params char[] seperators)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            string result = string.Empty;
            StringBuilder textBuilder = new StringBuilder();

            string[] words = SplitByWord(text);
            foreach (string word in words)
            {
                string wordTrim = word.Trim();
                if (string.IsNullOrEmpty(wordTrim))
                {
                    continue;
                }

                string[] phrases = word.Trim().Split(seperators);
                foreach (string phrase in phrases)
                {
                    string phraseTrim = phrase.Trim();
                    if (string.IsNullOrEmpty(phraseTrim))
                    {
                        continue;
                    }

                    // Several pieces are each lowercased and then capitalised, so 'HTML parser'
                    // becomes 'HtmlParser'.
                    if (words.Length > 1 || phrases.Length > 1)
                    {
                        StringBuilder phraseBuilder = new StringBuilder(phraseTrim.ToLower());
                        char capitibleChar = phraseBuilder[0];
                        // The replace is limited to start 0 and count 1, so only the first
                        // character changes even if the same letter appears later.
                        phraseBuilder.Replace(capitibleChar, char.ToUpper(capitibleChar), 0, 1);
                        textBuilder.Append(phraseBuilder.ToString());
                    }
                    else
                    {
                        // A lone one-character piece is kept as typed, so 'x' stays 'x', while a
                        // longer lone piece such as 'VALUE' becomes 'Value'.
                        if (phraseTrim.Length > 1)
                        {
                            StringBuilder phraseBuilder = new StringBuilder(phraseTrim.ToLower());
                            char capitibleChar = phraseBuilder[0];
                            phraseBuilder.Replace(capitibleChar, char.ToUpper(capitibleChar), 0, 1);
                            textBuilder.Append(phraseBuilder.ToString());
                        }
                        else
                        {
                            textBuilder.Append(phraseTrim);
                        }
                    }
                }
            }

            result = textBuilder.ToString();
            return result;
        }

        private static string ToNotationCamel(string text, params char[] seperators)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            string result = string.Empty;
            StringBuilder textBuilder = new StringBuilder();

            string[] words = SplitByWord(text);
            foreach (string word in words)
            {
                string wordTrim = word.Trim();

                if (string.IsNullOrEmpty(wordTrim))
                {
                    continue;
                }

                string[] phrases = wordTrim.Trim().Split(seperators);
                foreach (string phrase in phrases)
                {
                    string phraseTrim = phrase.Trim();
                    if (string.IsNullOrEmpty(phraseTrim))
                    {
                        continue;
                    }

                    StringBuilder phraseBuilder = new StringBuilder(phraseTrim.ToLower());
                    char capitibleChar = phraseBuilder[0];
                    phraseBuilder.Replace(capitibleChar, char.ToUpper(capitibleChar), 0, 1);
                    textBuilder.Append(phraseBuilder.ToString());
                }
            }
            // After every piece has been capitalised, only the first character is lowered:
            // 'user_id' becomes 'UserId' and then 'userId'.
            if (textBuilder.Length > 0)
            {
                char uncapitibleChar = textBuilder[0];
                textBuilder.Replace(uncapitibleChar, char.ToLower(uncapitibleChar), 0, 1);
            }
            result = textBuilder.ToString();
            return result;
        }

        private static string ToNotationSnake(string text, params char[] seperators)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            string result = string.Empty;
            StringBuilder textBuilder = new StringBuilder();

            string[] words = SplitByWord(text);
            foreach (string word in words)
            {
                string wordTrim = word.Trim();

                if (string.IsNullOrEmpty(wordTrim))
                {
                    continue;
                }

                string[] phrases = wordTrim.Trim().Split(seperators);
                foreach (string phrase in phrases)
                {
                    string phraseTrim = phrase.Trim();
                    if (string.IsNullOrEmpty(phraseTrim))
                    {
                        continue;
                    }

                    // Each piece is followed by an underscore, so 'myValue' builds 'my_value_'
                    // before the trailing underscore is removed.
                    textBuilder.Append(phraseTrim.ToLower());
                    textBuilder.Append(SpecialLetter.UnderBar);
                }
            }

            // Skipped when no piece was appended, so empty output stays empty.
            if (textBuilder.Length > 0)
            {
                int lastCharacterPosition = Utility.IndexInt.Last(textBuilder.Length);
                textBuilder.Remove(lastCharacterPosition, 1);
            }
            result = textBuilder.ToString();
            return result;
        }
        #endregion // End Of "Notation"

        #region SpecialLetter
        /// <summary>
        /// Named characters for building and parsing text; Enter is a string because it holds the
        /// carriage return plus line feed pair, and UnderBar joins snake case pieces.
        /// </summary>
        public static class SpecialLetter
        {
            public const char CarrageReturn = '\r';
            public const char LineFeed = '\n';
            public const string Enter = "\r\n";
            public const char Space = ' ';
            public const char Tab = '\t';
            
            public const char Comma = ',';
            public const char Dot = '.';
            public const char Colon = ':';
            public const char SemiColon = ';';
            public const char Slash = '/';
            public const char BackSlash = '\\';
            
            public const char BracketOpen = '[';
            public const char BracketClose = ']';

            public const char BraceOpen = '{';
            public const char BraceClose = '}';

            public const char RoundOpen = '(';
            public const char RoundClose = ')';

            public const char AngleOpen = '<';
            public const char AngleClose = '>';
        
            public const char UnderBar = '_';

            public const char Quote = '`';
            public const char SingleQuotes = '\'';
            public const char DoubleQuotes = '"';
        }
        #endregion // End Of "SpecialLetter"
    }
}
