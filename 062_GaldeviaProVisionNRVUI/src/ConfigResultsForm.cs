/*
 * Shows a loaded NRV dataset as five read-only grids (codec sets, locations, network regions,
 * connections, intervening regions), each on its own tab added to the base form's tab control.
 * Every grid gets the same ExtendedTables source and picks its table through DataMember, while a
 * table style whose MappingName matches that table sets the columns, headers and widths.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using Galdevia.ProVision.Common.CommonDiagramUI;
using Galdevia.ProVision.NRV.Data;

namespace Galdevia.ProVision.NRV.UI
{
	public class ConfigResultsForm : BaseConfigResultsForm
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.DataGrid mGridCodecSets;
		private System.Windows.Forms.DataGrid mGridLocations;
		private System.Windows.Forms.DataGrid mGridNetworkRegions;
		private System.Windows.Forms.DataGrid mGridConnections;
		private System.Windows.Forms.DataGrid mGridInterveningRegions;
		private System.Windows.Forms.DataGridBoolColumn columnNRStubNR;
		private System.Windows.Forms.DataGridTextBoxColumn columnIPPhones;

		/// <summary>
		/// The data sources can only be set after InitializeComponent has created the grids;
		/// setting ExtendedTables once is enough because each grid's DataMember already names its
		/// table.
		/// </summary>
		public ConfigResultsForm(NRVDataset dataset) : base(dataset)
		{
			InitializeComponent();
			mGridCodecSets.DataSource = dataset.ExtendedTables;
			mGridLocations.DataSource = dataset.ExtendedTables;
			mGridNetworkRegions.DataSource = dataset.ExtendedTables;
			mGridConnections.DataSource = dataset.ExtendedTables;
            mGridInterveningRegions.DataSource = dataset.ExtendedTables;
		}

		#region Windows Form Designed Code
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigResultsForm));
            this.mGridCodecSets = new System.Windows.Forms.DataGrid();
            this.mGridLocations = new System.Windows.Forms.DataGrid();
            this.mGridNetworkRegions = new System.Windows.Forms.DataGrid();
            this.columnNRStubNR = new System.Windows.Forms.DataGridBoolColumn();
            this.columnIPPhones = new System.Windows.Forms.DataGridTextBoxColumn();
            this.mGridConnections = new System.Windows.Forms.DataGrid();
            this.mGridInterveningRegions = new System.Windows.Forms.DataGrid();
            System.Windows.Forms.TabPage tabPageCodecSets = new System.Windows.Forms.TabPage();
            System.Windows.Forms.DataGridTableStyle dataGridTableStylesCodecSets = new System.Windows.Forms.DataGridTableStyle();
            System.Windows.Forms.DataGridTextBoxColumn columnCSNumber = new System.Windows.Forms.DataGridTextBoxColumn();
            System.Windows.Forms.DataGridTextBoxColumn columnCSCodecs = new System.Windows.Forms.DataGridTextBoxColumn();
            System.Windows.Forms.DataGridTextBoxColumn columnCSEncryptions = new System.Windows.Forms.DataGridTextBoxColumn();
            System.Windows.Forms.TabPage tabPageLocations = new System.Windows.Forms.TabPage();
            System.Windows.Forms.DataGridTableStyle dataGridTableStylesLocations = new System.Windows.Forms.DataGridTableStyle();
            System.Windows.Forms.DataGridTextBoxColumn columnLocationNumber = new System.Windows.Forms.DataGridTextBoxColumn();
            System.Windows.Forms.DataGridTextBoxColumn columnLocationName = new System.Windows.Forms.DataGridTextBoxColumn();
            System.Windows.Forms.TabPage tabPageNetworkRegions = new System.Windows.Forms.TabPage();
            System.Windows.Forms.DataGridTableStyle dataGridTableStylesNetworkRegions = new System.Windows.Forms.DataGridTableStyle();
            System.Windows.Forms.DataGridTextBoxColumn columnNRNumber = new System.Windows.Forms.DataGridTextBoxColumn();
            System.Windows.Forms.DataGridTextBoxColumn columnNRName = new System.Windows.Forms.DataGridTextBoxColumn();
            System.Windows.Forms.DataGridTextBoxColumn columnNRLocation = new System.Windows.Forms.DataGridTextBoxColumn();
            System.Windows.Forms.DataGridTextBoxColumn columnNRCodecSet = new System.Windows.Forms.DataGridTextBoxColumn();
            System.Windows.Forms.DataGridTextBoxColumn columnNRLDN = new System.Windows.Forms.DataGridTextBoxColumn();
            System.Windows.Forms.DataGridTextBoxColumn columnNRPublicNumber = new System.Windows.Forms.DataGridTextBoxColumn();
            System.Windows.Forms.DataGridTextBoxColumn columnNRTrunks = new System.Windows.Forms.DataGridTextBoxColumn();
            System.Windows.Forms.DataGridBoolColumn columnNRDPT = new System.Windows.Forms.DataGridBoolColumn();
            System.Windows.Forms.DataGridBoolColumn columnNRTTS = new System.Windows.Forms.DataGridBoolColumn();
            System.Windows.Forms.DataGridTextBoxColumn columnNRCLANs = new System.Windows.Forms.DataGridTextBoxColumn();
            System.Windows.Forms.DataGridTextBoxColumn columnNRVoIPChannels = new System.Windows.Forms.DataGridTextBoxColumn();
            System.Windows.Forms.DataGridTextBoxColumn columnNRGateways = new System.Windows.Forms.DataGridTextBoxColumn();
            System.Windows.Forms.DataGridTextBoxColumn columnNRMediaServers = new System.Windows.Forms.DataGridTextBoxColumn();
            System.Windows.Forms.DataGridBoolColumn columnNRIntervening = new System.Windows.Forms.DataGridBoolColumn();
            System.Windows.Forms.DataGridBoolColumn columnNRHasPhones = new System.Windows.Forms.DataGridBoolColumn();
            System.Windows.Forms.DataGridBoolColumn columnNRHasGateways = new System.Windows.Forms.DataGridBoolColumn();
            System.Windows.Forms.DataGridBoolColumn columnNRHasSurvProcExclLSPs = new System.Windows.Forms.DataGridBoolColumn();
            System.Windows.Forms.DataGridBoolColumn columnNRHasSurvProcInclLSPs = new System.Windows.Forms.DataGridBoolColumn();
            System.Windows.Forms.DataGridBoolColumn columnNRHasExternalReference = new System.Windows.Forms.DataGridBoolColumn();
            System.Windows.Forms.TabPage tabPageConnections = new System.Windows.Forms.TabPage();
            System.Windows.Forms.DataGridTableStyle dataGridTableStylesConnections = new System.Windows.Forms.DataGridTableStyle();
            System.Windows.Forms.DataGridTextBoxColumn columnRegionA = new System.Windows.Forms.DataGridTextBoxColumn();
            System.Windows.Forms.DataGridTextBoxColumn columnRegionB = new System.Windows.Forms.DataGridTextBoxColumn();
            System.Windows.Forms.DataGridTextBoxColumn columnType = new System.Windows.Forms.DataGridTextBoxColumn();
            System.Windows.Forms.DataGridTextBoxColumn columnCsCodecSet = new System.Windows.Forms.DataGridTextBoxColumn();
            System.Windows.Forms.DataGridTextBoxColumn columnCsCAC = new System.Windows.Forms.DataGridTextBoxColumn();
            System.Windows.Forms.DataGridTextBoxColumn columnCsBWKbits = new System.Windows.Forms.DataGridTextBoxColumn();
            System.Windows.Forms.DataGridTextBoxColumn columnCsIntRegion1 = new System.Windows.Forms.DataGridTextBoxColumn();
            System.Windows.Forms.DataGridTextBoxColumn columnCsIntRegion2 = new System.Windows.Forms.DataGridTextBoxColumn();
            System.Windows.Forms.DataGridTextBoxColumn columnCsIntRegion3 = new System.Windows.Forms.DataGridTextBoxColumn();
            System.Windows.Forms.DataGridTextBoxColumn columnCsIntRegion4 = new System.Windows.Forms.DataGridTextBoxColumn();
            System.Windows.Forms.DataGridTextBoxColumn columnCsIGAR = new System.Windows.Forms.DataGridTextBoxColumn();
            System.Windows.Forms.DataGridTextBoxColumn columnCsReverseStatus = new System.Windows.Forms.DataGridTextBoxColumn();
            System.Windows.Forms.TabPage tabPageInterveningRegions = new System.Windows.Forms.TabPage();
            System.Windows.Forms.DataGridTableStyle dataGridTableStylesInterveningRegions = new System.Windows.Forms.DataGridTableStyle();
            System.Windows.Forms.DataGridTextBoxColumn columnInterveningRegionRegion = new System.Windows.Forms.DataGridTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.mGridLog)).BeginInit();
            this.mTabControl.SuspendLayout();
            tabPageCodecSets.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mGridCodecSets)).BeginInit();
            tabPageLocations.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mGridLocations)).BeginInit();
            tabPageNetworkRegions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mGridNetworkRegions)).BeginInit();
            tabPageConnections.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mGridConnections)).BeginInit();
            tabPageInterveningRegions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mGridInterveningRegions)).BeginInit();
            this.SuspendLayout();
            // 
            // mGridLog
            // 
            this.mGridLog.Size = new System.Drawing.Size(706, 260);
            // 
            // mTabControl
            // 
            this.mTabControl.Controls.Add(tabPageCodecSets);
            this.mTabControl.Controls.Add(tabPageLocations);
            this.mTabControl.Controls.Add(tabPageNetworkRegions);
            this.mTabControl.Controls.Add(tabPageConnections);
            this.mTabControl.Controls.Add(tabPageInterveningRegions);
            this.mTabControl.Location = new System.Drawing.Point(7, 153);
            this.mTabControl.Margin = new System.Windows.Forms.Padding(5);
            this.mTabControl.Size = new System.Drawing.Size(722, 297);
            this.mTabControl.Controls.SetChildIndex(tabPageInterveningRegions, 0);
            this.mTabControl.Controls.SetChildIndex(tabPageConnections, 0);
            this.mTabControl.Controls.SetChildIndex(tabPageNetworkRegions, 0);
            this.mTabControl.Controls.SetChildIndex(tabPageLocations, 0);
            this.mTabControl.Controls.SetChildIndex(tabPageCodecSets, 0);
            // 
            // mImageList
            // 
            this.mImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("mImageList.ImageStream")));
            this.mImageList.Images.SetKeyName(0, "Error.ico");
            // 
            // tabPageCodecSets
            // 
            tabPageCodecSets.Controls.Add(this.mGridCodecSets);
            tabPageCodecSets.Location = new System.Drawing.Point(4, 25);
            tabPageCodecSets.Margin = new System.Windows.Forms.Padding(4);
            tabPageCodecSets.Name = "tabPageCodecSets";
            tabPageCodecSets.Padding = new System.Windows.Forms.Padding(4);
            tabPageCodecSets.Size = new System.Drawing.Size(714, 268);
            tabPageCodecSets.TabIndex = 1;
            tabPageCodecSets.Text = "Codec Sets";
            tabPageCodecSets.UseVisualStyleBackColor = true;
            // 
            // mGridCodecSets
            // 
            this.mGridCodecSets.AllowNavigation = false;
            this.mGridCodecSets.CaptionVisible = false;
            this.mGridCodecSets.DataMember = "CodecSet";
            this.mGridCodecSets.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mGridCodecSets.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.mGridCodecSets.Location = new System.Drawing.Point(4, 4);
            this.mGridCodecSets.Margin = new System.Windows.Forms.Padding(4);
            this.mGridCodecSets.Name = "mGridCodecSets";
            this.mGridCodecSets.ReadOnly = true;
            this.mGridCodecSets.Size = new System.Drawing.Size(706, 260);
            this.mGridCodecSets.TabIndex = 5;
            this.mGridCodecSets.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            dataGridTableStylesCodecSets});
            // 
            // dataGridTableStylesCodecSets
            // 
            dataGridTableStylesCodecSets.DataGrid = this.mGridCodecSets;
            dataGridTableStylesCodecSets.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            columnCSNumber,
            columnCSCodecs,
            columnCSEncryptions});
            dataGridTableStylesCodecSets.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            dataGridTableStylesCodecSets.MappingName = "CodecSet";
            // 
            // columnCSNumber
            // 
            columnCSNumber.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            columnCSNumber.Format = "";
            columnCSNumber.FormatInfo = null;
            columnCSNumber.HeaderText = "Number";
            columnCSNumber.MappingName = "Number";
            columnCSNumber.NullText = "";
            columnCSNumber.Width = 75;
            // 
            // columnCSCodecs
            // 
            columnCSCodecs.Format = "";
            columnCSCodecs.FormatInfo = null;
            columnCSCodecs.HeaderText = "Codecs";
            columnCSCodecs.MappingName = "Codecs";
            columnCSCodecs.NullText = "";
            columnCSCodecs.Width = 810;
            // 
            // columnCSEncryptions
            // 
            columnCSEncryptions.Format = "";
            columnCSEncryptions.FormatInfo = null;
            columnCSEncryptions.HeaderText = "Encryptions";
            columnCSEncryptions.MappingName = "Encryptions";
            columnCSEncryptions.NullText = "";
            columnCSEncryptions.Width = 630;
            // 
            // tabPageLocations
            // 
            tabPageLocations.Controls.Add(this.mGridLocations);
            tabPageLocations.Location = new System.Drawing.Point(4, 25);
            tabPageLocations.Margin = new System.Windows.Forms.Padding(4);
            tabPageLocations.Name = "tabPageLocations";
            tabPageLocations.Padding = new System.Windows.Forms.Padding(4);
            tabPageLocations.Size = new System.Drawing.Size(714, 268);
            tabPageLocations.TabIndex = 2;
            tabPageLocations.Text = "Locations";
            tabPageLocations.UseVisualStyleBackColor = true;
            // 
            // mGridLocations
            // 
            this.mGridLocations.AllowNavigation = false;
            this.mGridLocations.CaptionVisible = false;
            this.mGridLocations.DataMember = "Location";
            this.mGridLocations.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mGridLocations.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.mGridLocations.Location = new System.Drawing.Point(4, 4);
            this.mGridLocations.Margin = new System.Windows.Forms.Padding(4);
            this.mGridLocations.Name = "mGridLocations";
            this.mGridLocations.ReadOnly = true;
            this.mGridLocations.Size = new System.Drawing.Size(706, 260);
            this.mGridLocations.TabIndex = 4;
            this.mGridLocations.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            dataGridTableStylesLocations});
            // 
            // dataGridTableStylesLocations
            // 
            dataGridTableStylesLocations.DataGrid = this.mGridLocations;
            dataGridTableStylesLocations.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            columnLocationNumber,
            columnLocationName});
            dataGridTableStylesLocations.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            dataGridTableStylesLocations.MappingName = "Location";
            // 
            // columnLocationNumber
            // 
            columnLocationNumber.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            columnLocationNumber.Format = "";
            columnLocationNumber.FormatInfo = null;
            columnLocationNumber.HeaderText = "Number";
            columnLocationNumber.MappingName = "Number";
            columnLocationNumber.NullText = "";
            columnLocationNumber.Width = 75;
            // 
            // columnLocationName
            // 
            columnLocationName.Format = "";
            columnLocationName.FormatInfo = null;
            columnLocationName.HeaderText = "Name";
            columnLocationName.MappingName = "Name";
            columnLocationName.NullText = "";
            columnLocationName.Width = 150;
            // 
            // tabPageNetworkRegions
            // 
            tabPageNetworkRegions.Controls.Add(this.mGridNetworkRegions);
            tabPageNetworkRegions.Location = new System.Drawing.Point(4, 25);
            tabPageNetworkRegions.Margin = new System.Windows.Forms.Padding(4);
            tabPageNetworkRegions.Name = "tabPageNetworkRegions";
            tabPageNetworkRegions.Padding = new System.Windows.Forms.Padding(4);
            tabPageNetworkRegions.Size = new System.Drawing.Size(714, 268);
            tabPageNetworkRegions.TabIndex = 3;
            tabPageNetworkRegions.Text = "Network Regions";
            tabPageNetworkRegions.UseVisualStyleBackColor = true;
            // 
            // mGridNetworkRegions
            // 
            this.mGridNetworkRegions.AllowNavigation = false;
            this.mGridNetworkRegions.CaptionVisible = false;
            this.mGridNetworkRegions.DataMember = "NetworkRegion";
            this.mGridNetworkRegions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mGridNetworkRegions.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.mGridNetworkRegions.Location = new System.Drawing.Point(4, 4);
            this.mGridNetworkRegions.Margin = new System.Windows.Forms.Padding(4);
            this.mGridNetworkRegions.Name = "mGridNetworkRegions";
            this.mGridNetworkRegions.ReadOnly = true;
            this.mGridNetworkRegions.Size = new System.Drawing.Size(706, 260);
            this.mGridNetworkRegions.TabIndex = 3;
            this.mGridNetworkRegions.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            dataGridTableStylesNetworkRegions});
            // 
            // dataGridTableStylesNetworkRegions
            // 
            dataGridTableStylesNetworkRegions.DataGrid = this.mGridNetworkRegions;
            dataGridTableStylesNetworkRegions.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            columnNRNumber,
            columnNRName,
            columnNRLocation,
            columnNRCodecSet,
            this.columnNRStubNR,
            columnNRLDN,
            columnNRPublicNumber,
            columnNRTrunks,
            columnNRDPT,
            columnNRTTS,
            columnNRCLANs,
            columnNRVoIPChannels,
            columnNRGateways,
            columnNRMediaServers,
            this.columnIPPhones,
            columnNRIntervening,
            columnNRHasPhones,
            columnNRHasGateways,
            columnNRHasSurvProcExclLSPs,
            columnNRHasSurvProcInclLSPs,
            columnNRHasExternalReference});
            dataGridTableStylesNetworkRegions.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            dataGridTableStylesNetworkRegions.MappingName = "NetworkRegion";
            // 
            // columnNRNumber
            // 
            columnNRNumber.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            columnNRNumber.Format = "";
            columnNRNumber.FormatInfo = null;
            columnNRNumber.HeaderText = "Region";
            columnNRNumber.MappingName = "Region";
            columnNRNumber.NullText = "";
            columnNRNumber.Width = 50;
            // 
            // columnNRName
            // 
            columnNRName.Format = "";
            columnNRName.FormatInfo = null;
            columnNRName.HeaderText = "Name";
            columnNRName.MappingName = "Name";
            columnNRName.NullText = "";
            columnNRName.Width = 175;
            // 
            // columnNRLocation
            // 
            columnNRLocation.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            columnNRLocation.Format = "";
            columnNRLocation.FormatInfo = null;
            columnNRLocation.HeaderText = "Location";
            columnNRLocation.MappingName = "Location";
            columnNRLocation.NullText = "";
            columnNRLocation.Width = 75;
            // 
            // columnNRCodecSet
            // 
            columnNRCodecSet.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            columnNRCodecSet.Format = "";
            columnNRCodecSet.FormatInfo = null;
            columnNRCodecSet.HeaderText = "Codec Set";
            columnNRCodecSet.MappingName = "CodecSet";
            columnNRCodecSet.NullText = "";
            columnNRCodecSet.Width = 75;
            // 
            // columnNRStubNR
            // 
            this.columnNRStubNR.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnNRStubNR.HeaderText = "StubNR";
            this.columnNRStubNR.MappingName = "StubNR";
            this.columnNRStubNR.NullText = "";
            this.columnNRStubNR.Width = 75;
            // 
            // columnNRLDN
            // 
            columnNRLDN.Format = "";
            columnNRLDN.FormatInfo = null;
            columnNRLDN.HeaderText = "IGAR LDN";
            columnNRLDN.MappingName = "IGARLDN";
            columnNRLDN.NullText = "";
            columnNRLDN.Width = 75;
            // 
            // columnNRPublicNumber
            // 
            columnNRPublicNumber.Format = "";
            columnNRPublicNumber.FormatInfo = null;
            columnNRPublicNumber.HeaderText = "IGAR Public Number";
            columnNRPublicNumber.MappingName = "IGARPublicNumber";
            columnNRPublicNumber.NullText = "";
            columnNRPublicNumber.Width = 75;
            // 
            // columnNRTrunks
            // 
            columnNRTrunks.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            columnNRTrunks.Format = "";
            columnNRTrunks.FormatInfo = null;
            columnNRTrunks.HeaderText = "IGAR Trunks";
            columnNRTrunks.MappingName = "IGARTrunks";
            columnNRTrunks.NullText = "";
            columnNRTrunks.Width = 75;
            // 
            // columnNRDPT
            // 
            columnNRDPT.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            columnNRDPT.HeaderText = "DPT";
            columnNRDPT.MappingName = "DPT";
            columnNRDPT.NullText = "";
            columnNRDPT.Width = 75;
            // 
            // columnNRTTS
            // 
            columnNRTTS.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            columnNRTTS.HeaderText = "TTS";
            columnNRTTS.MappingName = "TTS";
            columnNRTTS.NullText = "";
            columnNRTTS.Width = 75;
            // 
            // columnNRCLANs
            // 
            columnNRCLANs.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            columnNRCLANs.Format = "";
            columnNRCLANs.FormatInfo = null;
            columnNRCLANs.HeaderText = "CLANs";
            columnNRCLANs.MappingName = "CLANs";
            columnNRCLANs.NullText = "";
            columnNRCLANs.Width = 75;
            // 
            // columnNRVoIPChannels
            // 
            columnNRVoIPChannels.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            columnNRVoIPChannels.Format = "";
            columnNRVoIPChannels.FormatInfo = null;
            columnNRVoIPChannels.HeaderText = "VoIP Chan";
            columnNRVoIPChannels.MappingName = "VoIPChannels";
            columnNRVoIPChannels.NullText = "";
            columnNRVoIPChannels.Width = 75;
            // 
            // columnNRGateways
            // 
            columnNRGateways.Format = "";
            columnNRGateways.FormatInfo = null;
            columnNRGateways.HeaderText = "Media Gateways";
            columnNRGateways.MappingName = "MediaGateways";
            columnNRGateways.NullText = "";
            columnNRGateways.Width = 200;
            // 
            // columnNRMediaServers
            // 
            columnNRMediaServers.Format = "";
            columnNRMediaServers.FormatInfo = null;
            columnNRMediaServers.HeaderText = "Media Servers";
            columnNRMediaServers.MappingName = "MediaServers";
            columnNRMediaServers.NullText = "";
            columnNRMediaServers.Width = 200;
            // 
            // columnIPPhones
            // 
            columnIPPhones.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            columnIPPhones.Format = "";
            columnIPPhones.FormatInfo = null;
            columnIPPhones.HeaderText = "IP Phones";
            columnIPPhones.MappingName = "IPPhones";
            columnIPPhones.NullText = "";
            columnIPPhones.Width = 75;
            // 
            // columnNRIntervening
            // 
            columnNRIntervening.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            columnNRIntervening.HeaderText = "Intervening";
            columnNRIntervening.MappingName = "Intervening";
            columnNRIntervening.Width = 75;
            // 
            // columnNRHasPhones
            // 
            columnNRHasPhones.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            columnNRHasPhones.HeaderText = "Phones";
            columnNRHasPhones.MappingName = "HasPhones";
            columnNRHasPhones.Width = 75;
            // 
            // columnNRHasGateways
            // 
            columnNRHasGateways.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            columnNRHasGateways.HeaderText = "Gateways";
            columnNRHasGateways.MappingName = "HasGateways";
            columnNRHasGateways.Width = 75;
            // 
            // columnNRHasSurvProcExclLSPs
            // 
            columnNRHasSurvProcExclLSPs.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            columnNRHasSurvProcExclLSPs.HeaderText = "SP excl LSP";
            columnNRHasSurvProcExclLSPs.MappingName = "HasSurvProcExclLSPs";
            columnNRHasSurvProcExclLSPs.NullText = "";
            columnNRHasSurvProcExclLSPs.Width = 75;
            // 
            // columnNRHasSurvProcInclLSPs
            // 
            columnNRHasSurvProcInclLSPs.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            columnNRHasSurvProcInclLSPs.HeaderText = "SP incl LSP";
            columnNRHasSurvProcInclLSPs.MappingName = "HasSurvProcInclLSPs";
            columnNRHasSurvProcInclLSPs.NullText = "";
            columnNRHasSurvProcInclLSPs.Width = 75;
            // 
            // columnNRHasExternalReference
            // 
            columnNRHasExternalReference.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            columnNRHasExternalReference.HeaderText = "Ext Ref";
            columnNRHasExternalReference.MappingName = "HasExternalReference";
            columnNRHasExternalReference.Width = 75;
            // 
            // tabPageConnections
            // 
            tabPageConnections.Controls.Add(this.mGridConnections);
            tabPageConnections.Location = new System.Drawing.Point(4, 25);
            tabPageConnections.Margin = new System.Windows.Forms.Padding(4);
            tabPageConnections.Name = "tabPageConnections";
            tabPageConnections.Padding = new System.Windows.Forms.Padding(4);
            tabPageConnections.Size = new System.Drawing.Size(714, 268);
            tabPageConnections.TabIndex = 4;
            tabPageConnections.Text = "Connections";
            tabPageConnections.UseVisualStyleBackColor = true;
            // 
            // mGridConnections
            // 
            this.mGridConnections.AllowNavigation = false;
            this.mGridConnections.CaptionVisible = false;
            this.mGridConnections.DataMember = "Connection";
            this.mGridConnections.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mGridConnections.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.mGridConnections.Location = new System.Drawing.Point(4, 4);
            this.mGridConnections.Margin = new System.Windows.Forms.Padding(4);
            this.mGridConnections.Name = "mGridConnections";
            this.mGridConnections.ReadOnly = true;
            this.mGridConnections.Size = new System.Drawing.Size(706, 260);
            this.mGridConnections.TabIndex = 3;
            this.mGridConnections.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            dataGridTableStylesConnections});
            // 
            // dataGridTableStylesConnections
            // 
            dataGridTableStylesConnections.DataGrid = this.mGridConnections;
            dataGridTableStylesConnections.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            columnRegionA,
            columnRegionB,
            columnType,
            columnCsCodecSet,
            columnCsCAC,
            columnCsBWKbits,
            columnCsIntRegion1,
            columnCsIntRegion2,
            columnCsIntRegion3,
            columnCsIntRegion4,
            columnCsIGAR,
            columnCsReverseStatus});
            dataGridTableStylesConnections.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            dataGridTableStylesConnections.MappingName = "Connection";
            // 
            // columnRegionA
            // 
            columnRegionA.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            columnRegionA.Format = "";
            columnRegionA.FormatInfo = null;
            columnRegionA.HeaderText = "Region A";
            columnRegionA.MappingName = "RegionA";
            columnRegionA.NullText = "";
            columnRegionA.Width = 60;
            // 
            // columnRegionB
            // 
            columnRegionB.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            columnRegionB.Format = "";
            columnRegionB.FormatInfo = null;
            columnRegionB.HeaderText = "Region B";
            columnRegionB.MappingName = "RegionB";
            columnRegionB.NullText = "";
            columnRegionB.Width = 60;
            // 
            // columnType
            // 
            columnType.Format = "";
            columnType.FormatInfo = null;
            columnType.HeaderText = "Type";
            columnType.MappingName = "Type";
            columnType.NullText = "";
            columnType.Width = 75;
            // 
            // columnCsCodecSet
            // 
            columnCsCodecSet.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            columnCsCodecSet.Format = "";
            columnCsCodecSet.FormatInfo = null;
            columnCsCodecSet.HeaderText = "Codec Set";
            columnCsCodecSet.MappingName = "CodecSet";
            columnCsCodecSet.NullText = "";
            columnCsCodecSet.Width = 75;
            // 
            // columnCsCAC
            // 
            columnCsCAC.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            columnCsCAC.Format = "";
            columnCsCAC.FormatInfo = null;
            columnCsCAC.HeaderText = "CAC";
            columnCsCAC.MappingName = "CAC";
            columnCsCAC.NullText = "";
            columnCsCAC.Width = 75;
            // 
            // columnCsBWKbits
            // 
            columnCsBWKbits.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            columnCsBWKbits.Format = "";
            columnCsBWKbits.FormatInfo = null;
            columnCsBWKbits.HeaderText = "BW Kbits";
            columnCsBWKbits.MappingName = "BandwidthKbits";
            columnCsBWKbits.NullText = "";
            columnCsBWKbits.Width = 75;
            // 
            // columnCsIntRegion1
            // 
            columnCsIntRegion1.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            columnCsIntRegion1.Format = "";
            columnCsIntRegion1.FormatInfo = null;
            columnCsIntRegion1.HeaderText = "Int Region 1";
            columnCsIntRegion1.MappingName = "InterveningRegion1";
            columnCsIntRegion1.NullText = "";
            columnCsIntRegion1.Width = 75;
            // 
            // columnCsIntRegion2
            // 
            columnCsIntRegion2.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            columnCsIntRegion2.Format = "";
            columnCsIntRegion2.FormatInfo = null;
            columnCsIntRegion2.HeaderText = "Int Region 2";
            columnCsIntRegion2.MappingName = "InterveningRegion2";
            columnCsIntRegion2.NullText = "";
            columnCsIntRegion2.Width = 75;
            // 
            // columnCsIntRegion3
            // 
            columnCsIntRegion3.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            columnCsIntRegion3.Format = "";
            columnCsIntRegion3.FormatInfo = null;
            columnCsIntRegion3.HeaderText = "Int Region 3";
            columnCsIntRegion3.MappingName = "InterveningRegion3";
            columnCsIntRegion3.NullText = "";
            columnCsIntRegion3.Width = 75;
            // 
            // columnCsIntRegion4
            // 
            columnCsIntRegion4.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            columnCsIntRegion4.Format = "";
            columnCsIntRegion4.FormatInfo = null;
            columnCsIntRegion4.HeaderText = "Int Region 4";
            columnCsIntRegion4.MappingName = "InterveningRegion4";
            columnCsIntRegion4.NullText = "";
            columnCsIntRegion4.Width = 75;
            // 
            // columnCsIGAR
            // 
            columnCsIGAR.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            columnCsIGAR.Format = "";
            columnCsIGAR.FormatInfo = null;
            columnCsIGAR.HeaderText = "IGAR";
            columnCsIGAR.MappingName = "IGAR";
            columnCsIGAR.NullText = "";
            columnCsIGAR.Width = 60;
            // 
            // columnCsReverseStatus
            // 
            columnCsReverseStatus.Format = "";
            columnCsReverseStatus.FormatInfo = null;
            columnCsReverseStatus.HeaderText = "Reverse Status";
            columnCsReverseStatus.MappingName = "ReverseStatus";
            columnCsReverseStatus.NullText = "";
            columnCsReverseStatus.Width = 105;
            // 
            // tabPageInterveningRegions
            // 
            tabPageInterveningRegions.Controls.Add(this.mGridInterveningRegions);
            tabPageInterveningRegions.Location = new System.Drawing.Point(4, 25);
            tabPageInterveningRegions.Margin = new System.Windows.Forms.Padding(4);
            tabPageInterveningRegions.Name = "tabPageInterveningRegions";
            tabPageInterveningRegions.Padding = new System.Windows.Forms.Padding(4);
            tabPageInterveningRegions.Size = new System.Drawing.Size(714, 268);
            tabPageInterveningRegions.TabIndex = 5;
            tabPageInterveningRegions.Text = "Intervening Regions";
            tabPageInterveningRegions.UseVisualStyleBackColor = true;
            // 
            // mGridInterveningRegions
            // 
            this.mGridInterveningRegions.AllowNavigation = false;
            this.mGridInterveningRegions.CaptionVisible = false;
            this.mGridInterveningRegions.DataMember = "InterveningRegion";
            this.mGridInterveningRegions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mGridInterveningRegions.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.mGridInterveningRegions.Location = new System.Drawing.Point(4, 4);
            this.mGridInterveningRegions.Margin = new System.Windows.Forms.Padding(4);
            this.mGridInterveningRegions.Name = "mGridInterveningRegions";
            this.mGridInterveningRegions.ReadOnly = true;
            this.mGridInterveningRegions.Size = new System.Drawing.Size(706, 260);
            this.mGridInterveningRegions.TabIndex = 4;
            this.mGridInterveningRegions.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            dataGridTableStylesInterveningRegions});
            // 
            // dataGridTableStylesInterveningRegions
            // 
            dataGridTableStylesInterveningRegions.DataGrid = this.mGridInterveningRegions;
            dataGridTableStylesInterveningRegions.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            columnInterveningRegionRegion});
            dataGridTableStylesInterveningRegions.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            dataGridTableStylesInterveningRegions.MappingName = "InterveningRegion";
            // 
            // columnInterveningRegionRegion
            // 
            columnInterveningRegionRegion.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            columnInterveningRegionRegion.Format = "";
            columnInterveningRegionRegion.FormatInfo = null;
            columnInterveningRegionRegion.HeaderText = "Region";
            columnInterveningRegionRegion.MappingName = "Region";
            columnInterveningRegionRegion.Width = 50;
            // 
            // ConfigResultsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.ClientSize = new System.Drawing.Size(736, 512);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(5);
            this.MinimumSize = new System.Drawing.Size(697, 355);
            this.Name = "ConfigResultsForm";
            ((System.ComponentModel.ISupportInitialize)(this.mGridLog)).EndInit();
            this.mTabControl.ResumeLayout(false);
            tabPageCodecSets.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mGridCodecSets)).EndInit();
            tabPageLocations.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mGridLocations)).EndInit();
            tabPageNetworkRegions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mGridNetworkRegions)).EndInit();
            tabPageConnections.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mGridConnections)).EndInit();
            tabPageInterveningRegions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mGridInterveningRegions)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
    }
}
