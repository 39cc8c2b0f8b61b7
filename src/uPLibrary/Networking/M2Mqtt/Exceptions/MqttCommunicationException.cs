using System;

namespace uPLibrary.Networking.M2Mqtt.Exceptions
{
    /// <summary>
    /// MQTT communication exception (inner exception for SocketException, etc)
    /// </summary>
    public class MqttCommunicationException : Exception
    {
        /// <summary>
        /// Create MqttCommunicationException
        /// </summary>
        public MqttCommunicationException() { }

        /// <summary>
        /// Create MqttCommunicationException
        /// </summary>
        /// <param name="e">Inner exception for communication</param>
        public MqttCommunicationException(Exception e) 
            : base(string.Empty, e) { }
    }
}
