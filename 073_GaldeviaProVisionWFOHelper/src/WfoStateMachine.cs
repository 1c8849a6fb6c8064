/*
 * Drives a browser control through a web administration site to read, change, add or delete
 * address-range records and user accounts, one page load at a time. Next is the engine: each call
 * looks at the page now shown, acts on it by clicking or navigating, and first stores in
 * m_wpsState which handler should read the page that action brings up. The cursor over data
 * sources and records lives in the shared WfoData singleton. m_allPorts holds the full records,
 * either read in GET mode or to be applied in SET and DELETE. Field helpers find form elements by
 * their name attribute and read or write them through the HtmlElement API.
 */
using System;
using System.Collections.Generic;
using Galdevia.ProVision.WFO_Helper.Data;
using System.Windows.Forms;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Galdevia.ProVision.WFO_Helper
{
    /// <summary>
    /// Process-wide singleton reached through Instance. All crawl state sits in instance fields, so
    /// every user of Instance shares one crawl position, one record list and one display channel.
    /// </summary>
    public class WfoStateMachine : WebDataAccess
    {

        /// <summary>
        /// Each state names the page Next should expect on its next call. WPS_ADD_RULE,
        /// WPS_SELECT_RULE and WPS_DELETE_RULE mark a popup reload caused by a rule edit.
        /// WPS_DELETE_PORT and WPS_DELETE_USER mark a main page reloaded by a delete URL.
        /// WPS_DELETE_AFTER and WPS_UNKNOW have no case in Next and fall into its empty default
        /// branch.
        /// </summary>
        public enum WEB_PAGE_STATE
        {
            WPS_START,
            WPS_MAIN_MENU,
            WPS_OPERATIONS_MENU_INITIAL,      
            WPS_BULK_RECORDING_INITIAL,
            WPS_PORT_SIMPLE,
            WPS_PORT_ADVANCE,
            WPS_BULK_RECORDING_NEXT,
            WPS_SYSTEM_MENU_INITIAL,
            WPS_USER_LIST,
            WPS_USER,
            WPS_USER_NEXT,
            WPS_ADD_RULE,
            WPS_SELECT_RULE,
            WPS_DELETE_RULE,
            WPS_DELETE_PORT,
            WPS_DELETE_USER,
            WPS_DELETE_AFTER,
            WPS_UNKNOW
        };

        #region Instance

        // Thread-safe Singleton implementation using a static readonly initializer.
        // See http://msdn.microsoft.com/en-us/library/ms998558.aspx#scalenetchapt06_topic9

        private static readonly WfoStateMachine mInstance = new WfoStateMachine();

        #endregion


        #region Construction
        /// <summary>
        /// Protected and empty; every field gets its starting value from its initializer.
        /// </summary>
        protected WfoStateMachine()
        {
        }

        #endregion

        /// <summary>
        /// Public so that callers can place the machine in a state before the next Next call;
        /// SetStartPage and InputError also write it this way.
        /// </summary>
        public WEB_PAGE_STATE State
        {
            get { return m_wpsState; }
            set { m_wpsState = value; }
        }

        /// <summary>
        /// Write-only, and it must be set before Next, Complete, the delete steps or the rule steps
        /// run, because they use m_displayStatus without a null check.
        /// </summary>
        public DisplayStatus DisplayStatus
        {
            set { m_displayStatus = value; }
        }

        public static WfoStateMachine Instance
        {
            get { return WfoStateMachine.mInstance; }
        }

        /// <summary>
        /// With this starting value, the first Next call fills in the login form.
        /// </summary>
        WEB_PAGE_STATE m_wpsState = WEB_PAGE_STATE.WPS_START;

        /// <summary>
        /// Remembers the data source and record opened last, and whether the popup was opened for
        /// "edit" or "new", so GetPopUpURL and the Extract*Data methods can rebuild that context
        /// later.
        /// </summary>
        WfoConnectionData m_connData = new WfoConnectionData();

        /// <summary>
        /// In GET mode this collects one record per opened popup and is replaced by a fresh list
        /// when a crawl starts. In SET and DELETE it is kept and given to WfoData as the wanted
        /// records, and GetCurrentPortData searches it by data source and record name.
        /// </summary>
        List<WfoPortData> m_allPorts = new List<WfoPortData>();

        /// <summary>
        /// Link to the hosting UI for progress, status labels, navigation of the main and popup
        /// browsers, the main document's source text and the end-of-crawl signal.
        /// </summary>
        DisplayStatus m_displayStatus = null;

        /// <summary>
        /// Uses an exact, case-sensitive comparison with the title; any other title, null included,
        /// gives false.
        /// </summary>
        public bool IsPopUpToClose(string sDocumentTitle)
        {
            return (sDocumentTitle == "Dummy");
        }

        /// <summary>
        /// Returns the live list, not a copy, so records a caller adds here are the ones SET and
        /// DELETE apply. In GET mode ExtractCMs and the system-menu branch assign a new list, and
        /// references taken earlier keep pointing at the old one.
        /// </summary>
        public List<WfoPortData> GetAllPorts()
        {
            return m_allPorts;
        }


        /// <summary>
        /// A page carries a fresh value in the field named token. When that field is missing or
        /// empty, the earlier token is kept. ExtractValueFromName still logs an error in that
        /// fallback case.
        /// </summary>
        public string GetToken(HtmlDocument  currentDoc, string sOldToken)
        {
            string sToken = ExtractValueFromName(currentDoc, "token");
            if (string.IsNullOrEmpty(sToken))
            {
                return sOldToken;
            }
            else
            {
                return sToken;
            }
        }

        /// <summary>
        /// Called once per loaded page: currentDoc is the main browser's document and popupDoc the
        /// record popup's. Most branches set m_wpsState and then click or navigate. Branches that
        /// only switch state call Next again at once with the same documents, so one call can pass
        /// through several states.
        /// </summary>
        public void Next(HtmlDocument currentDoc, HtmlDocument popupDoc)
        {

            // Checked before any state, so nothing more is clicked once WfoData reports an error
            // or a cancel; Complete then skips the summary and only signals the end.
            if (WfoData.Instance.Error || WfoData.Instance.Cancelled)
            {
                Complete();
                return;
            }
                    
            switch (m_wpsState)
            {
                // Reached by WPS_DELETE_AFTER and WPS_UNKNOW; nothing is clicked, so no further
                // page load is started from here.
                default:
                    break;

                //  no Starting state

                case WEB_PAGE_STATE.WPS_START:
                    // Progress starts at 10; later branches add WfoData.Progress to this same
                    // base.
                    m_displayStatus.SetProgress(10);
 
                    // The credentials go in first and then GO is clicked; Log moves to
                    // WPS_MAIN_MENU only when it finds the button.
                    if (SetLoginData(currentDoc))
                    {
                        m_displayStatus.SetLabel("Logging ...");
                        Log(currentDoc);
                    }
                    else
                    {
                        Logger.Instance.Log(Logger.Severity.ERROR, "Could not set login and password.");
                        Complete();
                    }
                    break;

                case WEB_PAGE_STATE.WPS_MAIN_MENU:

                    // The page after login is checked for a failure text before any menu is
                    // chosen; WfoData decides whether the current table is reached from the
                    // Operations menu or from the System menu.
                    if (FindLogError(currentDoc))
                    {
                        Logger.Instance.Log(Logger.Severity.ERROR, "Login failed.");
                        Complete();
                    }
                    else
                    {
                        if (WfoData.Instance.IsOperationsMenu())
                        {
                            m_displayStatus.SetLabel("Opening Operation Menu ...");
                            GoOperationsMenu(currentDoc);
                        }
                        else
                        {
                            m_displayStatus.SetLabel("Opening System Menu ...");
                            GoSystemMenu(currentDoc);
                        }
                    }
                    break;

                case WEB_PAGE_STATE.WPS_OPERATIONS_MENU_INITIAL:
                    m_displayStatus.SetLabel("Loading Data Sources ...");
                    // The data source list is built from this page and the first source is opened;
                    // if either step fails the crawl ends.
                    if (ExtractCMs(currentDoc))
                    {
                        if (!GoCMNext(currentDoc))
                        {
                            Complete();
                        }
                    }
                    else
                    {
                        Complete();
                    }
                    break;

                case WEB_PAGE_STATE.WPS_BULK_RECORDING_INITIAL:
                    // This is the data source's address listing. WfoData computes the progress
                    // from its own counters.
                    m_displayStatus.SetProgress(10 + WfoData.Instance.Progress(true, false));
                    m_displayStatus.SetLabel("Processing Addresses for " + WfoData.Instance.CurrentCmName + " ...");

                    // On the last listing page the first record is opened. When the source has no
                    // record left, the next source is opened, and the crawl completes only when
                    // that fails too. A listing not yet on its last page gets its Next link
                    // clicked and the state stays the same, so this branch also reads the
                    // following page.
                    if (ExtractBulkRecords(currentDoc))
                    {
                        if (!GoPortNext(currentDoc))
                        {
                            if (!GoCMNext(currentDoc))
                            {
                                Complete();
                            }
                        }
                    }
                    else
                    {
                        ClickNext(currentDoc);
                    }
                    break;

                case WEB_PAGE_STATE.WPS_PORT_SIMPLE:
                    // The record popup may open in a simple view. If its goAdvanced button is
                    // there it is clicked, and GoPortAdvance sets WPS_PORT_ADVANCE. Otherwise the
                    // advanced view is already shown and is handled at once by re-entering Next.
                    if (IsPortSimple(popupDoc))
                    {
                        GoPortAdvance(popupDoc);
                    }
                    else
                    {
                        m_wpsState = WEB_PAGE_STATE.WPS_PORT_ADVANCE;
                        Next(currentDoc, popupDoc);
                    }
                    break;

                case WEB_PAGE_STATE.WPS_PORT_ADVANCE:
                    m_displayStatus.SetProgress(10 + WfoData.Instance.Progress(true, true));

                    // In GET the popup is read; in SET the wanted values are written into it
                    // through WfoData. False means the record could not be applied: it is removed
                    // from the import with a reason, counted as unchanged, and never submitted.
                    bool bSkip = !(ProcessPortData(popupDoc));
                    if (bSkip)
                    {
                        Importer.Instance.RemoveRecord(WfoData.Instance.CurrentCmName, WfoData.Instance.CurrentPort, "unrecognized data specified");
                        WfoData.Instance.RecordNotChanged();
                    }

                    // The single | evaluates both operands, which are plain reads, so the outcome
                    // is the same as with ||. GET and skipped records go on to the next record,
                    // then the next source, then completion.
                    if ((WfoData.Instance.Operation == ConfigReader.OPERATION.GET) | bSkip)
                    {
                        if (!GoPortNext(currentDoc))
                        {
                            if (!GoCMNext(currentDoc))
                            {
                                Complete();
                            }
                        }
                    }
                    else if (WfoData.Instance.Operation == ConfigReader.OPERATION.SET)
                    {
                        // If writing the values started a rule change, m_wpsState already holds a
                        // rule state and SubmitChange keeps it, so the rule branches below handle
                        // the reloaded popup instead of the listing.
                        SubmitChange(popupDoc, WEB_PAGE_STATE.WPS_BULK_RECORDING_NEXT);
                    }
                    break;

                case WEB_PAGE_STATE.WPS_BULK_RECORDING_NEXT:

                    // Reached after a submit, after OnPage moved the listing, after a delete
                    // check, or after InputError.
                    if (!GoPortNext(currentDoc))
                    {
                        if (!GoCMNext(currentDoc))
                        {
                            Complete();
                        }
                    }
                    break;

                case WEB_PAGE_STATE.WPS_USER_NEXT:

                    // Counterpart of WPS_BULK_RECORDING_NEXT for users; users have no per-source
                    // step, so running out of users completes the crawl.
                    if (!GoUserNext(currentDoc))
                    {
                        Complete();
                    }
                    break;

                case WEB_PAGE_STATE.WPS_SYSTEM_MENU_INITIAL:
                    // Users are not grouped by data source, so a single placeholder source with id
                    // 0 and a one-space name is registered. ExtractUserData tags every user with
                    // the same one-space name so that lookups in m_allPorts match.
                    WfoData.Instance.ResetCms();
                    if ((WfoData.Instance.Operation == ConfigReader.OPERATION.SET) ||
                        (WfoData.Instance.Operation == ConfigReader.OPERATION.DELETE))
                    {
                        WfoData.Instance.SetCmsInData(m_allPorts);
                    }
                    else
                    {
                        m_allPorts = new List<WfoPortData>();
                    }

                    WfoData.Instance.AddCmFromWeb(0, " ");

                    // SET and DELETE load the wanted users for the placeholder and call NextCm
                    // here; GET calls NextCm in WPS_USER_LIST instead.
                    if ((WfoData.Instance.Operation == ConfigReader.OPERATION.SET) ||
                        (WfoData.Instance.Operation == ConfigReader.OPERATION.DELETE))
                    {
                        WfoData.Instance.ExtractRecordsFromData(m_allPorts, " ");
                        WfoData.Instance.NextCm();
                    }

                    // The same page is then processed at once as the user listing.
                    m_wpsState = WEB_PAGE_STATE.WPS_USER_LIST;
                    Next(currentDoc, popupDoc); 
                    break;

                case WEB_PAGE_STATE.WPS_USER_LIST:
                    if (WfoData.Instance.Operation == ConfigReader.OPERATION.GET)
                    {
                        WfoData.Instance.NextCm();
                    }

                    // The user listing is handled like the address listing: every page is read
                    // first, then users are opened one by one.
                    m_displayStatus.SetProgress(10 + WfoData.Instance.Progress(false, false));
                    m_displayStatus.SetLabel("Processing Users ...");

                    if (ExtractUsers(currentDoc))
                    {
                        if (!GoUserNext(currentDoc))
                        {
                            Complete();
                        }
                    }
                    else
                    {
                        ClickNext(currentDoc);
                    }
                    break;

                case WEB_PAGE_STATE.WPS_USER:
                    // Works like the address popup. The validation message from SetUserData
                    // becomes the removal reason, and an empty message falls back to a generic
                    // one.
                    m_displayStatus.SetProgress(10 + WfoData.Instance.Progress(false, true));
                    string sMsg;
                    bSkip = !(ProcessUserData(popupDoc, out sMsg));
                    if (bSkip)
                    {
                        Importer.Instance.RemoveRecord(" ", WfoData.Instance.CurrentPort, string.IsNullOrEmpty(sMsg) ? "unrecognized data specified." : sMsg);
                        WfoData.Instance.RecordNotChanged();
                    }

                    if ((WfoData.Instance.Operation == ConfigReader.OPERATION.GET) | bSkip)
                    {
                        if (!GoUserNext(currentDoc))
                        {
                            Complete();
                        }
                    }
                    else if (WfoData.Instance.Operation == ConfigReader.OPERATION.SET)
                    {
                        SubmitChange(popupDoc, WEB_PAGE_STATE.WPS_USER_NEXT);
                    }
                    break;

                // Adding a rule reloads the popup with the rule's fields. Running WPS_PORT_ADVANCE
                // again lets SetPortData see the new rule type and continue from the start of the
                // form.
                case WEB_PAGE_STATE.WPS_ADD_RULE:
                    m_wpsState = WEB_PAGE_STATE.WPS_PORT_ADVANCE;
                    Next(currentDoc, popupDoc);
                    break;

                case WEB_PAGE_STATE.WPS_SELECT_RULE:
                    // After the rule type was chosen the popup reloads, and the whole form is
                    // written again.
                    m_wpsState = WEB_PAGE_STATE.WPS_PORT_ADVANCE;
                    Next(currentDoc, popupDoc);
                    break;

                case WEB_PAGE_STATE.WPS_DELETE_RULE:
                    // Deleting a rule reloads the popup, which may come back in its simple view,
                    // so it goes through WPS_PORT_SIMPLE.
                    m_wpsState = WEB_PAGE_STATE.WPS_PORT_SIMPLE;
                    Next(currentDoc, popupDoc);
                    break;

                case WEB_PAGE_STATE.WPS_DELETE_PORT:
                    // The state is set before the check, so the re-entered Next opens the next
                    // record. VerifyDeletePort only warns and marks the record unchanged if the
                    // address is still listed.
                    m_wpsState = WEB_PAGE_STATE.WPS_BULK_RECORDING_NEXT;
                    VerifyDeletePort(currentDoc);
                    Next(currentDoc, popupDoc);
                    break;

                case WEB_PAGE_STATE.WPS_DELETE_USER:
                    // Same order as the address delete: set the follow-up state, check the
                    // reloaded user listing, then continue at once.
                    m_wpsState = WEB_PAGE_STATE.WPS_USER_NEXT;
                    VerifyDeleteUser(currentDoc);
                    Next(currentDoc, popupDoc);
                    break;
            }
        }

        /// <summary>
        /// Rebuilds a popup URL from the template sUrlContext. Each query pair is kept except
        /// editmode, which takes m_connData.Operaton, and token, which takes the current page's
        /// token; the record key and ispopup=true are then appended. Example:
        /// "p.jsp?cmd=x&amp;editmode=new&amp;token=old" with Operaton "edit", key name K and Port
        /// "100" gives
        /// "p.jsp?cmd=x&amp;editmode=edit&amp;token=&lt;current&gt;&amp;K=100&amp;ispopup=true".
        /// </summary>
        public string GetPopUpURL(HtmlDocument currentDoc, string sUrlContext)
        {
            //  the wfo page brings the popup weeb page and refreshes it with raw data ( name/value pairs)
            // this raw  data will not make sense when we navigate directy to it.
            // So we are replacing the sUrlContext with current data we have.

            // prepare prefix
            const char cfSEPERATOR = '&';
            // sUrlContext must contain '?'; without it IndexOf gives -1 and Substring throws.
            int iNumPortsStart = sUrlContext.IndexOf('?');
            string sHdr = sUrlContext.Substring(0, iNumPortsStart);

            // compositt Url
            string[] strings = sUrlContext.Substring(iNumPortsStart + 1).Split(cfSEPERATOR);
            string sResult = sHdr + "?";
            foreach (string sText in strings)
            {
                if (sText.StartsWith("editmode"))
                {
                    // Pairs are matched by prefix only, so the old editmode value is dropped
                    // whatever it was.
                    sResult += "editmode=" + m_connData.Operaton + "&";
                }
                else if (sText.StartsWith("token"))
                {
                    // The empty fallback means a page without a token field puts "token=" with no
                    // value into the URL.
                    sResult += "token=" + GetToken(currentDoc, "") + "&";
                }
                else
                {
                    sResult += sText;
                    sResult += "&";
                }
            }

            //  add port/user to URL. Only thing changing
            sResult += WfoData.Instance.GetTableIdName();
            sResult += "=";
            sResult += m_connData.Port;
            sResult += "&";
            sResult += "ispopup=true";
            return sResult;
        }

        /// <summary>
        /// Clicks the first TD whose markup has actionType="REFRESH" and whose text contains
        /// REFRESH. If no such cell exists, the error is logged and the crawl is completed.
        /// </summary>
        public void ClickRefresh(HtmlDocument currentDoc)
        {
            foreach (HtmlElement elem in currentDoc.All)
            {
                if (elem.TagName.Equals("TD"))
                {
                    const string cfREFRESH = "actionType=\"REFRESH\"";
                    if (!string.IsNullOrEmpty(elem.OuterHtml) && !string.IsNullOrEmpty(elem.InnerText) &&
                        (elem.OuterHtml.IndexOf(cfREFRESH) > 0))
                    {
                        if (elem.InnerText.IndexOf("REFRESH") >= 0)
                        {
                            elem.InvokeMember("click");
                            System.Diagnostics.Trace.WriteLine("Refresh clicked");
                            return;
                        }
                    }
                }
            }

            //  if we come here, we failed
            Logger.Instance.Log(Logger.Severity.ERROR,"Could not refresh main web browser");
            Complete();
        }

        /// <summary>
        /// Looks for an error in two layouts. First comes a TD with class stdError, whose text is
        /// returned. Then comes the red alert icon, whose grandparent's text is returned as the
        /// message. Null means neither layout was found.
        /// </summary>
        public string GetError(HtmlDocument currentDoc)
        {
            foreach (HtmlElement elem in currentDoc.GetElementsByTagName("td"))
            {
                if (elem.GetAttribute("class") == "stdError")
                {
                    return elem.InnerText;
                }
            }

            foreach (HtmlElement elem in currentDoc.GetElementsByTagName("img"))
            {
                if (elem.GetAttribute("src").IndexOf("/wfo/uif/images/icons/alert_red.gif") >= 0)
                {
                    // The message is taken from two levels above the icon, which covers the icon's
                    // neighbouring text as well.
                    return elem.Parent.Parent.InnerText;
                }
            }
            return null;
        }

        /// <summary>
        /// Handles an error the site reported for the current record. The record leaves the import
        /// with the site's text as reason, leaves m_allPorts and WfoData's list, and the main page
        /// is refreshed. The state is then set so the refreshed page continues with the next
        /// record.
        /// </summary>
        public void InputError(string sError, HtmlDocument currentDoc)
        {
            //create error message
            Importer.Instance.RemoveRecord(WfoData.Instance.CurrentCmName, WfoData.Instance.CurrentPort,  ": " + sError);

            //  used for stats
            foreach (WfoPortData pData in m_allPorts)
            {
                if (pData.Port == WfoData.Instance.CurrentPort)
                {
                    m_allPorts.Remove(pData);
                    break;
                }
            }
            
            WfoData.Instance.RemovePort(WfoData.Instance.CurrentPort);
            ClickRefresh(currentDoc);
            // Set after ClickRefresh, which may already have called Complete if the refresh cell
            // was missing.
            State = WEB_PAGE_STATE.WPS_BULK_RECORDING_NEXT;
        }

        /// <summary>
        /// Public entry points to the private per-type routines. Each Set returns false as soon as
        /// one field cannot be written; each Get appends a new record read from the page to
        /// m_allPorts.
        /// </summary>
        public bool SetBulkRecording(HtmlDocument currentDoc)
        {
            return SetPortData(currentDoc);
        }

        public void GetBulkRecording(HtmlDocument currentDoc)
        {
            ExtractPortData(currentDoc);
        }


        public bool SetMeeting(HtmlDocument currentDoc)
        {
            return SetMeetingData(currentDoc);
        }

        public void GetMeeting(HtmlDocument currentDoc)
        {
            ExtractMeetingData(currentDoc);
        }

        public bool SetOnDemand(HtmlDocument currentDoc)
        {
            return SetOnDemandData(currentDoc);
        }

        public void GetOnDemand(HtmlDocument currentDoc)
        {
            ExtractOnDemandData(currentDoc);
        }

        public bool SetUser(HtmlDocument currentDoc, out string sMsg)
        {
            return SetUserData(currentDoc, out sMsg);
        }

        public void GetUser(HtmlDocument currentDoc)
        {
            ExtractUserData(currentDoc);
        }

        /// <summary>
        /// When a previous table is recorded and either it or the current table is "wfo user", the
        /// crawl starts at WPS_MAIN_MENU, where WfoData picks the menu. Otherwise it starts at
        /// WPS_OPERATIONS_MENU_INITIAL, which reads the data source list from the page shown. An
        /// empty PrevTable always leads to the operations state.
        /// </summary>
        public void SetStartPage()
        {
            if (!string.IsNullOrEmpty(WfoData.Instance.PrevTable))
            {
                if ((WfoData.Instance.PrevTable == "wfo user") || (WfoData.Instance.CurrentTable == "wfo user"))
                {
                    State = WEB_PAGE_STATE.WPS_MAIN_MENU;
                    return;
                }
            }
            State = WEB_PAGE_STATE.WPS_OPERATIONS_MENU_INITIAL;
        }

        /// <summary>
        /// Writes the credentials into the fields named username and plaint. Any exception while
        /// looking up or writing them becomes false, so Next logs the failure and stops.
        /// </summary>
        bool SetLoginData(HtmlDocument currentDoc)
        {
            Logger.Instance.Log(Logger.Severity.Trace, "Setting login and password");
            try
                { 
                currentDoc.All["username"].SetAttribute("value", WfoData.Instance.Login);
                currentDoc.All["plaint"].SetAttribute("value", WfoData.Instance.Password);
                }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Clicks the DIV whose markup contains class=loginGo and whose text starts with GO, then
        /// expects the main menu. Without that button the crawl ends.
        /// </summary>
        void Log(HtmlDocument currentDoc)
        {
            foreach (HtmlElement elem in currentDoc.All)
            {
                if (elem.TagName.Equals("DIV"))
                {
                    if (!string.IsNullOrEmpty(elem.OuterHtml) && !string.IsNullOrEmpty(elem.InnerText) &&
                        (elem.OuterHtml.IndexOf("class=loginGo") > 0) && (elem.InnerText.IndexOf("GO") == 0))
                    {
                        elem.InvokeMember("click");
                        m_wpsState = WEB_PAGE_STATE.WPS_MAIN_MENU;
                        System.Diagnostics.Trace.WriteLine("Log clicked");
                        return;
                    }
                }
            }

            Logger.Instance.Log(Logger.Severity.ERROR, "Could not click GO button");
            Complete();
        }

        /// <summary>
        /// Scans the text of every element, so the failure message is found whatever tag holds it;
        /// the text must contain "Login Failure" after its first character.
        /// </summary>
        bool FindLogError(HtmlDocument currentDoc)
        {
            foreach (HtmlElement elem in currentDoc.All)
            {
                if  (!string.IsNullOrEmpty(elem.InnerText))
                { 
                    if (elem.InnerText.IndexOf("Login Failure") > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// Menu entries are TDs with inline script. OuterHtml up to the start of InnerHtml is the
        /// TD's own opening tag, so only its attributes are searched and not the script of nested
        /// elements. IndexOf(...) &gt; 0 works because that tag text starts with '&lt;'. The same
        /// opening-tag technique is used by most click helpers below.
        /// </summary>
        void GoOperationsMenu(HtmlDocument currentDoc)
        {
            foreach (HtmlElement elem in currentDoc.All)
            {
                if (elem.TagName.Equals("TD"))
                {
                    if (!string.IsNullOrEmpty(elem.InnerHtml) && !string.IsNullOrEmpty(elem.OuterHtml))
                    {
                        int iPos = elem.OuterHtml.IndexOf(elem.InnerHtml);
                        if (elem.OuterHtml.Substring(0, iPos).IndexOf("document.navform.cmd.value='iojobs';") > 0)
                        {
                            elem.InvokeMember("click");
                            System.Diagnostics.Trace.WriteLine("Operations Menu clicked");
                            m_wpsState = WEB_PAGE_STATE.WPS_OPERATIONS_MENU_INITIAL;
                            return;
                        }
                    }
                }
            }
            Logger.Instance.Log(Logger.Severity.ERROR, "Could not navigate to Operations menu.");
            Complete();
        }

        /// <summary>
        /// Same search as GoOperationsMenu, using the users command, leading to
        /// WPS_SYSTEM_MENU_INITIAL.
        /// </summary>
        void GoSystemMenu(HtmlDocument currentDoc)
        {
            foreach (HtmlElement elem in currentDoc.All)
            {
                if (elem.TagName.Equals("TD"))
                {
                    if (!string.IsNullOrEmpty(elem.InnerHtml) && !string.IsNullOrEmpty(elem.OuterHtml))
                    {
                        int iPos = elem.OuterHtml.IndexOf(elem.InnerHtml);
                        if (elem.OuterHtml.Substring(0, iPos).IndexOf("document.navform.cmd.value='users';") > 0)
                        {
                            elem.InvokeMember("click");
                            System.Diagnostics.Trace.WriteLine("System Menu clicked");
                            m_wpsState = WEB_PAGE_STATE.WPS_SYSTEM_MENU_INITIAL;
                            return;
                        }
                    }
                }
            }
            Logger.Instance.Log(Logger.Severity.ERROR, "Could not navigate to System menu.");
            Complete();
        }

        /// <summary>
        /// Maps the label text of a selected option or radio button, as the Extract helpers return
        /// it, to the short record values. An empty reading, which the radio and list readers
        /// return when nothing is selected, becomes Default. There is no fallback here, so any
        /// other text raises KeyNotFoundException.
        /// </summary>
        string ConvertWfoToPvnValues(string sOriginal)
        {
            Dictionary<string, string> dOriginal = new Dictionary<string, string>();
            dOriginal.Add("As specified for this recording mode as a whole", "Default");
            dOriginal.Add("No", "No");
            dOriginal.Add("Yes", "Yes");
            dOriginal.Add("If recording is to be saved", "If to be saved");
            dOriginal.Add("", "Default");

            return dOriginal[sOriginal];
        }

        /// <summary>
        /// Turns a language name from a record into the value of the language list's option. An
        /// empty name selects english, and an unknown name is passed through unchanged. Example:
        /// "French" gives "french", while "french" is not a key and passes through as the same
        /// text.
        /// </summary>
        string ConvertPvnToWfoLanguage(string sOriginal)
        {
            Dictionary<string, string> dOriginal = new Dictionary<string, string>();
            dOriginal.Add("Chinese (Mandarin)", "chinese_mandarin");
            dOriginal.Add("Chinese (Cantonese)", "chinese_cantonese");
            dOriginal.Add("Dutch", "dutch");
            dOriginal.Add("French", "french");
            dOriginal.Add("English", "english");
            dOriginal.Add("German", "german");
            dOriginal.Add("Italian", "italian");
            dOriginal.Add("Japanese", "japanese");
            dOriginal.Add("Korean", "korean");
            dOriginal.Add("Brazilian Portuguese", "portuguesebr");
            dOriginal.Add("Customer Defined Prompts", "custom");
            dOriginal.Add("Spanish", "spanish");
            dOriginal.Add("", "english");

            try
            {
                return dOriginal[sOriginal];
            }
            catch (Exception)
            {
                return sOriginal;
            }
        }

        /// <summary>
        /// Goes the opposite way to ConvertWfoToPvnValues, but toward value attributes rather than
        /// labels, because SetValueToList and SetValueToRadioButtons match on value. Example: "If
        /// to be saved" gives "afterretain" and "" gives "nooverride"; unknown text passes through.
        /// </summary>
        string ConvertPvnToWfoValues(string sOriginal)
        {
            Dictionary<string, string> dOriginal = new Dictionary<string, string>();
            dOriginal.Add("Default", "nooverride");
            dOriginal.Add("No", "false");
            dOriginal.Add("Yes", "true");
            dOriginal.Add("If to be saved", "afterretain");
            dOriginal.Add("", "nooverride");
            try
            {
                return dOriginal[sOriginal];
            }
            catch (Exception)
            {
                return sOriginal;
            }
        }

        /// <summary>
        /// Builds WfoData's list of data sources for the current table from the operations page. In
        /// SET and DELETE the sources named in m_allPorts are registered first; in GET the record
        /// list starts over. Returns false after logging when the page lists no source of this
        /// table; otherwise VerifyCms is called and the result is true.
        /// </summary>
        bool ExtractCMs(HtmlDocument currentDoc)
        {
            WfoData.Instance.ResetCms();
            if ((WfoData.Instance.Operation == ConfigReader.OPERATION.SET)  ||
                (WfoData.Instance.Operation == ConfigReader.OPERATION.DELETE))
            {
                WfoData.Instance.SetCmsInData(m_allPorts);
            }
            else if (WfoData.Instance.Operation == ConfigReader.OPERATION.GET) 
            {
                m_allPorts = new List<WfoPortData>();
            }

            ExtractCmsFromWeb(currentDoc);
            if (WfoData.Instance.CmsOnWebCount == 0)
            {
                Logger.Instance.Log(Logger.Severity.ERROR, "No Data Sources getting provisioned found.");
                return false;
            }
            else
            {
                WfoData.Instance.VerifyCms();
            }
            return true;
        }

        /// <summary>
        /// A data source entry is a TD whose opening tag runs the recmode command with the current
        /// table's pool id and a switch id. Entries whose text does not contain the table
        /// description are skipped.
        /// </summary>
        void ExtractCmsFromWeb(HtmlDocument currentDoc)
        {
            foreach (HtmlElement elem in currentDoc.All)
            {
                if (elem.TagName.Equals("TD"))
                {
                    if (!string.IsNullOrEmpty(elem.InnerText) && !string.IsNullOrEmpty(elem.OuterHtml) && !string.IsNullOrEmpty(elem.InnerHtml))
                    {
                        int iPos = elem.OuterHtml.IndexOf(elem.InnerHtml);
                        string sTemp = elem.OuterHtml.Substring(0, iPos);
                        if (sTemp.IndexOf("document.navform.cmd.value='recmode';") > 0)
                        {
                            if (sTemp.IndexOf("document.navform.pool.value='" + WfoData.Instance.GetTableId() + "';") > 0)
                            {
                                if (sTemp.IndexOf("document.navform.switchid.value='") > 0)
                                {
                                    int iPos1 = sTemp.IndexOf("document.navform.switchid.value='");
                                    const string cfRPASS = "document.navform.switchid.value='";
                                    // The closing-quote search starts one character past the
                                    // opening quote, so "switchid.value='7';" gives "7"; the id
                                    // must parse as an int or int.Parse throws.
                                    int iPos2 = sTemp.IndexOf("'", iPos1 + cfRPASS.Length + 1);
                                    string sSwitchId = sTemp.Substring(iPos1 + cfRPASS.Length, iPos2 - iPos1 - cfRPASS.Length);
                                    int iPos3 = elem.InnerText.IndexOf(WfoData.Instance.GetTableDescription());
                                    if (iPos3 >= 0)
                                    {
                                        // The name is the text before the description; with
                                        // description D, text "North D" gives "North " with its
                                        // trailing space.
                                        string sCM = elem.InnerText.Substring(0, iPos3);
                                        WfoData.Instance.AddCmFromWeb(int.Parse(sSwitchId), sCM);
                                    } 
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves WfoData to the next data source and clicks its entry on the page. Returns false
        /// when no source is left or its entry is missing. True means a page load is pending and
        /// will be handled in WPS_BULK_RECORDING_INITIAL. In SET and DELETE the wanted records for
        /// that source are loaded into WfoData before the click.
        /// </summary>
        bool GoCMNext(HtmlDocument currentDoc)
        {
            WfoData.Instance.ResetWebPage();
            if (!WfoData.Instance.NextCm())
            {
                return false;
            }

            int iSwitchId = WfoData.Instance.CurrentCmId;
            string sCmName = WfoData.Instance.CurrentCmName;

            if ((WfoData.Instance.Operation == ConfigReader.OPERATION.SET) ||
                (WfoData.Instance.Operation == ConfigReader.OPERATION.DELETE))
            {
                WfoData.Instance.ExtractRecordsFromData(m_allPorts, sCmName);
            }

            foreach (HtmlElement elem in currentDoc.All)
            {
                if (elem.TagName.Equals("TD"))
                {
                    if (!string.IsNullOrEmpty(elem.InnerText) 
                    &&  !string.IsNullOrEmpty(elem.OuterHtml) 
                    &&  !string.IsNullOrEmpty(elem.InnerHtml))
                    {
                        int iPos = elem.OuterHtml.IndexOf(elem.InnerHtml);
                        string sTemp = elem.OuterHtml.Substring(0, iPos);
                        if (sTemp.IndexOf("document.navform.cmd.value='recmode';") > 0)
                        {
                            if (sTemp.IndexOf("document.navform.pool.value='" + WfoData.Instance.GetTableId() + "';") > 0)
                            {
                                // The closing quote is part of the pattern, so id 7 does not match
                                // an entry with id 70.
                                if (sTemp.IndexOf("document.navform.switchid.value='" + iSwitchId.ToString() + "'") > 0)
                                {
                                
                                    // Stored before the click, so records extracted from this
                                    // source's popups carry its name.
                                    m_connData.CM = sCmName;
                                    elem.InvokeMember("click");
                                    System.Diagnostics.Trace.WriteLine("Data Source clicked");
                                    m_wpsState = WEB_PAGE_STATE.WPS_BULK_RECORDING_INITIAL;
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            Logger.Instance.Log(Logger.Severity.ERROR, "Could not navigate to Data Source " + sCmName + " web page.");
            return false;
        }

        /// <summary>
        /// Reads the record keys on the current listing page into WfoData and tells it whether this
        /// was the last page. The result lets Next choose between opening records and clicking
        /// Next.
        /// </summary>
        bool ExtractBulkRecords(HtmlDocument currentDoc)
        {
            WfoData.Instance.ResetCmPorts();
            ExtractBulkRecordsFromWeb(currentDoc);
            
            bool bIsLastPage = IsLastPage(currentDoc);
            WfoData.Instance.SetCmPorts(bIsLastPage);
            return bIsLastPage;
        }

        /// <summary>
        /// Same flow as ExtractBulkRecords, reading the user checkboxes.
        /// </summary>
        bool ExtractUsers(HtmlDocument currentDoc)
        {
            WfoData.Instance.ResetCmPorts();
            ExtractUsersFromWeb(currentDoc);

            bool bIsLastPage = IsLastPage(currentDoc);
            WfoData.Instance.SetCmPorts(bIsLastPage);
            return bIsLastPage;
        }

        /// <summary>
        /// Finds the wanted record for WfoData's current data source and record name by a linear
        /// search, or returns null. The Set*Data callers use the result without a check, so a
        /// matching record must exist.
        /// </summary>
        private WfoPortData GetCurrentPortData
        {
            get
            {
                string sCm = WfoData.Instance.CurrentCmName;
                string sPort = WfoData.Instance.CurrentPort;
                foreach (WfoPortData pData in m_allPorts)
                {
                    if ((pData.CM == sCm) && (pData.Port == sPort))
                    {
                        return pData;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Each listing row has a checkbox whose value is the record key. The key is the text
        /// between "value=" and " name=", so &lt;INPUT type=checkbox value=100-199 name=sel&gt;
        /// yields "100-199". The markup must put value before name without quotes; otherwise the
        /// length goes negative and Substring throws.
        /// </summary>
        void ExtractBulkRecordsFromWeb(HtmlDocument currentDoc)
        {
            foreach (HtmlElement elem in currentDoc.All)
            {
                if (elem.TagName.Equals("INPUT"))
                {
                    if (!string.IsNullOrEmpty(elem.OuterHtml) && (elem.OuterHtml.IndexOf("type=checkbox") > 0))
                    {
                        int iPosStart = elem.OuterHtml.IndexOf("value=");
                        int iPosEnd = elem.OuterHtml.IndexOf(" name=");
                        const string cfRADDVALUE = "value=";
                        string sAddress = elem.OuterHtml.Substring(iPosStart + cfRADDVALUE.Length,
                            (iPosEnd - iPosStart) - cfRADDVALUE.Length);
                        WfoData.Instance.AddPortFromWeb("Address", sAddress);
                    }
                }
            }
        }

        /// <summary>
        /// Same extraction for user rows, stored under the kind "User" instead of "Address".
        /// </summary>
        void ExtractUsersFromWeb(HtmlDocument currentDoc)
        {
            foreach (HtmlElement elem in currentDoc.All)
            {
                if (elem.TagName.Equals("INPUT"))
                {
                    if (!string.IsNullOrEmpty(elem.OuterHtml) && (elem.OuterHtml.IndexOf("type=checkbox") > 0))
                    {
                        int iPosStart = elem.OuterHtml.IndexOf("value=");
                        int iPosEnd = elem.OuterHtml.IndexOf(" name", iPosStart);   // not " name="; because sometimes it is " name ="
                        const string cfRADDVALUE = "value=";
                        string sAddress = elem.OuterHtml.Substring(iPosStart + cfRADDVALUE.Length,
                            (iPosEnd - iPosStart) - cfRADDVALUE.Length);
                        WfoData.Instance.AddPortFromWeb("User", sAddress);
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the listing reloaded by the delete URL. If the current address still has a
        /// checkbox, the delete did not take effect: a warning is logged and the record is marked
        /// unchanged. If the address is gone, nothing is logged.
        /// </summary>
        void VerifyDeletePort(HtmlDocument currentDoc)
        {
            foreach (HtmlElement elem in currentDoc.All)
            {
                if (elem.TagName.Equals("INPUT"))
                {
                    if (!string.IsNullOrEmpty(elem.OuterHtml) && (elem.OuterHtml.IndexOf("type=checkbox") > 0))
                    {
                        int iPosStart = elem.OuterHtml.IndexOf("value=");
                        int iPosEnd = elem.OuterHtml.IndexOf(" name=");
                        const string cfRADDVALUE = "value=";
                        string sAddress = elem.OuterHtml.Substring(iPosStart + cfRADDVALUE.Length,
                            (iPosEnd - iPosStart) - cfRADDVALUE.Length);
                        if (sAddress == WfoData.Instance.CurrentPort)
                        {
                            Logger.Instance.Log(Logger.Severity.WARNING, "Address " + WfoData.Instance.CurrentPort + " could not be deleted.");
                            WfoData.Instance.RecordNotChanged();
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// User counterpart of VerifyDeletePort, using the looser " name" search of
        /// ExtractUsersFromWeb.
        /// </summary>
        void VerifyDeleteUser(HtmlDocument currentDoc)
        {
            foreach (HtmlElement elem in currentDoc.All)
            {
                if (elem.TagName.Equals("INPUT"))
                {
                    if (!string.IsNullOrEmpty(elem.OuterHtml) && (elem.OuterHtml.IndexOf("type=checkbox") > 0))
                    {
                        int iPosStart = elem.OuterHtml.IndexOf("value=");
                        int iPosEnd = elem.OuterHtml.IndexOf(" name", iPosStart);  // not " name="; because sometimes it is " name ="
                        const string cfRADDVALUE = "value=";
                        string sAddress = elem.OuterHtml.Substring(iPosStart + cfRADDVALUE.Length,
                            (iPosEnd - iPosStart) - cfRADDVALUE.Length);
                        if (sAddress == WfoData.Instance.CurrentPort)
                        {
                            Logger.Instance.Log(Logger.Severity.WARNING, "User " + WfoData.Instance.CurrentPort + " could not be deleted.");
                            WfoData.Instance.RecordNotChanged();
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the next record of the current data source. True means an action was started whose
        /// page load Next will handle. False means the source has no more records or opening
        /// failed, and Next then tries the next data source.
        /// </summary>
        bool GoPortNext(HtmlDocument currentDoc)
        {

            //  check if web page still correctly on the page, else go to the page
            if (WfoData.Instance.Operation != ConfigReader.OPERATION.DELETE)
            {
                // Outside DELETE the listing is first moved to the page WfoData gives for the
                // coming record, 0 meaning no move. If OnPage had to click a page link, true is
                // returned at once and the record is opened only after that page loads in
                // WPS_BULK_RECORDING_NEXT.
                int iPage = WfoData.Instance.NextPortPage();
                if (!OnPage(currentDoc, iPage, WEB_PAGE_STATE.WPS_BULK_RECORDING_NEXT))
                {
                    return true;
                }
            }

            // NextPort moves WfoData's cursor to the next record; false means the records are used
            // up.
            if (!WfoData.Instance.NextPort())
            {   
                return false;
            }

            string sPort = WfoData.Instance.CurrentPort;
            bool bOk = false;

            // DELETE acts only on records that exist on the site. GET opens every listed record.
            // SET edits a record that exists and adds one that does not.
            if (WfoData.Instance.Operation == ConfigReader.OPERATION.DELETE)
            {
                if (WfoData.Instance.CurrentPortExists)
                {
                    bOk = DeletePort(currentDoc, sPort);
                    Logger.Instance.Log(bOk ? Logger.Severity.Trace : Logger.Severity.ERROR,
                            bOk ? "Deleting address " + WfoData.Instance.CurrentPort : "Could not delete address " + WfoData.Instance.CurrentPort);
                    if (bOk)
                    {
                        WfoData.Instance.RecordChanged();
                    }
                }
                else
                {
                    Logger.Instance.Log(Logger.Severity.WARNING, "Address " + WfoData.Instance.CurrentPort + " does not exist.");
                    // A missing record is skipped by recursion, one level per missing record,
                    // until an existing record or the end of the list is reached.
                    return GoPortNext(currentDoc);
                }
            }
            else if ( (WfoData.Instance.Operation == ConfigReader.OPERATION.GET) ||
                      WfoData.Instance.CurrentPortExists)
            {
                bOk = EditPort(currentDoc, sPort);
                Logger.Instance.Log(bOk ? Logger.Severity.Trace : Logger.Severity.ERROR,
                         bOk ? "Displaying data for " + WfoData.Instance.CurrentPort : "Could not display data for " + WfoData.Instance.CurrentPort);
                if ((WfoData.Instance.Operation == ConfigReader.OPERATION.SET) & bOk)
                {
                    WfoData.Instance.RecordChanged();
                }
            }
            else
            {
                bOk = AddPort(currentDoc);
                Logger.Instance.Log(bOk ? Logger.Severity.Trace : Logger.Severity.ERROR,
                         bOk ? "Adding new address " + WfoData.Instance.CurrentPort : "Could not add new address " + WfoData.Instance.CurrentPort);
                if (bOk)
                {
                    WfoData.Instance.RecordAdded();
                }
            }

            // A successful open in GET or SET leads to the popup, which may first show its simple
            // view. DELETE has already set WPS_DELETE_PORT in DeletePort.
            if (bOk && (WfoData.Instance.Operation != ConfigReader.OPERATION.DELETE))
            {
                m_wpsState = WEB_PAGE_STATE.WPS_PORT_SIMPLE;
            }
            return bOk;
        }

        /// <summary>
        /// User counterpart of GoPortNext: it uses the user listing's page links and moves to
        /// WPS_USER after a successful edit or add.
        /// </summary>
        bool GoUserNext(HtmlDocument currentDoc)
        {
            //  check if web page still correctly on the page, else go to the page
            if (WfoData.Instance.Operation != ConfigReader.OPERATION.DELETE)
            {
                int iPage = WfoData.Instance.NextPortPage();
                if (!OnPage(currentDoc, iPage, WEB_PAGE_STATE.WPS_USER_NEXT))
                {
                    return true;
                }
            }

            if (!WfoData.Instance.NextPort())
            {
                return false;
            }

            string sPort = WfoData.Instance.CurrentPort;
            bool bOk = false;

            if (WfoData.Instance.Operation == ConfigReader.OPERATION.DELETE)
            {
                if (WfoData.Instance.CurrentPortExists)
                {
                    bOk = DeleteUser(currentDoc, sPort);
                    Logger.Instance.Log(bOk ? Logger.Severity.Trace : Logger.Severity.ERROR,
                            bOk ? "Deleting user " + WfoData.Instance.CurrentPort : "Could not delete user " + WfoData.Instance.CurrentPort);
                    if (bOk)
                    {
                        WfoData.Instance.RecordChanged();
                    }
                }
                else
                {
                    Logger.Instance.Log(Logger.Severity.WARNING, "User " + WfoData.Instance.CurrentPort + " does not exist.");
                    return GoUserNext(currentDoc);
                }
            }
            else if ((WfoData.Instance.Operation == ConfigReader.OPERATION.GET) ||
                      WfoData.Instance.CurrentPortExists)
            {
                bOk = EditUser(currentDoc, sPort);
                Logger.Instance.Log(bOk ? Logger.Severity.Trace : Logger.Severity.ERROR,
                         bOk ? "Displaying data for " + WfoData.Instance.CurrentPort : "Could not display data for " + WfoData.Instance.CurrentPort);
                if ((WfoData.Instance.Operation == ConfigReader.OPERATION.SET) & bOk)
                {
                    WfoData.Instance.RecordChanged();
                }
            }
            else
            {
                bOk = AddUser(currentDoc);
                Logger.Instance.Log(bOk ? Logger.Severity.Trace : Logger.Severity.ERROR,
                         bOk ? "Adding new user " + WfoData.Instance.CurrentPort : "Could not add new user " + WfoData.Instance.CurrentPort);
                if (bOk)
                {
                    WfoData.Instance.RecordAdded();
                }
            }

            if (bOk && (WfoData.Instance.Operation != ConfigReader.OPERATION.DELETE))
            {
                m_wpsState = WEB_PAGE_STATE.WPS_USER;
            }

            return bOk;
        }

        /// <summary>
        /// Returns the text after sSearch up to the next '&amp;'. Example:
        /// "...?cmd=recmode&amp;switchid=5&amp;token=t" with "switchid=" gives "5". sSearch must
        /// occur and be followed by '&amp;'; otherwise Substring gets a negative index or length
        /// and throws.
        /// </summary>
        string GetFromUrl(string sUrl, string sSearch)
        {
            int iPos = sUrl.IndexOf(sSearch);
            int iPos1 = sUrl.IndexOf("&", iPos);
            return sUrl.Substring(iPos + sSearch.Length, iPos1 - iPos - sSearch.Length);
        }

        /// <summary>
        /// // Get Value of a '*='
        /// </summary>
        string GetFromDocText(string sUrl, string sSearch)
        {
            // Like GetFromUrl, but the value ends at the next double quote, for values inside an
            // attribute of page source. Example: text containing recmode&pool=3" with
            // "recmode&pool=" gives "3".
            int iPos = sUrl.IndexOf(sSearch);
            int iPos1 = sUrl.IndexOf("\"", iPos);
            return sUrl.Substring(iPos + sSearch.Length, iPos1 - iPos - sSearch.Length);
        }

        /// <summary>
        /// Deletes a record by navigating the main browser to a URL with editmode=delete instead of
        /// clicking. The pool comes from the main document's source text, the switch id from the
        /// current URL and the token from the page's token field. The result has the form
        /// base?selected=&lt;port&gt;&amp;cmd=recmode&amp;pool=&lt;pool&gt;&amp;switchid=&lt;id&gt;&amp;editmode=delete&amp;token=&lt;t&gt;&amp;page=&amp;col=&amp;dir=.
        /// </summary>
        bool DeletePort(HtmlDocument currentDoc, string sPort)
        {
            // get all the data we need from web page in order to delete
            string sPool = GetFromDocText(m_displayStatus.GetMainDocText(), "recmode&pool=");
            string sSwitchId = GetFromUrl(currentDoc.Url.ToString(), "switchid=");
            string sToken = ExtractValueFromName(currentDoc, "token");

            //clean main part of URL
            string sUrl = currentDoc.Url.AbsoluteUri;
            // Everything from '?' on is dropped; a URL without a query is used whole.
            int iPos = currentDoc.Url.AbsoluteUri.IndexOf('?');
            if (iPos > 0)
            {
                sUrl = currentDoc.Url.AbsoluteUri.Substring(0, iPos); 
            }

            // compositt URL
            sUrl += "?selected=";
            sUrl += sPort;
            sUrl += "&cmd=recmode&pool=";
            sUrl += sPool;
            sUrl += "&switchid=";
            sUrl += sSwitchId;
            sUrl += "&editmode=delete&token=";
            sUrl += sToken;
            sUrl += "&page=";
            sUrl += "&col=";
            sUrl += "&dir=";

            // The state is set before navigating, so the reload is handled by WPS_DELETE_PORT. The
            // method always returns true; VerifyDeletePort checks the outcome after the reload.
            m_wpsState = WEB_PAGE_STATE.WPS_DELETE_PORT;
            m_displayStatus.NavigateMain(sUrl);
            return true;
        }

        /// <summary>
        /// Same approach for users, which needs only the token; the user goes in the selected
        /// parameter at the end of the URL.
        /// </summary>
        bool DeleteUser(HtmlDocument currentDoc, string sPort)
        {
            // get all the data we need from web page in order to delete
            string sToken = ExtractValueFromName(currentDoc, "token");

            //clean main part of URL
            string sUrl = currentDoc.Url.AbsoluteUri;
            int iPos = currentDoc.Url.AbsoluteUri.IndexOf('?');
            if (iPos > 0)
            {
                sUrl = currentDoc.Url.AbsoluteUri.Substring(0, iPos);
            }

            // compositt URL
            sUrl += "?cmd=users&editmode=delete&token=";
            sUrl += sToken;
            sUrl += "&page=";
            sUrl += "&col=";
            sUrl += "&dir=";
            sUrl += "&selected=";
            sUrl += sPort;

            m_wpsState = WEB_PAGE_STATE.WPS_DELETE_USER;
            m_displayStatus.NavigateMain(sUrl);
            return true;
        }

        /// <summary>
        /// Clicks the address's edit link, found by its oldname parameter in the link's own opening
        /// tag, after recording in m_connData that the popup is for editing this address. False
        /// when no link matches, for example when the address is not on the listing page shown.
        /// </summary>
        bool EditPort(HtmlDocument currentDoc, string sPort)
        {
            foreach (HtmlElement elem in currentDoc.All)
            {
                if (elem.TagName.Equals("A"))
                {
                    if (!string.IsNullOrEmpty(elem.OuterHtml) && !string.IsNullOrEmpty(elem.InnerHtml))
                    {
                        int iPos = elem.OuterHtml.IndexOf(elem.InnerHtml);
                        // The address must end where the link's value does (a quote or the next
                        // parameter), so address "100" does not match a link for "1000" or "100-199".
                        if (Regex.IsMatch(elem.OuterHtml.Substring(0, iPos), "oldname=" + Regex.Escape(sPort) + "['\"&]"))
                        {
                            // Operaton and Port are read by GetPopUpURL and by the Extract*Data
                            // methods once the popup has loaded.
                            m_connData.Operaton = "edit";
                            m_connData.Port = sPort;
                            System.Diagnostics.Trace.WriteLine("Edit clicked " + sPort);
                            elem.InvokeMember("click");
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Like EditPort, but matches name=&lt;user&gt;' in the link tag. The closing quote keeps
        /// "bob" from matching a link for "bobby", and the name is matched as literal text.
        /// </summary>
        bool EditUser(HtmlDocument currentDoc, string sUser)
        {
            foreach (HtmlElement elem in currentDoc.All)
            {
                if (elem.TagName.Equals("A"))
                {
                    if (!string.IsNullOrEmpty(elem.OuterHtml) && !string.IsNullOrEmpty(elem.InnerHtml))
                    {
                        int iPos = elem.OuterHtml.IndexOf(elem.InnerHtml);
                        if (elem.OuterHtml.Substring(0, iPos).IndexOf("name=" + sUser + "'") > 0)
                        {
                            m_connData.Operaton = "edit";
                            m_connData.Port = sUser;
                            System.Diagnostics.Trace.WriteLine("Edit clicked " + sUser);
                            elem.InvokeMember("click");
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Clicks the Add button, a TABLE whose opening tag contains editmode=new. Port is cleared
        /// because the new record has no key on the site yet, so GetPopUpURL appends an empty key
        /// value.
        /// </summary>
        bool AddPort(HtmlDocument currentDoc)
        {
            foreach (HtmlElement elem in currentDoc.All)
            {
                if (elem.TagName.Equals("TABLE"))
                {
                    if (!string.IsNullOrEmpty(elem.OuterHtml) && !string.IsNullOrEmpty(elem.InnerHtml))
                    {
                        int iPos = elem.OuterHtml.IndexOf(elem.InnerHtml);
                        if (elem.OuterHtml.Substring(0, iPos).IndexOf("editmode=new") > 0)
                        {
                            m_connData.Operaton = "new";
                            m_connData.Port = "";
                            elem.InvokeMember("click");
                            System.Diagnostics.Trace.WriteLine("Add clicked");
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Same search and effect as AddPort, run against the user listing.
        /// </summary>
        bool AddUser(HtmlDocument currentDoc)
        {
            foreach (HtmlElement elem in currentDoc.All)
            {
                if (elem.TagName.Equals("TABLE"))
                {
                    if (!string.IsNullOrEmpty(elem.OuterHtml) && !string.IsNullOrEmpty(elem.InnerHtml))
                    {
                        int iPos = elem.OuterHtml.IndexOf(elem.InnerHtml);
                        if (elem.OuterHtml.Substring(0, iPos).IndexOf("editmode=new") > 0)
                        {
                            m_connData.Operaton = "new";
                            m_connData.Port = "";
                            elem.InvokeMember("click");
                            System.Diagnostics.Trace.WriteLine("Add clicked");
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Clicks the popup's goAdvanced button and moves to WPS_PORT_ADVANCE. If the button is
        /// absent, only an error is logged and the state stays the same.
        /// </summary>
        void GoPortAdvance(HtmlDocument currentDoc)
        {
            foreach (HtmlElement elem in currentDoc.All)
            {
                if (elem.TagName.Equals("TABLE"))
                {
                    if (!string.IsNullOrEmpty(elem.OuterHtml) && !string.IsNullOrEmpty(elem.InnerHtml))
                    {
                        int iPos = elem.OuterHtml.IndexOf(elem.InnerHtml);
                        if (elem.OuterHtml.Substring(0, iPos).IndexOf("onclick=javascript:goAdvanced()") > 0)
                        {
                            elem.InvokeMember("click");
                            System.Diagnostics.Trace.WriteLine("Advanced clicked");
                            m_wpsState = WEB_PAGE_STATE.WPS_PORT_ADVANCE;
                            return;
                        }
                    }
                }
            }
            Logger.Instance.Log(Logger.Severity.ERROR, "Could not display advance web page for " + WfoData.Instance.CurrentPort);
        }

        /// <summary>
        /// Clicks the popup's submit button, found by the table-specific onclick command from
        /// WfoData, and sets the state for the next page load. If the button is missing, an error
        /// is logged and the state stays as it is.
        /// </summary>
        void SubmitChange(HtmlDocument currentDoc, WEB_PAGE_STATE wpState)
        {
            // This check must come first: a rule step has already set its state for its own
            // reload, and overwriting it with wpState would make that reload be read as a listing
            // page.
            if ((m_wpsState == WEB_PAGE_STATE.WPS_ADD_RULE) ||
                (m_wpsState == WEB_PAGE_STATE.WPS_SELECT_RULE) ||
                (m_wpsState == WEB_PAGE_STATE.WPS_DELETE_RULE))
            {
                // no submit needed for rule (submit was triggered when rule was added/seledcted)
                return;
            }

            foreach (HtmlElement elem in currentDoc.All)
            {
                if (elem.TagName.Equals("TABLE"))
                {
                    if (!string.IsNullOrEmpty(elem.OuterHtml) && !string.IsNullOrEmpty(elem.InnerHtml))
                    {
                        int iPos = elem.OuterHtml.IndexOf(elem.InnerHtml);
                        if (elem.OuterHtml.Substring(0, iPos).IndexOf("onclick=" + WfoData.Instance.GetTableSubmitCommand()) > 0)
                        {
                            elem.InvokeMember("click");
                            System.Diagnostics.Trace.WriteLine("Submit clicked");
                            m_wpsState = wpState;
                            return;
                        }
                    }
                }
            }
            Logger.Instance.Log(Logger.Severity.ERROR, "Could not submit data for " + WfoData.Instance.CurrentPort);
        }

        /// <summary>
        /// True when the popup has the goAdvanced button, which WPS_PORT_SIMPLE then clicks; it
        /// uses the same search as GoPortAdvance without the click.
        /// </summary>
        bool IsPortSimple(HtmlDocument currentDoc)
        {
            foreach (HtmlElement elem in currentDoc.All)
            {
                if (elem.TagName.Equals("TABLE"))
                {
                    if (!string.IsNullOrEmpty(elem.OuterHtml) && !string.IsNullOrEmpty(elem.InnerHtml))
                    {
                        int iPos = elem.OuterHtml.IndexOf(elem.InnerHtml);
                        if (elem.OuterHtml.Substring(0, iPos).IndexOf("onclick=javascript:goAdvanced()") > 0)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// In GET the popup is read through WfoData and the result is always true. In SET the
        /// result of SetTableData decides whether the record is kept. The validation message is
        /// dropped here, so a skipped address gets a generic reason in Next.
        /// </summary>
        bool ProcessPortData(HtmlDocument currentDoc)
        {
            Logger.Instance.Log(Logger.Severity.Trace, WfoData.Instance.Operation == ConfigReader.OPERATION.GET ?
                "Getting data from address " + WfoData.Instance.CurrentPort  : "Setting data to address " + WfoData.Instance.CurrentPort );
            if (WfoData.Instance.Operation == ConfigReader.OPERATION.GET)
            {
                WfoData.Instance.GetTableData(this, currentDoc);
                return true;
            }
            else
            {
                string sMsg;
                return (WfoData.Instance.SetTableData(this, currentDoc, out sMsg));
            }
        }

        /// <summary>
        /// Unlike ProcessPortData, this passes the validation message out. sMsg starts empty, so
        /// GET leaves it empty.
        /// </summary>
        bool ProcessUserData(HtmlDocument currentDoc, out string sMsg)
        {
            sMsg = "";
            Logger.Instance.Log(Logger.Severity.Trace, WfoData.Instance.Operation == ConfigReader.OPERATION.GET ?
                "Getting data from user " + WfoData.Instance.CurrentPort : "Setting data to user " + WfoData.Instance.CurrentPort);
            if (WfoData.Instance.Operation == ConfigReader.OPERATION.GET)
            {
                WfoData.Instance.GetTableData(this, currentDoc);
                return true;
            }
            else
            {
                return (WfoData.Instance.SetTableData(this, currentDoc, out sMsg));
            }
        }

        /// <summary>
        /// Writes the wanted bulk-recording record into the popup form, field by field. Each step
        /// runs only if every earlier one succeeded, so the first failing field stops the rest and
        /// the method returns false. The internal id read from the form is built into most field
        /// names by GetNameWithId.
        /// </summary>
        bool SetPortData(HtmlDocument currentDoc)
        {
            string sInternalId = ExtractInternalId(currentDoc);
            WfoBulkRecordingData data = (WfoBulkRecordingData)GetCurrentPortData;

            // A range "100-199" fills base with 100 and top with 199; a single "100" gives base
            // 100 and an empty top.
            bool bOk = SetStartPort(currentDoc, GetStartPort(data.Port));
            if (bOk)
            {
                bOk = SetEndPort(currentDoc, GetEndPort(data.Port));
            }
            if (bOk)
            {
                bOk = SetComment(currentDoc, data.Comment);
            }
            if (bOk)
            {
                bOk = SetDesignatedRecorderPool(currentDoc, sInternalId, data.DesignatedRecorderPool);
            }
            if (bOk)
            {
                bOk = SetScreenToRecord(currentDoc, sInternalId, data.ScreenToRecord);
            }
            if (bOk)
            {
                bOk = SetRecordingOwner(currentDoc, sInternalId, data.RecordingOwner);
            }
            if (bOk)
            {
                bOk = SetApplyBeepTone(currentDoc, sInternalId, data.ApplyBeepTone);
            }
            if (bOk)
            {
                bOk = SetRecordInternalCalls(currentDoc, sInternalId, data.RecordInternalCalls);
            }
            if (bOk)
            {
                bOk = SetPercentageCallsToRecord(currentDoc, sInternalId, data.PercentageCallsToRecord);
            }
            if (bOk)
            {
                bOk = SetPercentageScreensToRecord(currentDoc, sInternalId, data.PercentageScreensToRecord);
            }
            if (bOk)
            {
                bOk = SetTriggerOnAlerting(currentDoc, sInternalId, data.TriggerOnAlerting);
            }
            if (bOk)
            {
                bOk = SetStartRecordingAutomatically(currentDoc, sInternalId, data.StartRecordingAutomatically);
            }
            if (bOk)
            {
                bOk = SetFollowCall(currentDoc, sInternalId, data.FollowCall);
            }
            if (bOk)
            {
                bOk = SetAllowUserStart(currentDoc, sInternalId, data.AllowUserStart);
            }
            if (bOk)
            {
                bOk = SetAllowUserStop(currentDoc, sInternalId, data.AllowUserStop);
            }
            if (bOk)
            {
                bOk = SetAllowUserDelete(currentDoc, sInternalId, data.AllowUserDelete);
            }
            if (bOk)
            {
                bOk = SetRetainIfRequested(currentDoc, sInternalId, data.RetainIfRequested);
            }
            // The wanted rule type, with empty meaning None, is compared with the one on the page.
            // If they match, a defined type gets its fields written and Undefined only warns.
            // Otherwise: wanting None deletes the page's rule, wanting Undefined warns, a page
            // without a rule gets one added, an undefined rule gets its type selected, and another
            // defined type is deleted first. Each navigating branch keeps bOk true and sets a rule
            // state, so this method runs again on the reloaded popup until the types match.
            if (bOk)  // rest all rule elements
            {
                string sCurrentType = ExtractPortRuleType(currentDoc);
                // The record itself is changed, so later passes see None as well.
                if (string.IsNullOrEmpty(data.RuleType))
                {
                    data.RuleType = "None";
                }
                if (data.RuleType == sCurrentType)
                {
                    if ((data.RuleType != "") && (data.RuleType != "None"))
                    {
                        if (data.RuleType == "Undefined")
                        {
                            Logger.Instance.Log(Logger.Severity.WARNING,
                                string.Format("ProVision cannot be used to set Undefined Recording Rule for {0} on {1}. Either remove the rule or define the proper type.", data.Port, data.CM));
                        }
                        else
                        {
                            bOk = SetRuleData(currentDoc, sInternalId, data);
                        }
                    }
                }
                else if ((data.RuleType == "") || (data.RuleType == "None"))
                {
                    string sNewUrl = DeleteRuleUrl(currentDoc, sInternalId, data);
                    m_wpsState = WEB_PAGE_STATE.WPS_DELETE_RULE;
                    m_displayStatus.NavigatePopUp(sNewUrl);
                }
                else if (data.RuleType == "Undefined")
                {
                    Logger.Instance.Log(Logger.Severity.WARNING,
                        string.Format("ProVision cannot be used to set Undefined Recording Rule for {0} on {1}. Either remove the rule or define the proper type.", data.Port, data.CM));
                }
                else if ((sCurrentType == "") || (sCurrentType == "None"))
                {
                    AddRule(currentDoc);
                }
                else if (sCurrentType == "Undefined")
                {
                    SelectRule(currentDoc, sInternalId, data.RuleType);
                }
                else
                {
                    string sNewUrl = DeleteRuleUrl(currentDoc, sInternalId, data);
                    m_wpsState = WEB_PAGE_STATE.WPS_DELETE_RULE;
                    m_displayStatus.NavigatePopUp(sNewUrl);
                }
            }

            return bOk;
        }

        /// <summary>
        /// Writes the rule's mode radio, its value list, its applies-to list and its blank
        /// checkbox; the alerting checkbox is written only for Agent ID. It stops at the first
        /// failure.
        /// </summary>
        bool SetRuleData(HtmlDocument currentDoc, string sInternalId, WfoBulkRecordingData data)
        {

            bool bOk  = SetPortRule(currentDoc, sInternalId, data.Rule);
            if (bOk)
            {
                bOk = SetPortRuleList(currentDoc, sInternalId, data.RuleList);
            }
            if (bOk)
            {
                bOk = SetPortApply(currentDoc, sInternalId, data.Apply);
            }
            if (bOk)
            {
                bOk = SetPortRecordBlank(currentDoc, sInternalId, data.RecordBlank);
            }
            if (data.RuleType == "Agent ID")
            {
                if (bOk)
                {
                    bOk = SetPortApplyAlerting(currentDoc, sInternalId, data.ApplyAlerting);
                }
            }

            return bOk;
        }

        /// <summary>
        /// A shorter chain for meeting records: range, comment, owner, warning threshold and prompt
        /// language, stopping at the first failure.
        /// </summary>
        bool SetMeetingData(HtmlDocument currentDoc)
        {
            string sInternalId = ExtractInternalId(currentDoc);
            WfoMeetingData data = (WfoMeetingData)GetCurrentPortData;

            bool bOk = SetStartPort(currentDoc, GetStartPort(data.Port));
            if (bOk)
            {
                bOk = SetEndPort(currentDoc, GetEndPort(data.Port));
            }
            if (bOk)
            {
                bOk = SetComment(currentDoc, data.Comment);
            }
            if (bOk)
            {
                bOk = SetRecordingOwner(currentDoc, sInternalId, data.RecordingOwner);
            }
            if (bOk)
            {
                bOk = SetWarningThreshold(currentDoc, sInternalId, data.PortWarningThreshold);
            }
            if (bOk)
            {
                bOk = SetPromptsIn(currentDoc, sInternalId, data.PromptsIn);
            }
            return bOk;
        }


        /// <summary>
        /// Same chain as SetMeetingData without the prompt language.
        /// </summary>
        bool SetOnDemandData(HtmlDocument currentDoc)
        {
            string sInternalId = ExtractInternalId(currentDoc);
            WfoOnDemandData data = (WfoOnDemandData)GetCurrentPortData;

            bool bOk = SetStartPort(currentDoc, GetStartPort(data.Port));
            if (bOk)
            {
                bOk = SetEndPort(currentDoc, GetEndPort(data.Port));
            }
            if (bOk)
            {
                bOk = SetComment(currentDoc, data.Comment);
            }
            if (bOk)
            {
                bOk = SetRecordingOwner(currentDoc, sInternalId, data.RecordingOwner);
            }
            if (bOk)
            {
                bOk = SetWarningThreshold(currentDoc, sInternalId, data.PortWarningThreshold);
            }
            
            return bOk;
        }

        /// <summary>
        /// Writes the wanted user record into the user form in a fixed order, stopping at the first
        /// failure. Each validating setter clears sMsg when it starts, so only the failing step's
        /// message survives. Setters that fail without a message leave it empty, and Next then uses
        /// a generic reason.
        /// </summary>
        bool SetUserData(HtmlDocument currentDoc, out string sMsg)
        {
            sMsg = "";
            WfoUserData data = (WfoUserData)GetCurrentPortData;

            bool bOk = SetUserName(currentDoc, data.Port);
            if (bOk)
            {
                // A user not yet on the site must get a valid password; an existing user whose
                // record has an empty password keeps the current one.
                bool bAlwaysSetPass = !(WfoData.Instance.CurrentPortExists);
                bOk = SetPassword(currentDoc, data.Password, bAlwaysSetPass, out sMsg);
            }
            if (bOk)
            {
                bOk = SetComment(currentDoc, data.Comment);
            }
            if (bOk)
            {
                // The email check is enforced only when MayAuthorizeReply is "y".
                bOk = SetEmailAddress(currentDoc, data.EmailAddress, data.MayAuthorizeReply == "y", out sMsg);
            }
            if (bOk)
            {
                bOk = SetAgentId(currentDoc, data.AgentId, out sMsg);
            }
            if (bOk)
            {
                bOk = SetSysAdmin(currentDoc, data.SystemAdmin);
            }
            if (bOk)
            {
                bOk = SetRestrictedAdmin(currentDoc, data.RestrictedAdmin);
            }
            if (bOk)
            {
                bOk = SetExportRecordingsAsFiles(currentDoc, data.MayExportRecordingsAsFiles);
            }
            if (bOk)
            {
                bOk = SetUseExternalApis(currentDoc, data.MayUseExternalApis);
            }
            if (bOk)
            {
                bOk = SetLockRecordings(currentDoc, data.MayLockRecordings);
            }
            if (bOk)
            {
                bOk = SetUnlockRecordings(currentDoc, data.MayUnlockRecordings);
            }
            if (bOk)
            {
                bOk = SetLoginMustBeAuthorized(currentDoc, data.LoginMustBeAuthorized);
            }
            if (bOk)
            {
                bOk = SetAuthorizeLogins(currentDoc, data.MayAuthorizeLogins);
            }
            if (bOk)
            {
                bOk = SetAuthorizeReply(currentDoc, data.MayAuthorizeReply);
            }
            if (bOk)
            {
                bOk = SetMonitor(currentDoc, data.MayMonitor);
            }
            if (bOk)
            {
                bOk = SetGaldeviaSegment(currentDoc, data.GaldeviaSegment);
            }
            if (bOk)
            {
                bOk = SetGaldeviaSessionr(currentDoc, data.GaldeviaSession);
            }
            if (bOk)
            {
                bOk = SetCalaSegment(currentDoc, data.CalaSegment);
            }
            if (bOk)
            {
                bOk = SetTestSegment(currentDoc, data.TestSegment);
            }
            if (bOk)
            {
                bOk = SetAddresses(currentDoc, data.Addresses);
            }

            return bOk;
        }

        /// <summary>
        /// Builds a record from the open popup in GET mode. The data source and address come from
        /// m_connData, which was set when the source and the record were opened.
        /// </summary>
        void ExtractPortData(HtmlDocument currentDoc)
        {
            WfoBulkRecordingData data = new WfoBulkRecordingData();
            data.CM = m_connData.CM;
            data.Port = m_connData.Port;
            data.InternalId = ExtractInternalId(currentDoc);

            data.Comment = ExtractPortComment(currentDoc);
            data.DesignatedRecorderPool = ExtractPortDesignatedRecorderPool(currentDoc, data.InternalId);
            data.ScreenToRecord = ExtractPortScreenToRecord(currentDoc, data.InternalId);
            data.RecordingOwner = ExtractPortRecordingOwner(currentDoc, data.InternalId);
            // Dropdown and radio readings are converted from label text to record values. An
            // unexpected label makes ConvertWfoToPvnValues throw.
            data.ApplyBeepTone = ConvertWfoToPvnValues(ExtractPortApplyBeepTone(currentDoc, data.InternalId));
            data.RecordInternalCalls = ConvertWfoToPvnValues(ExtractPortRecordInternalCalls(currentDoc, data.InternalId));
            data.PercentageCallsToRecord = ExtractPortPercentageCallsToRecord(currentDoc, data.InternalId);
            data.PercentageScreensToRecord = ExtractPortPercentageScreensToRecord(currentDoc, data.InternalId);
            data.TriggerOnAlerting = ConvertWfoToPvnValues(ExtractPortTriggerOnAlerting(currentDoc, data.InternalId));
            data.StartRecordingAutomatically = ConvertWfoToPvnValues(ExtractPortStartRecordingAutomatically(currentDoc, data.InternalId));
            data.FollowCall = ConvertWfoToPvnValues(ExtractPortFollowCall(currentDoc, data.InternalId));
            data.AllowUserStart = ConvertWfoToPvnValues(ExtractPortAllowUserStart(currentDoc, data.InternalId));
            data.AllowUserStop = ConvertWfoToPvnValues(ExtractPortAllowUserStop(currentDoc, data.InternalId));
            data.AllowUserDelete = ConvertWfoToPvnValues(ExtractPortAllowUserDelete(currentDoc, data.InternalId));
            data.RetainIfRequested = ConvertWfoToPvnValues(ExtractPortRetainIfRequested(currentDoc, data.InternalId));
            data.RuleType = ExtractPortRuleType(currentDoc);

            // The rule's detail fields are read only for a defined rule type and are left empty
            // otherwise; the alerting flag exists only for Agent ID.
            if ((data.RuleType == "") || (data.RuleType == "Undefined") || (data.RuleType == "None"))
            {
                data.Rule = "";
                data.RuleList = "";
                data.Apply = "";
                data.RecordBlank = "";
                data.ApplyAlerting = "";
            }
            else
            {
                data.Rule = ExtractPortRule(currentDoc, data.InternalId);
                data.RuleList = ExtractPortRuleList(currentDoc, data.InternalId);
                data.Apply = ExtractPortApply(currentDoc, data.InternalId);
                data.RecordBlank = ExtractPortRecordBlank(currentDoc, data.InternalId);

                if (data.RuleType == "Agent ID")
                {
                    data.ApplyAlerting = ExtractPortApplyAlerting(currentDoc, data.InternalId);
                }
                else
                {
                    data.ApplyAlerting = "";
                }
            }

            m_allPorts.Add(data);
        }

        /// <summary>
        /// Meeting record: range key, comment, owner, warning threshold and the selected prompt
        /// language as display text. SetPromptsIn converts that text back to an option value.
        /// </summary>
        void ExtractMeetingData(HtmlDocument currentDoc)
        {
            WfoMeetingData data = new WfoMeetingData();
            data.CM = m_connData.CM;
            data.Port = m_connData.Port;
            data.InternalId = ExtractInternalId(currentDoc);

            data.Comment = ExtractPortComment(currentDoc);
            data.RecordingOwner = ExtractPortRecordingOwner(currentDoc, data.InternalId);
            data.PortWarningThreshold = ExtractPortWarningThreshold(currentDoc, data.InternalId);
            data.PromptsIn = ExtractPromptsIn(currentDoc, data.InternalId);

            m_allPorts.Add(data);
        }

        /// <summary>
        /// On-demand record: the meeting fields without the prompt language.
        /// </summary>
        void ExtractOnDemandData(HtmlDocument currentDoc)
        {
            WfoOnDemandData data = new WfoOnDemandData();
            data.CM = m_connData.CM;
            data.Port = m_connData.Port;
            data.InternalId = ExtractInternalId(currentDoc);

            data.Comment = ExtractPortComment(currentDoc);
            data.RecordingOwner = ExtractPortRecordingOwner(currentDoc, data.InternalId);
            data.PortWarningThreshold = ExtractPortWarningThreshold(currentDoc, data.InternalId);

            m_allPorts.Add(data);
        }

        /// <summary>
        /// The password is left empty because the form's value is not read. The placeholder source
        /// name " " matches the one registered for users.
        /// </summary>
        void ExtractUserData(HtmlDocument currentDoc)
        {
            WfoUserData data = new WfoUserData();
            data.CM = " ";
            data.Port = m_connData.Port;
            data.Password = "";
            data.Comment = ExtractPortComment(currentDoc);
            data.EmailAddress = ExtractEmailAddress(currentDoc);
            data.AgentId = ExtractAgentId(currentDoc);

            data.SystemAdmin = ExtractSysAdmin(currentDoc);
            data.RestrictedAdmin = ExtractRestrictedAdmin(currentDoc);
            data.MayExportRecordingsAsFiles = ExtractExportRecordingsAsFiles(currentDoc);
            data.MayUseExternalApis = ExtractUseExternalApis(currentDoc);
            data.MayLockRecordings = ExtractLockRecordings(currentDoc);
            data.MayUnlockRecordings = ExtractUnlockRecordings(currentDoc);
            data.LoginMustBeAuthorized = ExtractLoginMustBeAuthorized(currentDoc);
            data.MayAuthorizeLogins = ExtractAuthorizeLogins(currentDoc);
            data.MayAuthorizeReply = ExtractAuthorizeReply(currentDoc);
            data.MayMonitor = ExtractMonitor(currentDoc);
            data.GaldeviaSegment = ExtractGaldeviaSegment(currentDoc);
            data.GaldeviaSession = ExtractGaldeviaSessionr(currentDoc);
            data.CalaSegment = ExtractCalaSegment(currentDoc);
            data.TestSegment = ExtractTestSegment(currentDoc);
            data.Addresses = ExtractAddresses(currentDoc);

            m_allPorts.Add(data);
        }

        /// <summary>
        /// Returns the value attribute of the first element, in document order, whose name
        /// attribute equals sName exactly. If none does, it logs an error naming the current record
        /// and returns "", which callers cannot tell apart from an empty field.
        /// </summary>
        string ExtractValueFromName(HtmlDocument currentDoc, string sName)
        {
            foreach (HtmlElement elem in currentDoc.All)
            {
                string sAttrName = elem.GetAttribute("name");
                if (!string.IsNullOrEmpty(sAttrName))
                {
                    if (sAttrName == sName)
                    {
                        return elem.GetAttribute("value");
                    }
                }
            }

            Logger.Instance.Log(Logger.Severity.ERROR, "Cannot get value from element " + sName + " for " + WfoData.Instance.GetTableObjectType(false, false) + " " + WfoData.Instance.CurrentPort);
            return "";
        }

        /// <summary>
        /// Looks only at TEXTAREA elements and returns their trimmed InnerText. An empty textarea
        /// and a missing one both give "", and only the missing one is logged.
        /// </summary>
        string ExtractValueFromTextArea(HtmlDocument currentDoc, string sName)
        {
            foreach (HtmlElement elem in currentDoc.All)
            {
                if (elem.TagName.Equals("TEXTAREA"))
                {
                    string sAttrName = elem.GetAttribute("name");
                    if (!string.IsNullOrEmpty(sAttrName))
                    {
                        if (sAttrName == sName)
                        {
                            if (!string.IsNullOrEmpty(elem.InnerText))
                            {
                                return elem.InnerText.Trim();
                            }
                            else
                            {
                                return "";
                            }
                        }
                    }
                }
            }

            Logger.Instance.Log(Logger.Severity.ERROR, "Cannot get value from textarea " + sName + " for user " + WfoData.Instance.CurrentPort);
            return "";
        }

        /// <summary>
        /// Replaces the text of the first textarea with that name. bLogError chooses between ERROR
        /// and WARNING when the textarea is missing.
        /// </summary>
        bool SetValueToTextArea(HtmlDocument currentDoc, string sName, string sValue, bool bLogError)
        {
            foreach (HtmlElement elem in currentDoc.All)
            {
                if (elem.TagName.Equals("TEXTAREA"))
                {
                    string sAttrName = elem.GetAttribute("name");
                    if (!string.IsNullOrEmpty(sAttrName))
                    {
                        if (sAttrName == sName)
                        {
                            elem.InnerText = sValue;
                            return true;
                        }
                    }
                }
            }

            System.Diagnostics.Trace.WriteLine("Cannot set value " + sValue + " to textarea " + sName);
            Logger.Instance.Log(bLogError ? Logger.Severity.ERROR : Logger.Severity.WARNING, 
                "Cannot set value " + sValue + " to textarea " + sName + " for user " + WfoData.Instance.CurrentPort);
            return false;
        }

        /// <summary>
        /// Gives "y" or "n" from the checked attribute; an empty or "False" attribute counts as
        /// unchecked. A missing element gives "" with a warning.
        /// </summary>
        string ExtractValueFromCheckBox(HtmlDocument currentDoc, string sName)
        {
            foreach (HtmlElement elem in currentDoc.All)
            {
                string sAttrName = elem.GetAttribute("name");
                if (!string.IsNullOrEmpty(sAttrName))
                {
                    if (sAttrName == sName)
                    {
                        string sValue = elem.GetAttribute("checked");
                        if (string.IsNullOrEmpty(sValue) ||
                            (sValue == "False"))
                        {
                            return "n";
                        }
                        else
                        {
                            return "y";
                        }
                    }
                }
            }

            Logger.Instance.Log(Logger.Severity.WARNING, "Cannot get value for checkbox " + sName + " for user " + WfoData.Instance.CurrentPort);
            return "";
        }

        /// <summary>
        /// The record value becomes the wanted state: "y" means checked, anything else unchecked.
        /// The box is clicked only when that state differs from the one read from its checked
        /// attribute; clicking also fires the page's handlers for the box.
        /// </summary>
        bool SetValueToCheckBox(HtmlDocument currentDoc, string sName, string sValue, bool bLogError)
        {
            foreach (HtmlElement elem in currentDoc.All)
            {
                string sAttrName = elem.GetAttribute("name");
                if (!string.IsNullOrEmpty(sAttrName))
                {
                    if (sAttrName == sName)
                    {
                        //  new value
                        bool bDesiredValue = false;
                        if (!string.IsNullOrEmpty(sValue))
                        {
                            if (sValue == "y")
                            {
                                bDesiredValue = true;
                            }
                        }

                        string sValue1 = elem.GetAttribute("checked");
                        bool bCurrentValue = false;
                        if (string.IsNullOrEmpty(sValue1) || sValue1 == "True")
                        {
                            bCurrentValue = true;
                        }
                        
                        if (bDesiredValue != bCurrentValue)
                        {
                            elem.InvokeMember("click");
                        }
                        return true;
                    }
                }
            }

            System.Diagnostics.Trace.WriteLine("Cannot set value " + sValue + " to checkbox " + sName);
            Logger.Instance.Log(bLogError ? Logger.Severity.ERROR : Logger.Severity.WARNING, 
                "Cannot set value " + sValue + " to checkbox " + sName + " for user " + WfoData.Instance.CurrentPort);
            return false;
        }

        /// <summary>
        /// Sets the value attribute of the first element with that name. When none exists it
        /// returns false, logging at ERROR or WARNING as bLogError says.
        /// </summary>
        bool SetValueToName(HtmlDocument currentDoc, string sName, string sValue, bool bLogError)
        {
            foreach (HtmlElement elem in currentDoc.All)
            {
                string sAttrName = elem.GetAttribute("name");
                if (!string.IsNullOrEmpty(sAttrName))
                {
                    if (sAttrName == sName)
                    {
                        elem.SetAttribute("value", sValue);
                        return true;
                    }
                }
            }

            System.Diagnostics.Trace.WriteLine("Cannot set value " + sValue + " to element " + sName);
            Logger.Instance.Log(bLogError ? Logger.Severity.ERROR : Logger.Severity.WARNING, 
                "Cannot set value " + sValue + " to element " + sName + " for " + WfoData.Instance.GetTableObjectType(false, false) + " " + WfoData.Instance.CurrentPort);
            return false;
        }

        /// <summary>
        /// Among the elements named sName, the first whose markup contains CHECKED is taken, and
        /// its grandparent's text, which carries the label, is returned. If none is checked the
        /// result is "". bUndefOk turns off the log, for callers that map "" to a value of their
        /// own; bUndefWarn lowers it to a warning.
        /// </summary>
        string ExtractValueFromRadioButtons(HtmlDocument currentDoc, string sName, bool bUndefOk, bool bUndefWarn)
        {
            foreach (HtmlElement elem in currentDoc.All)
            {
                string sAttrName = elem.GetAttribute("name");
                if (!string.IsNullOrEmpty(sAttrName))
                {
                    if (sAttrName == sName)
                    {
                        //   (using indexOf instead of checked) because not all browser use the same escapse characters
                        if (!string.IsNullOrEmpty(elem.OuterHtml) && (elem.OuterHtml.IndexOf("CHECKED") > 0))
                        {
                            if (elem.Parent != null)
                            {
                                if (elem.Parent.Parent != null)
                                {
                                    if (!string.IsNullOrEmpty(elem.Parent.Parent.InnerText))
                                    {
                                        return elem.Parent.Parent.InnerText;
                                    }
                                }
                            }
                         }
                     }
                }
             }

            if (!bUndefOk)
            {
                Logger.Instance.Log(bUndefWarn ? Logger.Severity.WARNING : Logger.Severity.ERROR,
                                    "Cannot get radio button value from element " + sName + " for address " + WfoData.Instance.CurrentPort);
            }
            return "";
        }

        /// <summary>
        /// Clicks the radio whose name and value attribute both match; elements with an empty value
        /// attribute are passed over. Clicking also fires the page's handlers for the radio.
        /// </summary>
        bool SetValueToRadioButtons(HtmlDocument currentDoc, string sName, string sValue, bool bLogError)
        {
            foreach (HtmlElement elem in currentDoc.All)
            {
                string sAttrName = elem.GetAttribute("name");
                string sAttrValue = elem.GetAttribute("value");
                if  ((!string.IsNullOrEmpty(sAttrName)) && (!string.IsNullOrEmpty(sAttrValue)))
                {
                    if ((sAttrName == sName) && (sAttrValue == sValue))
                    {
                        elem.InvokeMember("click");
                        return true;
                    }
                }
            }

            System.Diagnostics.Trace.WriteLine("Cannot select RB value " + sValue + " to element " + sName);
            Logger.Instance.Log(bLogError ? Logger.Severity.ERROR : Logger.Severity.WARNING, 
                "Cannot set radio button value " + sValue + " to element " + sName + " for address " + WfoData.Instance.CurrentPort);
            return false;
        }

        /// <summary>
        /// Returns the display text of the first OPTION child, under a matching element, whose
        /// markup contains "selected". If none is found it logs an error and returns "".
        /// </summary>
        string ExtractValueFromList(HtmlDocument currentDoc, string sName)
        {
            foreach (HtmlElement elem in currentDoc.All)
            {
                string sAttrName = elem.GetAttribute("name");
                if (!string.IsNullOrEmpty(sAttrName))
                {
                    if (sAttrName == sName)
                    {
                        foreach (HtmlElement child in elem.Children)
                        {
                            if (child.TagName.Equals("OPTION"))
                            {
                                if (!string.IsNullOrEmpty(child.OuterHtml)  && (child.OuterHtml.IndexOf("selected") > 0))
                                {
                                    if (!string.IsNullOrEmpty(child.InnerText))
                                    {
                                        return child.InnerText;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            Logger.Instance.Log(Logger.Severity.ERROR, "Cannot get list value from element " + sName + " for address " + WfoData.Instance.CurrentPort);
            return "";
        }

        /// <summary>
        /// Runs the named element's onchange handler. Setting the selected attribute, as
        /// SetValueToList does, does not fire change events, so SelectRule calls this so the page
        /// reacts to the new choice.
        /// </summary>
        bool ChangeElement(HtmlDocument currentDoc, string sName, bool bLogError)
        {
            foreach (HtmlElement elem in currentDoc.All)
            {
                string sAttrName = elem.GetAttribute("name");
                if (!string.IsNullOrEmpty(sAttrName))
                {
                    if (sAttrName == sName)
                    {
                        elem.InvokeMember("onchange");
                        System.Diagnostics.Trace.WriteLine("Rule selected");
                        return true;
                    }
                }
            }
            System.Diagnostics.Trace.WriteLine("Cannot initialize call to onchange for element " + sName);
            Logger.Instance.Log(bLogError ? Logger.Severity.ERROR : Logger.Severity.WARNING, 
                "Cannot initialize call to onchange for element " + sName + " for address " + WfoData.Instance.CurrentPort);
            return false;
        }

        /// <summary>
        /// Marks as selected the OPTION whose value attribute equals sValue. If the first element
        /// with that name has no such option, the search goes on through later elements with the
        /// same name.
        /// </summary>
        bool SetValueToList(HtmlDocument currentDoc, string sName, string sValue, bool bLogError)
        {
            foreach (HtmlElement elem in currentDoc.All)
            {
                string sAttrName = elem.GetAttribute("name");
                if (!string.IsNullOrEmpty(sAttrName))
                {
                    if (sAttrName == sName)
                    {
                        foreach (HtmlElement child in elem.Children)
                        {
                            if (child.TagName.Equals("OPTION"))
                            {
                                if (child.GetAttribute("value") == sValue)

                                {
                                    child.SetAttribute("selected", "selected");
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            System.Diagnostics.Trace.WriteLine("Cannot select list value " + sValue + " to element " + sName);
            Logger.Instance.Log(bLogError ? Logger.Severity.ERROR : Logger.Severity.WARNING, 
                "Cannot select list value " + sValue + " to element " + sName + " for address " + WfoData.Instance.CurrentPort);
            return false;
        }

        string ExtractPortComment(HtmlDocument currentDoc)
        {
            return ExtractValueFromName(currentDoc, "comment");
        }

        string ExtractEmailAddress(HtmlDocument currentDoc)
        {
            return ExtractValueFromName(currentDoc, "email");
        }

        string ExtractAgentId(HtmlDocument currentDoc)
        {
            return ExtractValueFromName(currentDoc, "agentid");
        }

        /// <summary>
        /// Validation applies only when bCheck is true: the address must be non-empty and contain
        /// '@', so "ops" fails and "a@b" passes. Otherwise any value, including an empty one, is
        /// written.
        /// </summary>
        bool SetEmailAddress(HtmlDocument currentDoc, string sValue, bool bCheck, out string sMsg)
        {
            sMsg = "";
            if (bCheck)
            {
                if (string.IsNullOrEmpty(sValue) || (sValue.IndexOf('@') < 0))
                {
                    sMsg = "An email address must be provided for replay authorizations.";
                    return false;
                }
            }

            return SetValueToName(currentDoc, "email", sValue, false);
        }

        /// <summary>
        /// An empty agent id is allowed; a non-empty one must be all digits by char.IsDigit.
        /// Example: "0042" passes, while "42a" fails with a message that Next uses as the removal
        /// reason.
        /// </summary>
        bool SetAgentId(HtmlDocument currentDoc, string sValue, out string sMsg)
        {
            sMsg = "";
            if (!string.IsNullOrEmpty(sValue))
            {
                string sTest = sValue;
                for (int i = 0; i < sTest.Length; i++)
                {
                    if (!char.IsDigit(sTest[i]))
                    {
                        sMsg = "The agent ID contains invalid characters. Use 0-9 only.";
                        return false;
                    }
                }
            }

            return SetValueToName(currentDoc, "agentid", sValue, false);
        }

        /// <summary>
        /// The replay address list is held in the mayreplay textarea and read as trimmed text.
        /// </summary>
        string ExtractAddresses(HtmlDocument currentDoc)
        {
            return ExtractValueFromTextArea(currentDoc, "mayreplay");
        }

        bool SetAddresses(HtmlDocument currentDoc, string sValue)
        {
            return SetValueToTextArea(currentDoc, "mayreplay", sValue, false);
        }

        /// <summary>
        /// Role permissions are checkboxes named roleid_&lt;n&gt;; each getter returns "y", "n" or
        /// "" through ExtractValueFromCheckBox.
        /// </summary>
        string ExtractSysAdmin(HtmlDocument currentDoc)
        {
            return ExtractValueFromCheckBox(currentDoc, "roleid_1");
        }

        string ExtractRestrictedAdmin(HtmlDocument currentDoc)
        {
            return ExtractValueFromCheckBox(currentDoc, "roleid_2");
        }

        string ExtractExportRecordingsAsFiles(HtmlDocument currentDoc)
        {
            return ExtractValueFromCheckBox(currentDoc, "roleid_10");
        }

        string ExtractUseExternalApis(HtmlDocument currentDoc)
        {
            return ExtractValueFromCheckBox(currentDoc, "roleid_20");
        }

        string ExtractLockRecordings(HtmlDocument currentDoc)
        {
            return ExtractValueFromCheckBox(currentDoc, "roleid_25");
        }

        string ExtractUnlockRecordings(HtmlDocument currentDoc)
        {
            return ExtractValueFromCheckBox(currentDoc, "roleid_26");
        }

        string ExtractLoginMustBeAuthorized(HtmlDocument currentDoc)
        {
            return ExtractValueFromCheckBox(currentDoc, "roleid_30");
        }

        string ExtractAuthorizeLogins(HtmlDocument currentDoc)
        {
            return ExtractValueFromCheckBox(currentDoc, "roleid_31");
        }

        string ExtractAuthorizeReply(HtmlDocument currentDoc)
        {
            return ExtractValueFromCheckBox(currentDoc, "roleid_32");
        }

        string ExtractMonitor(HtmlDocument currentDoc)
        {
            return ExtractValueFromCheckBox(currentDoc, "roleid_40");
        }

        /// <summary>
        /// When the checkbox is missing, an empty record value still counts as success, while "y"
        /// or "n" fails the user. The other role setters below follow the same rule for their own
        /// roleid field.
        /// </summary>
        bool SetSysAdmin(HtmlDocument currentDoc, string sValue)
        {
            bool bOk = SetValueToCheckBox(currentDoc, "roleid_1", sValue, false);
            if (!bOk)
            {
                //  due to inconstancy of the WFO web page data
                if (string.IsNullOrEmpty(sValue))
                {
                    return true;
                }
            }
            return bOk;
        }

        bool SetRestrictedAdmin(HtmlDocument currentDoc, string sValue)
        {
            bool bOk = SetValueToCheckBox(currentDoc, "roleid_2", sValue, false);
            if (!bOk)
            {
                //  due to inconstancy of the WFO web page data
                if (string.IsNullOrEmpty(sValue))
                {
                    return true;
                }
            }
            return bOk;
        }

        bool SetExportRecordingsAsFiles(HtmlDocument currentDoc, string sValue)
        {
            bool bOk = SetValueToCheckBox(currentDoc, "roleid_10", sValue, false);
            if (!bOk)
            {
                //  due to inconstancy of the WFO web page data
                if (string.IsNullOrEmpty(sValue))
                {
                    return true;
                }
            }
            return bOk;
        }

        bool SetUseExternalApis(HtmlDocument currentDoc, string sValue)
        {
            bool bOk = SetValueToCheckBox(currentDoc, "roleid_20", sValue, false);
            if (!bOk)
            {
                //  due to inconstancy of the WFO web page data
                if (string.IsNullOrEmpty(sValue))
                {
                    return true;
                }
            }
            return bOk;
        }

        bool SetLockRecordings(HtmlDocument currentDoc, string sValue)
        {
            bool bOk = SetValueToCheckBox(currentDoc, "roleid_25", sValue, false);
            if (!bOk)
            {
                //  due to inconstancy of the WFO web page data
                if (string.IsNullOrEmpty(sValue))
                {
                    return true;
                }
            }
            return bOk;
        }

        bool SetUnlockRecordings(HtmlDocument currentDoc, string sValue)
        {
            bool bOk = SetValueToCheckBox(currentDoc, "roleid_26", sValue, false);
            if (!bOk)
            {
                //  due to inconstancy of the WFO web page data
                if (string.IsNullOrEmpty(sValue))
                {
                    return true;
                }
            }
            return bOk;
        }

        bool SetLoginMustBeAuthorized(HtmlDocument currentDoc, string sValue)
        {
            bool bOk = SetValueToCheckBox(currentDoc, "roleid_30", sValue, false);
            if (!bOk)
            {
                //  due to inconstancy of the WFO web page data
                if (string.IsNullOrEmpty(sValue))
                {
                    return true;
                }
            }
            return bOk;
        }

        bool SetAuthorizeLogins(HtmlDocument currentDoc, string sValue)
        {
            bool bOk = SetValueToCheckBox(currentDoc, "roleid_31", sValue, false);
            if (!bOk)
            {
                //  due to inconstancy of the WFO web page data
                if (string.IsNullOrEmpty(sValue))
                {
                    return true;
                }
            }
            return bOk;
        }

        bool SetAuthorizeReply(HtmlDocument currentDoc, string sValue)
        {
            bool bOk = SetValueToCheckBox(currentDoc, "roleid_32", sValue, false);
            if (!bOk)
            {
                //  due to inconstancy of the WFO web page data
                if (string.IsNullOrEmpty(sValue))
                {
                    return true;
                }
            }
            return bOk;
        }

        bool SetMonitor(HtmlDocument currentDoc, string sValue)
        {
            bool bOk = SetValueToCheckBox(currentDoc, "roleid_40", sValue, false);
            if (!bOk)
            {
                //  due to inconstancy of the WFO web page data
                if (string.IsNullOrEmpty(sValue))
                {
                    return true;
                }
            }
            return bOk;
        }

        /// <summary>
        /// Layout flags are checkboxes named layoutid_&lt;n&gt;; the test flag reads layoutid_2 and
        /// the Cala flag reads layoutid_3.
        /// </summary>
        string ExtractGaldeviaSegment(HtmlDocument currentDoc)
        {
            return ExtractValueFromCheckBox(currentDoc, "layoutid_0");
        }

        string ExtractGaldeviaSessionr(HtmlDocument currentDoc)
        {
            return ExtractValueFromCheckBox(currentDoc, "layoutid_1");
        }

        string ExtractCalaSegment(HtmlDocument currentDoc)
        {
            return ExtractValueFromCheckBox(currentDoc, "layoutid_3");
        }

        string ExtractTestSegment(HtmlDocument currentDoc)
        {
            return ExtractValueFromCheckBox(currentDoc, "layoutid_2");
        }

        /// <summary>
        /// An empty record value is written as checked ("y"). If the checkbox is missing, an empty
        /// original value still counts as success, while an explicit "y" or "n" fails. The three
        /// layout setters below behave the same way.
        /// </summary>
        bool SetGaldeviaSegment(HtmlDocument currentDoc, string sValue)
        {
            string sNewValue = sValue;
            if (string.IsNullOrEmpty(sValue))
            {
                sNewValue = "y";
            }

            bool bOk = SetValueToCheckBox(currentDoc, "layoutid_0", sNewValue, false);
            if (!bOk)
            {
                //  due to inconstancy of the WFO web page data
                if (string.IsNullOrEmpty(sValue))
                {
                    return true;
                }
            }
            return bOk;
        }

        bool SetGaldeviaSessionr(HtmlDocument currentDoc, string sValue)
        {
            string sNewValue = sValue;
            if (string.IsNullOrEmpty(sValue))
            {
                sNewValue = "y";
            }

            bool bOk =  SetValueToCheckBox(currentDoc, "layoutid_1", sNewValue, false);
            if (!bOk)
            {
                //  due to inconstancy of the WFO web page data
                if (string.IsNullOrEmpty(sValue))
                {
                    return true;
                }
            }
            return bOk;
        }

        bool SetCalaSegment(HtmlDocument currentDoc, string sValue)
        {
            string sNewValue = sValue;
            if (string.IsNullOrEmpty(sValue))
            {
                sNewValue = "y";
            }

            bool bOk =  SetValueToCheckBox(currentDoc, "layoutid_3", sNewValue, false);
            if (!bOk)
            {
                //  due to inconstancy of the WFO web page data
                if (string.IsNullOrEmpty(sValue))
                {
                    return true;
                }
            }
            return bOk;
        }

        bool SetTestSegment(HtmlDocument currentDoc, string sValue)
        {
            string sNewValue = sValue;
            if (string.IsNullOrEmpty(sValue))
            {
                sNewValue = "y";
            }

            bool bOk = SetValueToCheckBox(currentDoc, "layoutid_2", sNewValue, false);
            if (!bOk)
            {
                //  due to inconstancy of the WFO web page data
                if (string.IsNullOrEmpty(sValue))
                {
                    return true;
                }
            }
            return bOk;
        }

        /// <summary>
        /// Finds the id built into the range field names. If there is no such field the result is
        /// "", and GetNameWithId then builds names without the range part.
        /// </summary>
        string ExtractInternalId(HtmlDocument currentDoc)
        {
            foreach (HtmlElement elem in currentDoc.All)
            {
                string sAttrName = elem.GetAttribute("name");
                if (!string.IsNullOrEmpty(sAttrName))
                {
                    const string cfRANGEINDEX = "setting_stnrange_";
                    if (sAttrName.IndexOf(cfRANGEINDEX) == 0)
                    {
                        int iPos = sAttrName.IndexOf("_", cfRANGEINDEX.Length + 1);
                        // 17 is the length of "setting_stnrange_", so the id starts right after
                        // that prefix: "setting_stnrange_42_recorder" gives "42". The underscore
                        // search begins one character further on, so the id is at least one
                        // character long.
                        return sAttrName.Substring(17, iPos - 17);
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Range fields are named setting_stnrange_&lt;id&gt;_&lt;field&gt;; each getter here only
        /// picks the field name and the way it is read.
        /// </summary>
        string ExtractPortDesignatedRecorderPool(HtmlDocument currentDoc, string sId)
        {
            string sNameWithId = GetNameWithId("recorder", sId);
            return ExtractValueFromName(currentDoc, sNameWithId);
        }

        string ExtractPortScreenToRecord(HtmlDocument currentDoc, string sId)
        {
            string sNameWithId = GetNameWithId("screen", sId);
            return ExtractValueFromName(currentDoc, sNameWithId);
        }

        string ExtractPortRecordingOwner(HtmlDocument currentDoc, string sId)
        {
            string sNameWithId = GetNameWithId("owner", sId);
            return ExtractValueFromName(currentDoc, sNameWithId);
        }

        string ExtractPortWarningThreshold(HtmlDocument currentDoc, string sId)
        {
            string sNameWithId = GetNameWithId("warninglevel", sId);
            return ExtractValueFromName(currentDoc, sNameWithId);
        }

        /// <summary>
        /// Beep mode and prompt language are lists, read as the display text of the selected
        /// option.
        /// </summary>
        string ExtractPortApplyBeepTone(HtmlDocument currentDoc, string sId)
        {
            string sNameWithId = GetNameWithId("beepmode", sId);
            return ExtractValueFromList(currentDoc, sNameWithId);
        }

        string ExtractPromptsIn(HtmlDocument currentDoc, string sId)
        {
            string sNameWithId = GetNameWithId("language", sId);
            return ExtractValueFromList(currentDoc, sNameWithId);
        }

        /// <summary>
        /// The internal-call rule is a radio group; if it has no checked button an error is logged
        /// and "" comes back.
        /// </summary>
        string ExtractPortRecordInternalCalls(HtmlDocument currentDoc, string sId)
        {
            string sNameWithId = GetNameWithId("internalrule", sId);
            return ExtractValueFromRadioButtons(currentDoc, sNameWithId, false, false);
        }

        string ExtractPortPercentageCallsToRecord(HtmlDocument currentDoc, string sId)
        {
            string sNameWithId = GetNameWithId("sample", sId);
            return ExtractValueFromName(currentDoc, sNameWithId);
        }

        string ExtractPortPercentageScreensToRecord(HtmlDocument currentDoc, string sId)
        {
            string sNameWithId = GetNameWithId("screensample", sId);
            return ExtractValueFromName(currentDoc, sNameWithId);
        }

        /// <summary>
        /// The automanual-0 to automanual-6 groups log only a warning when nothing is checked;
        /// their empty reading becomes Default after conversion.
        /// </summary>
        string ExtractPortTriggerOnAlerting(HtmlDocument currentDoc, string sId)
        {
            string sNameWithId = GetNameWithId("automanual-0", sId);
            return ExtractValueFromRadioButtons(currentDoc, sNameWithId, false, true);
        }

        string ExtractPortStartRecordingAutomatically(HtmlDocument currentDoc, string sId)
        {
            string sNameWithId = GetNameWithId("automanual-1", sId);
            return ExtractValueFromRadioButtons(currentDoc, sNameWithId, false, true);
        }

        string ExtractPortFollowCall(HtmlDocument currentDoc, string sId)
        {
            string sNameWithId = GetNameWithId("automanual-2", sId);
            return ExtractValueFromRadioButtons(currentDoc, sNameWithId, false, true);
        }

        string ExtractPortAllowUserStart(HtmlDocument currentDoc, string sId)
        {
            string sNameWithId = GetNameWithId("automanual-3", sId);
            return ExtractValueFromRadioButtons(currentDoc, sNameWithId, false, true);
        }

        string ExtractPortAllowUserStop(HtmlDocument currentDoc, string sId)
        {
            string sNameWithId = GetNameWithId("automanual-4", sId);
            return ExtractValueFromRadioButtons(currentDoc, sNameWithId, false, true);
        }

        string ExtractPortAllowUserDelete(HtmlDocument currentDoc, string sId)
        {
            string sNameWithId = GetNameWithId("automanual-5", sId);
            return ExtractValueFromRadioButtons(currentDoc, sNameWithId, false, true);
        }

        string ExtractPortRetainIfRequested(HtmlDocument currentDoc, string sId)
        {
            string sNameWithId = GetNameWithId("automanual-6", sId);
            return ExtractValueFromRadioButtons(currentDoc, sNameWithId, false, true);
        }


        /// <summary>
        /// Classifies the popup's rule. With no delete-rule button the result is "None". A delete
        /// button together with a rule-type select that submits on change gives "Undefined".
        /// Otherwise the type's text is read from the page.
        /// </summary>
        string ExtractPortRuleType(HtmlDocument currentDoc)
        {
            if (!HasDeleteRule(currentDoc))
            {
                return "None";
            }
            else
            {
                if (HasSelectRule(currentDoc))
                {
                    return "Undefined";
                }
                else
                {
                    string sType = GetRuleType(currentDoc);

                    //  troubles with oceana. we have 2 instance of oscena. 112, and 113.
                    //  so we use 112 only. so dim the other when editing PCS.
                    if (sType.IndexOf("Galdevia Oceana") == 0)
                    {
                        sType = "Galdevia Oceana";
                    }

                    return sType;
                }
            }
        }

        /// <summary>
        /// A mode with nothing checked reads as "" without a log, and the conversion turns it into
        /// "Undefined".
        /// </summary>
        string ExtractPortRule(HtmlDocument currentDoc, string sInternalId)
        {
            string sNameWithId = GetNameWithId("recordrule1", sInternalId);
            string sWebValue = ExtractValueFromRadioButtons(currentDoc, sNameWithId, true /* bUndefOk */, false);
            return ConvertRuleWfoToPvnValues(sWebValue);
        }

        /// <summary>
        /// The record's mode is mapped to the radio's value before the click; empty and Ignore both
        /// select "all".
        /// </summary>
        bool SetPortRule(HtmlDocument currentDoc, string sInternalId, string sValue)
        {
            string sNameWithId = GetNameWithId("recordrule1", sInternalId);
            return SetValueToRadioButtons(currentDoc, sNameWithId, ConvertRulePvnToWfoValues(sValue), false); 
        }

        /// <summary>
        /// Maps radio label text to record values and needs the exact text, case and punctuation
        /// included; any other label raises KeyNotFoundException.
        /// </summary>
        string ConvertRuleWfoToPvnValues(string sWebValue)
        {
            Dictionary<string, string> dOriginal = new Dictionary<string, string>();
            dOriginal.Add("Ignore this field when determining which calls to record", "Ignore");
            dOriginal.Add("ONLY record if value is among those listed below (or blank if checkbox below is checked)", "When specified");
            dOriginal.Add("Record only if NONE of the values listed below are present (or blank if checkbox below is checked)", "When NOT specified");
            dOriginal.Add("", "Undefined");
            return dOriginal[sWebValue];
        }

        string ConvertRulePvnToWfoValues(string sOriginal)
        {
            Dictionary<string, string> dOriginal = new Dictionary<string, string>();
            dOriginal.Add("Ignore", "all");
            dOriginal.Add("When specified", "only");
            dOriginal.Add("When NOT specified", "not");
            dOriginal.Add("", "all");
            try
            {
                return dOriginal[sOriginal];
            }
            catch (Exception)
            {
                return sOriginal;
            }
        }

        /// <summary>
        /// The rule's list of values is kept in a textarea, written and read as whole text.
        /// </summary>
        string ExtractPortRuleList(HtmlDocument currentDoc, string sInternalId)
        {
            string sNameWithId = GetNameWithId("recordrule1-list", sInternalId);
            return ExtractValueFromTextArea(currentDoc, sNameWithId);
        }

        bool SetPortRuleList(HtmlDocument currentDoc, string sInternalId, string sValue)
        {
            string sNameWithId = GetNameWithId("recordrule1-list", sInternalId);
            return SetValueToTextArea(currentDoc, sNameWithId, sValue, false); 
        }

        string ExtractPortApply(HtmlDocument currentDoc, string sInternalId)
        {
            string sNameWithId = GetNameWithId("recordrule1-appliestorule", sInternalId);
            return ExtractValueFromList(currentDoc, sNameWithId);
        }

        /// <summary>
        /// The option values are lowercase: an empty value selects "any", and "Any" is lowered to
        /// "any" with the current culture.
        /// </summary>
        bool SetPortApply(HtmlDocument currentDoc, string sInternalId, string sValue)
        {
            string sNameWithId = GetNameWithId("recordrule1-appliestorule", sInternalId);

            string sNewValue = "any";
            if (!string.IsNullOrEmpty(sValue))
            {
                sNewValue = sValue.ToLower(CultureInfo.CurrentCulture);
            }

            return SetValueToList(currentDoc, sNameWithId, sNewValue, false);
        }

        /// <summary>
        /// The blank-values flag of the rule is a checkbox read as "y" or "n".
        /// </summary>
        string ExtractPortRecordBlank(HtmlDocument currentDoc, string sInternalId)
        {
            string sNameWithId = GetNameWithId("recordrule1-nullrule", sInternalId);
            return ExtractValueFromCheckBox(currentDoc, sNameWithId);
        }

        bool SetPortRecordBlank(HtmlDocument currentDoc, string sInternalId, string sValue)
        {
            string sNameWithId = GetNameWithId("recordrule1-nullrule", sInternalId);
            return SetValueToCheckBox(currentDoc, sNameWithId, sValue, false);
        }

        string ExtractPortApplyAlerting(HtmlDocument currentDoc, string sInternalId)
        {
            string sNameWithId = GetNameWithId("recordrule1-ringingOKrule", sInternalId);
            return ExtractValueFromCheckBox(currentDoc, sNameWithId);
        }

        bool SetPortApplyAlerting(HtmlDocument currentDoc, string sInternalId, string sValue)
        {
            //  And like the case with user  - sometimes  this value is undefined and we need to set it.
             string sNewValue = sValue;
            // Empty becomes "y", so the box ends up checked unless the record says otherwise.
            if (string.IsNullOrEmpty(sValue))
            {
                sNewValue = "y";
            }

            string sNameWithId = GetNameWithId("recordrule1-ringingOKrule", sInternalId);
            return SetValueToCheckBox(currentDoc, sNameWithId, sNewValue, false);
        }


        /// <summary>
        /// Ends the crawl. Unless WfoData reports an error or a cancel, a summary is built from a
        /// count that depends on the mode: records collected in GET, active import records in SET,
        /// changed records in DELETE. That summary goes to the label and to the INFO log.
        /// CompleteCrawl is called in every case.
        /// </summary>
        void Complete()
        {
            if (!WfoData.Instance.Error && !WfoData.Instance.Cancelled)
            {
                //  this number may very well be a bit to high
                int cnt = m_allPorts.Count;
                if (WfoData.Instance.Operation == ConfigReader.OPERATION.SET)
                {
                    cnt = Importer.Instance.ActiveCount;
                } 
                else if ((WfoData.Instance.Operation == ConfigReader.OPERATION.DELETE))
                {
                    cnt = WfoData.Instance.ChangedCnt;
                }
                string sText = WfoData.Instance.GetTableSummary(cnt);
                m_displayStatus.SetLabel(sText, false);
                Logger.Instance.Log(Logger.Severity.INFO, sText);
            }
            m_displayStatus.CompleteCrawl();
         }

        #region Utilities
        /// <summary>
        /// Splits at the first hyphen: "100-199" gives "100", "100" stays "100", and "-5" gives "".
        /// </summary>
        string GetStartPort(string sPvnValue)
        {
            int iRange = sPvnValue.IndexOf("-");
            if (iRange >= 0)
            {
                return sPvnValue.Substring(0, iRange);
            }
            return sPvnValue;
        }

        /// <summary>
        /// Returns the text after the first hyphen: "100-199" gives "199", "1-2-3" gives "2-3", and
        /// no hyphen gives "".
        /// </summary>
        string GetEndPort(string sPvnValue)
        {
            int iRange = sPvnValue.IndexOf("-");
            if (iRange >= 0)
            {
                return sPvnValue.Substring(iRange + 1); 
            }
            return "";
        }

        /// <summary>
        /// Each of these converts a record value to the site's value attribute through
        /// ConvertPvnToWfoValues.
        /// </summary>
        string GetApplyBeepTone(string sPvnValue)
        {
            return ConvertPvnToWfoValues(sPvnValue);
        }

        string GetRecordInternalCalls(string sPvnValue)
        {
            return ConvertPvnToWfoValues(sPvnValue);
        }

        string GetTriggerOnAlerting(string sPvnValue)
        {
            return ConvertPvnToWfoValues(sPvnValue);
        }

        string GetStartRecordingAutomatically(string sPvnValue)
        {
            return ConvertPvnToWfoValues(sPvnValue);
        }

        string GetFollowCall(string sPvnValue)
        {
            return ConvertPvnToWfoValues(sPvnValue);
        }

        string GetAllowUserStart(string sPvnValue)
        {
            return ConvertPvnToWfoValues(sPvnValue);
        }

        string GetAllowUserStop(string sPvnValue)
        {
            return ConvertPvnToWfoValues(sPvnValue);
        }

        string GetAllowUserDelete(string sPvnValue)
        {
            return ConvertPvnToWfoValues(sPvnValue);
        }

        string GetRetainIfRequested(string sPvnValue)
        {
            return ConvertPvnToWfoValues(sPvnValue);
        }

        /// <summary>
        /// The range start and end go into the fields named base and top.
        /// </summary>
        bool SetStartPort(HtmlDocument currentDoc, string sValue)
        {
            return SetValueToName(currentDoc, "base", sValue, false);
        }

        bool SetUserName(HtmlDocument currentDoc, string sValue)
        {
            return SetValueToName(currentDoc, "name", sValue, false);
        }

        /// <summary>
        /// Validates when bAlwaysCheck is set or a password is given, collecting every broken rule
        /// into one message: at least 8 characters, a digit, both letter cases, one of # @ % ! $,
        /// and no spaces. Example: "abcdefgh" fails with the digit, case and special-character
        /// messages joined by spaces.
        /// </summary>
        bool SetPassword(HtmlDocument currentDoc, string sValue, bool bAlwaysCheck, out string sMsg)
        {
            sMsg = "";
            if (bAlwaysCheck || (!string.IsNullOrEmpty(sValue)))
            {
                if (sValue.Length < 8)
                {
                    sMsg += "The password must be at least 8 characters long. ";
                }

                char[] cfINVALID_CHARS = {'0', '1', '2', '3', '4', '5', '6', '7', '8', '9'};
                if (sValue.LastIndexOfAny(cfINVALID_CHARS) < 0)
                {
                    sMsg += "The password must include a number. ";
                }

                string sUpperCase = sValue.ToUpper(CultureInfo.CurrentCulture);
                string sLowerCase = sValue.ToLower(CultureInfo.CurrentCulture);
                // A value equal to its upper-case or its lower-case form lacks the other case. For
                // example "abc1#xyz" equals its lower-case form and fails.
                if ((sValue == sUpperCase) || (sValue == sLowerCase))
                {
                    sMsg += "The password must include both upper and lowercase letters. ";
                }

                char[] cfSPECIAL_CHARS = {'#', '@', '%', '!', '$'};
                if (sValue.LastIndexOfAny(cfSPECIAL_CHARS) < 0)
                {
                    sMsg += "The password must include at least one special character (# @ % ! or $). ";
                }

                if (sValue.LastIndexOf(' ') >= 0)
                {
                    sMsg += "The password must not include spaces. ";
                }

                // The trailing space left by the last message is trimmed before the message is
                // returned.
                if (!string.IsNullOrEmpty(sMsg))
                {
                    sMsg = sMsg.TrimEnd();
                    return false;
                }
            }
            // With validation skipped and an empty value, the field is left untouched and true is
            // returned.
            return string.IsNullOrEmpty(sValue) || 
                SetValueToName(currentDoc, "temppassword", sValue, false);
        }

        bool SetEndPort(HtmlDocument currentDoc, string sValue)
        {
            return SetValueToName(currentDoc, "top", sValue, false);
        }

        bool SetComment(HtmlDocument currentDoc, string sValue)
        {
            return SetValueToName(currentDoc, "comment", sValue, false);
        }

        bool SetDesignatedRecorderPool(HtmlDocument currentDoc, string sInternalId, string sValue)
        {
            string sNameWithId = GetNameWithId("recorder", sInternalId);
            return SetValueToName(currentDoc, sNameWithId, sValue, false);
        }

        bool SetScreenToRecord(HtmlDocument currentDoc, string sInternalId, string sValue)
        {
            string sNameWithId = GetNameWithId("screen", sInternalId);
            return SetValueToName(currentDoc, sNameWithId, sValue, false);
        }

        bool SetRecordingOwner(HtmlDocument currentDoc, string sInternalId, string sValue)
        {
            string sNameWithId = GetNameWithId("owner", sInternalId);
            return SetValueToName(currentDoc, sNameWithId, sValue, false);
        }

        /// <summary>
        /// The record value is converted to the beepmode option value, so "Yes" selects the option
        /// whose value is "true".
        /// </summary>
        bool SetApplyBeepTone(HtmlDocument currentDoc, string sInternalId, string sValue)
        {
            string sNameWithId = GetNameWithId("beepmode", sInternalId);
            return SetValueToList(currentDoc, sNameWithId, ConvertPvnToWfoValues(sValue), false);
        }

        /// <summary>
        /// An empty record value is written as 0.
        /// </summary>
        bool SetWarningThreshold(HtmlDocument currentDoc, string sInternalId, string sValue)
        {
            string sNewValue = sValue;
            if (string.IsNullOrEmpty(sValue))
            {
                sNewValue = "0"; 
            }
            string sNameWithId = GetNameWithId("warninglevel", sInternalId);
            return SetValueToName(currentDoc, sNameWithId, sNewValue, false);
        }

        /// <summary>
        /// The language name is converted by ConvertPvnToWfoLanguage; a name that maps to no option
        /// makes SetValueToList fail.
        /// </summary>
        bool SetPromptsIn(HtmlDocument currentDoc, string sInternalId, string sValue)
        {
            string sNameWithId = GetNameWithId("language", sInternalId);
            return SetValueToList(currentDoc, sNameWithId, ConvertPvnToWfoLanguage(sValue), false);
        }


        /// <summary>
        /// Unlike the automanual setters, an empty record value does not excuse a missing radio
        /// here, so the failure stops SetPortData.
        /// </summary>
        bool SetRecordInternalCalls(HtmlDocument currentDoc, string sInternalId, string sValue)
        {
            string sNameWithId = GetNameWithId("internalrule", sInternalId);
            return SetValueToRadioButtons(currentDoc, sNameWithId, ConvertPvnToWfoValues(sValue), false);
        }

        bool SetPercentageCallsToRecord(HtmlDocument currentDoc, string sInternalId, string sValue)
        {
            string sNameWithId = GetNameWithId("sample", sInternalId);
            return SetValueToName(currentDoc, sNameWithId, sValue, false);
        }

        bool SetPercentageScreensToRecord(HtmlDocument currentDoc, string sInternalId, string sValue)
        {
            string sNameWithId = GetNameWithId("screensample", sInternalId);
            return SetValueToName(currentDoc, sNameWithId, sValue, false);
        }

        /// <summary>
        /// A missing radio is logged at ERROR because bLogError is true, yet an empty record value
        /// still returns true. A non-empty value that matches no radio fails the record. The
        /// automanual setters below follow the same rule for their own groups.
        /// </summary>
        bool SetTriggerOnAlerting(HtmlDocument currentDoc, string sInternalId, string sValue)
        {
            string sNameWithId = GetNameWithId("automanual-0", sInternalId);
            bool bOk = SetValueToRadioButtons(currentDoc, sNameWithId, ConvertPvnToWfoValues(sValue), true);
            if (!bOk)
            {
                //  due to inconstancy of the WFO web page data
                if (string.IsNullOrEmpty(sValue))
                {
                    return true;
                }
            }
            return bOk;
        }

        bool SetStartRecordingAutomatically(HtmlDocument currentDoc, string sInternalId, string sValue)
        {
            string sNameWithId = GetNameWithId("automanual-1", sInternalId);
            bool bOk = SetValueToRadioButtons(currentDoc, sNameWithId, ConvertPvnToWfoValues(sValue), true);
            if (!bOk)
            {
                //  due to inconstancy of the WFO web page data
                if (string.IsNullOrEmpty(sValue))
                {
                    return true;
                }
            }
            return bOk;
        }

        bool SetFollowCall(HtmlDocument currentDoc, string sInternalId, string sValue)
        {
            string sNameWithId = GetNameWithId("automanual-2", sInternalId);
            bool bOk = SetValueToRadioButtons(currentDoc, sNameWithId, ConvertPvnToWfoValues(sValue), true);
            if (!bOk)
            {
                //  due to inconstancy of the WFO web page data
                if (string.IsNullOrEmpty(sValue))
                {
                    return true;
                }
            }
            return bOk;
        }

        bool SetAllowUserStart(HtmlDocument currentDoc, string sInternalId, string sValue)
        {
            string sNameWithId = GetNameWithId("automanual-3", sInternalId);
            bool bOk = SetValueToRadioButtons(currentDoc, sNameWithId, ConvertPvnToWfoValues(sValue), true);
            if (!bOk)
            {
                //  due to inconstancy of the WFO web page data
                if (string.IsNullOrEmpty(sValue))
                {
                    return true;
                }
            }
            return bOk;
        }

        bool SetAllowUserStop(HtmlDocument currentDoc, string sInternalId, string sValue)
        {
            string sNameWithId = GetNameWithId("automanual-4", sInternalId);
            bool bOk = SetValueToRadioButtons(currentDoc, sNameWithId, ConvertPvnToWfoValues(sValue), true);
            if (!bOk)
            {
                //  due to inconstancy of the WFO web page data
                if (string.IsNullOrEmpty(sValue))
                {
                    return true;
                }
            }
            return bOk;
        }

        bool SetAllowUserDelete(HtmlDocument currentDoc, string sInternalId, string sValue)
        {
            string sNameWithId = GetNameWithId("automanual-5", sInternalId);
            bool bOk = SetValueToRadioButtons(currentDoc, sNameWithId, ConvertPvnToWfoValues(sValue), true);
            if (!bOk)
            {
                //  due to inconstancy of the WFO web page data
                if (string.IsNullOrEmpty(sValue))
                {
                    return true;
                }
            }
            return bOk;
        }

        bool SetRetainIfRequested(HtmlDocument currentDoc, string sInternalId, string sValue)
        {
            string sNameWithId = GetNameWithId("automanual-6", sInternalId);
            bool bOk = SetValueToRadioButtons(currentDoc, sNameWithId, ConvertPvnToWfoValues(sValue), true);
            if (!bOk)
            {
                //  due to inconstancy of the WFO web page data
                if (string.IsNullOrEmpty(sValue))
                {
                    return true;
                }
            }

            return bOk;
        }

        /// <summary>
        /// ("owner", "42") gives "setting_stnrange_42_owner"; ("owner", "") gives "setting_owner".
        /// </summary>
        string GetNameWithId(string sName, string sId)
        {
            const string cfPREFIX = "setting_";
            string sNameWithId = cfPREFIX;
            if (!string.IsNullOrEmpty(sId))
            {
                sNameWithId += "stnrange_" + sId + "_";
            }
            sNameWithId += sName;
            return sNameWithId;
        }

        /// <summary>
        /// True when a TABLE's opening tag contains onclick="deleteIfConfirmed; because the quote
        /// is part of the pattern, the handler must be quoted in the markup.
        /// </summary>
        bool HasDeleteRule(HtmlDocument currentDoc)
        {
            foreach (HtmlElement elem in currentDoc.All)
            {
                if (elem.TagName.Equals("TABLE"))
                {
                    if (!string.IsNullOrEmpty(elem.InnerHtml) && !string.IsNullOrEmpty(elem.OuterHtml))
                    {
                        int iPos = elem.OuterHtml.IndexOf(elem.InnerHtml);
                        if (elem.OuterHtml.Substring(0, iPos).IndexOf("onclick=\"deleteIfConfirmed") > 0)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Clicks the table button that sets editmode to addstnrangerule and moves to WPS_ADD_RULE.
        /// If the button is not found, only an error is logged and the state stays
        /// WPS_PORT_ADVANCE.
        /// </summary>
        void AddRule(HtmlDocument currentDoc)
        {
            foreach (HtmlElement elem in currentDoc.All)
            {
                if (elem.TagName.Equals("TABLE"))
                {
                    if (!string.IsNullOrEmpty(elem.InnerHtml) && !string.IsNullOrEmpty(elem.OuterHtml))
                    {
                        int iPos = elem.OuterHtml.IndexOf(elem.InnerHtml);
                        if (elem.OuterHtml.Substring(0, iPos).IndexOf("document.mainform.editmode.value='addstnrangerule';") > 0)
                        {
                            elem.InvokeMember("click");
                            System.Diagnostics.Trace.WriteLine("Add Rule clicked");
                            m_wpsState = WEB_PAGE_STATE.WPS_ADD_RULE;
                            return;
                        }
                    }
                }
            }
            Logger.Instance.Log(Logger.Severity.ERROR, "Could not add rule.");
        }


        /// <summary>
        /// True when a SELECT's opening tag submits the form on change, which ExtractPortRuleType
        /// reads as a rule whose type is not yet chosen.
        /// </summary>
        bool HasSelectRule(HtmlDocument currentDoc)
        {
            foreach (HtmlElement elem in currentDoc.All)
            {
                if (elem.TagName.Equals("SELECT"))
                {
                    if (!string.IsNullOrEmpty(elem.InnerHtml) && !string.IsNullOrEmpty(elem.OuterHtml))
                    {
                        int iPos = elem.OuterHtml.IndexOf(elem.InnerHtml);
                        if (elem.OuterHtml.Substring(0, iPos).IndexOf("onchange=javascript:submitkey();") > 0)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Picks the wanted type in the devtype list and fires its onchange. The state moves to
        /// WPS_SELECT_RULE only if both steps succeed; otherwise it is unchanged.
        /// </summary>
        void SelectRule(HtmlDocument currentDoc, string sInternalId, string sValue)
        {
            string sNameWithId = GetNameWithId("recordrule1-devtype", sInternalId);
            string sNewValue = ConvertRuleTypePvnToWebValues(sValue);
            if (SetValueToList(currentDoc, sNameWithId, sNewValue, true))
            {
                if (ChangeElement(currentDoc, sNameWithId, true))
                {
                    m_wpsState = WEB_PAGE_STATE.WPS_SELECT_RULE;
                }
            }
        }

        /// <summary>
        /// Maps rule type names to devtype option values; an empty name and None give the same
        /// value. Names outside the table, Undefined included, raise KeyNotFoundException, but
        /// SetPortData only calls SelectRule for a type other than None and Undefined.
        /// </summary>
        string ConvertRuleTypePvnToWebValues(string sOriginal)
        {
            Dictionary<string, string> dOriginal = new Dictionary<string, string>();
            dOriginal.Add("None", "0");
            dOriginal.Add("Agent ID", "100");
            dOriginal.Add("Galdevia Oceana", "112");
            dOriginal.Add("DNIS", "50");
            dOriginal.Add("Split", "102");
            dOriginal.Add("VDN", "104");
            dOriginal.Add("", "0");
            return dOriginal[sOriginal];
        }

        /// <summary>
        /// Finds a table row with a cell whose trimmed content is exactly "Recording Rule" and
        /// returns the trimmed bold text from a cell after it. If no such row exists it logs an
        /// error and returns "".
        /// </summary>
        string GetRuleType(HtmlDocument currentDoc)
        {
            foreach (HtmlElement elem in currentDoc.All)
            {
                if (elem.TagName.Equals("TR"))
                {
                    HtmlElement enxtTD = null;
                    foreach (HtmlElement child in elem.Children)
                    {
                        if (child.TagName.Equals("TD"))
                        {
                            if (!string.IsNullOrEmpty(child.InnerHtml) && child.InnerHtml.Trim() == "Recording Rule")
                            {
                                enxtTD = child;
                                while (enxtTD != null)
                                {
                                    enxtTD = enxtTD.NextSibling;
                                    foreach (HtmlElement child1 in enxtTD.Children)
                                    {
                                        if (child1.TagName.Equals("B"))
                                        {
                                            if (!string.IsNullOrEmpty(child1.InnerHtml))
                                            {
                                                return child1.InnerHtml.Trim();
                                            }
                                        }
                                    }
                                }
                                break;
                            }
                        }
                    }
                }
            }
            Logger.Instance.Log(Logger.Severity.ERROR, "Could not find rule type.");
            return "";
        }

        /// <summary>
        /// Finds the pager cell, a TD whose text starts with the table's page header. An A child
        /// without changePage, or any child other than A or B, shows the cell is not a pager, and
        /// the scan moves on. A changePage link with the text "Next" means more pages follow.
        /// Example: children B "1", A changePage(2) "2", A changePage(2) "Next" give false, while A
        /// changePage(1) "1", B "2" give true.
        /// </summary>
        bool IsLastPage(HtmlDocument currentDoc)
        {
            foreach (HtmlElement elem in currentDoc.All)
            {
                if (elem.TagName.Equals("TD"))
                {
                    if (!string.IsNullOrEmpty(elem.InnerText) && 
                        (elem.InnerText.IndexOf(WfoData.Instance.GetTablePageHeader()) == 0))
                    {
                        bool bWoPage = true;
                        foreach (HtmlElement child in elem.Children)
                        {
                            if (child.TagName.Equals("A"))
                            {
                                if (!string.IsNullOrEmpty(child.OuterHtml)  &&
                                    (child.OuterHtml.IndexOf("changePage") < 0))  // not a page number
                                {
                                    bWoPage = false;
                                    break;
                                }
                                else
                                {
                                    if (!string.IsNullOrEmpty(child.InnerText) && 
                                        (child.InnerText == "Next"))
                                    {
                                        return false;
                                    }
                                }
                            }
                            else if (!child.TagName.Equals("B"))
                            {
                                bWoPage = false;
                                break;
                            }
                        }
                        if (bWoPage)
                        {
                            return true;
                        }
                    }
                }
            }
            // With no pager found the listing counts as a single page.
            return true;
        }

        /// <summary>
        /// Uses the same pager search as IsLastPage and clicks its Next link. If none is found,
        /// only an error is logged and the state is unchanged.
        /// </summary>
        void ClickNext(HtmlDocument currentDoc)
        {
            foreach (HtmlElement elem in currentDoc.All)
            {
                if (elem.TagName.Equals("TD"))
                {
                    if (!string.IsNullOrEmpty(elem.InnerText) && 
                         (elem.InnerText.IndexOf(WfoData.Instance.GetTablePageHeader()) == 0))
                    {
                        foreach (HtmlElement child in elem.Children)
                        {
                            if (child.TagName.Equals("A"))
                            {
                                if (!string.IsNullOrEmpty(child.OuterHtml) &&
                                    (child.OuterHtml.IndexOf("changePage") < 0))  // not a page number
                                {
                                    break;
                                }
                                else
                                {
                                    if (!string.IsNullOrEmpty(child.InnerText) && (child.InnerText == "Next"))
                                    {
                                        child.InvokeMember("click");
                                        System.Diagnostics.Trace.WriteLine("Next clicked");
                                        return;
                                    }
                                }
                            }
                            else if (!child.TagName.Equals("B"))
                            {
                                break;
                            }
                        }
                    }
                }
            }
            Logger.Instance.Log(Logger.Severity.ERROR, "Could not click next page");
        }

        /// <summary>
        /// Makes sure the listing shows page iPage before a record is opened. If the pager has a
        /// changePage(iPage) link, it is clicked, the state is set to wpState, and false is
        /// returned to mean a load is pending. Otherwise true is returned and the current page is
        /// used.
        /// </summary>
        bool OnPage(HtmlDocument currentDoc, int iPage, WEB_PAGE_STATE wpState)
        {
            if (iPage == 0)
            {
                return true;
            }

            foreach (HtmlElement elem in currentDoc.All)
            {
                if (elem.TagName.Equals("TD"))
                {
                    if (!string.IsNullOrEmpty(elem.InnerText) && 
                         (elem.InnerText.IndexOf(WfoData.Instance.GetTablePageHeader()) == 0))
                    {
                        foreach (HtmlElement child in elem.Children)
                        {
                            if (child.TagName.Equals("A"))
                            {
                                if (string.IsNullOrEmpty(child.OuterHtml))
                                {
                                    continue;
                                }
                                // The closing parenthesis is part of the pattern, so page 3 does
                                // not match changePage(30).
                                if (child.OuterHtml.IndexOf("changePage(" + iPage.ToString() + ")") >= 0)
                                {
                                    child.InvokeMember("click");
                                    System.Diagnostics.Trace.WriteLine("Page " + iPage.ToString() + " clicked");
                                    m_wpsState = wpState;
                                    return false;
                                }
                                // not a page number
                                else if (child.OuterHtml.IndexOf("changePage") < 0) 
                                {
                                    break;
                                }
                            }
                            else if (!child.TagName.Equals("B"))
                            {
                                break;
                            }
                        }
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// Builds a popup URL that deletes the record's rule directly. It copies the form's cmd,
        /// more, pool, switchid, token, oldname and numsettings values and names the rule
        /// stnrange_&lt;id&gt;.recordrule1, for example stnrange_42.recordrule1. base and top
        /// repeat the wanted range, and comment is sent empty. Each missing field is logged by
        /// ExtractValueFromName and sent as an empty value.
        /// </summary>
        string DeleteRuleUrl(HtmlDocument currentDoc, string sInternalId, WfoBulkRecordingData data)
        {
            string sCmd = ExtractValueFromName(currentDoc, "cmd");
            string sMore = ExtractValueFromName(currentDoc, "more");
            string sPool = ExtractValueFromName(currentDoc, "pool");
            string sSwitchId = ExtractValueFromName(currentDoc, "switchid");
            string sToken = ExtractValueFromName(currentDoc, "token");

            string sRule = string.Format("stnrange_{0}.recordrule1", sInternalId);
            string sStationRange = ExtractValueFromName(currentDoc, "oldname");
            string sNumSettings = ExtractValueFromName(currentDoc, "numsettings");
            
            string sUrl = currentDoc.Url.AbsoluteUri;
            int iPos = currentDoc.Url.AbsoluteUri.IndexOf('?');
            if (iPos > 0)
            {
                sUrl = currentDoc.Url.AbsoluteUri.Substring(0, iPos);
            }

            sUrl += "?cmd=";
            sUrl += sCmd;
            sUrl += "&more=";
            sUrl += sMore;
            sUrl += "&pool=";
            sUrl += sPool;
            sUrl += "&switchid=";
            sUrl += sSwitchId;
            sUrl += "&token=";
            sUrl += sToken;
            sUrl += "&ruletodelete=";
            sUrl += sRule;
            sUrl += "&oldname=";
            sUrl += sStationRange;
            sUrl += "&editmode=deletestnrangerule&advanced=yes&numsettings=";
            sUrl += sNumSettings;
            sUrl += "&base=";
            sUrl += GetStartPort(data.Port);
            sUrl += "&top=";
            sUrl += GetEndPort(data.Port);
            sUrl += "&comment=";

            return sUrl;
        }
        #endregion
    }
}
