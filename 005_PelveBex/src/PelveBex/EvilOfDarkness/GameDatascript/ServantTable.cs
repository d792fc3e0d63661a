using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    /// Servant rows keyed by generalTypeCode, in file order.
    /// </summary>
    public sealed class ServantTable : DataTable
    {
        private ServantLoaderScsv loaderSCSV = null;

        private Dictionary<int, Servant> datas = new Dictionary<int, Servant>();

        public ServantTable()
            : base()
        {
        }

        public override void Clear()
        {
            if (this.datas != null)
                this.datas.Clear();
        }

        protected override void LoadBySCSV(string filePath)
        {
            if (this.loaderSCSV == null)
                this.loaderSCSV = new ServantLoaderScsv(new ServantLoaderScsv.ParseCallback(this.PostParse));

            this.loaderSCSV.Load(filePath);
        }

        public Servant GetData(int generalTypeCode)
        {
            Servant ret = null;

            if (this.datas.TryGetValue(generalTypeCode, out ret) == false)
                return null;

            return ret;
        }

        /// <summary>
        /// A new list of every row, in file order.
        /// </summary>
        public List<Servant> GetDataList()
        {
            return this.datas.Values.ToList();
        }

        /// <summary>
        /// The servant whose piece item is pieceTypeCode, or null.
        /// </summary>
        public Servant GetDataByServantPieceCode(int pieceTypeCode)
        {
            return this.datas.Values.FirstOrDefault(target => target.pieceTypeCode == pieceTypeCode);
        }

        public int Count
        {
            get { return this.datas.Count; }
        }

        /// <summary>
        /// A repeated generalTypeCode throws on Add.
        /// </summary>
        private void PostParse(List<Servant> container)
        {
            foreach (Servant data in container)
                this.datas.Add(data.generalTypeCode, data);
        }
    }
}
