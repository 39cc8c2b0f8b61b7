using System;
using System.Collections.Generic;

using uPLibrary.Networking.M2Mqtt;
using uPLibrary.Networking.M2Mqtt.Messages;

using UnityEngine;

/// <summary>
/// 消息连接器
/// </summary>
public class MqttConnector
{
    private MqttClient _mqttClient;
    readonly object LOCKER = new object();
    /// <summary>
    /// Payloads are queued under LOCKER as they arrive and drained in OnUpdate by whoever drives
    /// it.
    /// </summary>
    readonly LinkedList<Byte[]> _eventList = new LinkedList<Byte[]>();
    /// <summary>
    /// At most max messages are handled per OnUpdate. With no onPublish set, queued messages are
    /// dropped without counting.
    /// </summary>
    public int messageOneFrameMax = 10;

    public Action<Boolean> connectCallback;
    public Action<Boolean> onConnectionClosed;
    public Action<String> onPublish;

    #region Mqtt MqttClient 属性
    /// <summary>
    /// Is connection opened or not
    /// </summary>
    public bool IsConnected { get { return _mqttClient != null && _mqttClient.IsConnected; } }

    /// <summary>
    /// Get MQTT client id
    /// </summary>
    public string ClientId { get { return _mqttClient != null ? _mqttClient.ClientId : string.Empty; } }

    /// <summary>
    /// Get if clean session is set
    /// </summary>
    public bool CleanSession { get { return _mqttClient != null && _mqttClient.CleanSession; } }

    /// <summary>
    /// Will flag
    /// </summary>
    public bool WillFlag { get { return _mqttClient != null && _mqttClient.WillFlag; } }

    /// <summary>
    /// Will QOS level
    /// </summary>
    public byte WillQosLevel { get { return _mqttClient != null ? _mqttClient.WillQosLevel : (byte)0; } }

    /// <summary>
    /// Will topic
    /// </summary>
    public string WillTopic { get { return _mqttClient != null ? _mqttClient.WillTopic : string.Empty; } }

    /// <summary>
    /// Will message
    /// </summary>
    public string WillMessage { get { return _mqttClient != null ? _mqttClient.WillMessage : string.Empty; } }
    #endregion

    /// <summary>
    /// Lets onConnectionClosed report whether Disconnect was requested locally. It is reset after
    /// each read, so later closes report false.
    /// </summary>
    bool _selfShutDown;
    void OnConnectionClosed(object sender, EventArgs e)
    {
        // Invoked directly from the client event, not deferred to OnUpdate.
        if (onConnectionClosed != null)
        {
            var selfShutDown = _selfShutDown;
            _selfShutDown = false;
            onConnectionClosed(selfShutDown);
        }
    }

    protected virtual void OnPublish(object sender, MqttMsgPublishEventArgs e)
    {
        lock (LOCKER)
        {
            _eventList.AddLast(e.Message);
        }
    }

    /// <summary>
    /// 销毁 MqttClient 对象
    /// </summary>
    void DestroyMqtt()
    {
        // Handlers are detached before Disconnect so closing the old client does not raise
        // onConnectionClosed.
        if (_mqttClient == null) return;

        _mqttClient.ConnectionClosed -= OnConnectionClosed;
        _mqttClient.MqttMsgPublishReceived -= OnPublish;

        if (_mqttClient.IsConnected)
        {
            _mqttClient.Disconnect();
        }

        _mqttClient = null;
    }
    #region Mqtt
    #region MqttClient Method
    /// <summary>
    /// 设置代理域名及端口
    /// </summary>
    /// <param name="brokerHostName">域名</param>
    /// <param name="brokerPort">端口</param>
    public void SetBroker(string brokerHostName, int brokerPort,bool secure = false,int sslProtocol = 0)
    {
        // Any previous client is dropped, so each SetBroker call needs a new Connect.
        DestroyMqtt();
        //这里的改动都是由于M2MQTT插件存在一些问题
        //这里假设在服务器挂掉之后重新连接会出问题,所以对他的源码进行了微调
        _mqttClient = new MqttClient(brokerHostName, brokerPort, secure, null, null, (MqttSslProtocols)sslProtocol);

        _mqttClient.ConnectionClosed += OnConnectionClosed;
        _mqttClient.MqttMsgPublishReceived += OnPublish;

        // Only a flag is set here. connectCallback runs later in OnUpdate and reports IsConnected
        // as it is at that time.
        _mqttClient.connectCallback = ConnectStateChange;
    }


