using System.Data;
using System.Windows.Forms;

namespace ADM_Dataflow
{
    public partial class frmAbout : Form
    {
        #region Primitive Properties

        public string AboutText
        {
            get
            {
                // Reads and writes the rich text box directly, so text set here is what
                // AboutLinkArea positions refer to.
                return richTextBox1.Text;
            }
            set
            {
                // set the locations for the about lines in the rtb
                richTextBox1.Text = value;
            }
        }

        public LinkArea AboutLinkArea
        {
            set
            {
                // AboutText must be set before this, because the selection offsets index into that
                // text.
                richTextBox1.Select (value.Start, value.Length);  // mark the region containing the web page
            }
        }
        #endregion

        public frmAbout ()
        {
            InitializeComponent();
        }
    }
}
