/*
 * Wraps a row of the SMT dataset's Topics table as the common TopicRow. It reads the topic name
 * from that row and passes the done state both ways, so setting State changes the wrapped row
 * itself.
 */
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.SMT.Data
{
    public class SMTTopicRow : TopicRow
    {
        private SMTDataset.TopicsRow m_topicRow;

        public SMTTopicRow(SMTDataset.TopicsRow topicRow)
        {
            this.m_topicRow = topicRow;
        }
        #region TopicRow Members

        public override string Topic
        {
            get { return this.m_topicRow.Topic; }
        }

        public override bool State
        {
            get
            {
                return this.m_topicRow.State;
            }
            set
            {
                this.m_topicRow.State = value;
            }
        }

        #endregion
    }
}
