/*
 * Runs the updater from a server address, target folder and starting revision given as arguments.
 * Main blocks on an event that DownloadFinished sets, then prints the revision reached.
 */
using System;
using System.Threading;
using GamestudioUpdater;

class Program
{
    static void Main(string[] args)
    {
        ManualResetEvent finished = new ManualResetEvent(false);
        // Convert.ToSingle parses args[2] with the current culture.
        GSUpdater updater = new GSUpdater(args[0], args[1], Convert.ToSingle(args[2]));
        updater.DownloadProcess += (sender, e) => Console.WriteLine("revision {0}: {1}", e.Revision, updater.Files[e.FileIndex]);
        updater.DownloadFinished += (sender, e) => finished.Set();
        updater.Start();
        finished.WaitOne();
        Console.WriteLine("at revision {0}", updater.ActualRevision);
    }
}
