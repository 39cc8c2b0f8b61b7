// Stand-in for M2Mqtt's MqttClient (the project's changed one, with connectCallback): hands the protocol to MQTTnet's client.
using System;
using System.Buffers;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using MQTTnet;
using MQTTnet.Formatter;
using MQTTnet.Protocol;
using uPLibrary.Networking.M2Mqtt.Exceptions;
using uPLibrary.Networking.M2Mqtt.Messages;

namespace uPLibrary.Networking.M2Mqtt
{
    /// <summary>
    /// SSL/TLS protocol for a secure connection (M2Mqtt's order: the project casts an int to it)
    /// </summary>
    public enum MqttSslProtocols
    {
        None,
        SSLv3,
        TLSv1_0,
        TLSv1_1,
        TLSv1_2
    }

    /// <summary>
    /// Error codes of the project's MqttClientException (this client raises none)
    /// </summary>
    public enum MqttClientErrorCode
    {
    }

    /// <summary>
    /// MQTT client: synchronous calls over MQTTnet's asynchronous client (MQTT 3.1.1)
    /// </summary>
    public class MqttClient
    {
        /// <summary>
        /// Raised for every message the broker delivers (on MQTTnet's thread)
        /// </summary>
        public event EventHandler<MqttMsgPublishEventArgs> MqttMsgPublishReceived;
        /// <summary>
        /// Raised when an open connection ends, by Disconnect (before it returns) or by the broker
        /// </summary>
        public event EventHandler ConnectionClosed;
        /// <summary>
        /// Called with the outcome after each Connect attempt
        /// </summary>
        public Action<bool> connectCallback;

        readonly IMqttClient _client = new MqttClientFactory().CreateMqttClient();
        readonly string _brokerHostName;
        readonly int _brokerPort;
        readonly bool _secure;
        readonly MqttSslProtocols _sslProtocol;
        MqttClientOptions _options;
        /// <summary>
        /// Completed once MQTTnet reports that the current connection ended
        /// </summary>
        TaskCompletionSource _connection;
        ushort _messageId;

        /// <param name="caCert">Not used: the system's trust store checks the broker (the project passes null)</param>
        /// <param name="clientCert">Not used (the project passes null)</param>
        public MqttClient(string brokerHostName, int brokerPort, bool secure, X509Certificate caCert, X509Certificate clientCert, MqttSslProtocols sslProtocol)
        {
            _brokerHostName = brokerHostName;
            _brokerPort = brokerPort;
            _secure = secure;
            _sslProtocol = sslProtocol;
            _client.ApplicationMessageReceivedAsync += OnMessageReceived;
            _client.DisconnectedAsync += OnDisconnected;
        }

        public bool IsConnected { get { return _client.IsConnected; } }
        public string ClientId { get { return null == _options ? null : _options.ClientId; } }
        public bool CleanSession { get { return null != _options && _options.CleanSession; } }
        public bool WillFlag { get { return null != _options && null != _options.WillTopic; } }
        public byte WillQosLevel { get { return null == _options ? (byte)0 : (byte)_options.WillQualityOfServiceLevel; } }
        public string WillTopic { get { return null == _options ? null : _options.WillTopic; } }
        public string WillMessage { get { return null == _options || null == _options.WillPayload ? null : Encoding.UTF8.GetString(_options.WillPayload); } }

        /// <summary>
        /// Connects without a will. Throws MqttConnectionException when the broker refuses, MqttCommunicationException when it cannot be reached.
        /// </summary>
        public void Connect(string clientId, string username, string password, bool cleanSession, ushort keepAlivePeriod)
        {
            var builder = new MqttClientOptionsBuilder()
                .WithTcpServer(_brokerHostName, _brokerPort)
                .WithProtocolVersion(MqttProtocolVersion.V311)
                .WithClientId(clientId)
                .WithCredentials(username, password)
                .WithCleanSession(cleanSession)
                .WithKeepAlivePeriod(TimeSpan.FromSeconds(keepAlivePeriod));
            if (_secure)
            {
                builder.WithTlsOptions(o => o.UseTls().WithSslProtocols(ToSslProtocols(_sslProtocol)));
            }
            _options = builder.Build();
            _connection = new TaskCompletionSource();
            MqttClientConnectResult result;
            try
            {
                result = _client.ConnectAsync(_options).GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                Callback(false);
                throw new MqttCommunicationException(e);
            }
            if (MqttClientConnectResultCode.Success != result.ResultCode)
            {
                Callback(false);
                throw new MqttConnectionException("Connection refused: " + result.ResultCode, null);
            }
            Callback(true);
        }

