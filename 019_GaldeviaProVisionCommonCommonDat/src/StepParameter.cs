using System;

namespace Galdevia.ProVision.Common.CommonData
{
	/// <summary>
	///    This class captures the information stored in createTable block under StepParameter element.
	/// </summary>
	public abstract class StepParameter : BaseStepParam 
	{
		/// <summary>
		///    Get the array size of the flat file.
		/// </summary>
		public  abstract int FieldArraySize{get;}
		/// <summary>
		///	Appropriately determine if the Field Array Size is Null
		/// </summary>
		/// <returns></returns>
		public abstract bool IsFieldArraySizeNull();

		/// <summary>
		///    Get the name of the field array index.
		/// </summary>
		public abstract string FieldArrayIndexName{get;}

		/// <summary>
		///    Get if the field array index name is not specified.
		/// </summary>
		/// <returns>True if not specified.</returns>
		public abstract bool IsFieldArrayIndexNameNull();

		/// <summary>
		///    Get the field array index base.
		/// </summary>
		public abstract int FieldArrayIndexBase{get;}

		/// <summary>
		///    Get if the field array index base is not specified.
		/// </summary>
		/// <returns>True if not specified.</returns>
		public abstract bool IsFieldArrayIndexBaseNull();

		/// <summary>
		///	Appropriately determine if the field array index inc is Null
		/// </summary>
		/// <returns></returns>
		public abstract bool IsFieldArrayIndexIncNull();

		/// <summary>
		///  Get the field array index inc
		/// </summary>
		public abstract int FieldArrayIndexInc{get;}
   
	}
}
