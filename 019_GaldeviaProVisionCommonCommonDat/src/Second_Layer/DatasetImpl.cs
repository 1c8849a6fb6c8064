namespace Galdevia.ProVision.Common.CommonData.Second_Layer
{
	/// <summary>
	///    Represents the second layer dataset.
	/// </summary>
	public interface DatasetImpl : BaseDatasetImpl
	{
		/// <summary>
		///    Access circuit packs form data.
		/// </summary>
		CircuitPacks CircuitPacks{get;}	
		/// <summary>
		///    Access media gateway form data.
		/// </summary>
		MediaGateway MediaGateway{get;}	
		/// <summary>
		///    Access CircuitPackSlotMapping mapping table.
		/// </summary>
		MappingTable CircuitPackSlotMapping{get;}
		/// <summary>
		///    Access GatewayNumberMapping mapping table.
		/// </summary>
		MappingTable GatewayNumberMapping{get;}
	}
}
