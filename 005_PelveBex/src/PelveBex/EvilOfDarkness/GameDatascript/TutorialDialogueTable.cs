/*
 * Holds tutorial dialogue groups keyed by group id and returns a group or its units by id. Rows
 * come from AddData or from the SCSV loader's PostParse callback. Both use Dictionary.Add, so a
 * repeated id throws.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class TutorialDialogueTable : DataTable
    {
        private Dictionary<int, TutorialDialogue>   datas = new Dictionary<int, TutorialDialogue>();
        private TutorialDialogueLoaderScsv          loaderSCSV;

        public TutorialDialogueTable() { }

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
                // Created on the first load and reused afterwards.
                loaderSCSV = new TutorialDialogueLoaderScsv(PostParse);
            }

            loaderSCSV.Load(filePath);
        }

        public void AddData(int generalTypeCode, TutorialDialogue data)
        {
            datas.Add(generalTypeCode, data);
        }

        public TutorialDialogue GetData(int generalTypeCode)
        {
            TutorialDialogue reval = null;

            if (!datas.TryGetValue(generalTypeCode, out reval))
            {
                return null;
            }
            return reval;
        }



        /// <summary>
        /// Same lookup as GetData, but it logs a message when the id is missing before returning
        /// null.
        /// </summary>
        public TutorialDialogue GetGroupData(int storyDialogueGroupID)
        {
            TutorialDialogue data = null;

            if (!datas.TryGetValue(storyDialogueGroupID, out data))
            {
                Debug.Log("data = null");
                return null;
            }

            return data;
        }


        /// <summary>
        /// Returns null when the group is missing; otherwise returns the group's unitList.
        /// </summary>
        public List<TutorialDialogue.Unit> GetListData(int storyDialogueGroupID)
        {
            TutorialDialogue data = null;

            data = GetGroupData(storyDialogueGroupID);

            if (data == null)
            {
                return null;
            }


            return data.unitList;
        }

       



        public int Count
        {
            get { return datas.Count; }
        }
        /// <summary>
        /// A new list of all groups on every read.
        /// </summary>
        public List<TutorialDialogue> List
        {
            get { return datas.Values.ToList(); }
        }

        private void PostParse(List<TutorialDialogue> container)
        {
            foreach (var data in container)
            {
                // Keys on tutorialDialogueGroupId, which is the key that GetData, GetGroupData and
                // GetListData look up.
                datas.Add(data.tutorialDialogueGroupId, data);
            }
        }
    }
}
