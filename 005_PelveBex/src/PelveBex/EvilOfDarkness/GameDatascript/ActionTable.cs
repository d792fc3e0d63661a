/*
 * Stores one Action per character, keyed by characterCode; each Action carries a unitList of named
 * entries with event type, timing and parameters. Loading goes through a cached ActionLoaderScsv
 * that calls PostParse. GetActionEventLis copies every unit that matches an animation name into a
 * new ActionEvent. GetActionPerCharacter returns the first unit whose name matches, ignoring case.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Data;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	public sealed class ActionTable : DataTable
	{
	    private ActionLoaderScsv loaderSCSV;

		private Dictionary<int, Action> datas = new Dictionary<int, Action> ();

		public ActionTable ()
	    {
		}

		public override void Clear()
		{
			if(datas != null)
				datas.Clear();
		}

		protected override void LoadBySCSV(string filePath) 
		{
			if (loaderSCSV == null)
			    loaderSCSV = new ActionLoaderScsv(PostParse);

			loaderSCSV.Load(filePath);
		}

		public void AddData(int generalTypeCode, Action data) 
		{
            Debug.LogWarning("AddData()");
			datas.Add(generalTypeCode, data);
		}

		public Action GetData(int generalTypeCode)
		{
			Action data = null;
			if (!datas.TryGetValue(generalTypeCode, out data))
				return null;

			return data;
		}
        
        /// <summary>
        /// The name match here is exact and case-sensitive, unlike GetActionPerCharacter. An
        /// unknown code or no matching unit gives an empty list, never null.
        /// </summary>
        public List<ActionEvent> GetActionEventLis(int generalTypeCode, string aniName)
        {
            List<ActionEvent> actionEvents = new List<ActionEvent>();

            Action AS = GetData(generalTypeCode);
            if (AS == null)
                return actionEvents;

            foreach (Action.Unit unit in AS.unitList)
            {
                if (unit.name == aniName)
                {
                    ActionEvent actionEvent = new ActionEvent();
                    actionEvent.EventType = unit.eventType;
                    actionEvent.StartTime = unit.startTime;
                    actionEvent.Duration = unit.duration;
                    actionEvent.Param1 = unit.parameters;
                    actionEvents.Add(actionEvent);
                }
            }
            return actionEvents;
        }

        /// <summary>
        /// string.Compare with ignoreCase true makes "Attack" and "attack" match. Returns null when
        /// the character code is unknown or no unit matches.
        /// </summary>
        public Action.Unit GetActionPerCharacter(int generalTypecode, string actionName)
        {
            Action action = GetData(generalTypecode);
            if (action == null)
                return null;

            foreach (Action.Unit unit in action.unitList)
            {
                if (string.Compare(unit.name, actionName, true) == 0)
                {
                    return unit;
                }
            }

            return null;
        }

        public int Count{ get { return datas.Count; } }

		/// <summary>
		/// Rows are keyed by characterCode, and a repeated code throws from Dictionary.Add.
		/// </summary>
		private void PostParse(List<Action> container)
		{
			foreach(Action data in container)
				datas.Add(data.characterCode, data);
		}
	}
}
