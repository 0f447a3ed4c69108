// Stand-in for the Windows Media Player ActiveX control, which can't run here.
// It plays nothing: it keeps the URL it is handed and draws it as text.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AxWMPLib
{
    public class AxWindowsMediaPlayer : Control, ISupportInitialize
    {
        private string url = "";
        private AxHost.State ocxState;

        public AxHost.State OcxState
        {
            get { return ocxState; }
            set { ocxState = value; }
        }

        public string URL
        {
            get { return url; }
            // This only repaints; the real player opens this URL and starts playing it.
            set { url = value; Invalidate(); }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.DrawString(url, Font, SystemBrushes.ControlText, 0, 0);
        }
    }
}
