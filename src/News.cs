/*
 * Tool window that shows the launcher news from EF_LauncherData\EFL_News.txt under the startup
 * folder. When that file is missing, it shows the localized not-found message followed by the
 * path. It takes the main window's width, and closing it clears Main's record of the open window.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Eastern_Front_Launcher
{
    public partial class News : Form
    {
        private Main MainForm;
        private String newsFilePath = Application.StartupPath + @"\EF_LauncherData\EFL_News.txt";

        public News(Main _Main)
        {
            InitializeComponent();
            MainForm = _Main;
            Width = MainForm.Width;

            if (File.Exists(newsFilePath))
                tbNews.Lines = File.ReadAllLines(newsFilePath);
            else
                tbNews.Text = MainForm.lan.GetLanMessage(Languages.LanMessage.CannotFindFile) + newsFilePath;
        }

        private void News_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Lets the next click on the news button open a new window.
            MainForm.newsShown = false;
            MainForm.newsDLG = null;
        }
    }
}
