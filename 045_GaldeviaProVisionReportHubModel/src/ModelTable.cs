/*
 * Builds a four-column string table of placeholder buttons for each model record: model name,
 * button position name, the feature shown on the button, and its label value or "<missing>".
 * SetButtonPlaceholderValues walks the inherited records, picks a per-model layout of BA, FB, SK
 * and XM FID ranges plus a scan length, and hands it to AddRecords, which reads consecutive FIDs
 * starting at CMN_START_FID. Some models also get a voice-mail row from AddVMRecord. AddRecords
 * names each position through GetButtonName or its own 2402 rules, then reads the label at a FID
 * built from the button's low byte. All helpers append to one shared array and a running row count
 * passed by ref, so each one continues where the previous one stopped.
 */
using System;
using Galdevia.ProVision.ReportHub.Data;

namespace Galdevia.ProVision.ReportHub.Model
{


	/// <summary>
	/// Subclass of PVN.Table. It builds a table containing the contents of a PVN model table
	/// </summary>
	public class ModelTable : PvnTable
	{    
		/// <summary>
		/// Passes the table name "model" and the caller's config string to PvnTable, which supplies
		/// the m_records list that SetButtonPlaceholderValues walks.
		/// </summary>
		public ModelTable(string sCofig):base("model", sCofig)
		{
		}
        ~ModelTable()
		{
            
		}
		// List of FIDs
		private const int MODEL_NAME_FID    = 3;
        /// <summary>
        /// Its string value is the model type that both the layout switch and the model lists below
        /// compare against, e.g. "2402".
        /// </summary>
        private const int MODEL_TYPE_FID    = 5242624;

		// Values for FIDs
		// Most significant byte refers to FID_FORMAT_SPEC  
		// LSB refers to the index into array
		private const int ST_BUTTON			= 32799;
	    /// <summary>
	    /// Keeps the low byte of a FID, which is the per-button index; e.g. (CMN_START_FID + 5)
	    /// &amp; FF_FID is 6, because CMN_START_FID ends in 0x01.
	    /// </summary>
	    private const int FF_FID = 255;
		/// <summary>
		/// FID of the first button on every layout; button n is read at CMN_START_FID + n. As an
		/// int it is large and negative, and so is every FID derived from it.
		/// </summary>
		private const int CMN_START_FID		= -2145451775;	// 0x801F0101
		/// <summary>
		/// Added to FIELD_VALUES_FID these give 0x801F0200 and 0x801F0300, the same bases as
		/// BUTTON_LABEL_FID and FIELD_LABEL_FID, so the fallback lookup in AddRecords reads the
		/// other label area.
		/// </summary>
		private const int BASE_VAL_FID1		= 512;
		private const int BASE_VAL_FID2		= 768;

		/// <summary>
		/// A single fixed FID holding the voice-mail label; AddVMRecord reads it directly instead
		/// of going through the button scan.
		/// </summary>
		private const int VOICE_MAIL_FID	= -2145450435;	// 0x801F063D
		private const int FIELD_VALUES_FID	= -2145452032;	// 0x801F0000
		/// <summary>
		/// Label lookups add a button's low byte to one of these two bases; e.g. button
		/// CMN_START_FID + 5 maps to 0x801F0206 or 0x801F0306.
		/// </summary>
		private const int BUTTON_LABEL_FID	= -2145451520;	// 0x801F0200
		private const int FIELD_LABEL_FID	= -2145451264;	// 0x801F0300

