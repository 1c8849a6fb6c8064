/*
 * Presents a form as the set of Fields rows its migration steps name. Each TMTField wraps one of
 * those rows, reading and writing its Fid and Field columns. TMTForm builds new wrappers on every
 * call and reports no merge options, groups, keys or field types.
 */
using System.Collections;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.TMT.Data
{
	/// <summary>
	/// A ProVision form as the migration knows it: the fields its steps name (Fields rows of
	/// that form). A migration keeps no merge options, groups or key ranges.
	/// </summary>
	public class TMTForm : Form
	{
		private string m_name;
		/// <summary>
		/// This array is held as it was passed in, not copied.
		/// </summary>
		private TMTDataset.FieldsRow[] m_fields;

		public TMTForm(string name, TMTDataset.FieldsRow[] fields)
		{
			m_name = name;
			m_fields = fields;
		}

		public override string Name { get { return m_name; } }
		public override string MergeOptions { get { return null; } }
		public override string GroupName { get { return null; } }
		public override string MinKey { get { return null; } }
		public override string MaxKey { get { return null; } }

		public override ArrayList Fields
		{
			get
			{
				// A new list with new wrappers is made on each call, so changing the list does not
				// change the form.
				ArrayList list = new ArrayList();
				foreach (TMTDataset.FieldsRow row in m_fields)
				{
					list.Add(new TMTField(row));
				}
				return list;
			}
		}

		public override Field FindField(string fieldName)
		{
			foreach (TMTDataset.FieldsRow row in m_fields)
			{
				// Rows with no field name are skipped, and the first row that Field.IsEqual
				// matches is returned.
				if (!row.IsFieldNull() && Field.IsEqual(row.Field, fieldName))
				{
					return new TMTField(row);
				}
			}
			// A missing field throws instead of returning null, so FindFid throws for it as well.
			throw new System.FieldAccessException(string.Format("No field {0} in form {1}", fieldName, m_name));
		}

		public override string FindFid(string fieldName)
		{
			return FindField(fieldName).Fid;
		}

		public override Field FindFieldWithType(string fieldType)
		{
			// No field here has a type, so every lookup by type throws.
			throw new System.FieldAccessException(string.Format("No field type {0} in form {1}", fieldType, m_name));
		}
	}

	/// <summary>
	/// A single (not array) field of a form, without a type or length.
	/// </summary>
	public class TMTField : Field
	{
		private TMTDataset.FieldsRow m_row;

		public TMTField(TMTDataset.FieldsRow row)
		{
			m_row = row;
		}

		public override string Fid
		{
			// Trims the Fid text. A row whose Fid is null throws a NullReferenceException here,
			// because Text returns null for it.
			get { return m_row.Fid.Trim(); }
			set { m_row.Fid = value; }
		}

		public override string Name
		{
			// Trims the Field text, which also throws when Field is null; FindField and
			// ProjectDataset.FormFields skip such rows.
			get { return m_row.Field.Trim(); }
			set { m_row.Field = value; }
		}

		public override string Type { get { return null; } }
		public override bool IsFiedTypeNull() { return true; }
		public override int Length { get { return 0; } }
		public override int FieldArraySize { get { return 0; } }
		public override bool IsFieldArraySizeNull() { return true; }
		public override string FieldArrayIndexName { get { return null; } }
		public override int FieldArrayIndexBase { get { return 0; } }
		public override int FieldArrayIncrement { get { return 0; } }
	}
}
