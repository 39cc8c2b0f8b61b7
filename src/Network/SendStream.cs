using System.IO;

namespace Network
{
    /// <summary>
    /// The body of one message to send, with its id; Connector.SendMsg frames it.
    /// </summary>
    public class SendStream : MemoryStream
    {
        public uint MsgId;

        public SendStream(int capacity) : base(capacity)
        {
        }

        /// <summary>
        /// Empties the stream for the next message.
        /// </summary>
        public void Init()
        {
            SetLength(0);
        }
    }
}
