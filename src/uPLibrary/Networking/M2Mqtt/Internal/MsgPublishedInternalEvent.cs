using uPLibrary.Networking.M2Mqtt.Messages;

namespace uPLibrary.Networking.M2Mqtt.Internal
{
    /// <summary>
    /// Holds a MQTT message published event
    /// </summary>
    public class MsgPublishedInternalEvent : MsgInternalEvent
    {
        /// <summary>
        /// Only code in this assembly can change the published state after construction; other
        /// callers can only read it.
        /// </summary>
        bool isPublished;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="msg">MQTT message</param>
        /// <param name="isPublished">Message published or not</param>
        public MsgPublishedInternalEvent(MqttMsgBase msg, bool isPublished)
            : base(msg)
        {
            this.isPublished = isPublished;
        }

        /// <summary>
        /// Message published or not
        /// </summary>
        public bool IsPublished
        {
            get { return this.isPublished; }
            internal set { this.isPublished = value; }
        }
    }
}
