/*
 * Moves circuit-pack entries between carrier slots of cabinet records, following the dataset's
 * slot mapping table. OnRun opens the cabinet form twice: m_oldCabinets stays untouched as the
 * source, while m_newCabinets is stripped of every circuit-pack field and then refilled from the
 * source row by row. Only m_newCabinets is saved. Any lookup or validation problem throws, and
 * OnRun catches it, logs it and returns false without saving.
 */
using System;
using System.Collections;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;
using Galdevia.ProVision.Common.CommonModel;
using PVN;


namespace Galdevia.ProVision.Common.CommonModel.Steps
{
    [StepAction(BaseStep.Actions.MoveCircuitPacks)]
	public class MoveCircuitPacksStep : UpdateRecordsStep
    {
        /// <summary>
        /// Unmodified copy of the cabinet form, read as the source of every move.
        /// </summary>
        protected TableRecords m_oldCabinets;
        /// <summary>
        /// Copy of the cabinet form that is cleared, refilled and saved.
        /// </summary>
        protected TableRecords m_newCabinets;
        protected MappingTable m_table;

		protected override bool OnRun()
		{
            m_table = AbstractDataset.Instance.CircuitPackSlotMapping;
            // An empty or absent mapping is logged as an error, but the step still reports
            // success.
            if (m_table == null || m_table.Count < 1)
            {
				Log.Instance().LogEvent(
					Severity.Error,
					m_stepRow,
					true,
					"No circuit pack movements are specified.");

				return true;
            }

			string cabinetFormName = m_targetSwitch.GetPath(AbstractDataset.Instance.CircuitPacks.Name);
			m_oldCabinets = BaseDevice.OpenForm(cabinetFormName);
			if (m_oldCabinets == null)
			{
				return false;
			}

			// A second independent load is needed so that clearing slots in m_newCabinets does not
			// destroy the values still to be copied from m_oldCabinets.
			m_newCabinets = BaseDevice.OpenForm(cabinetFormName);
			if (m_newCabinets == null)
			{
				return false;
			}

			try
			{
                // Clearing must come first: otherwise any slot already occupied in the original
                // data would trip the "already allocated" check. It also means packs not listed in
                // the mapping are dropped from the saved form.
                ClearCircuitPacks();
                MoveCircuitPacks();
            }
			catch(Exception e)
			{
				Log.Instance().LogEvent(
					Severity.Error,
					m_stepRow,
					true,
					"Failed to move circuit packs! {0}",
					e.Message);

				return false;
			}

			return BaseDevice.SaveForm(m_newCabinets, cabinetFormName);
		}

        /// <summary>
        /// For each cabinet, removes the board field and every user circuit-pack field at all 5
        /// carriers (A–E) × 21 slots (0–20) = 105 positions. The per-slot fid comes from
        /// GetCircuitPackFid.
        /// </summary>
        private void ClearCircuitPacks()
        {
            CircuitPacks form = AbstractDataset.Instance.CircuitPacks;
            foreach (TableRecord cabinet in m_newCabinets)
			{
                foreach (char carrier in "ABCDE".ToCharArray())
				{
                    for (byte slot = 0; slot <= 20; slot++)
					{
                        int fid = CircuitPacks.GetCircuitPackFid(carrier, slot, form.BoardFid);
						if (cabinet.Has(fid))
						{
							cabinet.Remove(fid);
						}

						ArrayList fields = form.CircuitPackFileds;
						for (int i = 0; i < fields.Count; i++)
						{
							StepField field = (StepField) fields[i];
							int userFid = GetFid(field.Fid);
							fid = CircuitPacks.GetCircuitPackFid(carrier, slot, userFid);
							if (cabinet.Has(fid))
							{
                                cabinet.Remove(fid);
							}
						}
					}
				}
			}
        }

