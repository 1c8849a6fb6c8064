using Galdevia.ProVision.Common;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Visio;

namespace Galdevia.ProVision.VV.Data {
	/// <summary>
	/// Types of flows between shapes.
	/// </summary>
	internal enum FlowType { Next, Yes, No, Reference, Fail }

	/// <summary>
	/// Flow chart types that are represented by masters.
	/// </summary>
	internal enum FlowchartType {
		/// <summary>
		/// The member names are converted to strings to look up masters, so each name must match
		/// its master's name.
		/// </summary>
		Start, Terminator, Process, Subroutine, Preparation, Decision, Data, StepReferencing, StepReference, 
		VectorReferencing, VectorReference, Return, Stop
	}

	/// <summary>
	/// Vector page layout types.
	/// </summary>
	public enum Layout { SinglePage, MultiLetterPage, MultiA4Page }
}
