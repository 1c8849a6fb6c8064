using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonUI;
using System.Reflection;

namespace Galdevia.Provision.EV.UI
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Get full path to the directory of the EV.exe assembly.
        /// </summary>
        protected static string pvBinPath
        {
            get
            {
                return Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            }
        }

        /// <summary>
        /// Path to help file.
        /// </summary>
        protected string HelpPath
        {
            get
            {
                return Path.Combine(pvBinPath, "Enterprise_Viewer.chm");
            }
        }

        /// <summary>
        /// Path to install directory.
        /// </summary>
        protected static string pvInstallPath
        {
            get 
            {
                // The install directory is the parent of the folder holding the executable. Images
                // are read from "Data\EV" under it.
                return Path.GetDirectoryName(pvBinPath);
            }

        }

        /// <summary>
        /// Path to images directory.
        /// </summary>
        protected string ConfigPath
        {
            get 
            {
                return Path.Combine(pvInstallPath, Path.Combine("Data", "EV"));
            }

        }

        /// <summary>
        /// Cross image on each project grid to remove the project.
        /// </summary>
        protected string CrossPath
        {
            get
            {
                return Path.Combine(ConfigPath, "cross.png");
            }
        }

        /// <summary>
        /// CM Fiber's(IGR) image.
        /// </summary>
        protected string CMIconPath
        {
            get
            {
                return Path.Combine(ConfigPath, "S8730_CM.bmp");
            }
        }

        /// <summary>
        /// ASM Fiber's(IGR) image.
        /// </summary>
        protected string ASMIconPath
        {
            get
            {
                return Path.Combine(ConfigPath, "S8800_ASM.bmp");
            }
        }

        /// <summary>
        /// CM MM Fiber's(IGR) image.
        /// </summary>
        protected string MMIconPath
        {
            get
            {
                return Path.Combine(ConfigPath, "S3500_MM.bmp");
            }
        }

        /// <summary>
        /// CMS Fiber's(IGR) image.
        /// </summary>
        protected string CMSIconPath
        {
            get
            {
                return Path.Combine(ConfigPath, "SUNNetra210_CMS.bmp");
            }
        }

        /// <summary>
        /// SLS Media Gateway Fiber's(IGR) image.
        /// </summary>
        protected string SLSMediaGatewayIconPath
        {
            get
            {
                return Path.Combine(ConfigPath, "G450_SLSMediaGateway.jpg");
            }
        }

        /// <summary>
        /// SESX Fiber's(IGR) image.
        /// </summary>
        protected string SIPEnablementServerIconPath
        {
            get
            {
                return Path.Combine(ConfigPath, "S8500C_SIPEnablementServer.bmp");
            }
        }

        /// <summary>
        /// Audix Fiber's(IGR) image.
        /// </summary>
        protected string AudixIconPath
        {
            get
            {
                return Path.Combine(ConfigPath, "Audix.BMP");
            }
        }

        /// <summary>
        /// LegacyAudix Fiber's(IGR) image.
        /// </summary>
        protected string LegacyAudixIconPath
        {
            get
            {
                return Path.Combine(ConfigPath, "LegacyAudix.BMP");
            }
        }

        /// <summary>
        /// Help button image.(Help_images.jpg).
        /// </summary>
        protected string HelpIconPath
        {
            get
            {
                return Path.Combine(ConfigPath, "Help_images.jpg");
            }
        }

        /// <summary>
        /// CS1k Fiber's(IGR) image.
        /// </summary>
        protected string CS1kIconPath
        {
            get
            {
                return Path.Combine(ConfigPath, "CS1k_Nortel.bmp");
            }
        }

        /// <summary>
        ///  Built-in string array of names of the available viewer tools for CM's Menu.
        /// </summary>
        private string[] CM_viewerTools = new string[] { "Network Region Diagram", "Hardware Diagram", "Trunk Diagram", "Vector Diagram" };

        /// <summary>
        /// Built-in string array of IGR feature names for (CM Viewer Tools) to get current IGR file license information.
        /// </summary>
        private string[] CMViewerToolsFeatureName = new string[] { "Network Region Viewer", "Hardware Viewer", "Trunk Viewer", "Vector Viewer" };

        /// <summary>
        /// Built-in string array of executable files for CM Viewer Tools.
        /// </summary>
        private string[] CMViewerToolsExes = new string[] { "NRV.exe", "Galdevia.ProVision.HV.UI.exe", "TV.exe", "VectorViewer.exe" };

        /// <summary>
        /// Built-in string array of available viewer tool(Routing Policy Diagram) for ASM.
        /// </summary>
        private string[] ASM_viewerTool = new string[] { "ASM-Routing Policy Diagram" };

        /// <summary>
        /// Built-in string array of IGR feature names for (ASM Viewer Tool) to get current IGR file license information.
        /// </summary>
        private string[] ASMViewerToolFeatureName = new string[] { "ASM - Routing Policy Viewer" };

        /// <summary>
        /// Built-in string array of executable files for ASM Viewer Tool.
        /// </summary>
        private string[] ASMViewerToolExe = new string[] { "Galdevia.ProVision.ASM_RPV.UI.exe" };

        /// <summary>
        /// Built-in string array of extensions for .swi, .vai, .fai, .smi, .sai, .cai, .sgi, .aud, .csi
        /// </summary>
        private string[] deviceExtensions = new string[] { ".swi", ".vai", ".fai", ".smi", ".sai", ".cai", ".sgi", ".aud", ".csi" };


        /// <summary>
        /// String array to store right pane Project's name to display.
        /// </summary>
        private string[] ProjOnRightPane;

        /// <summary>
        /// Project number on right pane.
        /// </summary>
        private int nProjRightPane = 0;

        /// <summary>
        /// String property of ProVision/Configuration path of main window.(Not used for now).
        /// </summary>
        public string mConfigPath;

        /// <summary>
        /// Private property for holding project label for drag and drop events. 
        /// </summary>
        private string strProjectLabel;

        /// <summary>
        /// Private property for holding viewer tools selection.
        /// </summary>
        private string miSelectedTool = null;




        /// <summary>
        /// Private property for holding swi objects selection related to TV only.
        /// </summary>
        private string[] selectedTVSwitch;

        /// <summary>
        /// Private property for holding configuration selection related to TV only.
        /// </summary>
        private string[] selectedTVConfig;

        /// <summary>
        /// Private property for holding first swi object selection from one single configuration selection.
        /// </summary>
        private string strTVFirstSwitch = null;

        /// <summary>
        /// Private property to track selected swi objects number related to TV only. Buffer.
        /// </summary>
        private int selectedSwitchNo = 0;

        /// <summary>
        /// Private property to track total swi objects number related to TV only. Buffer.
        /// </summary>
        private int totalSwitch = 0;

        /// <summary>
        /// Private property to track selected configuration number related to TV only. Buffer.
        /// </summary>
        private int TVConfigNo = 0;

        /// <summary>
        /// Constructor
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();

            //BitmapImage to display image on the GUI.
            BitmapImage logo = new BitmapImage();
            logo.BeginInit();
            // The bitmap source has to be set between BeginInit and EndInit. A missing file at
            // this path fails when the window is constructed.
            logo.UriSource = new Uri(HelpIconPath);
            logo.EndInit();
            mHelpImage.Source = logo;

            //To get project list
            GetProjectList();

            //Declare mWrapPanel as AllowDrop.
            mWrapPanel.AllowDrop = true;
        }

        /// <summary>
        /// Overridge OnSourceInitialized
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            ((HwndSource)PresentationSource.FromVisual(this)).AddHook(WndProc);
        }

        /// <summary>
        /// To check if the window has been activated. Member of OnSourceInitialized() method.
        /// </summary>
        /// <param name="hwnd"></param>
        /// <param name="msg"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <param name="handled"></param>
        /// <returns></returns>
        private IntPtr WndProc(IntPtr hwnd, Int32 msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // A window message whose id equals the one held by App brings this window forward. The
            // hook returns zero and leaves handled unset, so every message still reaches WPF.
            if (((App)Application.Current).MsgId == msg)
            {
                ActivateWindow();
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// To check if the window has been activated and if the window state is minimized. Member of WdpProc() method.
        /// </summary>
        void ActivateWindow()
        {
            // A minimized window is restored first, since Activate alone does not unminimize it.
            if (WindowState == WindowState.Minimized)
            {
                WindowState = WindowState.Normal;
            }
            this.Activate();
        }

        /// <summary>
        /// To get FullName(Path directory's name) of files with .prj extension only and remove .prj string from the full name then add it as project label.
        /// </summary>
        private void GetProjectList()
        {
            // Projects are folders named "*.prj" directly under the projects root. The label shows
            // the folder name without ".prj".
            string[] folders = Directory.GetDirectories(BaseConfig.PVProjectsPath, "*.prj");

            //Add project names as labels
            int projNo = 1;
            foreach (string f in folders)
            {
                Label mLabel = new Label();
                mLabel.Name = "mLabel" + projNo.ToString();
                string label = Path.GetFileNameWithoutExtension(f);
                mLabel.Content = label;
                mStackPanelPrList.Children.Add(mLabel);
                mLabel.MouseDoubleClick += new MouseButtonEventHandler(mLabel_MouseDoubleClick);
                mLabel.MouseMove += new System.Windows.Input.MouseEventHandler(mLabel_MouseMove);
                // The drag handlers on the wrap panel are attached once for each project label.
                mWrapPanel.DragEnter += new System.Windows.DragEventHandler(mWrapPanel_DragEnter);
                mWrapPanel.Drop += new DragEventHandler(mWrapPanel_Drop);
                projNo++;
            }

            // One slot is kept per listed project plus one spare. The grid-building loop reads up
            // to nProjRightPane inclusive, and the spare slot stays null.
            ProjOnRightPane = new string[projNo];
        }

        /// <summary>
        /// To reload the configuration grids on the right pane(mWrapPanel).
        /// </summary>
        private void ReloadSelectedProjects()
        {
            mWrapPanel.Children.Clear();
            // The loop is inclusive of nProjRightPane. The slot at that index is normally still
            // empty, and the null test skips it along with any gaps.
            for (int i = 0; i <= nProjRightPane; i++)
            {
                if (ProjOnRightPane[i] != null)
                {
                    DisplayProjectGrid(ProjOnRightPane[i]);
                }
            }
        }

        /// <summary>
        /// To get the total switch objects from all configurations in all projects. For TV use only.
        /// </summary>
        private void GetTotalSwitch()
        {
            //To get the number of switch objects in the selected project/s TV use only.
            string[] rootpath = Directory.GetDirectories(BaseConfig.PVProjectsPath, "*.prj");
            foreach (string s in rootpath)
            {
                ArrayList switchArray = new ArrayList();
                switchArray.AddRange(Directory.GetDirectories(s, "*.swi"));
                foreach (string sw in switchArray)
                {
                    totalSwitch++;
                }
            }

            //Create configuration-switch arrays to track TV configuration and to track TV switch.
            selectedTVConfig = new string[totalSwitch];
            selectedTVSwitch = new string[totalSwitch];
        }

        /// <summary>
        /// To verify the license information.
        /// </summary>
        /// <param name="viewerToolfeatureName">Feature name to check IGR</param>
        /// <returns>Bool if IGR file is valid or not</returns>
        private bool CheckIfLicensed(string viewerToolfeatureName)
        {
            // A tool counts as licensed only when the license itself is valid and it includes the
            // given feature name. Either failure gives false.
            PVNValidation.LicenseClass license = new PVNValidation.LicenseClass();
            if (license.Valid == true)
            {
                if (license.IsLicensed(viewerToolfeatureName))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// To check if the selected project is already selected or not.
        /// </summary>
        /// <param name="selectedProj">Project in right panel to check.</param>
        /// <returns>if the selected project is in the right panel or not</returns>
        private bool CheckIfProjOnRightPane(string selectedProj)
        {
            foreach (string projOnRightPane in ProjOnRightPane)
            {
                if (selectedProj.Equals(projOnRightPane))
                {
                    MessageBox.Show("Project already selected", "Information", MessageBoxButton.OK);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// To create small grids and it's arrangement which has a project label and configuration buttons
        /// with file extensions (.swi, .fai, .smi, .vai, .cai, .aud, .sai, .sgi, .csi)
        /// </summary>
        /// <param name="projectName">Selected project</param>
        private void DisplayProjectGrid(string projectName)
        {
            int mRow = 0;
            bool msCol1 = true;
            bool msCol2 = false;
            int PanelNo = 1;
            Label projectLabel = new Label();
            projectLabel.Name = "xLabel" + PanelNo.ToString();
            projectLabel.FontWeight = FontWeights.Bold;
            projectLabel.Background = new SolidColorBrush(Color.FromArgb(255, 78, 166, 203));
            projectLabel.Content = projectName;
            PanelNo++;

            Border mBorder = new Border();
            mBorder.BorderBrush = new SolidColorBrush(Colors.DarkBlue);
            mBorder.BorderThickness = new Thickness(1);
            mBorder.Name = "mBorderForSmallGrid" + PanelNo.ToString();
            mBorder.Margin = new Thickness(3);

            ScrollViewer mScrollViewer = new ScrollViewer();
            mScrollViewer.Name = "mScrollSmallGrid" + PanelNo.ToString();
            mScrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            mScrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
            mScrollViewer.MaxWidth = 300;

            Grid mSmallGrid = new Grid();
            // The project name is stored on the grid so the remove button can find which project
            // entry to drop from ProjOnRightPane.
            mSmallGrid.DataContext = projectName;
            mSmallGrid.Name = "mSmallGrid" + PanelNo.ToString();
            mSmallGrid.Background = new SolidColorBrush(Color.FromArgb(30, 18, 144, 144));

            mWrapPanel.Children.Add(mBorder);
            mBorder.Child = mScrollViewer;
            mScrollViewer.Content = mSmallGrid;

            RowDefinition mRowDef = new RowDefinition();
            mRowDef.Name = "mRow" + mRow.ToString();
            mRowDef.Height = new GridLength(30);
            mSmallGrid.RowDefinitions.Add(mRowDef);

            ColumnDefinition mColDef = new ColumnDefinition();
            mColDef.Name = "mCol1";
            mColDef.MinWidth = 150;
            mSmallGrid.ColumnDefinitions.Add(mColDef);

            ColumnDefinition mColDef2 = new ColumnDefinition();
            mColDef2.Name = "mCol2";
            mColDef2.MinWidth = 150;
            mSmallGrid.ColumnDefinitions.Add(mColDef2);

            Grid.SetRow(projectLabel, mRow);
            Grid.SetColumnSpan(projectLabel, 2);
            projectLabel.BorderBrush = Brushes.DodgerBlue;
            projectLabel.HorizontalAlignment = HorizontalAlignment.Stretch;

            mSmallGrid.Children.Add(projectLabel);

            Button crossButton = new Button();
            crossButton.Name = "crossButton" + PanelNo.ToString();
            crossButton.Height = 20;
            crossButton.Width = 20;
            Image crossImg = new Image();
            crossImg.Name = "crossImg" + PanelNo.ToString();
            crossImg.Height = 13;
            crossImg.Width = 13;
            BitmapImage mBitmapCross = new BitmapImage();
            mBitmapCross.BeginInit();
            mBitmapCross.UriSource = new Uri(CrossPath);
            mBitmapCross.EndInit();
            crossImg.Source = mBitmapCross;
            crossButton.Content = crossImg;

            crossButton.DataContext = projectName;
            crossButton.Click += new RoutedEventHandler(crossButton_Click);
            Grid.SetRow(crossButton, mRow);
            Grid.SetColumnSpan(crossButton, 2);
            // The left margin of 277 pushes the 20-wide remove button to the right edge of the
            // header row. This matches the 300 maximum width of the project's scroll viewer.
            crossButton.Margin = new Thickness(277, 0, 0, 0);
            crossButton.HorizontalAlignment = HorizontalAlignment.Left;
            mSmallGrid.Children.Add(crossButton);

            mRow++;
            ArrayList arrayExtension = new ArrayList();
            foreach (string ExtStr in deviceExtensions)
            {
                // Folders are gathered one extension at a time in deviceExtensions order. All .swi
                // devices therefore come first, then .vai, and so on, rather than in name order.
                arrayExtension.AddRange(Directory.GetDirectories(BaseConfig.PVProjectsPath + "\\" + projectName + ".prj", "*" + ExtStr));
            }
            int msColNo = 0;
            foreach (string s in arrayExtension)
            {
                msColNo++;

                string file = Path.GetFileNameWithoutExtension(s);
                string ext = Path.GetExtension(s);
                //For mMainPanel, mSmallDeviceGrid
                Label mDeviceLabel = new Label();
                mDeviceLabel.Name = "componentName" + msColNo.ToString();
                mDeviceLabel.HorizontalAlignment = HorizontalAlignment.Center;
                mDeviceLabel.Content = file;
                //To get the device type.
                StreamReader sr = null;
                string deviceType = null;
                // The device type comes from a "<name>.hid" file inside the device folder. Lines
                // are read as key=value until the first "Type" key, whose value is shown in the
                // tooltip. A missing file just leaves the tooltip unset.
                if (File.Exists(s + "\\" + Path.GetFileName(s) + ".hid"))
                {
                    sr = new StreamReader(s + "\\" + Path.GetFileName(s) + ".hid");
                    string NextLine = sr.ReadLine();
                    while (NextLine != null)
                    {
                        string[] Tokens = NextLine.Split(new char[] { '=' });
                        if (Tokens.Length > 1 && Tokens[0].Equals("Type"))
                        {
                            deviceType = Tokens[1];
                            mDeviceLabel.ToolTip = file + "-" + deviceType;

                            break;
                        }
                        NextLine = sr.ReadLine();
                    }
                }

                //switch object extension right click/selection event.
                Label projCompoLabel = new Label();
                projCompoLabel.Name = "mProjCompo" + msColNo.ToString();
                Image mImage = new Image();
                mImage.Name = "mImage" + msColNo.ToString();
                mImage.Height = 25;
                mImage.Width = 125;
                BitmapImage mBitmapSwitch = new BitmapImage();
                switch (ext)
                {
                    //switch object
                    case ".fai":
                        projCompoLabel.Content = projectName + ".prj\\" + file + ".fai";
                        mImage.DataContext = projCompoLabel.Content.ToString();
                        try
                        {
                            mBitmapSwitch.BeginInit();
                            mBitmapSwitch.UriSource = new Uri(AudixIconPath);
                        }
                        //Exception , path not found while initializing
                        catch (Exception exception) { MessageBox.Show(exception.Message.ToString(), "Unable to create image, image file not found"); }
                        //Initialize bitmap. 
                        finally
                        {
                            mBitmapSwitch.EndInit();
                            mImage.Source = mBitmapSwitch;
                        }
                        break;
                    case ".vai":
                        projCompoLabel.Content = projectName + ".prj\\" + file + ".vai";
                        mImage.DataContext = projCompoLabel.Content.ToString();
                        try
                        {
                            mBitmapSwitch.BeginInit();
                            mBitmapSwitch.UriSource = new Uri(MMIconPath);
                        }
                        //Exception , path not found while initializing
                        catch (Exception exception) { MessageBox.Show(exception.Message.ToString(), "Unable to create image, image file not found"); }
                        //Initialize bitmap. 
                        finally
                        {
                            mBitmapSwitch.EndInit();
                            mImage.Source = mBitmapSwitch;
                        }
                        break;
                    case ".swi":
                        projCompoLabel.Content = projectName + ".prj\\" + file + ".swi";
                        mImage.DataContext = projCompoLabel.Content.ToString();
                        try
                        {
                            mBitmapSwitch.BeginInit();
                            mBitmapSwitch.UriSource = new Uri(CMIconPath);
                        }
                        //Exception , path not found while initializing
                        catch (Exception exception) { MessageBox.Show(exception.Message.ToString(), "Unable to create image, image file not found"); }
                        //Initialize bitmap. 
                        finally
                        {
                            mBitmapSwitch.EndInit();
                            mImage.Source = mBitmapSwitch;
                            mImage.MouseEnter += new System.Windows.Input.MouseEventHandler(compoImage_MouseEnter);
                            mImage.MouseLeave += new System.Windows.Input.MouseEventHandler(compoImage_MouseLeave);
                        }
                        //For TV use only, no menu.
                        if (miSelectedTool != null)
                        {
                            if (miSelectedTool.Equals(CM_viewerTools[2]))
                            {
                                //get config files list from switch object
                                string[] cfgTVList = Directory.GetDirectories(BaseConfig.PVProjectsPath + "\\" + mImage.DataContext.ToString(), "*.cfg");
                                if (cfgTVList != null)
                                {
                                    ContextMenu configListMenu = new ContextMenu();
                                    configListMenu.Name = "configListMenu";
                                    mImage.ContextMenu = configListMenu;

                                    //add dummy item for header menu
                                    MenuItem cfgHeader = new MenuItem();
                                    cfgHeader.Header = "Select a Config...";
                                    cfgHeader.IsEnabled = false;
                                    configListMenu.Items.Add(cfgHeader);

                                    //add Separator for header menu
                                    Separator configSeparator = new Separator();
                                    configListMenu.Items.Add(configSeparator);

                                    foreach (string cfg in cfgTVList)
                                    {
                                        string configName = Path.GetFileNameWithoutExtension(cfg);
                                        MenuItem itemsTVConfigList = new MenuItem();
                                        //Display cfg file names to the Menu items.
                                        itemsTVConfigList.Header = configName;
                                        itemsTVConfigList.DataContext = configName;
                                        configListMenu.Items.Add(itemsTVConfigList);
                                        itemsTVConfigList.Click += new RoutedEventHandler(itemsTVConfigList_Click);
                                    }
                                }
                                break;
                            }
                        }

                        ContextMenu CM_viewerToolMenu = new ContextMenu();
                        CM_viewerToolMenu.Name = "CM_viewerToolMenu" + msColNo.ToString();
                        mImage.ContextMenu = CM_viewerToolMenu;

                        //add dummy item for header menu
                        MenuItem header = new MenuItem();
                        header.Header = "Select a viewer tool...";
                        header.IsEnabled = false;
                        CM_viewerToolMenu.Items.Add(header);

                        //add Separator for header menu
                        Separator headerSeparator = new Separator();
                        CM_viewerToolMenu.Items.Add(headerSeparator);

                        // The loop runs one step past the last tool. The extra pass adds a
                        // separator and the "Launch All Viewer Tools" entry, which gets the same
                        // config submenu.
                        for (int cmViewerToolsno = 0; cmViewerToolsno <= CM_viewerTools.Length; cmViewerToolsno++)
                        {
                            MenuItem items = new MenuItem();

                            if (cmViewerToolsno < CM_viewerTools.Length)
                            {
                                items.Header = CM_viewerTools[cmViewerToolsno];
                                items.DataContext = projCompoLabel.Content.ToString();
                                // An item stays visible even without a license but is disabled, so
                                // only licensed tools can open their config list.
                                if (!CheckIfLicensed(CMViewerToolsFeatureName[cmViewerToolsno]))
                                {
                                    items.IsEnabled = false;
                                }
                                else
                                {
                                    items.IsEnabled = true;
                                }
                                //Add each viewer tools items to the context menu
                                CM_viewerToolMenu.Items.Add(items);
                            }
                            else
                            {
                                Separator itemsSeparator = new Separator();
                                CM_viewerToolMenu.Items.Add(itemsSeparator);

                                items = new MenuItem();
                                items.Header = "Launch All Viewer Tools";
                                items.DataContext = projCompoLabel.Content.ToString();
                                CM_viewerToolMenu.Items.Add(items);
                            }

                            //get cfg file names to display.
                            string[] cfgList = Directory.GetDirectories(BaseConfig.PVProjectsPath + "\\" + projCompoLabel.Content.ToString(), "*.cfg");
                            if (cfgList != null)
                            {
                                //add dummy item for cfg list
                                MenuItem cfgHeader = new MenuItem();
                                cfgHeader.Header = "Select a Config...";
                                cfgHeader.IsEnabled = false;
                                items.Items.Add(cfgHeader);

                                //add Separator for cfg list
                                Separator cfgSeparator = new Separator();
                                items.Items.Add(cfgSeparator);

                                // A switch with no configurations clears the selected tool. This
                                // also ends trunk mode for later rebuilds of the grid.
                                if (cfgList.Length == 0)
                                {
                                    miSelectedTool = null;
                                }
                                else
                                {
                                    foreach (string cfgLists in cfgList)
                                    {
                                        string cfgName = Path.GetFileNameWithoutExtension(cfgLists);

                                        //Declare new Menuitem object
                                        MenuItem itemsCMConfigList = new MenuItem();
                                        //Display cfg file names to the Menu items.
                                        itemsCMConfigList.Header = cfgName;
                                        // On the extra pass the config item is tagged "Launch All"
                                        // rather than with a tool name, and the click handler
                                        // branches on that tag.
                                        if (cmViewerToolsno == (CM_viewerTools.Length))
                                        {
                                            itemsCMConfigList.DataContext = "Launch All";
                                        }
                                        else
                                        {
                                            itemsCMConfigList.DataContext = CM_viewerTools[cmViewerToolsno];
                                        }
                                        itemsCMConfigList.Visibility = System.Windows.Visibility.Visible;
                                        itemsCMConfigList.IsEnabled = true;
                                        //Add each configuration items to the context menu
                                        items.Items.Add(itemsCMConfigList);
                                        //Declare click eventhandeler for each objects.
                                        itemsCMConfigList.Click += new RoutedEventHandler(itemsCMConfigList_Click);
                                    }
                                }
                            }
                        }
                        break;
                    //CMS object
                    case ".sai":
                        projCompoLabel.Content = projectName + ".prj\\" + file + ".sai";
                        mImage.DataContext = projCompoLabel.Content.ToString();
                        try
                        {
                            mBitmapSwitch.BeginInit();
                            mBitmapSwitch.UriSource = new Uri(CMSIconPath);
                        }
                        //Exception , path not found while initializing
                        catch (Exception exception) { MessageBox.Show(exception.Message.ToString(), "Unable to create image, image file not found"); }
                        //Initialize bitmap. 
                        finally
                        {
                            mBitmapSwitch.EndInit();
                            mImage.Source = mBitmapSwitch;
                        }
                        break;
                    //SESX object
                    case ".cai":
                        projCompoLabel.Content = projectName + ".prj\\" + file + ".cai";
                        mImage.DataContext = projCompoLabel.Content.ToString();
                        try
                        {
                            mBitmapSwitch.BeginInit();
                            mBitmapSwitch.UriSource = new Uri(SIPEnablementServerIconPath);
                        }
                        //Exception , path not found while initializing
                        catch (Exception exception) { MessageBox.Show(exception.Message.ToString(), "Unable to create image, image file not found"); }
                        //Initialize bitmap. 
                        finally
                        {
                            mBitmapSwitch.EndInit();
                            mImage.Source = mBitmapSwitch;
                        }
                        break;
                    //Sgi object
                    case ".sgi":
                        projCompoLabel.Content = projectName + ".prj\\" + file + ".sgi";
                        mImage.DataContext = projCompoLabel.Content.ToString();
                        try
                        {
                            mBitmapSwitch.BeginInit();
                            mBitmapSwitch.UriSource = new Uri(SLSMediaGatewayIconPath);
                        }
                        //Exception , path not found while initializing
                        catch (Exception exception) { MessageBox.Show(exception.Message.ToString(), "Unable to create image, image file not found"); }
                        //Initialize bitmap. 
                        finally
                        {
                            mBitmapSwitch.EndInit();
                            mImage.Source = mBitmapSwitch;
                        }
                        break;

                    //Audix object
                    case ".aud":
                        projCompoLabel.Content = projectName + ".prj\\" + file + ".aud";
                        mImage.DataContext = projCompoLabel.Content.ToString();
                        try
                        {
                            mBitmapSwitch.BeginInit();
                            mBitmapSwitch.UriSource = new Uri(LegacyAudixIconPath);
                        }
                        //Exception , path not found while initializing
                        catch (Exception exception) { MessageBox.Show(exception.Message.ToString(), "Unable to create image, image file not found"); }
                        //Initialize bitmap. 
                        finally
                        {
                            mBitmapSwitch.EndInit();
                            mImage.Source = mBitmapSwitch;

                        }
                        break;
                    case ".smi":
                        projCompoLabel.Content = projectName + ".prj\\" + file + ".smi";
                        try
                        {
                            mBitmapSwitch.BeginInit();
                            mBitmapSwitch.UriSource = new Uri(ASMIconPath);
                        }
                        //Exception , path not found while initializing
                        catch (Exception exception) { MessageBox.Show(exception.Message.ToString(), "Unable to create image, image file not found"); }
                        //Initialize bitmap. 
                        finally
                        {
                            mBitmapSwitch.EndInit();
                            mImage.Source = mBitmapSwitch;
                        }

                        ContextMenu ASM_viewerToolMenu = new ContextMenu();
                        ASM_viewerToolMenu.Name = "ASM_viewerToolMenu" + msColNo.ToString();
                        mImage.ContextMenu = ASM_viewerToolMenu;
                        mImage.MouseEnter += new System.Windows.Input.MouseEventHandler(compoImage_MouseEnter);
                        mImage.MouseLeave += new System.Windows.Input.MouseEventHandler(compoImage_MouseLeave);

                        MenuItem items2 = new MenuItem();

                        items2.Header = ASM_viewerTool[0];
                        items2.DataContext = projCompoLabel.Content.ToString();
                        if (!CheckIfLicensed(ASMViewerToolFeatureName[0]))
                        {
                            items2.IsEnabled = false;
                        }
                        else
                        {
                            items2.IsEnabled = true;
                        }
                        //Add each viewer tools items to the context menu
                        ASM_viewerToolMenu.Items.Add(items2);
                        //get cfg file names to display.
                        string[] cfgList2 = Directory.GetDirectories(BaseConfig.PVProjectsPath + "\\" + projCompoLabel.Content.ToString(), "*.cfg");
                        if (cfgList2 == null)
                        {
                            break;
                        }
                        else
                        {
                            //add dummy item for cfg list
                            MenuItem cfgHeader2 = new MenuItem();
                            cfgHeader2.Header = "Select a Config...";
                            cfgHeader2.IsEnabled = false;
                            items2.Items.Add(cfgHeader2);

                            //add Separator for cfg list
                            Separator cfgSeparator2 = new Separator();
                            items2.Items.Add(cfgSeparator2);
                        }

                        // With no configurations, the ASM tool item keeps only its disabled header
                        // and separator.
                        if (cfgList2.Length == 0)
                        {
                            break;
                        }
                        else
                        {
                            foreach (string cfgLists2 in cfgList2)
                            {
                                string cfgName2 = Path.GetFileNameWithoutExtension(cfgLists2);

                                //Declare new Menuitem object
                                MenuItem itemsASMConfigList = new MenuItem();
                                //Display cfg file names to the Menu items.
                                itemsASMConfigList.Header = cfgName2;
                                itemsASMConfigList.DataContext = ASM_viewerTool[0];
                                itemsASMConfigList.Visibility = System.Windows.Visibility.Visible;
                                itemsASMConfigList.IsEnabled = true;
                                //Add each configuration items to the context menu
                                items2.Items.Add(itemsASMConfigList);
                                //Declare click eventhandeler for each objects.
                                itemsASMConfigList.Click += new RoutedEventHandler(itemsASMConfigList_Click);
                            }
                        }
                        break;
                    //Gateway CSIs object.
                    case ".csi":
                        projCompoLabel.Content = projectName + ".prj\\" + file + ".csi";
                        mImage.DataContext = projCompoLabel.Content.ToString();
                        try
                        {
                            mBitmapSwitch.BeginInit();
                            mBitmapSwitch.UriSource = new Uri(CS1kIconPath);
                        }
                        //Exception , path not found while initializing
                        catch (Exception exception) { MessageBox.Show(exception.Message.ToString(), "Unable to create image, image file not found"); }
                        //Initialize bitmap. 
                        finally
                        {
                            mBitmapSwitch.EndInit();
                            mImage.Source = mBitmapSwitch;
                        }
                        break;

                    //Everything else, just continue to the forloop.
                    default:
                        // Folders whose extension has no case here add nothing. Continue skips
                        // building the device tile, although msColNo has already advanced.
                        continue;
                }

                //For mSmallDeviceGrid
                Grid mSmallDeviceGrid = new Grid();
                mSmallDeviceGrid.Name = "mSmallDeviceGrid" + PanelNo.ToString();
                mSmallDeviceGrid.Background = new SolidColorBrush(Color.FromArgb(30, 18, 144, 144));
                mSmallDeviceGrid.Margin = new Thickness(3);

                RowDefinition mDeviceRowDef = new RowDefinition();
                mDeviceRowDef.Name = "mDeviceRow" + mRow.ToString();
                mDeviceRowDef.Height = new GridLength(35);
                mSmallDeviceGrid.RowDefinitions.Add(mDeviceRowDef);

                Grid.SetRow(mImage, 0);
                Grid.SetColumn(mImage, 0);
                mSmallDeviceGrid.Children.Add(mImage);


                RowDefinition mDeviceRowDef2 = new RowDefinition();
                mDeviceRowDef2.Name = "mDeviceRow2" + mRow.ToString();
                mDeviceRowDef2.Height = new GridLength(30);
                mSmallDeviceGrid.RowDefinitions.Add(mDeviceRowDef2);

                Grid.SetRow(mDeviceLabel, 1);
                Grid.SetColumn(mDeviceLabel, 0);
                mSmallDeviceGrid.Children.Add(mDeviceLabel);

                //Only 2 small grids can be display in one row
                if (msCol1.Equals(true))
                {
                    //Create Row height 70 and add to main grid. 
                    RowDefinition msRow = new RowDefinition();
                    msRow.Name = "msRow" + mRow.ToString();
                    msRow.Height = new GridLength(70);
                    mSmallGrid.RowDefinitions.Add(msRow);

                    Grid.SetRow(mSmallDeviceGrid, mRow);
                    Grid.SetColumn(mSmallDeviceGrid, 0);
                    mSmallGrid.Children.Add(mSmallDeviceGrid);
                }

                if (msCol2.Equals(true))
                {
                    Grid.SetRow(mSmallDeviceGrid, mRow);
                    Grid.SetColumn(mSmallDeviceGrid, 1);
                    mSmallGrid.Children.Add(mSmallDeviceGrid);

                    mRow++;
                    msCol1 = true;
                    msCol2 = false;
                }
                else
                {
                    msCol1 = false;
                    msCol2 = true;
                }
            }
        }

        #region Drag Event

        /// <summary>
        /// To start Drag n Drop after mouse moved. 
        /// </summary>
        /// <param name="sender">Selected object</param>
        /// <param name="e">Event argument</param>
        private void mLabel_MouseMove(object sender, MouseEventArgs e)
        {
            Label myLabel = sender as Label;
            if (myLabel != null)
            {
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    //to end drag and drop
                    DragDropEffects finalDropEffect = DragDrop.DoDragDrop(myLabel, myLabel.Content, DragDropEffects.Copy);
                }
            }
        }

        /// <summary>
        /// Validate drag object and each project object
        /// </summary>
        /// <param name="sender">Panel for drag events</param>
        /// <param name="e">Event argument</param>
        private void mWrapPanel_DragEnter(object sender, DragEventArgs e)
        {
            string strText = e.Data.GetData(DataFormats.Text) as string;
            if (strText != null)
            {
                if (e.Data.GetDataPresent(DataFormats.StringFormat))
                {
                    e.Effects = DragDropEffects.Copy;
                    string strTextSource = e.Data.GetData(DataFormats.StringFormat) as string;
                }
                else
                {
                    e.Effects = DragDropEffects.None;
                }
            }
            // The dragged text is remembered on entry so the drop can check that it is the same
            // item. After a drop it is set to "temp" so a stale value cannot match.
            strProjectLabel = strText;
        }

        /// <summary>
        /// Drop and get grids
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mWrapPanel_Drop(object sender, DragEventArgs e)
        {
            string label = e.Data.GetData(DataFormats.Text) as string;
            // A drop is taken only when its text matches what DragEnter saw.
            if (strProjectLabel != null && strProjectLabel.Equals(label))
            {
                if (label != null)
                {

                    // A project already on the pane is not added twice. The check shows its own
                    // message.
                    if (CheckIfProjOnRightPane(label))
                    {
                        strProjectLabel = "temp";
                        return;
                    }
                    else
                    {
                        mLabelSelectedConfig.Content = "";
                        mClearProj.IsEnabled = true;
                        // The project takes the next slot and then the count goes up. The order
                        // matters because the slot index is the count before the increment.
                        ProjOnRightPane[nProjRightPane] = label;
                        nProjRightPane++;
                        DisplayProjectGrid(label);
                    }

                }
                strProjectLabel = "temp";
            }

        }
        #endregion

        /// <summary>
        /// Mouse Double Click event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mLabel_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            string label = (sender as Label).Content.ToString();
            // The duplicate check runs before the null test, and it uses the label text as the
            // project name.
            if (CheckIfProjOnRightPane(label))
            {
                return;
            }
            if (label != null)
            {
                mLabelSelectedConfig.Content = "";
                mClearProj.IsEnabled = true;
                // A double-click adds the project the same way as a drop and clears any earlier
                // selection text.
                ProjOnRightPane[nProjRightPane] = label;
                nProjRightPane++;
                DisplayProjectGrid(label);
            }
            strProjectLabel = "temp";
        }

        /// <summary>
        /// To hover switch icons when mouse cursor leave from the switch icons grids.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void compoImage_MouseLeave(object sender, MouseEventArgs e)
        {
            (sender as Image).Width = 125;
        }

        /// <summary>
        /// To hover switch icons when mouse cursor enter to the switch icons grids.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void compoImage_MouseEnter(object sender, MouseEventArgs e)
        {
            (sender as Image).ToolTip = "Right click to get viewer tools selection list";
            (sender as Image).Width = 140;
        }

        #region Click Event for CM configurations only
        /// <summary>
        /// To select configurations.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void itemsCMConfigList_Click(object sender, RoutedEventArgs e)
        {
            MenuItem myConfigLabel = sender as MenuItem;
            // The DataContext of a config item is either the name of a CM viewer tool or the
            // marker "Launch All". The branches below compare against exactly those strings.
            miSelectedTool = myConfigLabel.DataContext.ToString();
            string cmToolSelectedConfigLabel = myConfigLabel.Header.ToString();
            string cmToolSelectedConfigPath = null;

            if (myConfigLabel != null)
            {
                MenuItem viewerToolMenu = myConfigLabel.Parent as MenuItem;
                if (viewerToolMenu != null)
                {
                    // The parent item's DataContext holds the device path "project.prj\device.swi"
                    // that was set when the icon was built. Adding the clicked config name gives
                    // the full relative path to that configuration.
                    mLabelSelectedConfig.Content = viewerToolMenu.DataContext.ToString() + "\\" + cmToolSelectedConfigLabel + ".cfg";
                }
            }
            // The path is read back from the status label, so the label is the only source of the
            // selection. If the parent lookup fails, whatever the label held before is used
            // instead.
            cmToolSelectedConfigPath = mLabelSelectedConfig.Content.ToString();


            if (miSelectedTool.Equals("Launch All"))
            {
                for (int i = 0; i < CM_viewerTools.Length; i++)
                {
                    //For TV only, no menu yet.
                    if (i == 2)
                    {
                        // Launching all tools always gives the trunk viewer a single
                        // configuration. The count passed with -f is therefore 1, and the one -g
                        // is the chosen config.
                        int configCount = 1;

                        // The -r diagram title for this single-config launch is the configuration
                        // path itself, because no name has been typed.
                        string strArgus2 = "-e \"y\" -r \"" + mLabelSelectedConfig.Content.ToString() + "\" -f \"" + configCount.ToString() +
                                          "\" -g \"" + cmToolSelectedConfigPath + "\"";

                        // Index 2 is the trunk viewer in both CM_viewerTools and
                        // CMViewerToolsExes, so those arrays must stay aligned.
                        Process.Start(Path.Combine(pvBinPath, CMViewerToolsExes[2]), strArgus2);
                    }
                    else
                    {
                        //Based on IGR licence key, launch each program.
                        //Arguments(If arguments change, change the method "itemsTVConfigList_Click" below)
                        //For CM NRV
                        int indexProj = cmToolSelectedConfigPath.IndexOf(".prj");
                        string proj = cmToolSelectedConfigPath.Remove(indexProj);
                        // The 5 removed characters are the four of ".prj" plus the backslash after
                        // it. If the separator were ever missing, the first letter of the switch
                        // name would be lost.
                        string restStr = cmToolSelectedConfigPath.Remove(0, indexProj + 5);
                        int indexSwitch = restStr.IndexOf(".swi");
                        string _switch = restStr.Remove(indexSwitch);
                        // The same 5-character skip covers ".swi" and its trailing backslash. The
                        // config name is therefore everything left before ".cfg".
                        string restStr2 = restStr.Remove(0, indexSwitch + 5);
                        int indexCfg = restStr2.IndexOf(".cfg");
                        string _cfg = restStr2.Remove(indexCfg);
                        // This yields -p "Lab" -s "Core" -c  "Main" -e "y". The same argument
                        // layout is built again in the single-tool branch and in the ASM handler,
                        // so the three must be changed together.
                        string arguments = "-p \"" + proj + "\" -s \"" + _switch + "\" -c  \"" + _cfg + "\" -e \"y\"";

                        Process.Start(Path.Combine(pvBinPath, CMViewerToolsExes[i]), arguments);
                    }
                }
            }
            else if (miSelectedTool.Equals(CM_viewerTools[2])) //For TV only
            {
                // Projects are rebuilt first. miSelectedTool now names the trunk tool, so each
                // .swi icon gets a plain config menu instead of the viewer-tool menu.
                ReloadSelectedProjects();
                // The selection arrays are sized to the number of .swi folders across every
                // project, not just the projects shown. This count caps how many configurations
                // can be gathered into one diagram.
                GetTotalSwitch();

                mLabelSelectedConfig.Content = "";
                mBorderForRightGrid.Visibility = System.Windows.Visibility.Visible;

                //Create Label
                Label TVFirstConfig = new Label();
                TVFirstConfig.Name = "TVFirstConfig" + TVConfigNo.ToString();
                TVFirstConfig.Content = cmToolSelectedConfigPath;
                //Create Row height 25 and add to main grid.
                RowDefinition TVConfigRowDef = new RowDefinition();
                TVConfigRowDef.Name = "mGridTVRow" + TVConfigNo.ToString();
                TVConfigRowDef.Height = new GridLength(25);
                mGridTVConfig.RowDefinitions.Add(TVConfigRowDef);
                Grid.SetRow(TVFirstConfig, TVConfigNo);
                mGridTVConfig.Children.Add(TVFirstConfig);


                // The first config taken from the CM menu goes into the next free slot of
                // selectedTVConfig. Later picks from the icon menus are added after it.
                selectedTVConfig[TVConfigNo] = cmToolSelectedConfigPath;
                TVConfigNo++;

                //To get first switch name
                int indexProjTV = cmToolSelectedConfigPath.IndexOf(".prj");
                string projTV = cmToolSelectedConfigPath.Remove(indexProjTV);
                string restStrTV = cmToolSelectedConfigPath.Remove(0, indexProjTV + 5);
                int indexSwitchTV = restStrTV.IndexOf(".swi");
                strTVFirstSwitch = restStrTV.Remove(indexSwitchTV);
                // The first config's switch is recorded once, beside its config, so the uniqueness
                // test of every later pick sees it.
                selectedTVSwitch[selectedSwitchNo] = strTVFirstSwitch;
                selectedSwitchNo++;
            }
            else
            {
                //Arguments(If arguments change, change the method "itemsTVConfigList_Click" below)
                //For CM NRV
                int indexProj = cmToolSelectedConfigPath.IndexOf(".prj");
                string proj = cmToolSelectedConfigPath.Remove(indexProj);
                string restStr = cmToolSelectedConfigPath.Remove(0, indexProj + 5);
                int indexSwitch = restStr.IndexOf(".swi");
                string _switch = restStr.Remove(indexSwitch);
                string restStr2 = restStr.Remove(0, indexSwitch + 5);
                int indexCfg = restStr2.IndexOf(".cfg");
                string _cfg = restStr2.Remove(indexCfg);
                string arguments = "-p \"" + proj + "\" -s \"" + _switch + "\" -c  \"" + _cfg + "\" -e \"y\"";
                //give message window
                if (MessageBox.Show("Selected configuration is - " + cmToolSelectedConfigPath + "\n\n Do you want to continue with " + miSelectedTool, "Confirmation", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    //user wants to move forward
                    for (int i = 0; i < CM_viewerTools.Length; i++)
                    {
                        if (miSelectedTool.Equals(CM_viewerTools[i]))
                        {
                            // Only the exe at the same index as the matched tool name is started.
                            // This relies on CM_viewerTools and CMViewerToolsExes staying in the
                            // same order.
                            Process.Start(Path.Combine(pvBinPath, CMViewerToolsExes[i]), arguments);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// To select switch objects related to TV only.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void itemsTVConfigList_Click(object sender, RoutedEventArgs e)
        {
            MenuItem myConfigLabel = sender as MenuItem;
            string tvSelectedConfigLabel = myConfigLabel.Header.ToString();

            Label tvSelectedConfigFile = new Label();
            tvSelectedConfigFile.Name = "mLabelTVConfig" + TVConfigNo.ToString();

            if (myConfigLabel != null)
            {
                ContextMenu viewerToolMenu = myConfigLabel.Parent as ContextMenu;
                if (viewerToolMenu != null)
                {
                    Image imgViewerMenu = viewerToolMenu.PlacementTarget as Image;
                    if (imgViewerMenu != null)
                    {
                        // The image that opened the menu carries the device path in its
                        // DataContext. That is what lets a menu item shared in layout still
                        // resolve to its own switch.
                        tvSelectedConfigFile.Content = imgViewerMenu.DataContext.ToString() + "\\" + tvSelectedConfigLabel + ".cfg";
                    }
                }

            }

            if (tvSelectedConfigFile.Content != null)
            {
                string tvSelectedConfigPath = tvSelectedConfigFile.Content.ToString();

                //To get switch name
                int indexProjTV = tvSelectedConfigPath.IndexOf(".prj");
                string projTV = tvSelectedConfigPath.Remove(indexProjTV);
                string restStrTV = tvSelectedConfigPath.Remove(0, indexProjTV + 5);
                int indexSwitchTV = restStrTV.IndexOf(".swi");
                string strTVSwitch = restStrTV.Remove(indexSwitchTV);

                bool tvuniqueSwitch = true;
                // Switches are compared by name only, without the project. The same switch name in
                // two different projects is therefore rejected for one diagram.
                foreach (string switchNo in selectedTVSwitch)
                {
                    if (strTVSwitch.Equals(switchNo))
                    {
                        tvuniqueSwitch = false;
                        WindowHelper.DisplayError("Switch object {0} already added.\nSwitch names must be unique in a diagram project.", strTVSwitch);
                        return;
                    }
                }

                if (tvuniqueSwitch)
                {
                    //Create Row height 25 and add to main grid.
                    RowDefinition TVConfigRowDef = new RowDefinition();
                    TVConfigRowDef.Name = "mGridTVConfigRow" + TVConfigNo.ToString();
                    TVConfigRowDef.Height = new GridLength(25);
                    mGridTVConfig.RowDefinitions.Add(TVConfigRowDef);
                    Grid.SetRow(tvSelectedConfigFile, TVConfigNo);
                    mGridTVConfig.Children.Add(tvSelectedConfigFile);

                    // A config and its switch are stored only after the name passes the check, so
                    // a rejected pick leaves both arrays and the grid unchanged.
                    selectedTVConfig[TVConfigNo] = tvSelectedConfigFile.Content.ToString();
                    TVConfigNo++;

                    selectedTVSwitch[selectedSwitchNo] = strTVSwitch;
                    selectedSwitchNo++;
                }
            }
            return;
        }

        /// <summary>
        /// To select configurations for ASM.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void itemsASMConfigList_Click(object sender, RoutedEventArgs e)
        {
            MenuItem myConfigLabel = sender as MenuItem;
            miSelectedTool = myConfigLabel.DataContext.ToString();
            string cmToolSelectedConfigLabel = myConfigLabel.Header.ToString();
            string cmToolSelectedConfigPath = null;

            if (myConfigLabel != null)
            {
                MenuItem viewerToolMenu = myConfigLabel.Parent as MenuItem;
                if (viewerToolMenu != null)
                {
                    mLabelSelectedConfig.Content = viewerToolMenu.DataContext.ToString() + "\\" + cmToolSelectedConfigLabel + ".cfg";
                }
            }
            cmToolSelectedConfigPath = mLabelSelectedConfig.Content.ToString();

            //Arguments(If arguments change, change the method "itemsTVConfigList_Click" below)
            int indexProj = cmToolSelectedConfigPath.IndexOf(".prj");
            // The ASM path has the form "project.prj\device.smi\config.cfg". It is cut the same
            // way as the CM path, except the device part ends in ".smi" rather than ".swi".
            string proj = cmToolSelectedConfigPath.Remove(indexProj);
            string restStr = cmToolSelectedConfigPath.Remove(0, indexProj + 5);
            int indexSwitch = restStr.IndexOf(".smi");
            string _switch = restStr.Remove(indexSwitch);
            // The 5-character skip covers ".smi" and the backslash after it. For
            // "Lab.prj\Edge.smi\Main.cfg" this gives _switch "Edge" and _cfg "Main".
            string restStr2 = restStr.Remove(0, indexSwitch + 5);
            int indexCfg = restStr2.IndexOf(".cfg");
            string _cfg = restStr2.Remove(indexCfg);
            string arguments = "-p \"" + proj + "\" -s \"" + _switch + "\" -c  \"" + _cfg + "\" -e \"y\"";
            //give message window
            if (MessageBox.Show("Selected configuration is - " + cmToolSelectedConfigPath + "\n\n Do you want to continue with " + miSelectedTool, "Confirmation", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                //user wants to move forward
                if (miSelectedTool.Equals(ASM_viewerTool[0]))
                {
                    Process.Start(Path.Combine(pvBinPath, ASMViewerToolExe[0]), arguments);
                }
            }

        }


        #endregion


        /// <summary>
        /// To remove selected project and reset variable conditions on right pane. 
        /// </summary>
        /// <param name="sender">Button object</param>
        /// <param name="e">Event argument</param>
        private void mClearProj_Click(object sender, RoutedEventArgs e)
        {
            // Clearing the pane empties the filled project slots and ends any tool selection, then
            // hides the trunk panel.
            for (int i = 0; i < nProjRightPane; i++)
            {
                ProjOnRightPane[i] = null;
            }
            nProjRightPane = 0;
            miSelectedTool = null;

            if (mGridTVConfig.RowDefinitions != null)
            {
                mGridTVConfig.Children.Clear();
                mGridTVConfig.RowDefinitions.Clear();
            }
            // Selection arrays are cleared only up to TVConfigNo and only when something was
            // chosen. The counters and diagram name are reset in the same step.
            if (!TVConfigNo.Equals(0))
            {
                for (int i = 0; i < TVConfigNo; i++)
                {
                    selectedTVConfig[i] = null;
                    selectedTVSwitch[i] = null;
                }
                TVConfigNo = 0;
                selectedSwitchNo = 0;
                totalSwitch = 0;
                strTVFirstSwitch = null;
                TBDiagramName.Text = "";
            }

            mBorderForRightGrid.Visibility = System.Windows.Visibility.Collapsed;
            mWrapPanel.Children.Clear();
        }

        /// <summary>
        /// Remove project grid from right pane. 
        /// </summary>
        /// <param name="sender">Button object</param>
        /// <param name="e">Event argument</param>
        private void crossButton_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            // The button and its grid both carry the project name. The grid's value is the one
            // used to find the entry.
            string xLabelInButton = button.DataContext.ToString();

            Grid selectMyGrid = button.Parent as Grid;
            string xProjLabel = selectMyGrid.DataContext.ToString();

            bool removeBreak = false;

            // Removing a project shifts each later entry down one slot and clears the last one,
            // which keeps the filled entries contiguous from index 0.
            for (int i = 0; i < nProjRightPane; i++)
            {
                if (ProjOnRightPane[i].Equals(xProjLabel))
                {
                    ProjOnRightPane[i] = null;
                    //For the last selected project, no more swap
                    if (!(ProjOnRightPane[i + 1] == null))
                    {
                        removeBreak = true;                    
                    }
                    else
                    {
                        removeBreak = false;
                        nProjRightPane--;
                    }
                }
                if (removeBreak)
                    {
                        //For the last selected project, no more swap
                        if (!(ProjOnRightPane[i + 1] == null))
                        {
                            ProjOnRightPane[i] = ProjOnRightPane[i + 1];
                        }
                        else
                        {
                            ProjOnRightPane[i] = null;
                            nProjRightPane--;
                            break;
                        }
                    }
            }

            //Reset wrappanel
            selectMyGrid.Children.Clear();
            selectMyGrid.ColumnDefinitions.Clear();
            selectMyGrid.RowDefinitions.Clear();
            ScrollViewer scrollViewer = selectMyGrid.Parent as ScrollViewer;
            scrollViewer.Content = null;
            Border mBorder = scrollViewer.Parent as Border;
            mBorder.Margin = new Thickness(0);
            mBorder.BorderThickness = new Thickness(0);
        }


        /// <summary>
        /// Cancel TV Diagram Arguments and remove switch grids and clear UI. 
        /// </summary>
        /// <param name="sender">Button object</param>
        /// <param name="e">Event argument</param>
        private void ButtonCancelTV_Click(object sender, RoutedEventArgs e)
        {
            if (mGridTVConfig.RowDefinitions != null)
            {
                mGridTVConfig.Children.Clear();
                mGridTVConfig.RowDefinitions.Clear();
            }

            // Clearing the selected tool before the rebuild gives the switch icons their
            // viewer-tool menus back.
            miSelectedTool = null;

            if (!TVConfigNo.Equals(0))
            {
                for (int i = 0; i < TVConfigNo; i++)
                {
                    selectedTVConfig[i] = null;
                    selectedTVSwitch[i] = null;
                }
                TVConfigNo = 0;
                selectedSwitchNo = 0;
                totalSwitch = 0;
                strTVFirstSwitch = null;
                TBDiagramName.Text = "";
            }

            //To reload the configuration grids on the right pane(mWrapPanel).
            ReloadSelectedProjects();

            mBorderForRightGrid.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// To start TV Diagram process.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonLaunchTV_Click(object sender, RoutedEventArgs e)
        {
            //Load userSelected switchs and diagram name from the UIs.
            string strConfigLabel = null;

            //Arguments for TV: -e Export Only, -r Diagram Title Name, -f # of TV configs, -g Configs
            string TVlauncher = "-e \"y\" -r \"" + this.TBDiagramName.Text + "\" -f \"" + this.mGridTVConfig.RowDefinitions.Count().ToString() + "\"";

            for (int i = 0; i < this.mGridTVConfig.RowDefinitions.Count(); i++)
            {
                // Filling stops at the first empty slot, so only the contiguous configs from index
                // 0 are passed.
                if (selectedTVConfig[i] == null)
                {
                    break;
                }
                TVlauncher = TVlauncher + " -g \"" + selectedTVConfig[i] + "\"";
                strConfigLabel = strConfigLabel + selectedTVConfig[i] + ", ";
            }
            if (strConfigLabel != null)
            {
                // This drops the trailing ", " left by the loop. For "A, B, " the result is "A,
                // B".
                strConfigLabel = strConfigLabel.Remove(strConfigLabel.Length - 2, 2);
            }

            // The diagram name is checked only after the arguments are built, so an empty name
            // launches nothing.
            if (TBDiagramName.Text == string.Empty)
            {
                MessageBox.Show("Diagram name cannot be empty.", "Galdevia Trunk Viewer", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            else
            {
                // With a single config the user confirms twice. Only this path also clears the
                // selection state and rebuilds the projects after launching.
                if (TVConfigNo == 1)
                {
                    if (MessageBox.Show("Only one configuration selected.\n\nDo you want to continue?", "Galdevia Trunk Viewer", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) != MessageBoxResult.No)
                    {
                        if (MessageBox.Show("Selected configuration/s - " + selectedTVConfig[0] + "\n\n Do you want to continue with " + miSelectedTool, "Confirmation", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                        {
                            if (miSelectedTool.Equals(CM_viewerTools[2]))
                            {
                                //Cursor for wait
                                Mouse.OverrideCursor = Cursors.Wait;

                                Process.Start(Path.Combine(pvBinPath, CMViewerToolsExes[2]), TVlauncher);

                                if (mGridTVConfig.RowDefinitions != null)
                                {
                                    mGridTVConfig.Children.Clear();
                                    mGridTVConfig.RowDefinitions.Clear();
                                }

                                miSelectedTool = null;

                                if (!TVConfigNo.Equals(0))
                                {
                                    for (int i = 0; i < TVConfigNo; i++)
                                    {
                                        selectedTVConfig[i] = null;
                                        selectedTVSwitch[i] = null;
                                    }
                                    TVConfigNo = 0;
                                    selectedSwitchNo = 0;
                                    totalSwitch = 0;
                                    strTVFirstSwitch = null;
                                    TBDiagramName.Text = "";
                                }

                                //To reload the configuration grids on the right pane(mWrapPanel).
                                ReloadSelectedProjects();

                                mBorderForRightGrid.Visibility = System.Windows.Visibility.Collapsed;

                                //Cursor back to free
                                Mouse.OverrideCursor = null;
                            }
                        }
                    }
                }
                else
                {
                    if (MessageBox.Show("Selected configuration/s - " + strConfigLabel + "\n\nDo you want to continue with " + miSelectedTool, "Confirmation", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                    {
                        if (miSelectedTool.Equals(CM_viewerTools[2]))
                        {
                            Process.Start(Path.Combine(pvBinPath, CMViewerToolsExes[2]), TVlauncher);
                        }
                    }
                }
            }
        }

        #region Help button overview of help updated 02/17/12 register 1273674

        /// <summary>
        /// To launch main help file if Help button is clicked from the main window.
        /// </summary>
        /// <param name="sender">Button object</param>
        /// <param name="e">Event Argument</param>
        private void HelpButton_Click(object sender, RoutedEventArgs e)
        {

            // Help is shown from a separate thread, so the click handler does not wait on the help
            // display.
            System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(DisplayHelp));
            thread.Start();
        }

        /// <summary>
        /// Thread to display help message.
        /// </summary>
        private void DisplayHelp()
        {
                WindowHelper.DisplayHelpFile(null, HelpPath, System.Windows.Forms.HelpNavigator.Topic,
                    "/Overview_of_Enterprise_Viewer.htm", "Enterprise Viewer");
        }

        #endregion
    }
}
