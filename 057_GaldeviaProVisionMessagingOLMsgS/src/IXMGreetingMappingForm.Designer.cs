namespace Galdevia.ProVision.Messaging.OLMsgSender.UI
{
   partial class IXMGreetingMappingForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IXMGreetingMappingForm));
            this.labelTopNote = new System.Windows.Forms.Label();
            this.tabControlGreetingMap = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.m_comboBoxExtUnavailable = new System.Windows.Forms.ComboBox();
            this.m_comboBoxIntUnavailable = new System.Windows.Forms.ComboBox();
            this.m_comboBoxExtBusy = new System.Windows.Forms.ComboBox();
            this.m_comboBoxIntBusy = new System.Windows.Forms.ComboBox();
            this.m_comboBoxExtPersonal = new System.Windows.Forms.ComboBox();
            this.m_comboBoxIntPersonal = new System.Windows.Forms.ComboBox();
            this.labelRecordedName = new System.Windows.Forms.Label();
            this.labelExtUnavailable = new System.Windows.Forms.Label();
            this.labelIntUnavailable = new System.Windows.Forms.Label();
            this.labelExtBusy = new System.Windows.Forms.Label();
            this.labelIntBusy = new System.Windows.Forms.Label();
            this.labelExtPersonal = new System.Windows.Forms.Label();
            this.labelIntPersonal = new System.Windows.Forms.Label();
            this.labelNameGreeting = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.m_comboBoxRemoteOfc = new System.Windows.Forms.ComboBox();
            this.m_comboBoxMobile = new System.Windows.Forms.ComboBox();
            this.m_comboBoxTempLoc = new System.Windows.Forms.ComboBox();
            this.m_comboBoxExtendedAbsence = new System.Windows.Forms.ComboBox();
            this.m_comboBoxVacation = new System.Windows.Forms.ComboBox();
            this.m_comboBoxAwayOnBusiness = new System.Windows.Forms.ComboBox();
            this.m_comboBoxMeeting = new System.Windows.Forms.ComboBox();
            this.m_comboBoxAtHome = new System.Windows.Forms.ComboBox();
            this.m_comboBoxAtLunch = new System.Windows.Forms.ComboBox();
            this.m_comboBoxInOfc = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labelRemoteOfc = new System.Windows.Forms.Label();
            this.labelMobile = new System.Windows.Forms.Label();
            this.labelTempLocation = new System.Windows.Forms.Label();
            this.labelExtendedAbsence = new System.Windows.Forms.Label();
            this.labelVacation = new System.Windows.Forms.Label();
            this.labelAwayOnBusiness = new System.Windows.Forms.Label();
            this.labelMeeting = new System.Windows.Forms.Label();
            this.labelAtHome = new System.Windows.Forms.Label();
            this.labelAtLunch = new System.Windows.Forms.Label();
            this.labelInOfc = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelBottomNote = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.tabControlGreetingMap.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelTopNote
            // 
            this.labelTopNote.AutoSize = true;
            this.labelTopNote.Location = new System.Drawing.Point(13, 13);
            this.labelTopNote.Name = "labelTopNote";
            this.labelTopNote.Size = new System.Drawing.Size(413, 13);
            this.labelTopNote.TabIndex = 0;
            this.labelTopNote.Text = "Please select an AAM/MM greeting from each dropdown list to map with AVM greeting" +
    ".";
            // 
            // tabControlGreetingMap
            // 
            this.tabControlGreetingMap.Controls.Add(this.tabPage1);
            this.tabControlGreetingMap.Controls.Add(this.tabPage2);
            this.tabControlGreetingMap.Location = new System.Drawing.Point(12, 29);
            this.tabControlGreetingMap.Name = "tabControlGreetingMap";
            this.tabControlGreetingMap.SelectedIndex = 0;
            this.tabControlGreetingMap.Size = new System.Drawing.Size(442, 322);
            this.tabControlGreetingMap.TabIndex = 1;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.m_comboBoxExtUnavailable);
            this.tabPage1.Controls.Add(this.m_comboBoxIntUnavailable);
            this.tabPage1.Controls.Add(this.m_comboBoxExtBusy);
            this.tabPage1.Controls.Add(this.m_comboBoxIntBusy);
            this.tabPage1.Controls.Add(this.m_comboBoxExtPersonal);
            this.tabPage1.Controls.Add(this.m_comboBoxIntPersonal);
            this.tabPage1.Controls.Add(this.labelRecordedName);
            this.tabPage1.Controls.Add(this.labelExtUnavailable);
            this.tabPage1.Controls.Add(this.labelIntUnavailable);
            this.tabPage1.Controls.Add(this.labelExtBusy);
            this.tabPage1.Controls.Add(this.labelIntBusy);
            this.tabPage1.Controls.Add(this.labelExtPersonal);
            this.tabPage1.Controls.Add(this.labelIntPersonal);
            this.tabPage1.Controls.Add(this.labelNameGreeting);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(434, 296);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "My default greetings";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(197, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(117, 13);
            this.label2.TabIndex = 15;
            this.label2.Text = "AAM/MM Greetings";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(10, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(141, 13);
            this.label1.TabIndex = 14;
            this.label1.Text = "Galdevia Messaging Greetings";
            // 
            // m_comboBoxExtUnavailable
            // 
            this.m_comboBoxExtUnavailable.FormattingEnabled = true;
            this.m_comboBoxExtUnavailable.Location = new System.Drawing.Point(197, 212);
            this.m_comboBoxExtUnavailable.Name = "m_comboBoxExtUnavailable";
            this.m_comboBoxExtUnavailable.Size = new System.Drawing.Size(199, 21);
            this.m_comboBoxExtUnavailable.TabIndex = 13;
            // 
            // m_comboBoxIntUnavailable
            // 
            this.m_comboBoxIntUnavailable.FormattingEnabled = true;
            this.m_comboBoxIntUnavailable.Location = new System.Drawing.Point(197, 181);
            this.m_comboBoxIntUnavailable.Name = "m_comboBoxIntUnavailable";
            this.m_comboBoxIntUnavailable.Size = new System.Drawing.Size(199, 21);
            this.m_comboBoxIntUnavailable.TabIndex = 12;
            // 
            // m_comboBoxExtBusy
            // 
            this.m_comboBoxExtBusy.FormattingEnabled = true;
            this.m_comboBoxExtBusy.Location = new System.Drawing.Point(197, 151);
            this.m_comboBoxExtBusy.Name = "m_comboBoxExtBusy";
            this.m_comboBoxExtBusy.Size = new System.Drawing.Size(199, 21);
            this.m_comboBoxExtBusy.TabIndex = 11;
            // 
            // m_comboBoxIntBusy
            // 
            this.m_comboBoxIntBusy.FormattingEnabled = true;
            this.m_comboBoxIntBusy.Location = new System.Drawing.Point(197, 122);
            this.m_comboBoxIntBusy.Name = "m_comboBoxIntBusy";
            this.m_comboBoxIntBusy.Size = new System.Drawing.Size(199, 21);
            this.m_comboBoxIntBusy.TabIndex = 10;
            // 
            // m_comboBoxExtPersonal
            // 
            this.m_comboBoxExtPersonal.FormattingEnabled = true;
            this.m_comboBoxExtPersonal.Location = new System.Drawing.Point(197, 93);
            this.m_comboBoxExtPersonal.Name = "m_comboBoxExtPersonal";
            this.m_comboBoxExtPersonal.Size = new System.Drawing.Size(199, 21);
            this.m_comboBoxExtPersonal.TabIndex = 9;
            // 
            // m_comboBoxIntPersonal
            // 
            this.m_comboBoxIntPersonal.AutoCompleteCustomSource.AddRange(new string[] {
            "...Please Select...",
            "PersonalNoAnswer",
            "PersonalBusy",
            "ExtendedAbsence"});
            this.m_comboBoxIntPersonal.FormattingEnabled = true;
            this.m_comboBoxIntPersonal.Location = new System.Drawing.Point(197, 63);
            this.m_comboBoxIntPersonal.Name = "m_comboBoxIntPersonal";
            this.m_comboBoxIntPersonal.Size = new System.Drawing.Size(199, 21);
            this.m_comboBoxIntPersonal.TabIndex = 8;
            // 
            // labelRecordedName
            // 
            this.labelRecordedName.AutoSize = true;
            this.labelRecordedName.Location = new System.Drawing.Point(194, 35);
            this.labelRecordedName.Name = "labelRecordedName";
            this.labelRecordedName.Size = new System.Drawing.Size(85, 13);
            this.labelRecordedName.TabIndex = 7;
            this.labelRecordedName.Text = "Recorded Name";
            // 
            // labelExtUnavailable
            // 
            this.labelExtUnavailable.AutoSize = true;
            this.labelExtUnavailable.Location = new System.Drawing.Point(7, 211);
            this.labelExtUnavailable.Name = "labelExtUnavailable";
            this.labelExtUnavailable.Size = new System.Drawing.Size(147, 13);
            this.labelExtUnavailable.TabIndex = 6;
            this.labelExtUnavailable.Text = "External Unavailable Greeting";
            // 
            // labelIntUnavailable
            // 
            this.labelIntUnavailable.AutoSize = true;
            this.labelIntUnavailable.Location = new System.Drawing.Point(7, 181);
            this.labelIntUnavailable.Name = "labelIntUnavailable";
            this.labelIntUnavailable.Size = new System.Drawing.Size(144, 13);
            this.labelIntUnavailable.TabIndex = 5;
            this.labelIntUnavailable.Text = "Internal Unavailable Greeting";
            // 
            // labelExtBusy
            // 
            this.labelExtBusy.AutoSize = true;
            this.labelExtBusy.Location = new System.Drawing.Point(7, 150);
            this.labelExtBusy.Name = "labelExtBusy";
            this.labelExtBusy.Size = new System.Drawing.Size(114, 13);
            this.labelExtBusy.TabIndex = 4;
            this.labelExtBusy.Text = "External Busy Greeting";
            // 
            // labelIntBusy
            // 
            this.labelIntBusy.AutoSize = true;
            this.labelIntBusy.Location = new System.Drawing.Point(7, 118);
            this.labelIntBusy.Name = "labelIntBusy";
            this.labelIntBusy.Size = new System.Drawing.Size(111, 13);
            this.labelIntBusy.TabIndex = 3;
            this.labelIntBusy.Text = "Internal Busy Greeting";
            // 
            // labelExtPersonal
            // 
            this.labelExtPersonal.AutoSize = true;
            this.labelExtPersonal.Location = new System.Drawing.Point(7, 87);
            this.labelExtPersonal.Name = "labelExtPersonal";
            this.labelExtPersonal.Size = new System.Drawing.Size(132, 13);
            this.labelExtPersonal.TabIndex = 2;
            this.labelExtPersonal.Text = "External Personal Greeting";
            // 
            // labelIntPersonal
            // 
            this.labelIntPersonal.AutoSize = true;
            this.labelIntPersonal.Location = new System.Drawing.Point(7, 59);
            this.labelIntPersonal.Name = "labelIntPersonal";
            this.labelIntPersonal.Size = new System.Drawing.Size(129, 13);
            this.labelIntPersonal.TabIndex = 1;
            this.labelIntPersonal.Text = "Internal Personal Greeting";
            // 
            // labelNameGreeting
            // 
            this.labelNameGreeting.AutoSize = true;
            this.labelNameGreeting.Location = new System.Drawing.Point(7, 33);
            this.labelNameGreeting.Name = "labelNameGreeting";
            this.labelNameGreeting.Size = new System.Drawing.Size(35, 13);
            this.labelNameGreeting.TabIndex = 0;
            this.labelNameGreeting.Text = "Name";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.m_comboBoxRemoteOfc);
            this.tabPage2.Controls.Add(this.m_comboBoxMobile);
            this.tabPage2.Controls.Add(this.m_comboBoxTempLoc);
            this.tabPage2.Controls.Add(this.m_comboBoxExtendedAbsence);
            this.tabPage2.Controls.Add(this.m_comboBoxVacation);
            this.tabPage2.Controls.Add(this.m_comboBoxAwayOnBusiness);
            this.tabPage2.Controls.Add(this.m_comboBoxMeeting);
            this.tabPage2.Controls.Add(this.m_comboBoxAtHome);
            this.tabPage2.Controls.Add(this.m_comboBoxAtLunch);
            this.tabPage2.Controls.Add(this.m_comboBoxInOfc);
            this.tabPage2.Controls.Add(this.label4);
            this.tabPage2.Controls.Add(this.label3);
            this.tabPage2.Controls.Add(this.labelRemoteOfc);
            this.tabPage2.Controls.Add(this.labelMobile);
            this.tabPage2.Controls.Add(this.labelTempLocation);
            this.tabPage2.Controls.Add(this.labelExtendedAbsence);
            this.tabPage2.Controls.Add(this.labelVacation);
            this.tabPage2.Controls.Add(this.labelAwayOnBusiness);
            this.tabPage2.Controls.Add(this.labelMeeting);
            this.tabPage2.Controls.Add(this.labelAtHome);
            this.tabPage2.Controls.Add(this.labelAtLunch);
            this.tabPage2.Controls.Add(this.labelInOfc);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(434, 296);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Location greeting";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // m_comboBoxRemoteOfc
            // 
            this.m_comboBoxRemoteOfc.FormattingEnabled = true;
            this.m_comboBoxRemoteOfc.Location = new System.Drawing.Point(187, 267);
            this.m_comboBoxRemoteOfc.Name = "m_comboBoxRemoteOfc";
            this.m_comboBoxRemoteOfc.Size = new System.Drawing.Size(188, 21);
            this.m_comboBoxRemoteOfc.TabIndex = 21;
            // 
            // m_comboBoxMobile
            // 
            this.m_comboBoxMobile.FormattingEnabled = true;
            this.m_comboBoxMobile.Location = new System.Drawing.Point(187, 239);
            this.m_comboBoxMobile.Name = "m_comboBoxMobile";
            this.m_comboBoxMobile.Size = new System.Drawing.Size(188, 21);
            this.m_comboBoxMobile.TabIndex = 20;
            // 
            // m_comboBoxTempLoc
            // 
            this.m_comboBoxTempLoc.FormattingEnabled = true;
            this.m_comboBoxTempLoc.Location = new System.Drawing.Point(187, 211);
            this.m_comboBoxTempLoc.Name = "m_comboBoxTempLoc";
            this.m_comboBoxTempLoc.Size = new System.Drawing.Size(188, 21);
            this.m_comboBoxTempLoc.TabIndex = 19;
            // 
            // m_comboBoxExtendedAbsence
            // 
            this.m_comboBoxExtendedAbsence.FormattingEnabled = true;
            this.m_comboBoxExtendedAbsence.Location = new System.Drawing.Point(187, 185);
            this.m_comboBoxExtendedAbsence.Name = "m_comboBoxExtendedAbsence";
            this.m_comboBoxExtendedAbsence.Size = new System.Drawing.Size(188, 21);
            this.m_comboBoxExtendedAbsence.TabIndex = 18;
            // 
            // m_comboBoxVacation
            // 
            this.m_comboBoxVacation.FormattingEnabled = true;
            this.m_comboBoxVacation.Location = new System.Drawing.Point(187, 160);
            this.m_comboBoxVacation.Name = "m_comboBoxVacation";
            this.m_comboBoxVacation.Size = new System.Drawing.Size(188, 21);
            this.m_comboBoxVacation.TabIndex = 17;
            // 
            // m_comboBoxAwayOnBusiness
            // 
            this.m_comboBoxAwayOnBusiness.FormattingEnabled = true;
            this.m_comboBoxAwayOnBusiness.Location = new System.Drawing.Point(187, 132);
            this.m_comboBoxAwayOnBusiness.Name = "m_comboBoxAwayOnBusiness";
            this.m_comboBoxAwayOnBusiness.Size = new System.Drawing.Size(188, 21);
            this.m_comboBoxAwayOnBusiness.TabIndex = 16;
            // 
            // m_comboBoxMeeting
            // 
            this.m_comboBoxMeeting.FormattingEnabled = true;
            this.m_comboBoxMeeting.Location = new System.Drawing.Point(187, 104);
            this.m_comboBoxMeeting.Name = "m_comboBoxMeeting";
            this.m_comboBoxMeeting.Size = new System.Drawing.Size(188, 21);
            this.m_comboBoxMeeting.TabIndex = 15;
            // 
            // m_comboBoxAtHome
            // 
            this.m_comboBoxAtHome.FormattingEnabled = true;
            this.m_comboBoxAtHome.Location = new System.Drawing.Point(187, 78);
            this.m_comboBoxAtHome.Name = "m_comboBoxAtHome";
            this.m_comboBoxAtHome.Size = new System.Drawing.Size(188, 21);
            this.m_comboBoxAtHome.TabIndex = 14;
            // 
            // m_comboBoxAtLunch
            // 
            this.m_comboBoxAtLunch.FormattingEnabled = true;
            this.m_comboBoxAtLunch.Location = new System.Drawing.Point(187, 52);
            this.m_comboBoxAtLunch.Name = "m_comboBoxAtLunch";
            this.m_comboBoxAtLunch.Size = new System.Drawing.Size(188, 21);
            this.m_comboBoxAtLunch.TabIndex = 13;
            // 
            // m_comboBoxInOfc
            // 
            this.m_comboBoxInOfc.FormattingEnabled = true;
            this.m_comboBoxInOfc.Location = new System.Drawing.Point(187, 25);
            this.m_comboBoxInOfc.Name = "m_comboBoxInOfc";
            this.m_comboBoxInOfc.Size = new System.Drawing.Size(188, 21);
            this.m_comboBoxInOfc.TabIndex = 12;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(197, 3);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(117, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "AAM/MM Greetings";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(9, 3);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(141, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "Galdevia Messaging Greetings";
            // 
            // labelRemoteOfc
            // 
            this.labelRemoteOfc.AutoSize = true;
            this.labelRemoteOfc.Location = new System.Drawing.Point(6, 270);
            this.labelRemoteOfc.Name = "labelRemoteOfc";
            this.labelRemoteOfc.Size = new System.Drawing.Size(75, 13);
            this.labelRemoteOfc.TabIndex = 9;
            this.labelRemoteOfc.Text = "Remote Office";
            // 
            // labelMobile
            // 
            this.labelMobile.AutoSize = true;
            this.labelMobile.Location = new System.Drawing.Point(6, 244);
            this.labelMobile.Name = "labelMobile";
            this.labelMobile.Size = new System.Drawing.Size(38, 13);
            this.labelMobile.TabIndex = 8;
            this.labelMobile.Text = IXMGreetingMappingForm.MOBILE;
            // 
            // labelTempLocation
            // 
            this.labelTempLocation.AutoSize = true;
            this.labelTempLocation.Location = new System.Drawing.Point(6, 218);
            this.labelTempLocation.Name = "labelTempLocation";
            this.labelTempLocation.Size = new System.Drawing.Size(101, 13);
            this.labelTempLocation.TabIndex = 7;
            this.labelTempLocation.Text = "Temporary Location";
            // 
            // labelExtendedAbsence
            // 
            this.labelExtendedAbsence.AutoSize = true;
            this.labelExtendedAbsence.Location = new System.Drawing.Point(6, 192);
            this.labelExtendedAbsence.Name = "labelExtendedAbsence";
            this.labelExtendedAbsence.Size = new System.Drawing.Size(97, 13);
            this.labelExtendedAbsence.TabIndex = 6;
            this.labelExtendedAbsence.Text = "Extended Absence";
            // 
            // labelVacation
            // 
            this.labelVacation.AutoSize = true;
            this.labelVacation.Location = new System.Drawing.Point(6, 165);
            this.labelVacation.Name = "labelVacation";
            this.labelVacation.Size = new System.Drawing.Size(49, 13);
            this.labelVacation.TabIndex = 5;
            this.labelVacation.Text = IXMGreetingMappingForm.VACATION;
            // 
            // labelAwayOnBusiness
            // 
            this.labelAwayOnBusiness.AutoSize = true;
            this.labelAwayOnBusiness.Location = new System.Drawing.Point(6, 137);
            this.labelAwayOnBusiness.Name = "labelAwayOnBusiness";
            this.labelAwayOnBusiness.Size = new System.Drawing.Size(95, 13);
            this.labelAwayOnBusiness.TabIndex = 4;
            this.labelAwayOnBusiness.Text = "Away On Business";
            // 
            // labelMeeting
            // 
            this.labelMeeting.AutoSize = true;
            this.labelMeeting.Location = new System.Drawing.Point(6, 111);
            this.labelMeeting.Name = "labelMeeting";
            this.labelMeeting.Size = new System.Drawing.Size(45, 13);
            this.labelMeeting.TabIndex = 3;
            this.labelMeeting.Text = IXMGreetingMappingForm.MEETING;
            // 
            // labelAtHome
            // 
            this.labelAtHome.AutoSize = true;
            this.labelAtHome.Location = new System.Drawing.Point(8, 85);
            this.labelAtHome.Name = "labelAtHome";
            this.labelAtHome.Size = new System.Drawing.Size(48, 13);
            this.labelAtHome.TabIndex = 2;
            this.labelAtHome.Text = "At Home";
            // 
            // labelAtLunch
            // 
            this.labelAtLunch.AutoSize = true;
            this.labelAtLunch.Location = new System.Drawing.Point(8, 58);
            this.labelAtLunch.Name = "labelAtLunch";
            this.labelAtLunch.Size = new System.Drawing.Size(50, 13);
            this.labelAtLunch.TabIndex = 1;
            this.labelAtLunch.Text = "At Lunch";
            // 
            // labelInOfc
            // 
            this.labelInOfc.AutoSize = true;
            this.labelInOfc.Location = new System.Drawing.Point(8, 31);
            this.labelInOfc.Name = "labelInOfc";
            this.labelInOfc.Size = new System.Drawing.Size(47, 13);
            this.labelInOfc.TabIndex = 0;
            this.labelInOfc.Text = "In Office";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.labelBottomNote);
            this.panel1.Location = new System.Drawing.Point(16, 357);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(434, 19);
            this.panel1.TabIndex = 2;
            // 
            // labelBottomNote
            // 
            this.labelBottomNote.AutoSize = true;
            this.labelBottomNote.Location = new System.Drawing.Point(3, 4);
            this.labelBottomNote.Name = "labelBottomNote";
            this.labelBottomNote.Size = new System.Drawing.Size(299, 13);
            this.labelBottomNote.TabIndex = 0;
            this.labelBottomNote.Text = "Note : Optional greetings will be migrated as custom greetings.";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.buttonHelp);
            this.panel2.Controls.Add(this.buttonCancel);
            this.panel2.Controls.Add(this.buttonNext);
            this.panel2.Location = new System.Drawing.Point(16, 382);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(434, 43);
            this.panel2.TabIndex = 3;
            // 
            // buttonHelp
            // 
            this.buttonHelp.Location = new System.Drawing.Point(350, 12);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 2;
            this.buttonHelp.Text = "&Help";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(267, 12);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.Location = new System.Drawing.Point(183, 12);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(75, 23);
            this.buttonNext.TabIndex = 0;
            this.buttonNext.Text = "Ok";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // IXMGreetingMappingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(468, 437);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tabControlGreetingMap);
            this.Controls.Add(this.labelTopNote);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "IXMGreetingMappingForm";
            this.Text = "AVMGreetingMappingForm";
            this.tabControlGreetingMap.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelTopNote;
        private System.Windows.Forms.TabControl tabControlGreetingMap;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Label labelExtUnavailable;
        private System.Windows.Forms.Label labelIntUnavailable;
        private System.Windows.Forms.Label labelExtBusy;
        private System.Windows.Forms.Label labelIntBusy;
        private System.Windows.Forms.Label labelExtPersonal;
        private System.Windows.Forms.Label labelIntPersonal;
        private System.Windows.Forms.Label labelNameGreeting;
        private System.Windows.Forms.Label labelRemoteOfc;
        private System.Windows.Forms.Label labelMobile;
        private System.Windows.Forms.Label labelTempLocation;
        private System.Windows.Forms.Label labelExtendedAbsence;
        private System.Windows.Forms.Label labelVacation;
        private System.Windows.Forms.Label labelAwayOnBusiness;
        private System.Windows.Forms.Label labelMeeting;
        private System.Windows.Forms.Label labelAtHome;
        private System.Windows.Forms.Label labelAtLunch;
        private System.Windows.Forms.Label labelInOfc;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelBottomNote;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonNext;
        private System.Windows.Forms.ComboBox m_comboBoxIntPersonal;
        private System.Windows.Forms.Label labelRecordedName;
        private System.Windows.Forms.ComboBox m_comboBoxExtUnavailable;
        private System.Windows.Forms.ComboBox m_comboBoxIntUnavailable;
        private System.Windows.Forms.ComboBox m_comboBoxExtBusy;
        private System.Windows.Forms.ComboBox m_comboBoxIntBusy;
        private System.Windows.Forms.ComboBox m_comboBoxExtPersonal;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox m_comboBoxRemoteOfc;
        private System.Windows.Forms.ComboBox m_comboBoxMobile;
        private System.Windows.Forms.ComboBox m_comboBoxTempLoc;
        private System.Windows.Forms.ComboBox m_comboBoxExtendedAbsence;
        private System.Windows.Forms.ComboBox m_comboBoxVacation;
        private System.Windows.Forms.ComboBox m_comboBoxAwayOnBusiness;
        private System.Windows.Forms.ComboBox m_comboBoxMeeting;
        private System.Windows.Forms.ComboBox m_comboBoxAtHome;
        private System.Windows.Forms.ComboBox m_comboBoxAtLunch;
        private System.Windows.Forms.ComboBox m_comboBoxInOfc;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;

    }
}