        /// <summary>
        /// Replaces saRet2 with a new array and reports through iRowCnt how many leading rows are
        /// filled. Callers should read only those rows, because a skipped button leaves a partly
        /// written row in the slot just after the last counted one.
        /// </summary>
        public void SetButtonPlaceholderValues(ref String[,] saRet2, ref int iRowCnt)
	    {
            // Reserves 100 rows per record. The largest layout scans 71 FIDs and adds at most one
            // voice-mail row, so the rows added for any one record stay within that share.
            saRet2 = new String[m_records.Count*100, 4];
            // Next free row, shared with both helpers by ref; only a counted row advances it.
            int iTotalCount =  0;
            // Feature names treated as placeholders. A button produces a row only when its display
            // string matches one of these exactly, case included.
            string[] arr = new string[35] {"abrdg-appr", "abr-spchar", "abrv-ring", "after-call", "assist", "audix-rec", "aut-msg-wt", "autodial", 
				"auto-in", "aux-work", "busy-ind", "call-fwd", "call-scrn", "cfwd-bsyda", "cfwd-enh", "data-ext", "dial-icom", "grp-page", "hunt-ns", 
				"in-call-id", "inst-trans", "man-msg-wt", "manual-in", "noans-alrt", "per-COline", 
				"q-calls", "q-time", "send-calls", "send-nn","send-term", "signal", "team", "term-x-gr", "trunk-ns", "voice-mail"};

		    foreach( PVNRecord record in m_records )
		    {
                string strRec;
                int iButtonStart = 0;
                int iNumOfButtons = 0;
                record.GetUnicode(MODEL_NAME_FID, out strRec);
                // Only the model type chooses the layout; any type not listed in a case falls to
                // the default layout.
                string strModel = record.GetUnicode(MODEL_TYPE_FID, out strRec);
                switch (strModel)
                {
                        case "2402":
                            {   // model has 15 buttons.
                                iButtonStart = CMN_START_FID;
                                ButtonNamer _2402;
                                // Every field of the layout is set before it is passed on, with -1
                                // marking a range the model lacks.
                                _2402.lowBase_BA = CMN_START_FID; _2402.highBase_BA= CMN_START_FID + 1;                                _2402.lowBase_FB = CMN_START_FID + 2;      _2402.highBase_FB = CMN_START_FID + 10;   
                                _2402.lowBase_SK = -1;                      _2402.highBase_SK= -1;
                                _2402.lowBase_XM = -1;                      _2402.highBase_XM= -1;
                                // 15 FIDs, CMN_START_FID to +14. AddRecords names 2402 buttons
                                // with its own rules rather than through GetButtonName.
                                iNumOfButtons = 15;
                                int stBtnV2402 = VOICE_MAIL_FID;
                                // Here the voice-mail row comes before the button rows, while 2410
                                // and 2420 add it after, which sets where it appears in the
                                // output.
                                AddVMRecord(ref saRet2, ref iTotalCount, record, stBtnV2402);
                                AddRecords(_2402, iNumOfButtons, iButtonStart, arr, ref saRet2, ref iTotalCount, record);
                            }
                            break;
                        case "2410":
                            {   // model has 12 buttons.
                                iButtonStart = CMN_START_FID;
                                ButtonNamer _2410;
                                _2410.lowBase_BA = CMN_START_FID; _2410.highBase_BA= CMN_START_FID + 5;                                _2410.lowBase_FB = CMN_START_FID + 6;      _2410.highBase_FB = CMN_START_FID + 11;   
                                _2410.lowBase_SK = -1;                      _2410.highBase_SK= -1;
                                _2410.lowBase_XM = -1;                      _2410.highBase_XM= -1;
                                iNumOfButtons = 12;
                                AddRecords(_2410, iNumOfButtons, iButtonStart, arr, ref saRet2, ref iTotalCount, record);
                                int stBtnV2410 = VOICE_MAIL_FID;
                                AddVMRecord(ref saRet2, ref iTotalCount, record, stBtnV2410);
                            }
                            break;
                        case "2420":
                            {   // model has 24 buttons.
                                iButtonStart = CMN_START_FID;
                                ButtonNamer _2420;
                                _2420.lowBase_BA = CMN_START_FID; _2420.highBase_BA= CMN_START_FID + 7;                                _2420.lowBase_FB = CMN_START_FID + 8;      _2420.highBase_FB = CMN_START_FID + 23;   
                                _2420.lowBase_SK = -1;                      _2420.highBase_SK= -1;
                                _2420.lowBase_XM = CMN_START_FID + 34; _2420.highBase_XM= CMN_START_FID + 57;
                                iNumOfButtons = 24;
                                AddRecords(_2420, iNumOfButtons, iButtonStart, arr, ref saRet2, ref iTotalCount, record);
                                int stBtnV2420 = VOICE_MAIL_FID;
                                AddVMRecord(ref saRet2, ref iTotalCount, record, stBtnV2420);
                            }
                            break;
                        // These three types get only the voice-mail row, and no buttons are
                        // scanned.
                        case "4601":	// only 1 VM button
                        case "4601+":
                        case "4602+":
                            {
                                int stBtnV4601 = VOICE_MAIL_FID;
                                AddVMRecord(ref saRet2, ref iTotalCount, record, stBtnV4601);
                            }
                            break;
                        case "4606":	
                            {   // model has 8 buttons.
                                iButtonStart = CMN_START_FID;
                                ButtonNamer _4606;
                                _4606.lowBase_BA = CMN_START_FID; _4606.highBase_BA= CMN_START_FID + 7;                                _4606.lowBase_FB = -1;             _4606.highBase_FB = -1;   
                                _4606.lowBase_SK = -1;             _4606.highBase_SK= -1;
                                _4606.lowBase_XM = -1;              _4606.highBase_XM= -1;
                                // Only a BA range, so every scanned FID is named BA with its low
                                // byte.
                                iNumOfButtons = 8;
                                AddRecords(_4606, iNumOfButtons, iButtonStart, arr, ref saRet2, ref iTotalCount, record);
                            }
                            break;
                        // No AddVMRecord call, so no voice-mail row is produced for this type.
                        case "4610":	// NO voice-mail
                            {   // model has 24 buttons.
                                iButtonStart = CMN_START_FID;
                                ButtonNamer _4610;
                                _4610.lowBase_BA = CMN_START_FID; _4610.highBase_BA= CMN_START_FID + 7;                                _4610.lowBase_FB = CMN_START_FID + 8;      _4610.highBase_FB = CMN_START_FID + 23;   
                                _4610.lowBase_SK = -1;             _4610.highBase_SK= -1;
                                _4610.lowBase_XM = -1;              _4610.highBase_XM= -1;
                                iNumOfButtons = 24;
                                AddRecords(_4610, iNumOfButtons, iButtonStart, arr, ref saRet2, ref iTotalCount, record);
                            }
                            break;
                        case "4612":
                            {
                                iButtonStart = CMN_START_FID;
                                ButtonNamer _4612;
                                _4612.lowBase_BA = CMN_START_FID;           _4612.highBase_BA= CMN_START_FID + 11;                                _4612.lowBase_FB = CMN_START_FID + 59;     _4612.highBase_FB = CMN_START_FID + 70;   
                                _4612.lowBase_SK = -1;                      _4612.highBase_SK= -1;
                                _4612.lowBase_XM = -1;                      _4612.highBase_XM= -1;
                                // The count spans from the first BA FID to the last FB FID: 70 - 0
                                // + 1 = 71. FIDs +12 to +58 fall in no range, so GetButtonName
                                // returns null for them.
                                iNumOfButtons = _4612.highBase_FB - _4612.lowBase_BA + 1;
                                AddRecords(_4612, iNumOfButtons, iButtonStart, arr, ref saRet2, ref iTotalCount, record);
                            }
                            break;
                        case "4620":
                            {
                                iButtonStart = CMN_START_FID;
                                ButtonNamer _4620;
                                _4620.lowBase_BA = CMN_START_FID; _4620.highBase_BA= CMN_START_FID + 7;                                _4620.lowBase_FB = CMN_START_FID + 8;      _4620.highBase_FB = CMN_START_FID + 23;   
                                _4620.lowBase_SK = -1;                      _4620.highBase_SK= -1;
                                _4620.lowBase_XM = CMN_START_FID + 34;      _4620.highBase_XM = CMN_START_FID + 57;                                 
                                // The count runs to the end of the XM range: 57 + 1 = 58 FIDs.
                                iNumOfButtons = _4620.highBase_XM - _4620.lowBase_BA + 1;
                                AddRecords(_4620, iNumOfButtons, iButtonStart, arr, ref saRet2, ref iTotalCount, record);
                            }
                            break;
                        case "4621":
                            {
                                iButtonStart = CMN_START_FID;
                                ButtonNamer _4621;
                                _4621.lowBase_BA = CMN_START_FID; _4621.highBase_BA= CMN_START_FID + 7;                                _4621.lowBase_FB = CMN_START_FID + 8;      _4621.highBase_FB = CMN_START_FID + 23;    
                                _4621.lowBase_SK = -1;                      _4621.highBase_SK= -1;
                                _4621.lowBase_XM = CMN_START_FID + 34;      _4621.highBase_XM = CMN_START_FID + 57;                         
                                iNumOfButtons = _4621.highBase_XM - _4621.lowBase_BA + 1;
                                AddRecords(_4621, iNumOfButtons, iButtonStart, arr, ref saRet2, ref iTotalCount, record);
                            }
                            break;
                        case "4622":
                            {
                                iButtonStart = CMN_START_FID;
                                ButtonNamer _4622;
                                _4622.lowBase_BA = CMN_START_FID;                  _4622.highBase_BA= CMN_START_FID + 7;                                _4622.lowBase_FB = CMN_START_FID + 8;      _4622.highBase_FB = CMN_START_FID + 23;    
                                _4622.lowBase_SK = -1;                              _4622.highBase_SK= -1;
                                _4622.lowBase_XM = CMN_START_FID + 34;      _4622.highBase_XM = CMN_START_FID + 57;                               
                                iNumOfButtons = _4622.highBase_XM - _4622.lowBase_BA + 1;
                                AddRecords(_4622, iNumOfButtons, iButtonStart, arr, ref saRet2, ref iTotalCount, record);
                            }
                            break;
                        case "4624":
                            {
                                iButtonStart = CMN_START_FID;
                                ButtonNamer _4624;
                                _4624.lowBase_BA = CMN_START_FID;           _4624.highBase_BA= CMN_START_FID + 11;                                _4624.lowBase_FB = CMN_START_FID + 12;     _4624.highBase_FB = CMN_START_FID + 23;     
                                _4624.lowBase_SK = CMN_START_FID + 59;   _4624.highBase_SK= CMN_START_FID + 70;
                                _4624.lowBase_XM = -1;                      _4624.highBase_XM= -1;
                                // 70 + 1 = 71 FIDs. SK starts 36 past the end of FB, so
                                // GetButtonName numbers SK buttons from 1.
                                iNumOfButtons = _4624.highBase_SK - _4624.lowBase_BA + 1;
                                AddRecords(_4624, iNumOfButtons, iButtonStart, arr, ref saRet2, ref iTotalCount, record);
                            }
                            break;
                        case "4625":
                            {
                                iButtonStart = CMN_START_FID;
                                ButtonNamer _4625;
                                _4625.lowBase_BA = CMN_START_FID;            _4625.highBase_BA= CMN_START_FID + 11;                                 _4625.lowBase_FB = CMN_START_FID + 12;    _4625.highBase_FB = CMN_START_FID + 23;     
                                _4625.lowBase_SK = CMN_START_FID + 59;    _4625.highBase_SK= CMN_START_FID + 70;
                                _4625.lowBase_XM = -1;                       _4625.highBase_XM= -1;
                                iNumOfButtons = _4625.highBase_SK - _4625.lowBase_BA + 1;
                                AddRecords(_4625, iNumOfButtons, iButtonStart, arr, ref saRet2, ref iTotalCount, record);
                            }
                            break;
                        case "4630":
                            {
                                iButtonStart = CMN_START_FID;
                                ButtonNamer _4630;
                                _4630.lowBase_BA = CMN_START_FID;           _4630.highBase_BA= CMN_START_FID + 4;                                  _4630.lowBase_FB = CMN_START_FID + 10;  _4630.highBase_FB = CMN_START_FID + 25;     
                                _4630.lowBase_SK = -1;                       _4630.highBase_SK= -1;
                                _4630.lowBase_XM = -1;                      _4630.highBase_XM= -1;
                                // 25 + 1 = 26 FIDs. +5 to +9 fall in no range, and FB starts 6
                                // past the end of BA, so FB is numbered from 1.
                                iNumOfButtons = _4630.highBase_FB - _4630.lowBase_BA + 1;
                                AddRecords(_4630, iNumOfButtons, iButtonStart, arr, ref saRet2, ref iTotalCount, record);
                            }
                            break;
                        
                        default:
                            {
                                iButtonStart = CMN_START_FID;
                                ButtonNamer _default;
                                _default.lowBase_BA = CMN_START_FID;           _default.highBase_BA= CMN_START_FID + 70;                                 _default.lowBase_FB = -1;                  _default.highBase_FB = -1;  
                                _default.lowBase_SK = -1;                       _default.highBase_SK= -1;
                                _default.lowBase_XM = -1;                      _default.highBase_XM= -1;
                                // Types reaching this case are never in arrWOFF, so AddRecords
                                // writes "*" as their position; this layout only sets the scan
                                // length of 71 FIDs.
                                iNumOfButtons = _default.highBase_BA - _default.lowBase_BA + 1;
                                AddRecords(_default, iNumOfButtons, iButtonStart, arr, ref saRet2, ref iTotalCount, record);
                            }
                            break;

                }
            }
            // Reports only the filled rows, not the array length.
            iRowCnt = iTotalCount;
	    }
        /// <summary>
        /// Reads the voice-mail label into column 3 of the next free row. The row is kept if the
        /// label is empty, then marked "&lt;missing&gt;", or if it starts with '%'. Any other value
        /// leaves the count unchanged, so the next row written overwrites that slot.
        /// </summary>
        private void AddVMRecord(ref String[,] saRet2, ref int iTotalCount, PVNRecord record, int VM_FID)
        { 
            string strRec;
            saRet2[iTotalCount, 3] = record.GetUnicode(VM_FID, out strRec);
            int iLength = saRet2[iTotalCount, 3].Length;
            string strModelName = record.GetUnicode(MODEL_NAME_FID, out strRec);
            if ( iLength == 0)
            {
                saRet2[iTotalCount, 0] = strModelName;
                saRet2[iTotalCount, 1] = "VM#";
                saRet2[iTotalCount, 2] = "voice-mail";
                saRet2[iTotalCount, 3] = "<missing>";
                iTotalCount++;
            }
            else
                if (saRet2[iTotalCount, 3][0] == '%')
                {        
                        saRet2[iTotalCount, 0] = strModelName;
                        saRet2[iTotalCount, 1] = "VM#";
                        saRet2[iTotalCount, 2] = "voice-mail";
                        iTotalCount++;			
                }

        }

