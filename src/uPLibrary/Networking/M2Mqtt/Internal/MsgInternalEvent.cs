using uPLibrary.Networking.M2Mqtt.Messages;

namespace uPLibrary.Networking.M2Mqtt.Internal
{
    /// <summary>
    /// Holds a MQTT message event
    /// </summary>
    public class MsgInternalEvent : InternalEvent
    {
        /// <summary>
        /// Message
        /// </summary>
        protected MqttMsgBase msg;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="msg">MQTT message</param>
        public MsgInternalEvent(MqttMsgBase msg)
        {
            // The message can be replaced later through Message, so the event does not fix which
            // message it carries.
            this.msg = msg;
        }

        /// <summary>
        /// MQTT message
        /// </summary>
        public MqttMsgBase Message
        {
            get { return msg; }
            set { msg = value; }
        }
    }
}
