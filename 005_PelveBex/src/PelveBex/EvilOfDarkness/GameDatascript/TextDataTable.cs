/*
 * Holds localized text rows keyed by textKey and returns the Korean, English or Chinese text of a
 * row. Rows can be loaded from a file path or through LoadFromResources. Both share one loader
 * whose callback, PostParse, lets a later row replace an earlier one with the same key.
 * GetTextByCurrentLanguage reads the language from the game manager, while GetSelectLanguage takes
 * it as an argument, and both return an empty string for an unknown key or language.
 */
using System.Collections.Generic;




namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class TextDataTable : DataTable
    {
        private TextDataLoaderScsv loaderSCSV = null;

        private Dictionary<int, TextData> datas = new Dictionary<int, TextData>();

        public TextDataTable()
            : base()
        {
        }

        public override void Clear()
        {
            if (this.datas != null)
                this.datas.Clear();
        }


        protected override void LoadBySCSV(string filePath)//기획자가 만든 scsv 파일 읽기
        {
            if (this.loaderSCSV == null)
                this.loaderSCSV = new TextDataLoaderScsv(new TextDataLoaderScsv.ParseCallback(this.PostParse));

            this.loaderSCSV.Load(filePath);
        }

        public void LoadFromResources(string filePath)//encoding text file로 읽기
        {
            // Shares the loader built on first use with LoadBySCSV, so rows from both sources land
            // in the same dictionary.
            if (this.loaderSCSV == null)
                this.loaderSCSV = new TextDataLoaderScsv(new TextDataLoaderScsv.ParseCallback(this.PostParse));

            this.loaderSCSV.LoadFromResources(filePath);
        }

        public void AddData(int generalTypeCode, TextData data)//Data만들어서 넣기
        {
            // Unlike PostParse, AddData throws ArgumentException when the key already exists.
            this.datas.Add(generalTypeCode, data);
        }

        public TextData GetData(int generalTypeCode)//Data 가져오기
        {
            TextData ret = null;

            if (this.datas.TryGetValue(generalTypeCode, out ret) == false)
                return null;

            return ret;
        }

        public string GetTextByCurrentLanguage(int generalTypeCode)
        {
            TextData data = this.GetData(generalTypeCode);

            // An unknown key gives an empty string rather than null, so callers can display the
            // result directly.
            if (data == null)
                return string.Empty;

            string text = string.Empty;
            // Language 0 picks textKorean, 1 picks textEnglish and 2 picks textChinease. Any other
            // value leaves the text empty.
            switch (global::EodGameManager.Get.Language)
            {
                case 0: text = data.textKorean; break;
                case 1: text = data.textEnglish; break;
                case 2: text = data.textChinease; break;
            }
            return text;
        }

        public string GetSelectLanguage(int generalTypeCode, int language)
        {
            TextData data = this.GetData(generalTypeCode);

            if (data == null)
                return string.Empty;

            string text = string.Empty;
            // Uses the same mapping as above but takes the language from the argument. Example:
            // language 1 returns textEnglish, while language 3 returns an empty string.
            switch (language)
            {
                case 0: text = data.textKorean; break;
                case 1: text = data.textEnglish; break;
                case 2: text = data.textChinease; break;
            }
            return text;
        }
        public int Count
        {
            get { return this.datas.Count; }
        }

        private void PostParse(List<TextData> container)
        {
            Dictionary<int, TextData> target = null;

            for (int i = 0; i < container.Count; i++)
            {
                TextData data = container[i];

                target = this.datas;
                // Example: if two rows both have textKey 100, the one read second is kept.
                if (target.ContainsKey(data.textKey))//사용불가능한 텍스트 키가 무언지 몰라 오류가 남 그래서 덮어씌우는걸로 구현함
                    target[data.textKey] = data;
                else
                    target.Add(data.textKey, data);
            }
        }
    }
}
