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
        private float actualRevision = 0;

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
                string str = WebData.HTTPGetString(baseadress + "vlist.php");

                int count = str.Split(',').Length;
                revisions = new float[count];

                string[] strrevarr = str.Split(',');
                for (int ia = 0; ia < strrevarr.Length; ia++)
                    revisions[ia] = Convert.ToSingle(strrevarr[ia], CultureInfo.InvariantCulture);

                foreach (float i in revisions)
                {
                    if (i > actualRevision)
                    {
                        string strv = WebData.HTTPGetString(baseadress + String.Format(CultureInfo.InvariantCulture, "version{0}.php", i));
                        fileList = strv.Split('|');

                        for(int a = 0; a < fileList.Length; a++)
                        {
                            string fileName = fileList[a];

                            string localFilePath = targetPath + fileName.Replace("/", "\\");
                            string remoteFilePath = baseadress + String.Format(CultureInfo.InvariantCulture, "version{0}/", i) + fileName.Replace("\\", "/");
                        
                            WebData.HTTPGetFile(remoteFilePath, localFilePath);

                            if(DownloadProcess != null)  // test if we have subscribers
                                DownloadProcess(this, new DownloadEventArgs(i, a));
                        }
                        actualRevision = i;
                    }
                }
            }
            catch (WebException)  // the server or a file could not be had: actualRevision stays at the last revision fully downloaded
            {
            }
            catch (FormatException)  // the revision list does not parse
            {
            }
            if (DownloadFinished != null)  // test if we have subscribers
                DownloadFinished(this, new EventArgs());
        }

        public void Start()
        {
            updaterThread.Start();
        }

        public void Stop()
        {
            updaterThread.Abort();
        }
    }
}