        public void Disconnect()
        {
            var wasConnected = _client.IsConnected;
            _client.DisconnectAsync().GetAwaiter().GetResult();
            // MQTTnet reports the end on a thread of its own: wait, so ConnectionClosed is raised before Disconnect returns.
            if (wasConnected)
            {
                _connection.Task.Wait();
            }
        }

        public ushort Subscribe(string[] topics, byte[] qosLevels)
        {
            var builder = new MqttClientSubscribeOptionsBuilder();
            for (int i = 0; i < topics.Length; i++)
            {
                builder.WithTopicFilter(topics[i], (MqttQualityOfServiceLevel)qosLevels[i]);
            }
            _client.SubscribeAsync(builder.Build()).GetAwaiter().GetResult();
            return NextMessageId();
        }

        public ushort Unsubscribe(string[] topics)
        {
            var builder = new MqttClientUnsubscribeOptionsBuilder();
            foreach (var topic in topics)
            {
                builder.WithTopicFilter(topic);
            }
            _client.UnsubscribeAsync(builder.Build()).GetAwaiter().GetResult();
            return NextMessageId();
        }

        public ushort Publish(string topic, byte[] message, byte qosLevel, bool retain)
        {
            var msg = new MqttApplicationMessageBuilder().WithTopic(topic).WithPayload(message)
                .WithQualityOfServiceLevel((MqttQualityOfServiceLevel)qosLevel).WithRetainFlag(retain).Build();
            _client.PublishAsync(msg).GetAwaiter().GetResult();
            return NextMessageId();
        }

        /// <summary>
        /// Message ids run 1..65535 and wrap, as M2Mqtt's
        /// </summary>
        ushort NextMessageId()
        {
            _messageId = (ushort)(_messageId % ushort.MaxValue + 1);
            return _messageId;
        }

        void Callback(bool connected)
        {
            if (null != connectCallback)
            {
                connectCallback(connected);
            }
        }

#pragma warning disable SYSLIB0039 // the old protocols are what the project may ask for
        static SslProtocols ToSslProtocols(MqttSslProtocols protocol)
        {
            switch (protocol)
            {
                case MqttSslProtocols.SSLv3: return SslProtocols.Ssl3;
                case MqttSslProtocols.TLSv1_0: return SslProtocols.Tls;
                case MqttSslProtocols.TLSv1_1: return SslProtocols.Tls11;
                case MqttSslProtocols.TLSv1_2: return SslProtocols.Tls12;
            }
            return SslProtocols.None;
        }
#pragma warning restore SYSLIB0039

        Task OnMessageReceived(MqttApplicationMessageReceivedEventArgs e)
        {
            var handler = MqttMsgPublishReceived;
            if (null != handler)
            {
                handler(this, new MqttMsgPublishEventArgs(e.ApplicationMessage.Topic, e.ApplicationMessage.Payload.ToArray()));
            }
            return Task.CompletedTask;
        }

        Task OnDisconnected(MqttClientDisconnectedEventArgs e)
        {
            // A failed connect attempt also ends here; only an open connection counts as closed.
            if (!e.ClientWasConnected)
            {
                return Task.CompletedTask;
            }
            var handler = ConnectionClosed;
            if (null != handler)
            {
                handler(this, EventArgs.Empty);
            }
            _connection.TrySetResult();
            return Task.CompletedTask;
        }
    }
}
