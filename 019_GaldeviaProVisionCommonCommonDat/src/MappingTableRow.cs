namespace Galdevia.ProVision.Common.CommonData
{
	/// <summary>
	///  This class represents one mapping, which maps the first value to the second value.
	/// </summary>
	public abstract class MappingTableRow
	{
		/// <summary>
		///   Get/set the old value.
		/// </summary>
		public abstract string OldValue{get;set;}
		/// <summary>
		///   Get/set the new value.
		/// </summary>
		public abstract string NewValue{get;set;}
	}
}
