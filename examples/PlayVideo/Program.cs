/*
 * Shows the Videoplayer control filling a window, playing the file given as the first argument.
 */
using System.Windows.Forms;
using GamestudioStartup;

class Program
{
    static void Main(string[] args)
    {
        Form form = new Form();
        form.Controls.Add(new Videoplayer { Dock = DockStyle.Fill, File = args[0] });
        Application.Run(form);
    }
}
