using System;

namespace uPLibrary.Networking.M2Mqtt.Exceptions
{
    /// <summary>
    /// MQTT connection exception
    /// </summary>
    public class MqttConnectionException : Exception
    {
        /// <summary>
        /// Create MqttConnectionException
        /// </summary>
        /// <param name="message">Communication message</param>
        /// <param name="innerException">Inner exception</param>
        public MqttConnectionException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
