using System;
using System.Collections;
using System.Web.UI;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
	/// <summary>
	/// Step to check extension (the key field) collision.
	/// </summary>
	[StepAction( BaseStep.Actions.DetectExtCollision )]
	public class DetectExtCollisionStep : CommonMergeStep
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public DetectExtCollisionStep()
		{
		}

		/// <summary>
		/// Fails when no source switch returned fields for the form.
		/// </summary>
		protected override bool OnProcess()
		{
			ArrayList stepFields = m_stepParam.StepFields;

			ArrayList rawList = ExtractFields( m_stepParam.FormName, stepFields );
			if( rawList == null || rawList.Count == 0 )
				return false;

			rawList = RearrangeList( rawList );
			// The report is made after the lists are rearranged, so any exception thrown by
			// RearrangeList leaves the previous report untouched.
			CreateReport( m_stepParam.StepName, null );

			return CheckCollision( rawList );
		}

		/// <summary>
		/// Help function to check collision and output the check result.
		/// </summary>
		/// <param name="lists">A list of SortedList,  One for each source switch.  The key to the SortedList is
		/// set by derived class to check collision, which might be extension or field value.  Each SortedList is
		/// formatted in form of:  SortedList.Key to be the pre-defined string and SortedList.Value be a Pair of Switch
		/// name and the string to be sorted for collision check</param>
		/// <returns>True if no collision is found</returns>
		protected virtual bool CheckCollision( ArrayList lists )
		{
			// When no collision is found the report is emptied, so a passing report has no rows.
			// The step returns true either way, and the result is carried by Pass.
			if( ProcessCollision( lists ) )
			{
				m_report.Clear();
				m_report.Pass = true;
			}
			else
			{
				m_report.Pass = false;
				m_report.AcceptChanges();
				LogEvent( Severity.Warning, true,"There are collisions in form {0}. Please see the report for detail", m_stepParam.FormName );
			}

			OnReportEvent( m_report, false );
			return true;
		}

		/// <summary>
		/// Basic Collision Checking code.
		/// </summary>
		/// <param name="formsKeys"></param>
		/// <returns></returns>
		protected bool ProcessCollision( ArrayList formsKeys )
		{
			//Get all switches
			ArrayList iterList = new ArrayList();
			// Each list gets one enumerator, already on its first entry. Empty lists are left out.
			for( int i = 0; i < formsKeys.Count; i++ )
			{
				SortedList lKeys= (SortedList)formsKeys[i];
				IDictionaryEnumerator idict = lKeys.GetEnumerator();
                if( idict.MoveNext() )
					iterList.Add( idict );
			}

			//Find  the mininal extension among all
			//Any exntesion appears more than 1 times will be merged into a single record.
			IDictionaryEnumerator rMin = FindMinIter( null, iterList );
			if( rMin == null )
				return true;

			ArrayList duplicates = new ArrayList();
			DictionaryEntry currentExt = rMin.Entry;

			// This is a k-way merge over the sorted lists. Each call advances the last minimum and
			// yields the next smallest key across all switches, so equal keys come out one after
			// another.
			while( ( rMin = FindMinIter( rMin, iterList ) ) != null )
			{
				DictionaryEntry temp = rMin.Entry;
				// This compares the string values of the keys. Keys that are not strings would
				// fail the cast.
				if( (string)currentExt.Key == (string)temp.Key)
				{
					//Put this record in buffer
					duplicates.Add( currentExt );
					currentExt = temp;
				}
				else
				{
					//Collision is found, process buffer
					if(duplicates.Count>0)
					{
						duplicates.Add(currentExt);
						// A run of two or more equal keys becomes one report row. A single key
						// produces nothing.
						ProcessDuplicates(duplicates);
						duplicates.Clear();
					}

					//move to next iterator
					currentExt = temp;
				}
			}

			//Deal with the last record
			if( duplicates.Count > 0 )
			{
				duplicates.Add(currentExt);
				ProcessDuplicates(duplicates);
				duplicates.Clear();
			}
			// Any row added by ProcessDuplicates means there was a collision.
			return ( m_report.Count <= 0 );
		}

		/// <summary>
		/// Find the the iterator in fromRoom that points to the least of all comparable iterators
		/// </summary>
		/// <param name="min">Object of IDictionaryEnumerator.  When so is null, the first iterator in
		///	compareRoom will be returned.</param>
		/// <param name="compareRoom">ArrayList of IDictionaryEnumerator, among which the iterator with the
		/// Least value in the DictionaryEntry.Key with the least value will be returned.  Any exhausted
		/// IDictionaryEnumerator will be removed from this ArrayList</param>
		/// <returns>The IDictionaryEnumerator with the minimal DictionaryEntry.Key, or null if all the
		/// IDictionaryEnumerator are exhausted.</returns>
		protected IDictionaryEnumerator FindMinIter( IDictionaryEnumerator min, ArrayList compareRoom )
		{
			if( compareRoom.Count < 1 )
				return null;
			if( min == null )
			{
				min = (IDictionaryEnumerator)compareRoom[0];
			}
			else if( !min.MoveNext() )
			{
				// An exhausted enumerator is dropped and the search restarts from the first one
				// still left.
				compareRoom.Remove(min);
				min = null;
				return FindMinIter( min, compareRoom );
			}

			for( int i = 0; i < compareRoom.Count; i++ )
			{
				IDictionaryEnumerator temp = (IDictionaryEnumerator)compareRoom[i];
				// This is an ordinal-culture string comparison, not a numeric one, so "100" sorts
				// before "20".
				if( temp.Entry.Key.ToString().CompareTo( min.Entry.Key.ToString() ) < 0)
				{
					min = temp;
				}
			}
			return min;
		}

		/// <summary>
		/// Rearrange the retrieved sorted fileld lists to a format that is acceptable for collision checking.
		/// </summary>
		/// <param name="lists">original lists</param>
		/// <returns>An ArrayList of rearranged SortedList.  Each SortedList contains a sorted list of fields
		/// from the source switch.</returns>
		/// <remarks>Derived class can overwrite this method to build a comparable SortedList that has
		/// user defined collision key.</remarks>
		protected virtual ArrayList RearrangeList( ArrayList lists )
		{
			ArrayList rearranged = new ArrayList();
			for( int i = 0; i < lists.Count; i++ )
			{
				// Index i is assumed to line up with m_sourceSwitches, which holds only while no
				// switch returned null fields.
				string switchName = ((BaseDevice)m_sourceSwitches[i]).DeviceName;
				ArrayList fieldsList = (ArrayList)lists[i];
				SortedList tSortedList = new SortedList();
				// Fields come in pairs, and j is advanced twice per pass: the first pair's Second
				// is the key, and the second pair's Second is the value shown.
				for( int j = 0; j < fieldsList.Count; j++ )
				{
					Pair oldP = (Pair)fieldsList[j++];
					Pair newValue = (Pair)fieldsList[j];
					Pair tPair = new Pair( switchName, newValue.Second );
					// SortedList.Add throws on a key repeated within one switch.
					tSortedList.Add( oldP.Second, tPair );
				}
				rearranged.Add( tSortedList );
			}
			return rearranged;
		}
		/// <summary>
		/// To process duplicated extensions
		/// </summary>
		/// <param name="duplicates">An ArrayList of DictionaryEntries that are the value of the duplicated extension in
		/// each switch.</param>
		protected virtual void ProcessDuplicates( ArrayList duplicates )
		{
			// One column per source switch. A switch without the duplicated key gets an empty
			// cell.
			string[] duplicateString = new string[m_sourceSwitches.Count];
			for( int i = 0; i < m_sourceSwitches.Count; i++ )
			{
				string name = ((BaseDevice)m_sourceSwitches[i]).DeviceName;
				duplicateString[i] = "";
				for( int j = 0; j < duplicates.Count; j++ )
				{
					DictionaryEntry de = (DictionaryEntry)duplicates[j];
					if( ((Pair)de.Value).First.ToString()==name )
						duplicateString[i] = string.Format( "{0} {1}", ((Pair)de.Value).Second.ToString(), de.Key.ToString() );
				}
			}
			m_report.AddRow( duplicateString );
		}
	}
}
