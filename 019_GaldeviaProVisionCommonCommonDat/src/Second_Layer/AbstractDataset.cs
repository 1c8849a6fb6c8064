namespace Galdevia.ProVision.Common.CommonData.Second_Layer
{
	/// <summary>
	///    The one AbstractDataset of the program; it also forwards the second layer members
	///    when the registered dataset has them.
	/// </summary>
	public class AbstractDataset : BaseAbstractDataset, DatasetImpl
	{
		private static AbstractDataset instance;

		public static AbstractDataset Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new AbstractDataset();
				}
				return instance;
			}
		}

		public void SetDataSetImpl(DatasetImpl impl)
		{
			m_impl = impl;
		}

		public CircuitPacks CircuitPacks { get { return ((DatasetImpl)m_impl).CircuitPacks; } }
		public MediaGateway MediaGateway { get { return ((DatasetImpl)m_impl).MediaGateway; } }
		public MappingTable CircuitPackSlotMapping { get { return ((DatasetImpl)m_impl).CircuitPackSlotMapping; } }
		public MappingTable GatewayNumberMapping { get { return ((DatasetImpl)m_impl).GatewayNumberMapping; } }
	}
}
