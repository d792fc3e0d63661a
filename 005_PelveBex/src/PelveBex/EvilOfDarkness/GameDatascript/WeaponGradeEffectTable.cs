/*
 * Keeps weapon grade effect data per class type and picks the entry whose enhance level range
 * covers a given grade. PostParse keys rows by classType with Dictionary.Add, so a class that
 * appears twice in the data throws.
 */
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class WeaponGradeEffectTable : DataTable
    {
        private Dictionary<int, WeaponGradeEffect>  datas = new Dictionary<int, WeaponGradeEffect>();
        private WeaponGradeEffectLoaderScsv         loaderSCSV;

        public WeaponGradeEffectTable() { }

        public override void Clear()
        {
            if (datas != null)
            {
                datas.Clear();
            }
        }

        protected override void LoadBySCSV(string filePath)
        {
            if (loaderSCSV == null)
            {
                loaderSCSV = new WeaponGradeEffectLoaderScsv(PostParse);
            }

            loaderSCSV.Load(filePath);
        }

        public void AddData(int nClasType, WeaponGradeEffect data)
        {
            datas.Add(nClasType, data);
        }

        /// <summary>
        /// Ranges include both ends, and the first match in typeList wins. With ranges 0 to 4 and 4
        /// to 9, grade 4 returns the first entry. Returns null for an unknown class or when no
        /// range covers the grade.
        /// </summary>
        public WeaponGradeEffect.Type GetGradeDatae(int nClasType ,int nWeaponGrade)
        {
            WeaponGradeEffect classType = GetData(nClasType);

            if(classType == null)
            {
                return null;
            }

            return classType.typeList.Find(target => {

                return nWeaponGrade >= target.enhanceLevelMin && nWeaponGrade <= target.enhanceLevelMax;

            });
        }



        /// <summary>
        /// Returns null for an unknown class type.
        /// </summary>
        public WeaponGradeEffect GetData(int nClasType)
        {
            WeaponGradeEffect reval = null;

            if (!datas.TryGetValue(nClasType, out reval))
            {
                return null;
            }
            return reval;
        }

        public int Count
        {
            get { return datas.Count; }
        }

        private void PostParse(List<WeaponGradeEffect> container)
        {
            foreach (var data in container)
            {
                datas.Add(data.classType, data);
            }
        }
    }
}
