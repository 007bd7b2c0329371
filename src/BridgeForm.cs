/*
 * Shows bridge-wiring instructions above a picture, set through the public picture field, and
 * closes on OK.
 */
#region

using System;
using System.Windows.Forms;

#endregion

namespace LorraVia
{
    public partial class BridgeForm : Form
    {
        public PictureBox picture;

        public BridgeForm()
        {
            InitializeComponent();
        }

        private void IDOK_Click(object sender, EventArgs e)
        {
            // With the control box hidden, OK or Enter is the dialog's close path.
            Close();
        }
    }
}
