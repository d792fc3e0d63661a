/*
 * Keeps sound clip rows in a dictionary keyed by clip name, filled by the loader's PostParse
 * callback or by AddData, and looks them up by name. Names are compared with the default string
 * comparer, so case matters, and an unknown name returns null.
 */
using System.Collections.Generic;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class SoundClipTable : DataTable
    {
        private SoundClipLoaderScsv loaderSCSV = null;

        private Dictionary<string, SoundClip> datas = new Dictionary<string, SoundClip>();

        public SoundClipTable()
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
                this.loaderSCSV = new SoundClipLoaderScsv(new SoundClipLoaderScsv.ParseCallback(this.PostParse));

            this.loaderSCSV.Load(filePath);
        }

        public void AddData(string name, SoundClip data)//Data만들어서 넣기
        {
            this.datas.Add(name, data);
        }

        public SoundClip GetData(string name)//Data 가져오기
        {
            SoundClip ret = null;

            // A missing name returns null, while a null name makes TryGetValue throw
            // ArgumentNullException.
            if (this.datas.TryGetValue(name, out ret) == false)
                return null;

            return ret;
        }

        //-------------------------------------------------------
        public int Count
        {
            get { return this.datas.Count; }
        }

        private void PostParse(List<SoundClip> container)
        {
            Dictionary<string, SoundClip> target = null;

            for (int i = 0; i < container.Count; i++)
            {
                SoundClip data = container[i];

                target = this.datas;

                // A second row with the same name throws ArgumentException, so duplicate names in
                // the file stop the load.
                target.Add(data.name, data);
            }
        }
    }
}
