using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using MQTTnet.Protocol;
using MQTTnet.Server;
using uPLibrary.Networking.M2Mqtt.Messages;
using UnityEngine;
using Xunit;

// MqttConnector on the M2Mqtt replacement against an in-process MQTTnet broker on 127.0.0.1.
public class MqttTests : IDisposable
{
    // Counts arrivals so a test knows every message is queued before it runs OnUpdate.
    class CountingConnector : MqttConnector
    {
        public int arrived;
        protected override void OnPublish(object sender, MqttMsgPublishEventArgs e)
        {
            base.OnPublish(sender, e);
            Interlocked.Increment(ref arrived);
        }
    }

    readonly int _port = FreePort();
    readonly MqttServer _server;
    readonly CountingConnector _mqtt = new CountingConnector();
    readonly List<bool> _connects = new List<bool>();
    readonly List<bool> _closes = new List<bool>();
    readonly List<string> _texts = new List<string>();
    readonly List<string> _logs = new List<string>();

    public MqttTests()
    {
        EngineLoop.Reset();
        Application.logMessageReceived += OnLog;
        _server = new MqttServerFactory().CreateMqttServer(new MqttServerOptionsBuilder().WithDefaultEndpoint()
            .WithDefaultEndpointBoundIPAddress(IPAddress.Loopback).WithDefaultEndpointBoundIPV6Address(IPAddress.None)
            .WithDefaultEndpointPort(_port).Build());
        _server.StartAsync().Wait();
        _mqtt.connectCallback = _connects.Add;
        _mqtt.onConnectionClosed = v => { lock (_closes) _closes.Add(v); };
        _mqtt.onPublish = _texts.Add;
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        _server.StopAsync().Wait();
        _server.Dispose();
    }

    void OnLog(string condition, string stackTrace, LogType type)
    {
        _logs.Add(condition);
    }

    internal static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    static void WaitFor(Func<bool> done)
    {
        var watch = Stopwatch.StartNew();
        while (!done())
        {
            Assert.True(watch.ElapsedMilliseconds < 5000, "timed out");
            Thread.Sleep(5);
        }
    }

    void Connect(string clientId = "c1")
    {
        _mqtt.SetBroker("127.0.0.1", _port);
        Assert.True(_mqtt.Connect(clientId, "user", "pass", true, 60));
    }

    [Fact]
    public void ConnectReportsOnNextUpdateAndPropertiesFollowTheClient()
    {
        Connect("player-7");
        Assert.Empty(_connects);
        _mqtt.OnUpdate();
        Assert.Equal(new[] { true }, _connects);
        _mqtt.OnUpdate();
        Assert.Single(_connects);
        Assert.True(_mqtt.IsConnected);
        Assert.Equal("player-7", _mqtt.ClientId);
        Assert.True(_mqtt.CleanSession);
    }

    [Fact]
    public void MessagesArriveOldestFirstAtMostMaxPerUpdate()
    {
        Connect();
        _mqtt.messageOneFrameMax = 3;
        var id = _mqtt.Subscribe(new[] { "room/1", "room/2" }, new[] { 1, 0 });
        for (int i = 0; i < 6; i++)
        {
            var next = _mqtt.SendMessage("room/1", "msg" + i);
            Assert.True(next > id);
            id = next;
        }
        Assert.True(_mqtt.Publish("room/2", StringUtil.Str2Bytes("bytes"), 1, false) > id);
        WaitFor(() => _mqtt.arrived == 7);
        _mqtt.OnUpdate();
        Assert.Equal(new[] { "msg0", "msg1", "msg2" }, _texts);
        _mqtt.OnUpdate();
        Assert.Equal(6, _texts.Count);
        _mqtt.OnUpdate();
        Assert.Equal(new[] { "msg0", "msg1", "msg2", "msg3", "msg4", "msg5", "bytes" }, _texts);
        // After Unsubscribe only room/2 is delivered.
        Assert.True(_mqtt.Unsubscribe(new[] { "room/1" }) > 0);
        _mqtt.SendMessage("room/1", "late");
        _mqtt.SendMessage("room/2", "marker");
        WaitFor(() => _mqtt.arrived == 8);
        _mqtt.OnUpdate();
        Assert.Equal("marker", _texts[7]);
        Assert.Equal(8, _texts.Count);
    }

    [Fact]
    public async Task DisconnectIsASelfCloseAndBrokerGoingAwayIsARemoteOne()
    {
        Connect();
        _mqtt.Disconnect();
        Assert.Equal(new[] { true }, _closes);
        Assert.False(_mqtt.IsConnected);
        Assert.True(_mqtt.Connect("c1", "user", "pass", true, 60));
        await _server.StopAsync();
        WaitFor(() => { lock (_closes) return _closes.Count == 2; });
        Assert.False(_closes[1]);
        Assert.False(_mqtt.IsConnected);
    }

    [Fact]
    public void SetBrokerAgainDropsTheOldClientWithoutACloseCallback()
    {
        Connect();
        _mqtt.SetBroker("127.0.0.1", _port);
        Assert.False(_mqtt.IsConnected);
        WaitFor(() => _server.GetClientsAsync().Result.Count == 0);
        Assert.Empty(_closes);
    }

    [Fact]
    public void CallsBeforeSetBrokerLogAndReturnNothing()
    {
        var mqtt = new MqttConnector();
        Assert.False(mqtt.Connect("c1", "user", "pass", true, 60));
        Assert.Equal(0, mqtt.Subscribe(new[] { "t" }, new[] { 0 }));
        Assert.Equal(0, mqtt.Unsubscribe(new[] { "t" }));
        Assert.Equal(0, mqtt.SendMessage("t", "x"));
        mqtt.Disconnect();
        Assert.Equal(new[] { "Connect", "Subscribe", "Unsubscribe", "Publish", "Disconnect" },
            _logs.ConvertAll(s => s.Replace("SetBroker first before ", "")));
    }

    [Fact]
    public void FailedConnectReturnsFalseAndReportsFalseOnNextUpdate()
    {
        _mqtt.SetBroker("127.0.0.1", FreePort());
        Assert.False(_mqtt.Connect("c1", "user", "pass", true, 60));
        Assert.Contains("MqttCommunicationException", _logs[0]);
        _mqtt.OnUpdate();
        Assert.Equal(new[] { false }, _connects);
        // The broker refusing the client is a failure too.
        _server.ValidatingConnectionAsync += e =>
        {
            e.ReasonCode = MqttConnectReasonCode.NotAuthorized;
            return Task.CompletedTask;
        };
        _mqtt.SetBroker("127.0.0.1", _port);
        Assert.False(_mqtt.Connect("c1", "user", "pass", true, 60));
        Assert.Contains("MqttConnectionException", _logs[1]);
        _mqtt.OnUpdate();
        Assert.Equal(new[] { false, false }, _connects);
        Assert.Empty(_closes);
    }
}