        /// <summary>
        /// Only the new port is validated. Each row copies the board field first, then every user
        /// field, from the old cabinet snapshot into the new one. Copying into a target that is
        /// already filled throws, so two rows mapping to the same port fail on the second one once
        /// the first has copied a value.
        /// </summary>
        private void MoveCircuitPacks()
        {
            ArrayList rows = AbstractDataset.Instance.CircuitPackSlotMapping.MappingTableRows;
            for (int i = 0; i < rows.Count; i++)
            {
                MappingTableRow row = (MappingTableRow)rows[i];
                CarrierPort oldPort = new CarrierPort(row.OldValue);
				CarrierPort newPort = new CarrierPort(row.NewValue);
				if (!newPort.Valid)
				{
					throw new Exception(string.Format("Invalid carrier port {0} specified in circuit packs mapping table.\n" +
							"Required format is: {1}", row.NewValue, "[cabinet(1-64)][carrier(A-E)][slot(00-20)]"));
				}

				TableRecord oldCabinet = FindCabinet(m_oldCabinets, oldPort.Cabinet);
				TableRecord newCabinet = FindCabinet(m_newCabinets, newPort.Cabinet);

				int boardFid = AbstractDataset.Instance.CircuitPacks.BoardFid;
				int oldFid = CircuitPacks.GetCircuitPackFid(oldPort.Carrier, oldPort.Slot, boardFid);
				int newFid = CircuitPacks.GetCircuitPackFid(newPort.Carrier, newPort.Slot, boardFid);
				if (newCabinet.Has(newFid))
				{
					throw new ArgumentException(string.Format("Target board is already allocated! Port={0}", row.NewValue));
				}
				CopyFid(oldCabinet, oldFid, newCabinet, newFid);

				ArrayList fields = AbstractDataset.Instance.CircuitPacks.CircuitPackFileds;
				for (int j = 0; j < fields.Count; j++)
				{
					StepField field = (StepField)fields[j];
					int userFid = GetFid(field.Fid);
					oldFid = CircuitPacks.GetCircuitPackFid(oldPort.Carrier, oldPort.Slot, userFid);
					newFid = CircuitPacks.GetCircuitPackFid(newPort.Carrier, newPort.Slot, userFid);
					if (newCabinet.Has(newFid))
					{
						throw new ArgumentException(string.Format("Target field is already allocated! Port={0}, Field={1}", row.NewValue, field.Name));
					}

					CopyFid(oldCabinet, oldFid, newCabinet, newFid);
				}

                // Generated flags are cleared only for real moves. When cabinets differ, the
                // source cabinet in m_newCabinets is also flagged, because its slots were emptied.
                if (row.OldValue != row.NewValue)
                {
                    Log.Instance().LogEvent(m_stepRow, false, "Moved from {0} to {1}.", oldPort.Port, newPort.Port);
					BaseDevice.SetGenerated(newCabinet, false);
					if (oldPort.Cabinet != newPort.Cabinet)
					{
						BaseDevice.SetGenerated(FindCabinet(m_newCabinets, oldPort.Cabinet), false);
					}
                }
            }
        }

		/// <summary>
		/// Matches the cabinet field by exact string against the number's decimal text, so "01"
		/// does not match cabinet 1. Throws when no cabinet has that number.
		/// </summary>
		private TableRecord FindCabinet(TableRecords cabinets, int cabinetNo)
		{
			string cabinetStr = cabinetNo.ToString();
			int fid = AbstractDataset.Instance.CircuitPacks.CabinetFid;
			foreach (TableRecord cabinet in cabinets)
			{
				if (cabinet.Has(fid))
				{
					if (cabinet.Get(fid) == cabinetStr)
					{
						return cabinet;
					}
				}
			}

			throw new ArgumentException(string.Format("Cabinet {0} not found! Cabinet records must be created by the user!", cabinetNo));
		}

		/// <summary>
		/// Does nothing when the source slot lacks the field, leaving the target empty.
		/// </summary>
		private void CopyFid(TableRecord oldCabinet, int oldFid, TableRecord newCabinet, int newFid)
		{
			if (oldCabinet.Has(oldFid))
			{
				string value = oldCabinet.Get(oldFid);
				newCabinet.SetAppend(newFid, value);
			}
		}
	}
}
