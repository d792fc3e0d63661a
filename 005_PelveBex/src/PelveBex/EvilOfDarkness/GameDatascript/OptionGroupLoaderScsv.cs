/*
 * Groups semicolon-separated lines into OptionGroup entries keyed by the first column, each
 * holding a list of distinct units. Parse splits and trims the lines and passes each one, along
 * with the shared container, to ParseRow. ParseRow finds or creates the group for the line's id,
 * then adds the line's five remaining values as a Unit unless an identical unit is already there.
 * Rows with one id can therefore be spread anywhere in the file, and the list given to the
 * callback holds one entry per distinct id, in order of first appearance.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    ///     OptionGroupLoaderScsv
    /// </summary> 
    [System.Serializable]
    public sealed class OptionGroupLoaderScsv : LoaderScsv
    {
        public delegate void ParseCallback(List<OptionGroup> container);

        /// <summary>
        /// Optional receiver of the grouped list. When null, the grouping is built but not
        /// delivered.
        /// </summary>
        private ParseCallback postCallback;

        public OptionGroupLoaderScsv(ParseCallback postCallback)
        {
            this.postCallback = postCallback;
        }

        protected override void Parse(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            var combinedText = text.Trim();
            var eachRows = combinedText.Split('\n');
            // Capacity is the line count, an upper bound; grouping usually leaves fewer entries.
            var container = new List<OptionGroup>(eachRows.Length);

            foreach (var eachRow in eachRows)
            { 
                ParseRow(container, eachRow.Trim());
            }

            if (postCallback != null)
            {
                // Called once, after every line has been merged into its group.
                postCallback(container);
            }           
        }

        private void ParseRow(List<OptionGroup> container, string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            var columns = text.Split(';');
            // Lines with fewer than six fields are dropped. Extra fields are ignored.
            if (columns.Length < 6)
            {
                var errorMessage = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : " + 6 + ", [실제 탐지된 개수] : " + columns.Length + "\r\n[내용] : " + text;
                return;
            }

            // The values are parsed into locals first because the line does not become a row of
            // its own. It is merged into an existing group or unit below.
            var columnIndex = 0;
            var optionGroupId = ParseLong(columns[columnIndex++]);
            var optionDivision = ParseInt(columns[columnIndex++]);
            var optionAttributeId = ParseLong(columns[columnIndex++]);
            var optionNumbers = ParseInt(columns[columnIndex++]);
            var optionTargetGroup = ParseInt(columns[columnIndex++]);
            var optionTargetCons = ParseInt(columns[columnIndex++]);

            // FirstOrDefault scans the container on every line, so each line costs time in
            // proportion to the number of groups already found.
            var parentTable = container.FirstOrDefault(target => target.optionGroupId == optionGroupId);
            // The first line with a new id creates the group and appends it. Later lines with that
            // id reuse it.
            if (parentTable == null)
            { 
                parentTable = new OptionGroup();
                parentTable.optionGroupId = optionGroupId;
                container.Add(parentTable);
            }

            // A group created just above may have no unit list yet, so the list is created on
            // first use.
            if (parentTable.unitList == null)
            {
                parentTable.unitList = new List<OptionGroup.Unit>(); 
            }
            // A unit counts as already present only if all five values match. Example: lines
            // "7;1;100;2;0;0" and "7;1;101;2;0;0" give group 7 two units, and repeating the first
            // line adds nothing.
            var targetUnit = parentTable.unitList.FirstOrDefault(target => target.optionDivision == optionDivision && target.optionAttributeId == optionAttributeId && target.optionNumbers == optionNumbers && target.optionTargetGroup == optionTargetGroup && target.optionTargetCons == optionTargetCons);
            if (targetUnit == null)
            {
                targetUnit = new OptionGroup.Unit();
                targetUnit.optionDivision = optionDivision;
                targetUnit.optionAttributeId = optionAttributeId;
                targetUnit.optionNumbers = optionNumbers;
                targetUnit.optionTargetGroup = optionTargetGroup;
                targetUnit.optionTargetCons = optionTargetCons;
                parentTable.unitList.Add(targetUnit);
            }
        }
    }
}
