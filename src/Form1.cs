using System.Windows.Forms;

namespace OCR3_4
{
    /// <summary>
    /// The main window.
    /// </summary>
    public class Form1 : Form
    {
        public Form1()
        {
            Text = "OCR 3.4";
        }
    }
}
