using System;
using uPLibrary.Networking.M2Mqtt;

namespace uPLibrary.Networking.M2Mqtt.Exceptions
{
	/// <summary>
	/// MQTT client exception
	/// </summary>	
	public class MqttClientException : Exception
	{
        /// <summary>
        /// Stored as a field so the error code can be read or changed after the exception is
        /// created.
        /// </summary>
        MqttClientErrorCode errorCode;

        /// <summary>
        /// Create MqttClientException
        /// </summary>
        /// <param name="errorCode">Client error code</param>
        public MqttClientException(MqttClientErrorCode errorCode)
        {
            this.errorCode = errorCode;
        }

        /// <summary>
        /// MQTT client error code
        /// </summary>
        public MqttClientErrorCode ErrorCode
        {
            get { return this.errorCode; }
            set { this.errorCode = value; }
        }
	}
}
