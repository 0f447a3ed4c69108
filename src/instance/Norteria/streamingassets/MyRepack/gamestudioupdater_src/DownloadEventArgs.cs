/*
 * Holds the data for one download event: a revision number and a file index. Both are set once in
 * the constructor and are read-only. Handlers use the index into the updater's Files list.
 */
using System;

namespace GamestudioUpdater
{
    public class DownloadEventArgs : EventArgs
    {
        private float revision;
        private int fileIndex;

        public float Revision
        {
            get { return revision; }
        }

        public int FileIndex
        {
            get { return fileIndex; }
        }

        public DownloadEventArgs(float revision, int fileIndex)
        {
            this.revision = revision;
            this.fileIndex = fileIndex;
        }
    }
}
