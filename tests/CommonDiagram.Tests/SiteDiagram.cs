using System.ComponentModel;
using System.Data;
using System.IO;
using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.Common.CommonDiagramData.Pages;
using Galdevia.ProVision.Common.CommonDiagramUI;
using Galdevia.ProVision.Visio;

namespace CommonDiagram.Tests
{
	// A tiny diagram tool on the CommonDiagramData bases: the config's locations, each joined to the switch.
	public class SiteConfig : BaseDiagramConfig
	{
		public static readonly SiteConfig Instance = new SiteConfig();
		public override string ToolName { get { return "Site Test"; } }
		public override string LicenseFeatureName { get { return "Site Test"; } }
		public override string HelpPath { get { return Path.Combine(pvBinPath, "SiteTest.chm"); } }
		public override string HelpMainSection { get { return string.Empty; } }
	}

	public class SiteDataset : BaseDiagramDataset
	{
		private CMTablesAdapter mCMTables;

		public CMTablesAdapter CMTables { get { return mCMTables; } }
		public override BaseDiagramConfig Config { get { return SiteConfig.Instance; } }
		public override DataSet ExtendedTables { get { return mCMTables; } }

		protected override void OnLoad()
		{
			mCMTables = new CMTablesAdapter(mConfigPath);
		}
	}

	public class SiteDrawer : BaseDiagramDrawer
	{
		public SiteDrawer(IContainer container) : base(container) { }

		internal SiteDataset SiteDataset { get { return (SiteDataset)mDataset; } }

		protected override void OnDraw()
		{
			SitePage.Draw(this);
		}
	}

	internal class SitePage : BaseDiagramPage<SitePage>
	{
		private readonly SiteDrawer mDrawer;

		protected SitePage(SiteDrawer drawer) : base(drawer)
		{
			mDrawer = drawer;
		}

		protected override string PageName { get { return "Sites"; } }

		protected override void OnDraw()
		{
			Shape switchShape = mPage.Drop(GetMaster("Switch"), 0, 0);
			double y = 2;
			foreach (CMTables.LocationsRow location in mDrawer.SiteDataset.CMTables.Locations)
			{
				Shape site = mPage.Drop(GetMaster("Location"), 3, y++);
				site.Data1 = "[Number] [Name]";
				DisplayDataRow(site, location);
				Shape line = mPage.Drop(GetMaster("Connector"), 0, 0);
				line.BeginX.GlueToRight(switchShape);
				line.EndX.GlueToLeft(site);
			}
			DrawPanels();
		}
	}

	public class SiteDrawingProgressForm : BaseDrawingProgressForm
	{
		private readonly SiteDataset mDataset = new SiteDataset();
		private readonly SiteDrawer mDrawer = new SiteDrawer(new Container());

		public SiteDrawingProgressForm(string configPath) : base(configPath) { }

		public SiteDataset SiteDataset { get { return mDataset; } }
		protected override BaseDiagramDataset Dataset { get { return mDataset; } }
		protected override BaseDiagramDrawer DiagramDrawer { get { return mDrawer; } }

		protected override BaseConfigResultsForm NewConfigResultsForm()
		{
			return new BaseConfigResultsForm(mDataset);
		}
	}
}
