/*
 * Keeps PVN.TableRecord values under string keys on top of DictionaryBase. The typed indexer, Add,
 * Contains and Remove forward to the inner Dictionary, whose hooks run the type checks below on
 * each insert, set and validate.
 */
using System;
using System.Collections;
using Microsoft.Office.Interop.Excel;

namespace Galdevia.ProVision.PVNExcelViewer
{
	public class RecordDictionary : DictionaryBase
	{
		/// <summary>
		/// Reading a key that is not present returns null rather than throwing.
		/// </summary>
		public PVN.TableRecord this[ string key ] 
		{
			get  
			{
				return( (PVN.TableRecord) Dictionary[key] );
			}
			set 
			{
				Dictionary[key] = value;
			}
		}

		public ICollection Keys 
		{
			get 
			{
				return( Dictionary.Keys );
			}
		}

		public ICollection Values 
		{
			get 
			{
				return( Dictionary.Values );
			}
		}

		public void Add( string key, PVN.TableRecord value ) 
		{
			// A duplicate key throws from the underlying hashtable.
			Dictionary.Add( key, value );
		}

		public bool Contains( string key ) 
		{
			return( Dictionary.Contains( key ) );
		}

		public void Remove( string key ) 
		{
			Dictionary.Remove( key );
		}

		protected override void OnInsert( Object key, Object value) 
		{
			if ( key.GetType() != Type.GetType("System.String") )
				throw new ArgumentException( "key must be of type string.", "key" );
			// The runtime class name is compared as text, so only an object whose class is exactly
			// PVN.TableRecordClass passes. A null value throws when GetType is called.
			if ( value.GetType().ToString() != "PVN.TableRecordClass")
				throw new ArgumentException( "value must be of type PVN.TableRecord.", "value" );
		}

		protected override void OnRemove( Object key, Object value) 
		{
			if ( key.GetType() != Type.GetType("System.String") )
				throw new ArgumentException( "key must be of type string.", "key" );
		}

		protected override void OnSet( Object key, Object oldValue, Object newValue) 
		{
			// A replacement value goes through the same checks as an insert.
			OnInsert( key, newValue );
		}

		protected override void OnValidate( Object key, Object value) 
		{
			OnInsert( key, value );
		}
	}
}
