/*
 * Holds tutorial rows keyed by general type code and answers lookups and filtered queries over
 * them. Rows arrive either through AddData or through PostParse, the callback handed to the lazily
 * created SCSV loader. Both paths use Dictionary.Add, so a duplicate code throws, and a second
 * load needs Clear first. Each query scans all rows and returns a new list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class TutorialDataTable : DataTable
    {
        private Dictionary<int, TutorialData>       datas = new Dictionary<int, TutorialData>();
        private TutorialDataLoaderScsv              loaderSCSV;

        public TutorialDataTable() { }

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
                // Created once and reused, so later loads call back into the same PostParse.
                loaderSCSV = new TutorialDataLoaderScsv(PostParse);
            }

            loaderSCSV.Load(filePath);
        }

        public void AddData(int generalTypeCode, TutorialData data)
        {
            datas.Add(generalTypeCode, data);
        }

        public TutorialData GetData(int generalTypeCode)
        {
            TutorialData reval = null;

            // A missing code returns null instead of throwing.
            if (!datas.TryGetValue(generalTypeCode, out reval))
            {
                return null;
            }
            return reval;
        }

        /// <summary>
        /// A row qualifies when its required level is at or below nowLevel and its state position,
        /// act and stage all match exactly. With nowLevel 10, a row needing level 12 is dropped
        /// even if everything else matches.
        /// </summary>
        public List<TutorialData> GetNowProgressTutorialList(int nowLevel ,eStatePosition statePosition, int nAct, int nStage)
        {
            return datas.Values.Where(target =>
            {
                bool bCheckValueLevel = target.questNeedLevel <= nowLevel ? true : false;
                bool bCheckValueState = target.eUiStatePosition == statePosition ? true : false;
                bool bCheckValueAct = target.actCondition == nAct ? true : false;
                bool bCheckValueStage = target.stageCondition == nStage ? true : false;

                return bCheckValueLevel && bCheckValueState 
                    && bCheckValueAct && bCheckValueStage ? true : false;

            }).ToList();
        }


        public List<TutorialData> GetNowProgressTutorialByLevelList(int nowLevel)
        {
            return datas.Values.Where(target =>
            {
                bool bCheckValueLevel = target.questNeedLevel <= nowLevel ? true : false;
  
                return bCheckValueLevel ? true : false;

            }).ToList();
        }


        /// <summary>
        /// Matches on group index alone, with no level check.
        /// </summary>
        public List<TutorialData> GetCompleteTutorialGroup(int groupIndex)
        {
            return datas.Values.Where(target =>
            {
                return target.groupIndex == groupIndex;

            }).ToList();
        }




        

        public int Count
        {
            get { return datas.Count; }
        }
        /// <summary>
        /// Builds a new list of all rows on every read; its order follows dictionary enumeration.
        /// </summary>
        public List<TutorialData> List
        {
            get { return datas.Values.ToList(); }
        }

        private void PostParse(List<TutorialData> container)
        {
            foreach (var data in container)
            {
                datas.Add(data.generalTypeCode, data);
            }
        }
    }
}
