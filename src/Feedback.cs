/*
 * Collects user feedback in a form and emails it through the EasyMail component, using SMTP
 * settings read from an INI file. The constructor draws a random security code and shows it.
 * Sending needs three things: the typed code must match, WinINet must report a connection, and any
 * address given must be well formed. The combo box picks the feedback type, which sets the window
 * icon and the info button image. A caller can use ExceptionMessageHandle before the form loads to
 * prefill an error report; the ExceptionStartup flag it sets keeps Feedback_Load from resetting
 * the type.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;

namespace Eastern_Front_Launcher
{
    public partial class Feedback : Form
    {

        #region InternetConnectionSystem
        /// <summary>
        /// WinINet's connection check: the out parameter receives connection flags and the second
        /// argument is reserved, so it is passed as 0.
        /// </summary>
        [DllImport("wininet.dll")]
        private extern static bool InternetGetConnectedState(out int Description, int ReservedValue);

        public static bool IsConnectedToInternet()
        {
            int desc;
            // Only the returned connected state is used; the flags written to desc are discarded.
            return InternetGetConnectedState(out desc, 0);
        }
        #endregion
        public static bool IsValidEmailAddress(string sEmail)
        {
            // Null is rejected here because Regex.IsMatch throws on a null input.
            if (sEmail == null)
            {
                return false;
            }
            return Regex.IsMatch(sEmail, @"
            ^                             
            [-a-zA-Z0-9][-.a-zA-Z0-9]*    
            @                             
            [-.a-zA-Z0-9]+                
            (\.[-.a-zA-Z0-9]+)*           
            \.                            
            (                             
            com|edu|info|gov|int|mil|net|org|biz|
            name|museum|coop|aero|pro
            |
            [a-zA-Z]{2}
            )                             
            $", RegexOptions.IgnorePatternWhitespace);
        }
        /// <summary>
        /// Random.Next excludes max, so RandomNumber(1000, 99999) yields a value from 1000 to
        /// 99998.
        /// </summary>
        private int RandomNumber(int min, int max)
        {
            Random random = new Random();
            return random.Next(min, max);
        }
        /// <summary>
        /// Holds the code shown in lblSC; btnSendFeedback_Click compares the trimmed typed text
        /// against its decimal string.
        /// </summary>
        private int SecuirtyValue = 0; 

        /// <summary>
        /// Set by ExceptionMessageHandle so that Feedback_Load keeps the Error Report selection
        /// instead of selecting Compliment.
        /// </summary>
        bool ExceptionStartup = false;

        public Feedback()
        {
            InitializeComponent();
            // The code is drawn once per form, so it stays the same across failed attempts and
            // retries until a new form is created.
            int randomNum = RandomNumber(1000, 99999);
            SecuirtyValue = randomNum;
            lblSC.Text = randomNum.ToString();
        }

        /// <summary>
        /// Checks the connection, then the security code, then builds the subject and body. error
        /// becomes 1 only when the body was built, either without a sender address or with a valid
        /// one. The SMTP settings are then loaded, and the mail is sent only when error is 1, so an
        /// invalid address shows a warning and nothing is sent.
        /// </summary>
        private void btnSendFeedback_Click(object sender, EventArgs e)
        {
            int error = 0;
            string SciValue = SecuirtyValue.ToString();
            if (IsConnectedToInternet() == true)
            {
                // Whitespace around the typed code is ignored: with 4821 shown, " 4821 " matches
                // but "04821" does not.
                if (tbSecurityCode.Text.Trim() == SciValue)
                {
                    easyMail1.MailFrom = "feedback@feedback-desk.example";
                    easyMail1.MailTo = "support@feedback-desk.example";
                    // With no name, the subject is the product name followed by [Feedback] and the
                    // type in brackets, e.g. "... [Feedback] [Complaint]"; a typed name adds its
                    // own bracket before the type.
                    if (tstbName.Text.Trim() == "")
                    {
                        easyMail1.MailSubject = Application.ProductName + " [Feedback] [" + tscbFeedbackType.Text + "]";
                        
                    }
                    else
                    {
                        easyMail1.MailSubject = Application.ProductName + " [Feedback] [" + tstbName.Text + "] [" + tscbFeedbackType.Text + "]";

                    }

                    // An empty address still sends, just without the SENDERS EMAIL line at the top
                    // of the body.
                    if (tstbEmailAddress.Text.Trim() == "")
                    {
                        easyMail1.MailBody = rtbBody.Text + "\r\r\r\t Sample Team Feedback System [v2.4]";
                        error = 1;
                    }
                    else
                    {
                        if (IsValidEmailAddress(tstbEmailAddress.Text) == true)
                        {
                            easyMail1.MailBody = "SENDERS EMAIL [" + tstbEmailAddress.Text + "]\r\r" + rtbBody.Text + "\r\r\r\t Sample Team Feedback System [v2.4]";
                            error = 1;
                        }
                        else
                        {
                            MessageBox.Show("The email address you have entered apears to be incorrect,\rPlease modify before attempting to send feedback", null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            error = 0;
                        }
                        
                    }
                    


                    //1. The SMTP Server and its account are set in EF_LauncherData\EFL_Feedback.ini
                    IniFile smtp = new IniFile(Application.StartupPath + @"\EF_LauncherData\EFL_Feedback.ini");
                    easyMail1.SMTPServer = smtp.IniReadValue("smtp", "SERVER");
                    // Int32.Parse throws if the PORT value is not an integer, and this line sits
                    // outside the try below, so the catch there does not handle it.
                    easyMail1.SMTPPort = Int32.Parse(smtp.IniReadValue("smtp", "PORT"));
                    easyMail1.SMTPUsername = smtp.IniReadValue("smtp", "USERNAME");
                    easyMail1.SMTPPassword = smtp.IniReadValue("smtp", "PASSWORD");

                    if (error == 1)
                    {
                        // The title change plus DoEvents lets the window repaint before Send runs
                        // on this thread.
                        Text = "Eastern Front Launcher Feedback System v2.4 : Sending Feedback...";
                        Application.DoEvents();
                        try
                        {
                            // If Send returns false, no message is shown and the form stays open;
                            // only thrown exceptions reach the retry prompt.
                            if (easyMail1.Send() == true)
                            {
                                MessageBox.Show("Feedback Sent Succesfully", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                Close();

                            }
                        }
                        catch (Exception ex)
                        {
                            DialogResult Result = MessageBox.Show("Error Sending Feedback.\r\r[DETAILS: " + ex.Message + "]", null, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);
                            if (Result == DialogResult.Retry)
                            {
                                Application.DoEvents();
                                // Retry reruns the whole handler, which re-checks the connection
                                // and code and rereads the INI; each retry adds a nested call.
                                btnSendFeedback_Click(null, null);
                            }
                        }
                    }

                }
                else
                {
                    MessageBox.Show("Secuirty Code Has Been Typed Incorrectly", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                MessageBox.Show("You are currently disconnected from the internet\rPlease connect to the internet to send feedback", null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void rtbBody_TextChanged(object sender, EventArgs e)
        {
            if (rtbBody.Text != "")
            {
                btnSendFeedback.Enabled = true;
            }
            else
            {
                btnSendFeedback.Enabled = false;
            }

        }

        private void tscbFeedbackType_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Maps each type to a system icon for both the window and the info button; any other text
        /// leaves both unchanged.
        /// </summary>
        private void tscbFeedbackType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tscbFeedbackType.Text == "Compliment")
            {
                btnFTImage.Image = SystemIcons.Information.ToBitmap();
                Icon = SystemIcons.Information;
            }

            if (tscbFeedbackType.Text == "Complaint")
            {
                btnFTImage.Image = SystemIcons.Warning.ToBitmap();
                Icon = SystemIcons.Warning;
            }
            if (tscbFeedbackType.Text == "Error Report")
            {
                Icon = SystemIcons.Error;
                btnFTImage.Image = SystemIcons.Error.ToBitmap();
            }
        }

        /// <summary>
        /// The window starts with the Information icon. Unless an error report was prefilled, index
        /// 0 selects Compliment, and the checks below then set the icons for whichever type ends up
        /// selected.
        /// </summary>
        private void Feedback_Load(object sender, EventArgs e)
        {
            Icon = SystemIcons.Information;
            if (!ExceptionStartup)
            {
                tscbFeedbackType.SelectedIndex = 0;
            }
            if (tscbFeedbackType.Text == "Compliment")
            {
                btnFTImage.Image = SystemIcons.Information.ToBitmap();
                Icon = SystemIcons.Information;
            }

            if (tscbFeedbackType.Text == "Complaint")
            {
                btnFTImage.Image = SystemIcons.Warning.ToBitmap();
                Icon = SystemIcons.Warning;
            }
            if (tscbFeedbackType.Text == "Error Report")
            {
                Icon = SystemIcons.Error;
                btnFTImage.Image = SystemIcons.Error.ToBitmap();
            }
        }

        /// <summary>
        /// Shows a description of the selected type; with no selection, none of the checks match
        /// and nothing is shown.
        /// </summary>
        private void btnFTImage_Click(object sender, EventArgs e)
        {
            if (tscbFeedbackType.Text == "Compliment")
            {
                MessageBox.Show("Use this type of feedback to send a good report back to us", "Feedback Type: Compliment [INFO]", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            if (tscbFeedbackType.Text == "Complaint")
            {
                MessageBox.Show("Use this type of feedback to send a Complaint report.\r\rNOTE\rWe do not accept any form of verbal abuse, such reports shall be ignored.", "Feedback Type: Complaint [INFO]", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            if (tscbFeedbackType.Text == "Error Report")
            {
                MessageBox.Show("Use this type of feedback to send us an errors details report back to us so we can analyze it and try and fix it for future releases", "Feedback Type: Error Report [INFO]", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }



        /// <summary>
        /// Prefills an error report by fixing the type to Error Report (index 2) and disabling the
        /// combo box. The body holds the assembly name, OS version, processor count and startup
        /// folder, followed by the exception fields under brace headings. Calling it before the
        /// form loads keeps Feedback_Load from switching the type back to Compliment.
        /// </summary>
        public void ExceptionMessageHandle(string Message, string Source, string StackTrace, string TargetSite, string FullException)
        {
            ExceptionStartup = true;
            tscbFeedbackType.SelectedIndex = 2;
            tscbFeedbackType.Enabled = false;
            

            rtbBody.Text = System.Reflection.Assembly.GetExecutingAssembly().GetName() + "\r\r\r[SYSTEM DETAILS]\rOS Version Info: " + Environment.OSVersion + "\rNumber Of Processors: " + Environment.ProcessorCount + "\rApplication Startup DIR: " + Application.StartupPath + "\r\r\r";
            rtbBody.Text = rtbBody.Text + "{Message}\r" + Message + "\r\r{Source}\r" + Source + "\r\r{Stack Trace}\r" + StackTrace + "\r\r{Target Site}\r" + TargetSite + "\r\r{Full Exception}\r" + FullException;
            // After the body: its TextChanged handler disables the button while no address is typed.
            btnSendFeedback.Enabled = true;
            System.Media.SystemSounds.Beep.Play();
        }

        /// <summary>
        /// Handles TextChanged for both the address box and the body, so Send is enabled only while
        /// both hold non-whitespace text.
        /// </summary>
        private void tstbEmailAddress_TextChanged(object sender, EventArgs e)
        {
            if (rtbBody.Text.Trim() == "" || tstbEmailAddress.Text.Trim() == "")
            {
                btnSendFeedback.Enabled = false;
            }
            else
            {
                btnSendFeedback.Enabled = true;
            }
        }

    }
}
