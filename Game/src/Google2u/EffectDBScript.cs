/*
 * Turns rows of two tables, given as strings, into typed objects and looks them up. DepthDBRow and
 * EffectDBRow each take every column as a string and parse numbers with the invariant culture.
 * When a cell does not parse, they log a Unity error instead of throwing and leave that field at
 * its default. Both rows give their columns back as strings by position, by column name, and as
 * one debug line. EffectDB is a Unity component that collects EffectDBRow objects through
 * AddRowGeneric and returns them by rowIds value or name. Each enum value is the row's position in
 * Rows, so rows must be added in the enum's order.
 */
namespace Google2u
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using UnityEngine;
    /// <summary>
    /// One row of depth settings with fifteen columns, numbered 0 to 14 in the order the fields are
    /// declared; Length, the indexer and both GetStringData methods all follow that numbering.
    /// </summary>
    [Serializable]
    public class DepthDBRow : IGoogle2uRow
    {
        public int _depthId;
        public int _depth;
        public int _placeId;
        public int _mapId;
        public string _bg;
        public string _cellType;
        public float _randomCell;
        /// <summary>
        /// Initialised here so the constructor can append parsed ids; an empty or all-comma cell
        /// leaves it as an empty list rather than null.
        /// </summary>
        public List<int> _enemyIds = new List<int>();
        public int _width;
        public int _height;
        public int _enemyNum;
        public int _treasureNum;
        public float _lightIntensity;
        public float _lightRange;
        public float _uniqueEnemy;
        /// <summary>
        /// Fills each field from its string cell, one after another. A cell that fails to parse is
        /// logged and the field keeps its default of 0 or 0f, so a bad cell never stops the rest of
        /// the row from loading. NumberStyles.Any with the invariant culture accepts surrounding
        /// whitespace, a leading sign, thousands separators and exponents, so " 1,200 " becomes
        /// 1200 and "1e3" parsed as float becomes 1000.
        /// </summary>
        public DepthDBRow(string __id, string __depthId, string __depth, string __placeId, string __mapId, string __bg, string __cellType, string __randomCell, string __enemyIds, string __width, string __height, string __enemyNum, string __treasureNum, string __lightIntensity, string __lightRange, string __uniqueEnemy)
        {
            int result133;
            if (int.TryParse(__depthId, NumberStyles.Any, CultureInfo.InvariantCulture, out result133)) {
                this._depthId = (int)(result133);
            }
            else
            {
                Debug.LogError(("Failed To Convert _depthId string: "+(__depthId+" to int")));
            }
            int result134;
            if (int.TryParse(__depth, NumberStyles.Any, CultureInfo.InvariantCulture, out result134)) {
                this._depth = (int)(result134);
            }
            else
            {
                Debug.LogError(("Failed To Convert _depth string: "+(__depth+" to int")));
            }
            int result135;
            if (int.TryParse(__placeId, NumberStyles.Any, CultureInfo.InvariantCulture, out result135)) {
                this._placeId = (int)(result135);
            }
            else
            {
                Debug.LogError(("Failed To Convert _placeId string: "+(__placeId+" to int")));
            }
            int result136;
            if (int.TryParse(__mapId, NumberStyles.Any, CultureInfo.InvariantCulture, out result136)) {
                this._mapId = (int)(result136);
            }
            else
            {
                Debug.LogError(("Failed To Convert _mapId string: "+(__mapId+" to int")));
            }
            // The two text columns are only trimmed, not parsed; calling Trim on a null cell
            // throws a NullReferenceException, unlike the numeric cells, which just log.
            this._bg = __bg.Trim();
            this._cellType = __cellType.Trim();
            float result137;
            if (float.TryParse(__randomCell, NumberStyles.Any, CultureInfo.InvariantCulture, out result137)) {
                this._randomCell = (float)(result137);
            }
            else
            {
                Debug.LogError(("Failed To Convert _randomCell string: "+(__randomCell+" to float")));
            }
            // The id list is split on commas before each piece is parsed, so a cell such as "3,,7"
            // yields [3, 7] because empty pieces are dropped. A thousands separator inside one id
            // would also be split, so "1,000" yields [1, 0].
            int result138;
            string[] arrData1 = __enemyIds.Split((",").ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; (i < arrData1.Length); i = (i + 1))
            {
                if (int.TryParse(arrData1[i], NumberStyles.Any, CultureInfo.InvariantCulture, out result138))
                {
                    this._enemyIds.Add(result138);
                }
                else
                {
                    // A piece that does not parse still adds a 0, so the list keeps one entry per
                    // non-empty piece; "3,x,7" yields [3, 0, 7] plus one logged error.
                    this._enemyIds.Add(0);
                    Debug.LogError(("Failed To Convert _enemyIds string: "+(arrData1[i]+" to int")));
                }
            }
            int result139;
            if (int.TryParse(__width, NumberStyles.Any, CultureInfo.InvariantCulture, out result139)) {
                this._width = (int)(result139);
            }
            else
            {
                Debug.LogError(("Failed To Convert _width string: "+(__width+" to int")));
            }
            int result140;
            if (int.TryParse(__height, NumberStyles.Any, CultureInfo.InvariantCulture, out result140)) {
                this._height = (int)(result140);
            }
            else
            {
                Debug.LogError(("Failed To Convert _height string: "+(__height+" to int")));
            }
            int result141;
            if (int.TryParse(__enemyNum, NumberStyles.Any, CultureInfo.InvariantCulture, out result141)) {
                this._enemyNum = (int)(result141);
            }
            else
            {
                Debug.LogError(("Failed To Convert _enemyNum string: "+(__enemyNum+" to int")));
            }
            int result142;
            if (int.TryParse(__treasureNum, NumberStyles.Any, CultureInfo.InvariantCulture, out result142)) {
                this._treasureNum = (int)(result142);
            }
            else
            {
                Debug.LogError(("Failed To Convert _treasureNum string: "+(__treasureNum+" to int")));
            }
            float result143;
            if (float.TryParse(__lightIntensity, NumberStyles.Any, CultureInfo.InvariantCulture, out result143)) {
                this._lightIntensity = (float)(result143);
            }
            else
            {
                Debug.LogError(("Failed To Convert _lightIntensity string: "+(__lightIntensity+" to float")));
            }
            float result144;
            if (float.TryParse(__lightRange, NumberStyles.Any, CultureInfo.InvariantCulture, out result144)) {
                this._lightRange = (float)(result144);
            }
            else
            {
                Debug.LogError(("Failed To Convert _lightRange string: "+(__lightRange+" to float")));
            }
            float result145;
            if (float.TryParse(__uniqueEnemy, NumberStyles.Any, CultureInfo.InvariantCulture, out result145)) {
                this._uniqueEnemy = (float)(result145);
            }
            else
            {
                Debug.LogError(("Failed To Convert _uniqueEnemy string: "+(__uniqueEnemy+" to float")));
            }
        }
        /// <summary>
        /// Count of exposed columns, matching the fifteen cases of GetStringDataByIndex.
        /// </summary>
        public int Length
        {
            get
            {
                return 15;
            }
        }
        /// <summary>
        /// Read-only positional access that forwards to GetStringDataByIndex, so row[7] gives the
        /// joined enemy id list.
        /// </summary>
        public string this[int i]
        {
            get
            {
                return this.GetStringDataByIndex(i);
            }
        }
        /// <summary>
        /// Maps a column position to its value as text. An index outside 0 to 14 matches no case
        /// and returns an empty string rather than throwing.
        /// </summary>
        public string GetStringDataByIndex(int index)
        {
            string retval = string.Empty;
            switch (index) {
                case 0:
                    retval = this._depthId.ToString();
                    break;
                case 1:
                    retval = this._depth.ToString();
                    break;
                case 2:
                    retval = this._placeId.ToString();
                    break;
                case 3:
                    retval = this._mapId.ToString();
                    break;
                case 4:
                    retval = this._bg.ToString();
                    break;
                case 5:
                    retval = this._cellType.ToString();
                    break;
                case 6:
                    // Floats are formatted with ToString() without a culture, so the text follows
                    // the current culture, while parsing used the invariant culture.
                    retval = this._randomCell.ToString();
                    break;
                case 7:
                    // Joins the ids back with commas, so [3, 0, 7] becomes "3,0,7", the same shape
                    // the constructor splits.
                    retval = string.Join(",", this._enemyIds);
                    break;
                case 8:
                    retval = this._width.ToString();
                    break;
                case 9:
                    retval = this._height.ToString();
                    break;
                case 10:
                    retval = this._enemyNum.ToString();
                    break;
                case 11:
                    retval = this._treasureNum.ToString();
                    break;
                case 12:
                    retval = this._lightIntensity.ToString();
                    break;
                case 13:
                    retval = this._lightRange.ToString();
                    break;
                case 14:
                    retval = this._uniqueEnemy.ToString();
                    break;
            }
            return retval;
        }
        /// <summary>
        /// Same values as GetStringDataByIndex, chosen by field name instead of position. The match
        /// is exact and case-sensitive, so "_depth" works but "depth" or "_Depth" returns an empty
        /// string.
        /// </summary>
        public string GetStringData(string colID)
        {
            string retval = string.Empty;
            switch (colID) {
                case "_depthId":
                    retval = this._depthId.ToString();
                    break;
                case "_depth":
                    retval = this._depth.ToString();
                    break;
                case "_placeId":
                    retval = this._placeId.ToString();
                    break;
                case "_mapId":
                    retval = this._mapId.ToString();
                    break;
                case "_bg":
                    retval = this._bg.ToString();
                    break;
                case "_cellType":
                    retval = this._cellType.ToString();
                    break;
                case "_randomCell":
                    retval = this._randomCell.ToString();
                    break;
                case "_enemyIds":
                    retval = string.Join(",", this._enemyIds);
                    break;
                case "_width":
                    retval = this._width.ToString();
                    break;
                case "_height":
                    retval = this._height.ToString();
                    break;
                case "_enemyNum":
                    retval = this._enemyNum.ToString();
                    break;
                case "_treasureNum":
                    retval = this._treasureNum.ToString();
                    break;
                case "_lightIntensity":
                    retval = this._lightIntensity.ToString();
                    break;
                case "_lightRange":
                    retval = this._lightRange.ToString();
                    break;
                case "_uniqueEnemy":
                    retval = this._uniqueEnemy.ToString();
                    break;
            }
            return retval;
        }
        /// <summary>
        /// Builds one debug line of "{name : value} " pairs in column order, each followed by a
        /// space, so the string ends with a trailing space.
        /// </summary>
        public override string ToString()
        {
            string str = string.Empty;
            str = (str + ("{_depthId : "+(this._depthId.ToString()+"} ")));
            str = (str + ("{_depth : "+(this._depth.ToString()+"} ")));
            str = (str + ("{_placeId : "+(this._placeId.ToString()+"} ")));
            str = (str + ("{_mapId : "+(this._mapId.ToString()+"} ")));
            str = (str + ("{_bg : "+(this._bg.ToString()+"} ")));
            str = (str + ("{_cellType : "+(this._cellType.ToString()+"} ")));
            str = (str + ("{_randomCell : "+(this._randomCell.ToString()+"} ")));
            str = (str + ("{_enemyIds : "+(string.Join(",", this._enemyIds)+"} ")));
            str = (str + ("{_width : "+(this._width.ToString()+"} ")));
            str = (str + ("{_height : "+(this._height.ToString()+"} ")));
            str = (str + ("{_enemyNum : "+(this._enemyNum.ToString()+"} ")));
            str = (str + ("{_treasureNum : "+(this._treasureNum.ToString()+"} ")));
            str = (str + ("{_lightIntensity : "+(this._lightIntensity.ToString()+"} ")));
            str = (str + ("{_lightRange : "+(this._lightRange.ToString()+"} ")));
            str = (str + ("{_uniqueEnemy : "+(this._uniqueEnemy.ToString()+"} ")));
            return str;
        }
    }
}
namespace Google2u
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using UnityEngine;
    /// <summary>
    /// One effect row with three integer columns: effect id, kind id and value, exposed at
    /// positions 0, 1 and 2.
    /// </summary>
    [Serializable]
    public class EffectDBRow : IGoogle2uRow
    {
        public int _effectId;
        public int _kindId;
        public int _value;
        /// <summary>
        /// Each integer cell is parsed with the invariant culture. A cell that fails to parse is
        /// logged and that field stays 0.
        /// </summary>
        public EffectDBRow(string __id, string __effectId, string __kindId, string __value)
        {
            int result165;
            if (int.TryParse(__effectId, NumberStyles.Any, CultureInfo.InvariantCulture, out result165)) {
                this._effectId = (int)(result165);
            }
            else
            {
                Debug.LogError(("Failed To Convert _effectId string: "+(__effectId+" to int")));
            }
            int result166;
            if (int.TryParse(__kindId, NumberStyles.Any, CultureInfo.InvariantCulture, out result166)) {
                this._kindId = (int)(result166);
            }
            else
            {
                Debug.LogError(("Failed To Convert _kindId string: "+(__kindId+" to int")));
            }
            int result167;
            if (int.TryParse(__value, NumberStyles.Any, CultureInfo.InvariantCulture, out result167)) {
                this._value = (int)(result167);
            }
            else
            {
                Debug.LogError(("Failed To Convert _value string: "+(__value+" to int")));
            }
        }
        /// <summary>
        /// Three columns are exposed; the id passed to the constructor is not one of them.
        /// </summary>
        public int Length
        {
            get
            {
                return 3;
            }
        }
        public string this[int i]
        {
            get
            {
                return this.GetStringDataByIndex(i);
            }
        }
        public string GetStringDataByIndex(int index)
        {
            string retval = string.Empty;
            switch (index) {
                case 0:
                    retval = this._effectId.ToString();
                    break;
                case 1:
                    retval = this._kindId.ToString();
                    break;
                case 2:
                    retval = this._value.ToString();
                    break;
            }
            return retval;
        }
        public string GetStringData(string colID)
        {
            string retval = string.Empty;
            switch (colID) {
                case "_effectId":
                    retval = this._effectId.ToString();
                    break;
                case "_kindId":
                    retval = this._kindId.ToString();
                    break;
                case "_value":
                    retval = this._value.ToString();
                    break;
            }
            return retval;
        }
        public override string ToString()
        {
            string str = string.Empty;
            str = (str + ("{_effectId : "+(this._effectId.ToString()+"} ")));
            str = (str + ("{_kindId : "+(this._kindId.ToString()+"} ")));
            str = (str + ("{_value : "+(this._value.ToString()+"} ")));
            return str;
        }
    }
}
namespace Google2u
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    /// <summary>
    /// Unity component holding the effect table. Rows is filled through AddRowGeneric and emptied
    /// by Clear. All lookups index Rows by the integer value of a rowIds member, so the list order
    /// must match the enum order.
    /// </summary>
    public class EffectDB : Google2uComponentBase, IGoogle2uDB
    {
        /// <summary>
        /// Row names in the same order as rowIds, so rowNames[i] names the row found at Rows[i].
        /// </summary>
        public string[] rowNames = new string[] {
                "ID_1",
                "ID_2"};
        /// <summary>
        /// Rows are stored by position; Rows[0] is the row for ID_1 and Rows[1] the row for ID_2,
        /// as long as rows are added in that order.
        /// </summary>
        public List<EffectDBRow> Rows = new List<EffectDBRow>();
        /// <summary>
        /// The underlying values are 0 for ID_1 and 1 for ID_2, and these values are used directly
        /// as list indices.
        /// </summary>
        public enum rowIds
        {
            ID_1,
            ID_2
        }
        /// <summary>
        /// Expects at least four cells in the order id, effect id, kind id, value; a shorter list
        /// makes the List indexer throw ArgumentOutOfRangeException.
        /// </summary>
        public override void AddRowGeneric(List<string> input)
        {
            this.Rows.Add(new EffectDBRow(input[0], input[1], input[2], input[3]));
        }
        /// <summary>
        /// After clearing, every lookup finds no row, logs an error and returns null until rows are
        /// added again.
        /// </summary>
        public override void Clear()
        {
            this.Rows.Clear();
        }
        /// <summary>
        /// Looks up a row by its rowIds name and returns it through the row interface, or null
        /// after logging.
        /// </summary>
        public IGoogle2uRow GetGenRow(string in_RowString)
        {
            IGoogle2uRow ret = null;
            try {
                // Enum.Parse is case-sensitive and also accepts numeric text, so "ID_2" and "1"
                // both select Rows[1]. "5" parses to an undefined value and then fails as an
                // out-of-range index. That ArgumentOutOfRangeException, like the
                // ArgumentNullException for null text, derives from ArgumentException and is
                // caught here, so each of these cases logs the same not-a-member message.
                ret = this.Rows[((int)(Enum.Parse(typeof(EffectDB.rowIds), in_RowString)))];
            }
            catch (System.ArgumentException ) {
                Debug.LogError((in_RowString+" is not a member of the rowIds enumeration."));
            }
            return ret;
        }
        /// <summary>
        /// Casts the enum value to an index, so ID_2 reads Rows[1]. Only an index past the end of
        /// Rows is caught; that case logs the exception message and returns null.
        /// </summary>
        public IGoogle2uRow GetGenRow(EffectDB.rowIds in_RowID)
        {
            IGoogle2uRow ret = null;
            try {
                ret = this.Rows[((int)(in_RowID))];
            }
            catch (System.ArgumentOutOfRangeException ex) {
                Debug.LogError((in_RowID+(" not found: "+ex.Message)));
            }
            return ret;
        }
        /// <summary>
        /// Same lookup as the enum overload of GetGenRow, but returns the concrete EffectDBRow so
        /// callers can read its fields without a cast.
        /// </summary>
        public EffectDBRow GetRow(EffectDB.rowIds in_RowID)
        {
            EffectDBRow ret = null;
            try {
                ret = this.Rows[((int)(in_RowID))];
            }
            catch (System.ArgumentOutOfRangeException ex) {
                Debug.LogError((in_RowID+(" not found: "+ex.Message)));
            }
            return ret;
        }
        /// <summary>
        /// Same name parsing and error handling as the string overload of GetGenRow, returning an
        /// EffectDBRow or null.
        /// </summary>
        public EffectDBRow GetRow(string in_RowString)
        {
            EffectDBRow ret = null;
            try {
                ret = this.Rows[((int)(Enum.Parse(typeof(EffectDB.rowIds), in_RowString)))];
            }
            catch (System.ArgumentException ) {
                Debug.LogError((in_RowString+" is not a member of the rowIds enumeration."));
            }
            return ret;
        }
    }
}
