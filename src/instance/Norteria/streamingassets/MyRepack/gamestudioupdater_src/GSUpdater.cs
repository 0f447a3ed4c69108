/*
 * Downloads incremental revisions from a web server on a background thread. The worker reads a
 * comma-separated revision list from vlist.php. For each revision above actualRevision, it reads a
 * '|'-separated file list from version{n}.php and copies each file from the version{n}/ folder
 * into targetPath. DownloadProcess fires after each file and DownloadFinished fires once at the
 * end, both on the worker thread. Construct it, subscribe to the events, then call Start once.
 */
using System;
using System.Globalization;
using System.Net;
using System.Threading;

namespace GamestudioUpdater
{
    public class GSUpdater
    {
        private Thread updaterThread;
        private string baseadress = "";
        private string targetPath = "";
        /// <summary>
        /// Highest revision already present: only revisions above it are fetched, and it is raised
        /// as each revision completes.
        /// </summary>
        private float actualRevision = 0;

        /// <summary>
        /// The worker thread replaces both arrays while it runs, so reading Files or Revisions
        /// meanwhile shows the run in progress.
        /// </summary>
        private string[] fileList;
        private float[] revisions;

        public event DownloadFinishedEventHandler DownloadFinished;
        public delegate void DownloadFinishedEventHandler(object sender, EventArgs e);

        public event DownloadProcessEventHandler DownloadProcess;
        public delegate void DownloadProcessEventHandler(object sender, DownloadEventArgs e);

        public string BaseAdress
        {
            get { return baseadress; }
            set { baseadress = value; }
        }

        public string TargetPath
        {
            get { return targetPath; }
            set { targetPath = value; }
        }

        public float ActualRevision
        {
            get { return actualRevision; }
            set { actualRevision = value; }
        }

        public string[] Files
        {
            get { return fileList; }
            set { fileList = value; }
        }

        public float[] Revisions
        {
            get { return revisions; }
            set { revisions = value; }
        }

        /// <summary>
        /// The thread is created but not started; with no revision given, actualRevision stays 0,
        /// so every listed revision above 0 is fetched.
        /// </summary>
        public GSUpdater(string baseadress, string targetPath)
        {
            this.baseadress = baseadress;
            this.targetPath = targetPath;
            updaterThread = new Thread(new ThreadStart(GSUpdaterStartDownload));
        }

        public GSUpdater(string baseadress, string targetPath, float actualRevision)
        {
            this.baseadress = baseadress;
            this.targetPath = targetPath;
            this.actualRevision = actualRevision;
            updaterThread = new Thread(new ThreadStart(GSUpdaterStartDownload));
        }


        private void GSUpdaterStartDownload()
        {
            try
            {
                // baseadress is joined directly with file names, so it must end with '/'.
                string revisionList = WebData.HTTPGetString(baseadress + "vlist.php");

                string[] revisionTexts = revisionList.Split(',');
                revisions = new float[revisionTexts.Length];

                for (int index = 0; index < revisionTexts.Length; index++)
                    revisions[index] = Convert.ToSingle(revisionTexts[index], CultureInfo.InvariantCulture);

                foreach (float revision in revisions)
                {
                    // Compared with the value raised by earlier iterations: for the list 1,2,1.5
                    // starting from 0, revision 1.5 is skipped after 2.
                    if (revision > actualRevision)
                    {
                        // Float formatting drops trailing zeros, so revision 2.0 requests
                        // version2.php and 1.5 requests version1.5.php.
                        string fileListText = WebData.HTTPGetString(baseadress + String.Format(CultureInfo.InvariantCulture, "version{0}.php", revision));
                        fileList = fileListText.Split('|');

                        for(int fileIndex = 0; fileIndex < fileList.Length; fileIndex++)
                        {
                            string fileName = fileList[fileIndex];

                            // Example: file 'data/a.txt' at revision 1.5 is fetched from
                            // baseadress + 'version1.5/data/a.txt' and saved to targetPath +
                            // 'data\a.txt'.
                            string localFilePath = targetPath + fileName.Replace("/", "\\");
                            string remoteFilePath = baseadress + String.Format(CultureInfo.InvariantCulture, "version{0}/", revision) + fileName.Replace("\\", "/");
                        
                            WebData.HTTPGetFile(remoteFilePath, localFilePath);

                            if(DownloadProcess != null)  // test if we have subscribers
                                DownloadProcess(this, new DownloadEventArgs(revision, fileIndex));
                        }
                        actualRevision = revision;
                    }
                }
            }
            catch (WebException)  // the server or a file could not be had: actualRevision stays at the last revision fully downloaded
            {
            }
            catch (FormatException)  // the revision list does not parse
            {
            }
            // Raised after the two handled exceptions too, but not when any other exception
            // escapes the try.
            if (DownloadFinished != null)  // test if we have subscribers
                DownloadFinished(this, new EventArgs());
        }

        public void Start()
        {
            // A Thread can be started only once; a second Start throws ThreadStateException.
            updaterThread.Start();
        }

        public void Stop()
        {
            updaterThread.Abort();
        }
    }
}