        /// <summary>
        /// Scans numOfButtons consecutive FIDs from buttonStart, one per pass, and appends a row
        /// for each button whose display string is in arr and whose label is empty or starts with
        /// '%'. buttonStart is a local copy, so every continue must increment it first, or later
        /// passes would read FIDs one behind the loop.
        /// </summary>
        private void AddRecords(ButtonNamer bNamer, int numOfButtons, int buttonStart, String[] arr, ref String[,] saRet2, ref int iTotalCount, PVNRecord record)
        {
            int iButtonFID;
            String strButtonDisplay;
            string strRec;

            string strModelName = record.GetUnicode(MODEL_NAME_FID, out strRec);
            string strModel = record.GetUnicode(MODEL_TYPE_FID, out strRec);
            // Exactly the fifteen types that SetButtonPlaceholderValues gives a named layout. Any
            // other type gets "*" as its position.
            string[] arrWOFF = new string[15] { "2402", "2410", "2420", "4601", "4601+", "4602+", "4606", "4610", "4612", "4620", "4621", "4622", "4624", "4625", "4630" };
            for (int j = 0; j < numOfButtons; j++)
            {

                strButtonDisplay = record.GetUnicode(buttonStart, out strRec);
                // Array.IndexOf returns -1 for a null or unlisted string, so blank buttons and
                // other features produce no row.
                if (Array.IndexOf(arr, strButtonDisplay) > -1)
                {
                    // Column 0 is written before the skip checks below; a skipped button leaves it
                    // in the uncounted slot.
                    saRet2[iTotalCount, 0] = strModelName;
                    if (Array.IndexOf(arrWOFF, strModel) > -1)
                    {	// model has ST_BUTTON array offset FF
                        if (strModel == "2402")
                        {   // Models are inconsistent w regard to FB naming e.g., FB*,FB0, FB#, FB1, FB2,....
                            // Low byte minus 2; e.g. CMN_START_FID + 5 has low byte 6 and becomes
                            // FB4. The checks below then replace the name for +11, +12 and +14.
                            int iFBNum = buttonStart & FF_FID;
                            saRet2[iTotalCount, 1] = String.Format("FB{0}", iFBNum - 2);
                            if (buttonStart == CMN_START_FID + 11)
                                saRet2[iTotalCount, 1] = "FB*";
                            else
                                if (buttonStart == CMN_START_FID + 12)
                                    saRet2[iTotalCount, 1] = "FB0";
                                else
                                    if (buttonStart == CMN_START_FID + 13)
                                    {
                                        // +13 never produces a row, whatever its display string.
                                        ++buttonStart;
                                        continue;
                                    }
                                    else
                                        if (buttonStart == CMN_START_FID + 14)
                                            saRet2[iTotalCount, 1] = "FB#";
                        } // 2402 if end
                        else
                            saRet2[iTotalCount, 1] = GetButtonName(bNamer, buttonStart);
                        // These five types read the field-label area and the other named types
                        // read the button-label area; e.g. low byte 6 gives 0x801F0306 versus
                        // 0x801F0206.
                        if (strModel == "4606" || strModel == "4610" || strModel == "4612" || strModel == "2420" || strModel == "2410")
                            iButtonFID = FIELD_LABEL_FID + (buttonStart & FF_FID);
                        else
                            iButtonFID = BUTTON_LABEL_FID + (buttonStart & FF_FID);
                    }	// model has ST_BUTTON array offset FF
                    else
                    { // field name
                        // Types without a named layout get no position name; the list below only
                        // chooses which label area they read.
                        saRet2[iTotalCount, 1] = "*";
                        switch (strModel)
                        {
                            case "510":
                            case "515":
                            case "10MET":
                            case "1408":
                            case "1416":
                            case "1603":
                            case "1608":
                            case "1616":
                            case "4612CL":
                            case "602A1":
                            case "603A1":
                            case "6402":
                            case "6408":
                            case "6408+":
                            case "6408D":
                            case "6408D+":
                            case "607A1":
                            case "6210":
                            case "4620SIP":
                            case "6424D+":
                            case "7303S":
                            case "7305S":
                            case "7313H":
                            case "7314H":
                            case "7316H":
                            case "7317H":
                            case "7401+":
                            case "7401D":
                            case "7405ND":
                            case "7406D":
                            case "7407+":
                            case "7407D":
                            case "7410+":
                            case "7410D":
                            case "7434D":
                            case "7434ND":
                            case "7444D":
                            case "7505D":
                            case "7506D":
                            case "8403B":
                            case "8405B":
                            case "8405B+":
                            case "8405D":
                            case "8405D+":
                            case "8410B":
                            case "8411B":
                            case "8434D":
                            case "8503D":
                            case "8510T":
                            case "8520T":
                            case "9404":
                            case "9408":
                            case "9600SIP":
                            case "9601":
                            case "9601+":
                            case "9601SIP":
                            case "9608":
                            case "9608SIP":
                            case "9608SIPCC":
                            case "9611":
                            case "9611SIP":
                            case "9611SIPCC":
                            case "9620":
                            case "9620SIP":
                            case "9621":
                            case "9621SIP":
                            case "9621SIPCC":
                            case "9630":
                            case "9630SIP":
                            case "9640":
                            case "9640SIP":
                            case "9641":
                            case "9641SIP":
                            case "9641SIPCC":
                            case "9650":
                            case "9650SIP":
                            case "16CC":
                            case "20MET":
                                // The listed types read field labels first.
                                iButtonFID = FIELD_LABEL_FID + (buttonStart & FF_FID);
                                break;
                            default:
                                // Every other unnamed type reads button labels first.
                                iButtonFID = BUTTON_LABEL_FID + (buttonStart & FF_FID);
                                break;
                        }	// strModel switch end
                    } // field name end
                    saRet2[iTotalCount, 2] = strButtonDisplay;
                    saRet2[iTotalCount, 3] = record.GetUnicode(iButtonFID, out strRec);
                    if (saRet2[iTotalCount, 3].Length == 0 || saRet2[iTotalCount, 3][0] != '%') // not populated via Microcode
                    {
                        // An empty label gets a second lookup for the listed types and is
                        // otherwise marked missing. A non-empty label without '%' falls to the
                        // else branch and drops the button.
                        if (saRet2[iTotalCount, 3].Length == 0)
                        {
                            // buttons that have display strings that do not have corresponding "Button & Modules labels" that user can update
                            // get re-mapped to field names.
                            bool bSpecialCaseStr = false;
                            int iAddVal = 0;
                            // arrBase1 types fall back to the button-label area and arrBase2 types
                            // to the field-label area, which is in each case the area not read
                            // first for the named models.
                            String[] arrBase1 = new String[15] { "4612CL", "4606", "4610", "4612", "2420", "607A1", "6408D", "6408D+", "6424D+", "7314H", "8405D", "8405D+", "8434D", "16CC", "20MET" };
                            String[] arrBase2 = new String[5] { "4620", "4622", "4630", "30MET", "603F1" };
                            if (Array.IndexOf(arrBase1, strModel) > -1)
                            {
                                bSpecialCaseStr = true;
                                iAddVal = BASE_VAL_FID1;
                            }
                            else
                                if (Array.IndexOf(arrBase2, strModel) > -1)
                                {
                                    bSpecialCaseStr = true;
                                    iAddVal = BASE_VAL_FID2;
                                }
                            if (bSpecialCaseStr == true)
                            {
                                // FIELD_VALUES_FID + 512 equals BUTTON_LABEL_FID and + 768 equals
                                // FIELD_LABEL_FID. For example, a 4610 button with low byte 6
                                // first read 0x801F0306 and now reads 0x801F0206.
                                iButtonFID = FIELD_VALUES_FID + iAddVal + (buttonStart & FF_FID);
                                saRet2[iTotalCount, 3] = record.GetUnicode(iButtonFID, out strRec);
                                // Still empty: keep the row as "<missing>". A plain value drops
                                // the button, and a '%' value keeps the row with that value.
                                if (saRet2[iTotalCount, 3].Length == 0)
                                    saRet2[iTotalCount, 3] = "<missing>";
                                else if (saRet2[iTotalCount, 3][0] != '%')
                                {
                                    ++buttonStart;
                                    continue;
                                }
                            }
                            else
                            {
                                // Types in neither list get no second lookup.
                                saRet2[iTotalCount, 3] = "<missing>";
                            }
                        }
                        else
                        {
							// A non-empty label without '%' produces no row.
							++buttonStart;
							continue;
                        }
                    }
                    // The only place a row is counted; every skip path above continues before
                    // reaching it.
                    iTotalCount++;
                }
                // Advances to the next button FID for the next pass.
                ++buttonStart;
            }
        }

