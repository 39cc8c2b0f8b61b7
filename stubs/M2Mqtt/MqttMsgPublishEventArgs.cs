// Stand-in for M2Mqtt's message types: the message base the project's internal events carry, and the publish event's arguments.
using System;

namespace uPLibrary.Networking.M2Mqtt.Messages
{
    /// <summary>
    /// Base of MQTT messages (the protocol itself is MQTTnet's)
    /// </summary>
    public abstract class MqttMsgBase
    {
    }

    /// <summary>
    /// A message the broker delivered
    /// </summary>
    public class MqttMsgPublishEventArgs : EventArgs
    {
        public MqttMsgPublishEventArgs(string topic, byte[] message)
        {
            Topic = topic;
            Message = message;
        }

        public string Topic { get; private set; }
        public byte[] Message { get; private set; }
    }
}
