using PVN;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.Common.CommonModel.Steps
{
	/// <summary>
	/// This class creates the new music port field in a record.
	/// </summary>
	[StepAction(BaseStep.Actions.CreateMusicPortFields)]
	public class CreateMusicPortFieldsStep : CreateFieldsStep
	{

        #region constants

        private const string MUSIC_SOURCES_PORT_VALUE_FID = "0x4a3a0201";
        private const string SYSTEM_PARAM_FEATURE_PORT_VALUE_FID = "0x7ff00";
        /// <summary>
        /// When the new field is this feature port field, the value field moved after it is the
        /// other one.
        /// </summary>
        private const int SYSTEM_PARAM_FEATURE_PORT_FID = 0x720fff00;

        #endregion

        #region overrides abstract method

        /// <summary>
		/// Process a specific field of a record
		/// </summary>
		/// <param name="record">record to be changed</param>
		/// <param name="fieldParam">filed parameter</param>,
		/// <returns> returns true to go to next field and false to stop looping</returns>
		protected override bool OnProcessField(PVN.TableRecord record, StepField fieldParam)
		{
			if (!fieldParam.IsFilterNull())
			{
				return true;
			}
			if (fieldParam.IsValueNull())
			{
				return true;
			}

			int fid = GetFid(fieldParam.Fid);
			string value = fieldParam.Value;
            int musicSourcePortFidValue = 0 ;

            if (fid == SYSTEM_PARAM_FEATURE_PORT_FID)
            {
                musicSourcePortFidValue = GetFid(SYSTEM_PARAM_FEATURE_PORT_VALUE_FID);
            }
            else
            {
                musicSourcePortFidValue = GetFid(MUSIC_SOURCES_PORT_VALUE_FID);
            }

            string oldValue = record.Get(musicSourcePortFidValue);
            record.Remove(musicSourcePortFidValue);

			record.SetAppend(fid, value);
            record.SetAppend(musicSourcePortFidValue, oldValue);
			BaseDevice.SetGenerated(record, false);
			Log.Instance().LogEvent(m_stepRow, false, "Create a new port field.");

            return true;
		}

		#endregion

	} // CreateMusicPortFieldsStep
}
