namespace WFO_QA_Validate
{
	/// <summary>
	/// The customer and the WFO QA workbook that ValidateForm hands to ProcessingForm.
	/// </summary>
	public struct CustomerDetails
	{
		public string Name;
		public string Desc;
		public string Filename;
	}
}
