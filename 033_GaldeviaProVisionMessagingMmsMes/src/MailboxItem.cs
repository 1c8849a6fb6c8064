/*
 * Base for per-mailbox items that move data from a local config folder to an MM server, to a web
 * system, or into converted audio files. Subclasses implement upload, migration and the two
 * conversion overloads. The base stores the shared paths and mailbox details and supplies audio
 * conversion and a size check. Every conversion passes fixed parameters of 8000 samples per
 * second, 16 bits and one channel.
 */
using System;
using System.Collections;
using MMSIMAPCOM;
using Galdevia.ProVision.Messaging.Common.MessagingData;
using AUDIOCONVERTER;
using Galdevia.ProVision.Messaging.Common.MessagingUI;
using System.Collections.Generic;
using System.IO;



namespace Galdevia.ProVision.Messaging.MmsMessaging
{
    public abstract class MailboxItem
    {
        protected MailboxDetails	m_mailboxDetails;
        protected string			m_configPath;
        protected string			m_configRelativePath;
        /// <summary>
        /// Empty when the three-argument constructor is used; subclasses build remote migration
        /// paths from it.
        /// </summary>
        protected string			m_configRemotePath;
        protected CaseInsensitiveComparer m_compareNoCase = new CaseInsensitiveComparer();

        protected const int SAMPLING_RATE = 8000;
        protected const int BITS_PER_SAMPLE = 16;
        protected const int CHANNELS = 1;

        

        public MailboxItem(string configPath,
                           string configRel,
                           MailboxDetails mDetails)
        {
            m_configPath = configPath;
            m_configRelativePath = configRel;
            m_mailboxDetails = mDetails;
            m_configRemotePath = "";
        }

        public MailboxItem(string configPath,
                           string configRel,
                           string configRemotePath,
                           MailboxDetails mDetails)
        {
            m_configPath = configPath;
            m_configRelativePath = configRel;
            m_configRemotePath = configRemotePath;
            m_mailboxDetails = mDetails;
        }

        public abstract bool UploadToMms(CommsInterface mmsConnection, MsgFilter msgFilter, UploadSubscriberData sData, bool bSkipUndeliv);
        public abstract bool MigrateToOls(WebInterface olsConnection, MsgFilter msgFilter, UploadSubscriberData sData, bool bSkipUndeliv, bool IsDefaultGreetingMap, string audioFormat, List<string> GreetingSource);
		
		public abstract bool ConvertAudioDataToFormat(AudioFormatConverter audioConverter, MsgFilter msgFilter, string audioFormat,
			string extension, string targetConfigPath);

		public abstract bool ConvertAudioDataToFormat(AudioFormatConverter audioConverter, MsgFilter msgFilter, string audioFormat,
			string extension, string targetConfigPath, bool bRemoveHeader);

        /// <summary>
        /// The target keeps the source file name inside targetDirectory, with its extension
        /// replaced or added: .vox when bRemoveHeader is true, .wav otherwise. For example,
        /// Greeting1.raw converted with headers becomes Greeting1.wav. Format index 2 picks GSM
        /// 6.10, index 1 picks A-law, and any other value falls to mu-law. GSM has no headerless
        /// call, so for GSM bRemoveHeader changes only the extension.
        /// </summary>
        protected void ConvertToFormat(AudioFormatConverter audioConverter, string audioFormat, string sourceFilePath, string targetDirectory, bool bRemoveHeader)
        {
            string targetFilePath = Path.Combine(targetDirectory, Path.GetFileName(sourceFilePath));
            if (bRemoveHeader)
            {
                if (Path.HasExtension(targetFilePath))
                    targetFilePath = Path.ChangeExtension(targetFilePath, ".vox");
                else
                    targetFilePath += ".vox";
            }
            else
            {
                if (Path.HasExtension(targetFilePath))
                    targetFilePath = Path.ChangeExtension(targetFilePath, ".wav");
                else
                    targetFilePath += ".wav";
            }

            if (audioFormat == Config.AUDIO_FORMATS[2])//GSM
            {
                audioConverter.ConvertToGSM610(sourceFilePath, SAMPLING_RATE, BITS_PER_SAMPLE, CHANNELS, targetFilePath);
            }
            else if (audioFormat == Config.AUDIO_FORMATS[1])//ALAW
            {
                if(bRemoveHeader)
                    audioConverter.ConvertToRawALaw(sourceFilePath, SAMPLING_RATE, BITS_PER_SAMPLE, CHANNELS, targetFilePath);
                else
                    audioConverter.ConvertToALaw(sourceFilePath, SAMPLING_RATE, BITS_PER_SAMPLE, CHANNELS, targetFilePath);
            }
            else//MULAW
            {
                if (bRemoveHeader)
                    audioConverter.ConvertToRawMuLaw(sourceFilePath, SAMPLING_RATE, BITS_PER_SAMPLE, CHANNELS, targetFilePath);
                else
                    audioConverter.ConvertToMuLaw(sourceFilePath, SAMPLING_RATE, BITS_PER_SAMPLE, CHANNELS, targetFilePath);
            }
        }

        /// <summary>
        /// Throws with the file name when the file is larger than MaxAttachSize; a missing file
        /// passes silently. MaxAttachSize stays 0 until MailboxDetails.GetMaxAttachSize has run.
        /// </summary>
        protected void CheckFileIsWithinSizeLimit(string filePath)
        {
            if (File.Exists(filePath))
            {
                FileInfo fileInfo = new FileInfo(filePath);
                if (fileInfo.Length > m_mailboxDetails.MaxAttachSize)
                {
                    throw new Exception(
                        String.Format("File {0} is too large to be uploaded to MM.",
                        Path.GetFileName(filePath)));
                }
            }
        }
    }
}
