using System.Collections.Generic;
using MelroLix.ARpg.Net;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Reports player actions (button clicks, state changes) to the server for its statistics.
    /// Each record id is reported once per scene; Clear starts over when the scene is left.
    /// </summary>
    public class SendRecordDataManager
    {
        /// <summary>
        /// Message code of a record report: record id, then the extra value (-1 for none).
        /// </summary>
        private const int RECORD_MSG_ID = 10060;

        private static SendRecordDataManager instance;

        private readonly HashSet<int> sentRecords = new HashSet<int>();

        public static SendRecordDataManager GetInst()
        {
            if (instance == null)
            {
                instance = new SendRecordDataManager();
            }
            return instance;
        }

        public void OnSendRecordData(TrackRecordType type)
        {
            OnSendRecordData((int)type, -1);
        }

        /// <summary>
        /// Reports a record with an optional value, unless it was reported in this scene already.
        /// </summary>
        public void OnSendRecordData(int recordId, int value = -1)
        {
            if (!sentRecords.Add(recordId))
            {
                return;
            }
            RequestCommand request = new RequestCommand();
            request.add(RECORD_MSG_ID);
            request.add(recordId);
            request.add(value);
            global::Net.VSendMessage(request);
        }

        /// <summary>
        /// Forgets what was reported, so the next scene reports again.
        /// </summary>
        public void Clear()
        {
            sentRecords.Clear();
        }
    }
}
