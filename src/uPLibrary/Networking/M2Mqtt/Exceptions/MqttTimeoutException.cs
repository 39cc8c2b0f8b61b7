using System;

namespace uPLibrary.Networking.M2Mqtt.Exceptions
{
    /// <summary>
    /// Timeout exception
    /// </summary>
    public class MqttTimeoutException : Exception
    {
        /// <summary>
        /// Create MqttTimeoutException
        /// </summary>
        public MqttTimeoutException()
        {
        }
    }
}
