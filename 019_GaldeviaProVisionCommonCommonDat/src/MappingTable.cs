using System;
using System.Collections;

namespace Galdevia.ProVision.Common.CommonData
{
	/// <summary>
	///    This class captures the mapping from source value to target value.
	/// </summary>
	public abstract class MappingTable
	{

		/// <summary>
		/// Column name read from a mapping table's data; it differs from NEW_VAL_COL, so the two
		/// must not be used interchangeably.
		/// </summary>
		public static string    NewValueColumnName
		{
			get { return "NewSlot"; }
		}
		public const string OLD_VAL_COL = "Old Value";
		public const string NEW_VAL_COL = "New Value";

		/// <summary>
		/// Duplicate-handling policies for mapping values, kept as strings so they can be stored in
		/// the dataset.
		/// </summary>
		public const string DUP_ALLOWED					= "DupAllowed";
		public const string DUP_NOT_ALLOWED				= "DupNotAllowed";
		public const string DUP_NOT_ALLOWED_ACCROSS_TABLES	= "DupNotAllowedAcrossTables";
		public const string MAP_TO_EXISTING_VALUE_ONLY		= "MapToExistingValueOnly";
		public const string NON_SKILL_MAPPING   = "NonSkilledMapping";
		public const string SKILL_MAPPING       = "SkilledMapping";

		/// <summary>
		///    The name of this mapping table.
		/// </summary>
		public abstract string TableName{get;}

		/// <summary>
		///    Get the array list of mapping table rows.
		/// </summary>
		public abstract ArrayList MappingTableRows{get;}

		/// <summary>
		///    Count of mapping values.
		/// </summary>
		public abstract int Count{get;}

		/// <summary>
		///    Prevailing input form. source is prevailing if the value is Source or vice versa.
		/// </summary>
		public virtual bool Prevailing
		{
			// The base class has no prevailing state; both accessors always throw unless a
			// subclass overrides them.
			get{throw new Exception("Prevailing is not implemented");}
			set{throw new Exception("Prevailing is not implemented");}
		}
		
		/// <summary>
		///    Get the combined table name given mapping name and switch name. 
		/// </summary>
		/// <param name="mappingName">The mapping name.</param>
		/// <param name="switchName">The switch name.</param>
		/// <returns>The combined table name.</returns>
		public static string GetMappingTableName(string mappingName, string switchName)
		{
			// Example: mapping "Slot" and switch "Core1" give "Slot - Core1". Any name parsed back
			// must split on the same " - " delimiter.
			string delimiter = " - ";
			return (mappingName + delimiter + switchName);
		}

		/// <summary>
		///    Remove all the values from the table.
		/// </summary>
		public abstract void Clear();
		/// <summary>
		///    Accept changes.
		/// </summary>
		public abstract void AcceptChanges();
		/// <summary>
		///    Add the new row to the mapping table.
		/// </summary>
		/// <param name="oldVal">The old value</param>
		/// <param name="newVal">The new value</param>
		/// <returns>The MappingTableRow of the newly added row.</returns>
		public abstract MappingTableRow AddRow(string oldVal, string newVal);

		/// <summary>
		///    Find MappingTableRow by old value.
		/// </summary>
		/// <param name="oldValue">The old value.</param>
		/// <returns>Found MappingTableRow, null if not found</returns>
		public abstract MappingTableRow FindByOldValue(string oldValue);
	}
}
