using System;
using System.Windows.Forms;

namespace Eastern_Front_Launcher
{
    public partial class SelectLanguage : Form
    {
        private static string lanFilePath = Application.StartupPath + "\\EF_LauncherData\\EFL_Languages.ini";

        /// <summary>
        /// The chosen two-letter code, the last two letters of the list entry ("English - EN").
        /// </summary>
        public string returnShortCode = "";

        public SelectLanguage()
        {
            InitializeComponent();
            lbLanguages.SelectedIndex = 0;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string item = lbLanguages.Text;
            returnShortCode = item.Substring(item.Length - 2);

            // Kept as the language that Main chooses at the next start.
            IniFile ini = new IniFile(lanFilePath);
            ini.IniWriteValue("lan_config", "DEFAULT", returnShortCode.ToLower());

            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
