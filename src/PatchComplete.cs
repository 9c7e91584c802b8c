/*
 * Dialog that shows where the update was downloaded and can start that file. fileStartPath must be
 * set before the dialog is shown, because Load copies it into the message. Start closes the dialog
 * only when Process.Start succeeds; otherwise the exception's message is shown and the dialog
 * stays open.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace Eastern_Front_Launcher
{
    public partial class PatchComplete : Form
    {
        /// <summary>
        /// The downloaded update; set before the dialog is shown.
        /// </summary>
        public string fileStartPath = "";

        public PatchComplete()
        {
            InitializeComponent();
        }

        private void PatchComplete_Load(object sender, EventArgs e)
        {
            lblMessage.Text = "The update was downloaded to:\n" + fileStartPath;
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start(fileStartPath);
                Close();
            }
            catch (Exception Excep)
            {
                MessageBox.Show(Excep.Message, null, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