    private void ConnectStateChange(bool value)
    {
        dispatchConnectCallback = true;
    }
    const string ERROR_FORMAT = "SetBroker first before {0}";
    const string CONNECT_ERROR_FORMAT = "Connect Failed: {0}";
    /// <param name="clientId">Unique client id</param>
    /// <param name="username">Username</param>
    /// <param name="password">Password</param>
    /// <param name="cleanSession">
    /// True - will delete subscription, messages etc. before connecting
    /// False - will restore subscription, messages etc. before connecting again.
    /// </param>
    /// <param name="keepAlivePeriod">Keep Alive Time</param>
    public bool Connect(String clientId, String username, String password,
                        bool cleanSession, UInt16 keepAlivePeriod)
    {
        // Returns false after logging if there is no client or Connect throws. true means only
        // that Connect returned.
        _selfShutDown = false;
        if (_mqttClient != null)
        {
            try
            {
                _mqttClient.Connect(clientId, username, password, cleanSession, keepAlivePeriod);
                return true;
            }
            catch (Exception e)
            {
                Debug.LogWarning(string.Format(CONNECT_ERROR_FORMAT, e));
            }
        }
        else
        {
            Debug.LogWarning(string.Format(ERROR_FORMAT, "Connect"));
        }
        return false;
    }
    /// <summary>
    /// Disconnect
    /// </summary>
    public void Disconnect()
    {
        if (_mqttClient != null)
        {
            try
            {
                // Set before Disconnect so a close event raised during the call reports a local
                // shutdown.
                _selfShutDown = true;
                _mqttClient.Disconnect();
            }
            catch (Exception)
            {
                _selfShutDown = false;
            }
        }
        else
        {
            Debug.LogWarning(string.Format(ERROR_FORMAT, "Disconnect"));
        }
        // Cleared on every path once Disconnect returns.
        _selfShutDown = false;
    }

    /// <summary>
    /// Subscribe topics in parallel
    /// </summary>
    /// <param name="topics">Topics array for subscribe</param>
    /// <param name="qosLevels">QOS according to index in topics array</param>
    /// <returns>Message Id</returns>
    public UInt16 Subscribe(string[] topics, int[] qosLevels)
    {
        if (_mqttClient != null)
        {
            // A null qosLevels becomes an empty array. Each value is truncated to a byte.
            var len = qosLevels == null ? 0 : qosLevels.Length;
            var bytes = new Byte[len];
            for (int i = 0; i < len; i++)
            {
                bytes[i] = (Byte)qosLevels[i];
            }
            string topic = string.Empty;
            for (int i = 0; i < topics.Length; i++)
			{
                if (i > 0)
                {
                    topic = string.Format("{0},{1}", topic, topics[i]);
                }
                else
                {
                    topic = topics[i];
                }
			}
			
            return _mqttClient.Subscribe(topics, bytes);
        }
        else
        {
            Debug.LogWarning(string.Format(ERROR_FORMAT, "Subscribe"));
        }
        // Returns 0 when there is no client.
        return 0;
    }

    /// <summary>
    /// Unsubscribe topics in parallel
    /// </summary>
    /// <param name="topics">Topics array for unsubscribe</param>
    /// <returns>Message Id</returns>
    public UInt16 Unsubscribe(String[] topics)
    {
        if (_mqttClient != null)
        {
            return _mqttClient.Unsubscribe(topics);
        }
        else
        {
            Debug.LogWarning(string.Format(ERROR_FORMAT, "Unsubscribe"));
        }
        return 0;
    }

    /// <summary>
    /// Publish a message
    /// </summary>
    /// <param name="topic">Topic</param>
    /// <param name="message">Message</param>
    /// <param name="qosLevel">
    /// Quality of service
    /// level 0 : Message delivered at most once
    /// level 1 : Message delivered at least once
    /// level 2 : Message delivered exaclty once
    /// </param>
    /// <param name="retain">
    /// Retain Flag , If true Message is set for being retained
    /// </param>
    /// <returns>Message Id</returns>
    public UInt16 Publish(string topic, byte[] message, byte qosLevel, bool retain)
    {
        if (_mqttClient != null)
        {
            return _mqttClient.Publish(topic, message, qosLevel, retain);
        }
        else
        {
            Debug.LogWarning(string.Format(ERROR_FORMAT, "Publish"));
        }

        return 0;
    }


    public UInt16 SendMessage(string topic, string text)
    {
        // Sent with QoS 0 and not retained.
        return Publish(topic, StringUtil.Str2Bytes(text), 0, false);
    }


    #endregion
    #endregion

    #region 主线程分发

    public void OnUpdate()
    {
        // Both dispatches run under the lock, so OnPublish waits while handlers run.
        lock (LOCKER)
        {
            DispatchConnectState();
            DispatchMessage();
        }
    }

    private void DispatchConnectState()
    {
        if (_mqttClient != null && dispatchConnectCallback)
        {
            dispatchConnectCallback = false;
            // connectCallback is called without a null check and must be set before the state
            // changes.
            connectCallback(_mqttClient.IsConnected);
        }
    }
    bool dispatchConnectCallback;

    void DispatchMessage()
    {
        var i = 0;
        while (true)
        {
            if (i >= messageOneFrameMax)
            {
                break;
            }
            // Messages are handled oldest first.
            var evnt = _eventList.First;
            if (evnt == null)
            {
                break;
            }
            _eventList.RemoveFirst();
            var bytes = evnt.Value;
            if (onPublish != null)
            {
                i += 1;
                onPublish(StringUtil.Bytes2Str(bytes));
            }
        }
    }
    #endregion
}
