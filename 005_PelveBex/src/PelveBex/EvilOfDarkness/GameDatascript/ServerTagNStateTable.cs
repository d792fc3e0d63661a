/*
 * Stores ServerTagNState groups keyed by tagStateGroupId once the SCSV loader hands the parsed
 * rows to PostParse. GetData and GetGroupData do the same key lookup, but GetGroupData also writes
 * the requested id to the Unity log, plus a second line when nothing is found. GetListData goes
 * through GetGroupData and returns the matching group's unit list, or null for an unknown id. One
 * GetListData call therefore logs two or three lines. A repeated group id during loading makes
 * Dictionary.Add throw.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class ServerTagNStateTable : DataTable
    {
        /// <summary>
        /// Created on the first LoadBySCSV call and reused afterwards.
        /// </summary>
        private ServerTagNStateLoaderScsv   loaderSCSV = null;
        Dictionary<int, ServerTagNState> datas = new Dictionary<int, ServerTagNState>();

        public ServerTagNStateTable()
        {
        }

        //----------------------------------------------------------------------
        public override void Clear()
        {
            if (datas != null)
	        {
                datas.Clear();
	        }
        }

        //----------------------------------------------------------------------
        protected override void LoadBySCSV(string filePath)
        {
            if (loaderSCSV == null)
	        {
                loaderSCSV = new ServerTagNStateLoaderScsv(PostParse);
	        }
            loaderSCSV.Load(filePath);
        }

        //----------------------------------------------------------------------
        public void AddData(int generalTypeCode, ServerTagNState data)
        {
            datas.Add(generalTypeCode, data);
        }

        //----------------------------------------------------------------------
        public ServerTagNState GetData(int generalTypeCode)
        {
            ServerTagNState data = null;
            if (datas.TryGetValue(generalTypeCode, out data) == false)
            {
                return null;
            }
            return data;
        }

        /// <summary>
        /// Whatever the parameter is called, the key looked up is the tagStateGroupId that
        /// PostParse stored.
        /// </summary>
        public ServerTagNState GetGroupData(int alchemyMaterialGroupID)
        {
            Debug.Log("alchemyMaterialGroupID : " + alchemyMaterialGroupID);
            ServerTagNState data = null;
            if (datas.TryGetValue(alchemyMaterialGroupID, out data) == false)
            {
                Debug.Log("data = null");
                return null;
            }
            return data;
        }
        public List<ServerTagNState.unit> GetListData(int tagStateGroupID)
        {
            Debug.Log("tagStateGroupID : " + tagStateGroupID);
            ServerTagNState data = null;
            data = GetGroupData(tagStateGroupID);
            // An unknown id gives null, not an empty list, so callers must check before iterating.
            if (data == null)
            {
                return null;
            }
            return data.unitList;
        }
        //----------------------------------------------------------------------
        public int Count { get { return datas.Count; } }
        /// <summary>
        /// Builds a new list of all groups on every read.
        /// </summary>
        public List<ServerTagNState> List { get { return datas.Values.ToList<ServerTagNState>(); } }
        //----------------------------------------------------------------------
        private void PostParse(List<ServerTagNState> container)
        {
            foreach (var data in container)
	        {
                datas.Add(data.tagStateGroupId, data);
	        }
        }
    }
}