        /// <summary>
        /// Names a FID by the first range containing it, testing BA, FB, SK and XM in that order,
        /// and returns null if none does. A range set to -1 to -1 never matches, because every
        /// button FID is far below -1. The number is the FID's low byte, unless the FB or SK range
        /// starts more than one FID after the range before it; then numbering restarts at 1.
        /// </summary>
        private string GetButtonName(ButtonNamer bNamer, int fid)
        {
            // sometimes buttons are defined as FB, but button has BA or SK name... this function adjusts for that. 
            string retStr = null;
            int iVal = fid & FF_FID;
            if (fid <= bNamer.highBase_BA && fid >= bNamer.lowBase_BA)
            {
                // E.g. CMN_START_FID + 3 has low byte 4 and becomes BA4.
                retStr = String.Format("BA{0}", iVal);
            }
            else if (fid <= bNamer.highBase_FB && fid >= bNamer.lowBase_FB)
            {
                // For 4612, FB starts at +59, 48 past the end of BA at +11, so +59 becomes FB1.
                // For 4610, FB follows BA directly at +8 and keeps its low byte, giving FB9.
                if (bNamer.lowBase_FB - bNamer.highBase_BA > 1) // Check that we are not overrriding from BA... ex. 4624-00009090
                    iVal = fid - bNamer.lowBase_FB + 1;
                retStr = String.Format("FB{0}", iVal);
            }
            else if (fid <= bNamer.highBase_SK && fid >= bNamer.lowBase_SK)
            {
                // For 4624, SK starts at +59 while FB ends at +23, so +59 becomes SK1 and +70
                // becomes SK12.
                if (bNamer.lowBase_SK - bNamer.highBase_FB > 1)  // Check that we are not overrriding from FB... ex. 4624-0000909B.0
                    iVal = fid - bNamer.lowBase_SK + 1;
                retStr = String.Format("SK{0}", iVal);
            }
            else if (fid <= bNamer.highBase_XM && fid >= bNamer.lowBase_XM)
            {
                // XM always keeps the low byte; e.g. for 4620, +34 becomes XM35.
                retStr = String.Format("XM{0}", iVal);
            }
            return retStr;

        }
	}

    
}
