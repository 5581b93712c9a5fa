/*
 * Tests the version check and licence flow against a local HTTP server that serves a JSON file.
 * Serve starts the server and publishes its address in STUB_SERVER, so it has to run before Open
 * loads the scene that makes the request. Engine.Run then advances time until the answer is
 * handled. Dispose closes every server the test started, clears the variable and resets the
 * culture, so the next test starts unaffected.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Through the studio's web server stand-in, started on a free loopback port.
public class ServerTests : Scene, IDisposable
{
    /// <summary>
    /// The versions file next to the test assembly, served unchanged.
    /// </summary>
    static readonly string shipped = Path.Combine(AppContext.BaseDirectory, "versions.json");
    /// <summary>
    /// Every server started during a test is kept so that Dispose can close it.
    /// </summary>
    readonly List<HttpListener> servers = new List<HttpListener>();

    void Serve(string data)
    {
        int port = FreePort();
        servers.Add(StubServer.Start(port, data));
        Environment.SetEnvironmentVariable("STUB_SERVER", "http://127.0.0.1:" + port);
    }

    static int FreePort()
    {
        // Binding to port 0 lets the system pick an unused port. The listener is stopped at once
        // so that the port is free for the caller.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public void Dispose()
    {
        servers.ForEach(s => s.Close());
        Environment.SetEnvironmentVariable("STUB_SERVER", null);
        // Undoes the es-ES culture that the first test sets.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
    }

    [Fact]
    public void ANewerVersionOpensTheUpdateWindowInTheChosenLanguage()
    {
        Serve(shipped);
        Open(Scenes.First);
        Assert.Equal("Beta 1.0", Get<Text>("versionTx").text);
        // A tenth of a second lets the served answer arrive and open the window.
        Engine.Run(0.1f);
        Assert.True(Shown("win") && Shown("continueBt"));
        Assert.Equal("Beta 1.1", Get<Text>("newVersionTx").text);
        Assert.Equal("Bubbles with names and messages", Get<Text>("improvementsTx").text);
        // Language 1 gives the Spanish text once the scene is opened again.
        PlayerPrefs.SetInt("language", 1);
        Open(Scenes.First);
        Engine.Run(0.1f);
        Assert.Equal("Burbujas con nombres y mensajes", Get<Text>("improvementsTx").text);
        // DownloadNew is checked by what it prints, a single OpenURL line.
        Assert.Equal("OpenURL https://app.studio-app.example\n", Printed("click GetVersion DownloadNew"));
        Do("click GetVersion Continue");
        Assert.Equal("Menu", Engine.Scene);
        // Under es-ES the decimal separator is a comma. The version must still read 1.1.
        CultureInfo.CurrentCulture = new CultureInfo("es-ES");
        Open(Scenes.First);
        Engine.Run(0.1f);
        Assert.Equal("Beta 1.1", Get<Text>("newVersionTx").text);
    }

    /// <summary>
    /// Served data that is not newer leads to Menu after 1.5 s. No answer at all leads to Menu
    /// after 3 s. Each run checks the first scene at 0.1 s before that time and Menu at 0.1 s after
    /// it.
    /// </summary>
    [Theory]
    [InlineData(true, 1.5f)]
    [InlineData(false, 3f)]
    public void WithoutANewerVersionOrAnAnswerMenuOpens(bool answer, float seconds)
    {
        var data = Path.GetTempFileName();
        // A single entry at version 1.0, which is not newer than the running one.
        File.WriteAllText(data, "[{\"id\": \"1\", \"version\": 1.0, \"es\": \"\", \"en\": \"\"}]");
        if (answer) Serve(data);
        else Environment.SetEnvironmentVariable("STUB_SERVER", "http://127.0.0.1:" + FreePort());
        Open(Scenes.First);
        Engine.Run(seconds - 0.1f);
        Assert.Equal(Scenes.First, Engine.Scene);
        Engine.Run(0.2f);
        Assert.Equal("Menu", Engine.Scene);
    }

    [Fact]
    public void ALicenceKeyIsRefusedAndNotStored()
    {
        Serve(shipped);
        Open("Menu");
        Do("type key ABCD-EFGH-1234", "click LicenseManager SendInfo");
        // The first frame shows Connecting... and the next frame shows the refusal.
        Assert.Equal("Connecting...", Get<Text>("message").text);
        Engine.Frame();
        Assert.Equal("The license key ABCD-EFGH-1234 is not valid.", Get<Text>("message").text);
        // The window is still shown at 2.9 s and gone by 3.1 s.
        Engine.Run(2.9f);
        Assert.True(Shown("ventana"));
        Engine.Run(0.2f);
        Assert.False(Shown("ventana"));
        // Nothing is saved under key, so reopening Menu shows startWin again.
        Assert.Equal("", PlayerPrefs.GetString("key"));
        Open("Menu");
        Assert.True(Shown("startWin"));
    }
}
