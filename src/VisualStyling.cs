/*
 * Gives three picture-box buttons on the main form their hover, pressed and normal images and
 * their click actions. The constructor attaches a handler for each event on each box, so building
 * a second instance over the same boxes would run every handler twice. MouseEnter and MouseDown
 * swap in the over and down images, and MouseLeave restores the normal image and default cursor
 * unless the shared ExCode flag is false. Clicks open the feedback dialog, the language picker or
 * the news window. Exceptions in the image handlers are shown through the Feedback form.
 */
using System;
using System.Windows.Forms;
using Eastern_Front_Launcher.Properties;

namespace Eastern_Front_Launcher
{
    public class VisualStyling
    {
        private PictureBox pbFeedback;
        private PictureBox pbLanguage;
        private PictureBox pbNews;
        private Main MainForm;
        /// <summary>
        /// Shared by all three MouseLeave handlers: while false, leaving any of the boxes keeps its
        /// current image and cursor.
        /// </summary>
        public bool ExCode = true;
        /// <summary>
        /// Replaced by pbLanguage_Click after a language change, along with the main form's own
        /// reference.
        /// </summary>
        private Languages languages;

        public VisualStyling(PictureBox FeedbackBTN, PictureBox LanguageBTN, PictureBox NewsBTN, Main Main, Languages _languages)
        {
            pbFeedback = FeedbackBTN;
            pbLanguage = LanguageBTN;
            pbNews = NewsBTN;
            languages = _languages;
            MainForm = Main;

            pbFeedback.Click += new EventHandler(pbFeedback_Click);
            pbFeedback.MouseLeave += new EventHandler(pbFeedback_MouseLeave);
            pbFeedback.MouseEnter += new EventHandler(pbFeedback_MouseEnter);
            // The MouseDown handlers take EventArgs, and delegate contravariance lets them stand
            // in for a MouseEventHandler.
            pbFeedback.MouseDown += new MouseEventHandler(pbFeedback_MouseDown);

            LanguageBTN.Click += new EventHandler(pbLanguage_Click);
            LanguageBTN.MouseLeave += new EventHandler(pbLanguage_MouseLeave);
            LanguageBTN.MouseEnter += new EventHandler(pbLanguage_MouseEnter);
            LanguageBTN.MouseDown += new MouseEventHandler(pbLanguage_MouseDown);

            NewsBTN.Click += new EventHandler(pbNews_Click);
            NewsBTN.MouseLeave += new EventHandler(pbNews_MouseLeave);
            NewsBTN.MouseEnter += new EventHandler(pbNews_MouseEnter);
            NewsBTN.MouseDown += new MouseEventHandler(pbNews_MouseDown);
        }

