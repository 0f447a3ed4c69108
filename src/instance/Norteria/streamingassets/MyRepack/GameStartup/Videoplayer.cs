/*
 * User control that fills itself with a Windows Media Player control; File reads and sets the
 * player's URL.
 */
using System.Windows.Forms;

namespace GamestudioStartup
{
    public partial class Videoplayer : UserControl
    {
        public Videoplayer()
        {
            InitializeComponent();
        }

        public string File
        {
            get { return axWindowsMediaPlayer1.URL; }
            set { axWindowsMediaPlayer1.URL = value; }
        }
    }
}
