/*
 * Rewrites abbreviated dial entries that begin with the login or logout feature access code by
 * inserting padding after the code. OnRun reads both codes from the first record of the
 * feature-access-codes form and the padding from the source platform. It rejects missing or
 * ambiguous codes, then hands over to the inherited run, which calls the IsMatching and
 * OnProcessField overrides here. Nothing is done while the EAS feature is active.
 */
namespace Galdevia.ProVision.Common.CommonModel.Steps {
    using System;
    using System.IO;

    using Galdevia.ProVision.Common.CommonData;
    using Galdevia.ProVision.Common.CommonData.Second_Layer;
    using PVN;

    [StepAction(BaseStep.Actions.UpdateAbbreviatedDialLists)]
    public class UpdateAbbreviatedDialListsStep : UpdateRecordsStep {
        private const string FEATURE_ACCESS_CODE = "feature-access-codes";
        private const string LOGIN_FID           = "LoginFid";
        private const string LOGOUT_FID          = "LogoutFid";

        /// <summary>
        /// Login and logout codes from the FAC record, empty when the field is absent.
        /// </summary>
        private string m_loginFAC;
        private string m_logoutFAC;

        /// <summary>
        /// Padding from the source platform's SplitPadding. It stays null when none is set, and
        /// each step field then supplies its own padding.
        /// </summary>
        private String m_padding;
        
        protected override bool OnRun() {
            // no need to proceed if EAS is active ...
            if (((BaseSwitch)m_sourceSwitch).EAS || ((BaseSwitch)m_sourceSwitch).EAS_FEAT) {
                Log.Instance().LogEvent(m_stepRow, true, "The EAS feature is active, no update is necessary.");
                return true;
            }
            string sourcePlatformType = m_sourceSwitch.DevicePlatformType.ToString();
            SourcePlatform platform = AbstractDataset.Instance.FindSourcePlatform(sourcePlatformType);
            if (platform != null && !platform.IsSplitPaddingNull() && platform.SplitPadding != string.Empty) {
                m_padding = platform.SplitPadding;
            }

            Form formFAC = AbstractDataset.Instance.GetForm(FEATURE_ACCESS_CODE);
            if (formFAC == null) {
                // A missing FAC form definition throws, while a missing FAC file or an empty form
                // only logs a warning and succeeds.
                throw new MissingFieldException("Missing FAC configuration!");
            }

            if (!File.Exists(GetFormPath(formFAC.Name))) {
                Log.Instance().LogEvent(Severity.Warning, m_stepRow, true, "{0} form is not found!", new object[] { formFAC.Name });
                return true;
            }

            TableRecords records = new TableRecords();
            records.Load(GetFormPath(formFAC.Name));

            if (records.Count < 1) {
                Log.Instance().LogEvent(Severity.Warning, m_stepRow, true, "No FAC record found!");
                return true;
            }
            TableRecord recordFAC = records[0];

            int loginFid = Field.GetFid(formFAC.FindFid(LOGIN_FID));
            int logoutFid = Field.GetFid(formFAC.FindFid(LOGOUT_FID));
            m_loginFAC = recordFAC.Has(loginFid) ? recordFAC.Get(loginFid) : string.Empty;
            m_logoutFAC = recordFAC.Has(logoutFid) ? recordFAC.Get(logoutFid) : string.Empty;

            if (m_loginFAC == string.Empty && m_logoutFAC == string.Empty) {
                Log.Instance().LogEvent(Severity.Warning, m_stepRow, true, "No login and logout FAC values found!");
                return true;
            }

            // if login and logout are not the same, one of them shouldn't be the substring of the other one ...
            if (m_loginFAC != m_logoutFAC) {
                if ((m_logoutFAC != string.Empty && m_loginFAC.StartsWith(m_logoutFAC)) || (m_loginFAC != string.Empty && m_logoutFAC.StartsWith(m_loginFAC))) {
                    Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "Ambiguous login ({0}) and logout ({1}) FAC! Manual update is required!", new object[] { m_loginFAC, m_logoutFAC });
                    return false;
                }
            }

            return base.OnRun();
        }

        /// <summary>
        /// Matches values that start with a non-empty code but are longer than it: with login "*1",
        /// "*15" matches and "*1" does not.
        /// </summary>
        protected override bool IsMatching(TableRecord record, StepField fieldParam) {
            int fidLoginOld = GetFid(fieldParam.Fid);
            if (!record.Has(fidLoginOld)) {
                return false;
            }
            string abbDialet = record.Get(fidLoginOld);
            return ((m_loginFAC != string.Empty && m_loginFAC != abbDialet && abbDialet.StartsWith(m_loginFAC)) || (m_logoutFAC != string.Empty && m_logoutFAC != abbDialet && abbDialet.StartsWith(m_logoutFAC)));
        }

        protected override bool OnProcessField(TableRecord record, StepField fieldParam) {
            // When the platform padding is set, the step field's Value must be the numeric maximum
            // length. Otherwise Value is the padding and Length is the maximum.
            if (m_padding == null && fieldParam.IsValueNull()) {
                Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "No 'split#' padding defined in this step parameter or the source platform!");
                return false;
            }

            string padding = null;
            int maxLength = 0;
            if (m_padding != null) {
                try {
                    padding = m_padding;
                    maxLength = int.Parse(fieldParam.Value);
                } catch {
                    throw new FormatException(string.Format("Undefined or invalid maximum field length is specified for field {0}!", fieldParam.Name));
                }
            } else {
                padding = fieldParam.Value;
                maxLength = fieldParam.Length;
            }

            int fieldID = GetFid(fieldParam.Fid);
            string oldAbbDialet = record.Get(fieldID);
            // Login wins when the value starts with it; otherwise, including when the login code
            // is empty, the logout code is used.
            string newFAC = (m_loginFAC != string.Empty && oldAbbDialet.StartsWith(m_loginFAC)) ? m_loginFAC : m_logoutFAC;

            // Code "*1", padding "0" and old value "*15" give "*105". If that exceeds maxLength,
            // the record stays unchanged with a warning and true is still returned.
            string newAbbDialet = newFAC + padding + oldAbbDialet.Substring(newFAC.Length);
            if (newAbbDialet.Length > maxLength) {
                Log.Instance().LogEvent(Severity.Warning, m_stepRow, true, "The proposed value {0} for {1} would exceed the maximum field length ({2})! Please update the field manually in ProVision!", new object[] {newAbbDialet, oldAbbDialet, maxLength});
                return true;
            }

            record.Set(fieldID, newAbbDialet);
            BaseDevice.SetGenerated(record, false);
            Log.Instance().LogEvent(m_stepRow, false, "Updated {0}={1} to {2}", new object[]{fieldParam.Name, oldAbbDialet, newAbbDialet});

            return true;
        }
    }
}
