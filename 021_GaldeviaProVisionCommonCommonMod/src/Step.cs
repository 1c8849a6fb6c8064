/*
 * Builds the right Step object for a step row and gives steps a shared report. Create scans this
 * assembly for Step subclasses marked with StepActionAttribute and instantiates the first whose
 * action name matches the row; a row without an action gives a plain Step unless it is automated.
 * AddMergeReport finds or creates the report for the project type and adds this step's header once
 * per step object.
 */
using System;
using System.Collections;
using System.Reflection;

namespace Galdevia.ProVision.Common.CommonModel
{
	using Galdevia.ProVision.Common.CommonData;
	using Galdevia.ProVision.Common.CommonData.Second_Layer;

	/// <summary>
	/// Project step class.
	/// </summary>
	public class Step : BaseStep
	{
		private bool m_bHasStepHeader;

		protected Step()
		{
		}

		public static Step Create(StepRow stepRow, BaseProject project)
		{
			if (stepRow == null)
				throw new ArgumentNullException("Undefined step action!");

			// With no action, an automated row throws, while a manual one gets a plain Step
			// holding the row and project.
			if (stepRow.IsActionNull())
			{
				if (stepRow.Automated == true)
					throw new ArgumentException("Undefined automated action!");
				else
					return new Step() {m_stepRow = stepRow, Project = project};	
			}

			// look through step classes for the specified action
			foreach(Type type in typeof(Step).Assembly.GetTypes())
			{
				// subclass to Step class
				if (type.IsSubclassOf(typeof(Step)))
				{
					// only steps with StepAction attribute
					Type attrType = typeof(StepActionAttribute);
					// Inherit is false, so the attribute must be declared on the subclass itself.
					object[] attributes = type.GetCustomAttributes(attrType, false);

					if (attributes.Length > 0)
					{
						StepActionAttribute attribute = (StepActionAttribute)attributes[0];

						// Compares the row text with the enum name, e.g. Actions.AddFields matches
						// "AddFields"; the first matching type in GetTypes order wins.
						if (stepRow.Action == attribute.Action.ToString())
						{
							Step step = (Step) Activator.CreateInstance(type);
							step.m_stepRow = stepRow;
							step.SetProject(project);
							return step;
						}
					}
				}
			}

			// Reached when no marked subclass matches the action text.
			throw new NotImplementedException(String.Format("Step action {0} is not implemented!", stepRow.Action));
		}

		public virtual bool MapOldNewValues(bool exeMapping)
		{
			throw new Exception("MapOldNewValues is not implemented");
		}

		public virtual void Check(ArrayList listFrom, ArrayList listTo, string sConfigPath)
		{}

		/// <summary>
		/// Add 'Merge Report' dataset if there's none, otherwise use an existing one
		/// </summary>
		protected void AddMergeReport()
		{
			// m_project must be a Project, or this cast throws; DeviceRenumber projects use
			// "Renumbering Report", all others "Merge Report".
			if(((Project)m_project).CurrentProjectType == ProjectType.DeviceRenumber)
				m_report = AbstractDataset.Instance.GetReport("Renumbering Report");
			else
				m_report = AbstractDataset.Instance.GetReport("Merge Report");

			if (m_report == null)
			{
				string[] columns = { "Device(Switch/CMS) Name", "Form Name", "Field Name", "Description" };				
				string reportName;

				if(((Project)m_project).CurrentProjectType == ProjectType.DeviceRenumber)
					reportName = "Renumbering Report";
				else
					reportName = "Merge Report";

				m_report = AbstractDataset.Instance.AddReport(reportName, columns);
			}

			// Add a step header to the report
			if (!m_bHasStepHeader)
			{
				m_report.AddMergeStepHeader(m_stepRow.Step);
				m_bHasStepHeader = true;
			}
		}
	}
}
