using System.Collections;
using System.Web.UI;
using Galdevia.ProVision.Common.CommonData;
namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
	/// <summary>
	/// Summary description for KeyCollisionCheckStep.
	/// </summary>
	[StepAction( BaseStep.Actions.DetectKeyCollision )]
	public class DetectKeyCollisionStep : DetectExtCollisionStep
	{
		/// <summary>
		/// Rearrange the list to build the SortedList of Extension and switch name for collision check
		/// </summary>
		/// <param name="lists">List</param>
		/// <returns></returns>
		protected override ArrayList RearrangeList( ArrayList lists )
		{
			ArrayList rearranged = new ArrayList();
			for( int i = 0; i < lists.Count; i++ )
			{
				string switchName = ((BaseDevice)m_sourceSwitches[i]).DeviceName;
				ArrayList sortedLists = (ArrayList)lists[i];
				SortedList tSortedList = new SortedList();

				for( int j = 0; j < sortedLists.Count; j++ )
				{

					Pair retrieval = (Pair)sortedLists[j];

					// Each pair holds the field name and the key value. The value becomes the
					// sorted key and the name is kept with the switch name.
					Pair newValue = new Pair( switchName, retrieval.First );
					// A value repeated within one switch makes Add throw.
					tSortedList.Add( retrieval.Second, newValue );
				}
				rearranged.Add( tSortedList );
			}
			return rearranged;
		}

	}
}
