using System;
using System.Windows.Forms;

namespace Eastern_Front_Launcher
{
    /// <summary>
    /// Writes the values of the info list and keeps the version fields that Main reads.
    /// </summary>
    public class PropertyCatagorys
    {
        // Rows 0-5 in the designer's order; ClientMajor and ClientMinor have no row.
        public enum EFProperty { ServerEFVersion, ClientEFVersion, CoHDirectory, LauncherVersion, FileServerStatus, OSInfo, ClientMajor, ClientMinor }

        private ListView lvProperties;

        public string _serverEFVersion = "";
        public string _clientEFVersion = "";
        public string _clientEFVersionMajor = "";
        public string _clientEFVersionMinor = "";

        public PropertyCatagorys(ListView Properties)
        {
            lvProperties = Properties;
        }

        /// <summary>
        /// Shows text in the value column of the property's row, with the accept icon (0) when
        /// condition is true and the remove icon (1) when false.
        /// </summary>
        public void SetProperty(EFProperty prop, String text, Boolean condition)
        {
            switch (prop)
            {
                case EFProperty.ServerEFVersion: _serverEFVersion = text; break;
                case EFProperty.ClientEFVersion: _clientEFVersion = text; break;
                case EFProperty.ClientMajor: _clientEFVersionMajor = text; return;
                case EFProperty.ClientMinor: _clientEFVersionMinor = text; return;
            }

            ListViewItem item = lvProperties.Items[(int)prop];
            item.SubItems[1].Text = text;
            item.ImageIndex = condition ? 0 : 1;
        }
    }
}
