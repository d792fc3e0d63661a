/*
 * Parses semicolon-separated weapon grade effect rows into WeaponGradeEffect objects grouped by
 * classType. Each object holds a list of enhance-level ranges with an effect resource path. Parse
 * splits the text into lines and passes each trimmed line to ParseRow, which finds or creates the
 * class entry and then adds the range unless an identical one is already there. The finished list
 * goes to the callback given at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <summary>
	/// weaponGradeEffect
	/// </summary>
    [System.Serializable]
    public sealed class WeaponGradeEffectLoaderScsv : LoaderScsv
    {
        public delegate void ParseCallback(List<WeaponGradeEffect> container);

        private ParseCallback postCallback;
        public WeaponGradeEffectLoaderScsv(ParseCallback postCallback)
        {
            this.postCallback = postCallback;
        }

        /// <summary>
        /// Null or empty text returns before the callback, so the owner receives nothing. Text made
        /// only of blank lines still produces a callback with an empty list.
        /// </summary>
        protected override void Parse(string text)
        {
            if(string.IsNullOrEmpty(text))
                return;

            string finalData = text.Trim();
            string[] eachRowData = finalData.Split('\n');

            List<WeaponGradeEffect> container = new List<WeaponGradeEffect>(eachRowData.Length);

            // Trimming each line also removes the '\r' left by Windows line endings before the
            // line is split on ';'.
            foreach (var data in eachRowData)
                ParseRow(container, data.Trim());
            
            if (postCallback != null)
                postCallback(container);
        }

        private void ParseRow(List<WeaponGradeEffect> container, string text)
        {
            if (string.IsNullOrEmpty(text))
                return;

            string[] eachContents = text.Split(';');
            // A short row is skipped; its formatted message is built and then discarded.
            if (eachContents.Length < 4)
            {
                string.Format("{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : {1}, [실제 탐지된 개수] : {2}\r\n[내용] : {3}", "weaponGradeEffect.csv", 4, eachContents.Length, text);
                return;
            }

            int currIndex = 0;
            int classType = ParseInt(eachContents[currIndex++]); // classType
            int enhanceLevelMin = ParseInt(eachContents[currIndex++]); // enhanceLevelMin
            int enhanceLevelMax = ParseInt(eachContents[currIndex++]); // enhanceLevelMax
            // Only the first four fields are read; any further fields are ignored.
            string resourcePath = ParseString(eachContents[currIndex++]); // effectResourcePath

            // 클래스 정보 얻기
            WeaponGradeEffect curr = container.FirstOrDefault(target =>
            {
                bool sameClassType = target.classType == classType ? true : false;
                return sameClassType ? true : false;
            });

            // 클래스 정보가 없다면 새로 생성함.
            if (curr == null)
            {
                // For example, with rows "1;0;5;a" and "1;6;10;b", the first row creates class 1
                // here and the second reuses it, giving one entry with two ranges.
                curr = new WeaponGradeEffect();
                curr.classType = classType;
                container.Add(curr);
            }

            // 리스트 생성
            if (curr.typeList == null)
                curr.typeList = new List<WeaponGradeEffect.Type>();


            // 특정 타입 가지고 오기
            WeaponGradeEffect.Type currType = curr.typeList.FirstOrDefault(target =>
            {
                bool sameLevelMin = target.enhanceLevelMin == enhanceLevelMin ? true : false;
                bool sameLevelMax = target.enhanceLevelMax == enhanceLevelMax ? true : false;
                bool sameResourcePath = target.resourcePath == resourcePath ? true : false;
                return sameLevelMin && sameLevelMax && sameResourcePath ? true : false;
            });


            // A row that repeats the same class, minimum, maximum and path adds nothing, so
            // duplicate rows collapse. Rows that differ only in path become separate ranges.
            if (currType == null)
            {
                currType = new WeaponGradeEffect.Type();
                currType.enhanceLevelMin = enhanceLevelMin;
                currType.enhanceLevelMax = enhanceLevelMax;
                currType.resourcePath = resourcePath;

                curr.typeList.Add(currType);
            }
        }
    }
}