        //*******************************************************************  
        public void pbFeedback_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                pbFeedback.Image = Resources.Feedback_Button_Over;
            }
            catch (Exception err)
            {
                Feedback MessageForm = new Feedback();
                MessageForm.ExceptionMessageHandle(err.Message, err.Source, err.StackTrace, err.TargetSite.ToString(), err.ToString());
                MessageForm.ShowDialog();
            }
        }
        public void pbLanguage_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                pbLanguage.Image = Resources.Lan_Button_Over;
            }
            catch (Exception err)
            {
                Feedback MessageForm = new Feedback();
                MessageForm.ExceptionMessageHandle(err.Message, err.Source, err.StackTrace, err.TargetSite.ToString(), err.ToString());
                MessageForm.ShowDialog();
            }
        }
        public void pbNews_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                pbNews.Image = Resources.News_Button_Over;
            }
            catch (Exception err)
            {
                Feedback MessageForm = new Feedback();
                MessageForm.ExceptionMessageHandle(err.Message, err.Source, err.StackTrace, err.TargetSite.ToString(), err.ToString());
                MessageForm.ShowDialog();
            }
        }

        //*******************************************************************
        public void pbFeedback_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                // Compared against the flag that pbFeedback_Click clears while its dialog is open,
                // so leave events raised during that time do not reset the image.
                if (ExCode == true)
                {
                    pbFeedback.Image = Resources.Feedback_Button;
                    MainForm.Cursor = Cursors.Default;
                }
            }
            catch (Exception err)
            {
                Feedback MessageForm = new Feedback();
                MessageForm.ExceptionMessageHandle(err.Message, err.Source, err.StackTrace, err.TargetSite.ToString(), err.ToString());
                MessageForm.ShowDialog();
            }
        }
        public void pbLanguage_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                if (ExCode == true)
                {
                    pbLanguage.Image = Resources.Lan_Button;
                    MainForm.Cursor = Cursors.Default;
                }
            }
            catch (Exception err)
            {
                Feedback MessageForm = new Feedback();
                MessageForm.ExceptionMessageHandle(err.Message, err.Source, err.StackTrace, err.TargetSite.ToString(), err.ToString());
                MessageForm.ShowDialog();
            }

        }
        public void pbNews_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                if (ExCode == true)
                {
                    pbNews.Image = Resources.News_Button;
                    MainForm.Cursor = Cursors.Default;
                }
            }
            catch (Exception err)
            {
                Feedback MessageForm = new Feedback();
                MessageForm.ExceptionMessageHandle(err.Message, err.Source, err.StackTrace, err.TargetSite.ToString(), err.ToString());
                MessageForm.ShowDialog();
            }

        }

        //********************************************************************
        public void pbFeedback_MouseDown(object sender, EventArgs e)
        {
            try
            {
                // The cursor is reset on press as well as on leave, so it is back to the default
                // even if MouseLeave is skipped while ExCode is false.
                pbFeedback.Image = Resources.Feedback_Button_Down;
                MainForm.Cursor = Cursors.Default;
            }
            catch (Exception err)
            {
                Feedback MessageForm = new Feedback();
                MessageForm.ExceptionMessageHandle(err.Message, err.Source, err.StackTrace, err.TargetSite.ToString(), err.ToString());
                MessageForm.ShowDialog();
            }
        }
        public void pbLanguage_MouseDown(object sender, EventArgs e)
        {

            try
            {
                pbLanguage.Image = Resources.Lan_Button_Down;
                MainForm.Cursor = Cursors.Default;
            }
            catch (Exception err)
            {
                Feedback MessageForm = new Feedback();
                MessageForm.ExceptionMessageHandle(err.Message, err.Source, err.StackTrace, err.TargetSite.ToString(), err.ToString());
                MessageForm.ShowDialog();
            }

        }
        public void pbNews_MouseDown(object sender, EventArgs e)
        {
            try
            {
                pbNews.Image = Resources.News_Button_Down;
                MainForm.Cursor = Cursors.Default;
            }
            catch (Exception err)
            {
                Feedback MessageForm = new Feedback();
                MessageForm.ExceptionMessageHandle(err.Message, err.Source, err.StackTrace, err.TargetSite.ToString(), err.ToString());
                MessageForm.ShowDialog();
            }

        }

        //********************************************************************
        public void pbFeedback_Click(object sender, EventArgs e)
        {
            // Holds the pressed image while the modal dialog is up; ShowDialog blocks until the
            // dialog closes.
            ExCode = false;
            Feedback MessageForm = new Feedback();
            MessageForm.ShowDialog();
            // A form shown with ShowDialog is not disposed on close, so it is released here.
            MessageForm.Dispose();
            ExCode = true;
            // Runs the leave handler by hand, with null arguments that it never reads, to restore
            // the normal image and cursor after ExCode is set back to true.
            pbFeedback_MouseLeave(null, null);
        }
        public void pbLanguage_Click(object sender, EventArgs e)
        {
            SelectLanguage LanguageForm = new SelectLanguage();
            if (LanguageForm.ShowDialog() == DialogResult.OK)
            {
                // Building the Languages instance relabels the main form right away; the
                // lower-cased short code is the INI section name, and a code with no section falls
                // back to "en".
                languages = new Languages(MainForm, LanguageForm.returnShortCode.ToLower());
                // Hands the new instance to the main form so that its own later text lookups use
                // the chosen language.
                MainForm.lan = languages;
            }
            // Disposed on every outcome, OK or not, since the dialog has been closed by this
            // point.
            LanguageForm.Dispose();

        }
        public void pbNews_Click(object sender, EventArgs e)
        {
            // The flag keeps a single News window: the first click creates and shows it, and while
            // the flag stays true, later clicks only bring that window to the front.
            if (MainForm.newsShown == false)
            {
                MainForm.newsDLG = new News(MainForm);
                MainForm.newsDLG.Show();
                // Runs the main form's location-changed handler directly, as if the form had
                // moved, once the new window is showing.
                MainForm.Main_LocationChanged(null, null);
                MainForm.newsShown = true;
            }
            else { MainForm.newsDLG.Focus(); }

        }




    }
}
