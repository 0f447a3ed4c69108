/*
 * Tests GSUpdater against local loopback servers. One is an HTTP listener serving a fixed version
 * list and file tree, one is a raw TCP socket answered by hand, and one is a closed port. The
 * tests check the order of progress events and the final ActualRevision after success and after
 * failure. They also check that Stop keeps DownloadFinished from being raised.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using GamestudioUpdater;
using Xunit;

public class UpdaterTests
{
    [Fact]
    public void UpdateDownloadsOnlyNewerRevisionsInOrder()
    {
        // Under de-DE the decimal separator is a comma, so this test only passes if "3.5" from the
        // version list is parsed independently of the current culture.
        CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("de-DE");
        Dictionary<string, string> server = new Dictionary<string, string>
        {
            { "/vlist.php", "1,2,3.5" }, { "/version1.php", "old.txt" }, { "/version2.php", "a.txt|b.txt" },
            { "/version3.5.php", "c.txt" }, { "/version2/a.txt", "a" }, { "/version2/b.txt", "b" }, { "/version3.5/c.txt", "c" }
        };
        // Binding to port 0 makes the OS pick a free port. The listener is stopped again so that
        // HttpListener can take over that port.
        TcpListener port = new TcpListener(IPAddress.Loopback, 0);
        port.Start();
        string address = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port + "/";
        port.Stop();
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(address);
        listener.Start();
        new Thread(() =>
        {
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                byte[] body = Encoding.UTF8.GetBytes(server[context.Request.Url.AbsolutePath]);
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }) { IsBackground = true }.Start();
        // The trailing slash lets later assertions build file paths by plain concatenation, such
        // as target + "c.txt".
        string target = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + "/";
        Directory.CreateDirectory(target);

        GSUpdater updater = new GSUpdater(address, target, 1);
        List<string> reported = new List<string>();
        int finished = 0;
        updater.DownloadProcess += (sender, e) => reported.Add(e.Revision.ToString(CultureInfo.InvariantCulture) + ":" + e.FileIndex + ":" + updater.Files[e.FileIndex]);
        updater.DownloadFinished += (sender, e) => finished++;
        updater.Start();
        // Polls for up to 100 × 100 ms, that is ten seconds.
        for (int wait = 0; wait < 100 && finished == 0; wait++)
            Thread.Sleep(100);
        // Restores the default culture so other tests don't run under de-DE.
        CultureInfo.DefaultThreadCurrentCulture = null;

        // The updater starts at revision 1, so revision 1 and its old.txt are expected to be
        // skipped. FileIndex restarts at 0 for each revision: 2 gives indexes 0 and 1, and 3.5
        // gives index 0.
        Assert.Equal(new[] { "2:0:a.txt", "2:1:b.txt", "3.5:0:c.txt" }, reported);
        Assert.Equal(1, finished);
        Assert.Equal(3.5f, updater.ActualRevision);
        // Expects only a.txt, b.txt and c.txt in the folder.
        Assert.Equal(3, Directory.GetFiles(target).Length);
        Assert.Equal("c", File.ReadAllText(target + "c.txt"));
    }

    [Fact]
    public void UpdateThatFailsStillFinishesAtItsLastRevision()
    {
        TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        string address = "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port + "/";
        // The first pass answers with a version list containing the unparsable entry "beta". The
        // second pass stops the listener first, so the connection fails. Both passes must still
        // finish within five seconds and keep the starting revision.
        foreach (string reply in new[] { "1,beta", null })
        {
            if (reply == null)
                server.Stop();
            GSUpdater updater = new GSUpdater(address, Path.GetTempPath(), 0.5f);
            ManualResetEvent finished = new ManualResetEvent(false);
            updater.DownloadFinished += (sender, e) => finished.Set();
            updater.Start();
            if (reply != null)
                using (TcpClient client = server.AcceptTcpClient())
                {
                    // Reads the request before replying. The reply is a bare HTTP/1.0 status line
                    // with the body after a blank line.
                    client.GetStream().Read(new byte[1024], 0, 1024);
                    byte[] bytes = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\n\r\n" + reply);
                    client.GetStream().Write(bytes, 0, bytes.Length);
                }

            Assert.True(finished.WaitOne(5000));
            Assert.Equal(0.5f, updater.ActualRevision);
        }
    }

    [Fact]
    public void StopEndsARunningUpdate()
    {
        TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        // Uses the two-argument constructor, so no starting revision is passed.
        GSUpdater updater = new GSUpdater("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port + "/", Path.GetTempPath());
        ManualResetEvent finished = new ManualResetEvent(false);
        updater.DownloadFinished += (sender, e) => finished.Set();
        updater.Start();
        using (TcpClient client = server.AcceptTcpClient())
        {
            client.GetStream().Read(new byte[1024], 0, 1024);
            // Stop is called after the request has arrived but before any reply is sent.
            updater.Stop();
            byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\n\r\n0");
            client.GetStream().Write(reply, 0, reply.Length);
        }
        server.Stop();

        // Expects DownloadFinished not to be raised within two seconds.
        Assert.False(finished.WaitOne(2000));
    }
}
