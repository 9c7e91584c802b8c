/*
 * Loads the launcher's interface text from an INI file under the startup folder, with one section
 * per language code. The constructor picks the section, falling back to "en" when its first info
 * key reads empty, and writes the strings straight onto the main form's list items, buttons,
 * checkbox, label and action list. The Get methods then serve further strings on demand from the
 * same section, each mapping an enum value to a numbered key. When the INI file is absent, the
 * constructor shows a warning and leaves the form's text as it was, while the Get methods return
 * built-in English text.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;

namespace Eastern_Front_Launcher
{
    /// <summary>
    /// Each instance is bound to one main form and one language code, fixed at construction;
    /// switching language means building a new instance, whose constructor relabels the form again.
    /// </summary>
    public class Languages
    {
        private Main MainForm;
        /// <summary>
        /// Section name used for every lookup, so if the constructor replaces it with "en", all
        /// later Get calls on this instance read the fallback section too.
        /// </summary>
        private string Country;
        private string lanSectionNotFoundMsg;
        /// <summary>
        /// The static lanFilePath is declared below but is already set here, because static field
        /// initializers finish before any instance field initializer runs.
        /// </summary>
        private IniFile ini = new IniFile(lanFilePath);

        private static string lanFilePath = Application.StartupPath + "\\EF_LauncherData\\EFL_Languages.ini";
        /// <summary>
        /// Built once per instance from the static path and shown only when the INI file does not
        /// exist.
        /// </summary>
        private string lanFileNotFoundMsg = "Cannot Locate Language File:\n\n" + lanFilePath + "\n\nLauncher Will Use The Default Language (English UK).";

        //******** default controls functions *******************

        public Languages(Form _Main, string _Country)
        {
            try
            {
                // The cast throws InvalidCastException when the form is not a Main; the catch
                // below reports it before any text has been set.
                MainForm = (Main)_Main;
                Country = _Country;
                lanSectionNotFoundMsg = "Cannot Locate Language Section \"" + Country + "\" In File:\n\n" + lanFilePath + "\n\nLauncher Will Use The Default Language (English UK).";

                // Uses the first info key as a test for the whole section, so a section that lacks
                // only ef_info_01 is treated as missing. For example, code "de" with no [de]
                // section reads "" here, and every lookup below then uses [en].
                if (ini.IniReadValue(Country, "ef_info_01") == "") { Country = "en"; } //checks if language exists, if not reverts to default

                if (File.Exists(lanFilePath))
                {
                    // Assumes the list view already holds at least six items; a missing index
                    // throws and ends up in the catch, leaving the later controls unlabelled.
                    MainForm.lvProperties.Items[0].Text = ini.IniReadValue(Country, "ef_info_01");
                    MainForm.lvProperties.Items[1].Text = ini.IniReadValue(Country, "ef_info_02");
                    MainForm.lvProperties.Items[2].Text = ini.IniReadValue(Country, "ef_info_03");
                    MainForm.lvProperties.Items[3].Text = ini.IniReadValue(Country, "ef_info_04");
                    MainForm.lvProperties.Items[4].Text = ini.IniReadValue(Country, "ef_info_05");
                    MainForm.lvProperties.Items[5].Text = ini.IniReadValue(Country, "ef_info_06");

                    // The button's current mode picks the key, so the label matches what the
                    // button does now; mode values other than the ones tested leave the button
                    // text unchanged.
                    if (MainForm.btnPlay_Function == 0) { MainForm.btnPlay.Text = ini.IniReadValue(Country, "ef_control_01"); }//Play eastern front
                    else if (MainForm.btnPlay_Function == 1) { MainForm.btnPlay.Text = ini.IniReadValue(Country, "ef_control_07"); }//STOP
                    if (MainForm.btnUpdates_Function == 0) { MainForm.btnUpdates.Text = ini.IniReadValue(Country, "ef_control_02"); }//Check updates
                    else if (MainForm.btnUpdates_Function == 1) { MainForm.btnUpdates.Text = ini.IniReadValue(Country, "ef_control_05"); }//Pause
                    else if (MainForm.btnUpdates_Function == 2) { MainForm.btnUpdates.Text = ini.IniReadValue(Country, "ef_control_06"); }//Resume

                    MainForm.cbShowInfo.Text = ini.IniReadValue(Country, "ef_control_03");
                    MainForm.lblActions.Text = ini.IniReadValue(Country, "ef_control_04");
                    // Clearing first stops a later language switch from appending a second set of
                    // five entries; the entries are added in key order 01 to 05.
                    MainForm.cbActions.Items.Clear();
                    MainForm.cbActions.Items.Add(ini.IniReadValue(Country, "ef_actionitem_01"));
                    MainForm.cbActions.Items.Add(ini.IniReadValue(Country, "ef_actionitem_02"));
                    MainForm.cbActions.Items.Add(ini.IniReadValue(Country, "ef_actionitem_03"));
                    MainForm.cbActions.Items.Add(ini.IniReadValue(Country, "ef_actionitem_04"));
                    MainForm.cbActions.Items.Add(ini.IniReadValue(Country, "ef_actionitem_05"));

                }
                else { MessageBox.Show(lanFileNotFoundMsg, null, MessageBoxButtons.OK, MessageBoxIcon.Exclamation); }
            }
            catch (Exception e)
            {
                // Errors are shown in a modal Feedback dialog and construction still completes, so
                // controls set before the failure keep the new text and the rest keep the old.
                Feedback MessageForm = new Feedback();
                MessageForm.ExceptionMessageHandle(e.Message, e.Source, e.StackTrace, e.TargetSite.ToString(), e.ToString());
                MessageForm.ShowDialog();
            }
        }

        //******** functions *************************

        public enum LanInfoStatus { CannotLocateDirectory, Online, Unavailable, OSVersionNotRecognised, UnableToRecieve }
        /// <summary>
        /// Returns the status text for the current section, or null for an undefined enum value or
        /// when reading fails.
        /// </summary>
        public string GetLanInfoStatus(LanInfoStatus infostatus)
        {
            if (File.Exists(lanFilePath))
            {
                try
                {
                    switch (infostatus)
                    {
                        // The default arm only matches integers cast to the enum that name no
                        // member; its place before the other cases does not affect matching.
                        default: return null;
                        case Languages.LanInfoStatus.CannotLocateDirectory: { return ini.IniReadValue(Country, "ef_infostatus_01"); }
                        case Languages.LanInfoStatus.Online: { return ini.IniReadValue(Country, "ef_infostatus_02"); }
                        case Languages.LanInfoStatus.Unavailable: { return ini.IniReadValue(Country, "ef_infostatus_03"); }
                        case Languages.LanInfoStatus.OSVersionNotRecognised: { return ini.IniReadValue(Country, "ef_infostatus_04"); }
                        case Languages.LanInfoStatus.UnableToRecieve: { return ini.IniReadValue(Country, "ef_infostatus_05"); }
                    }
                }
                catch (Exception e)
                {
                    Feedback MessageForm = new Feedback();
                    MessageForm.ExceptionMessageHandle(e.Message, e.Source, e.StackTrace, e.TargetSite.ToString(), e.ToString());
                    MessageForm.ShowDialog();
                    return null;
                }
            }
            else
            {
                // Built-in English used when the INI file is absent, so callers still get text
                // without a language file.
                switch (infostatus)
                {
                    default: return null;
                    case Languages.LanInfoStatus.CannotLocateDirectory: { return "Cannot locate directory"; }
                    case Languages.LanInfoStatus.Online: { return "Online"; }
                    case Languages.LanInfoStatus.Unavailable: { return "Unavailable"; }
                    case Languages.LanInfoStatus.OSVersionNotRecognised: { return "Operating System Version Not Recognised"; }
                    case Languages.LanInfoStatus.UnableToRecieve: { return "Unable To Recieve Info"; }
                }
            }

        }

        public enum ControlText { PlayEF, CheckForUpdates, ShowInfo, Actions, Pause, Resume, Stop }
        /// <summary>
        /// Returns the label for a button or control in the current section; the keys match the
        /// ones the constructor uses, so text fetched here agrees with the labels set at startup.
        /// </summary>
        public string GetControlText(ControlText infostatus)
        {
            if (File.Exists(lanFilePath))
            {
                try
                {
                    switch (infostatus)
                    {
                        default: return null;
                        case Languages.ControlText.PlayEF: { return ini.IniReadValue(Country, "ef_control_01"); }
                        case Languages.ControlText.CheckForUpdates: { return ini.IniReadValue(Country, "ef_control_02"); }
                        case Languages.ControlText.ShowInfo: { return ini.IniReadValue(Country, "ef_control_03"); }
                        case Languages.ControlText.Actions: { return ini.IniReadValue(Country, "ef_control_04"); }
                        case Languages.ControlText.Pause: { return ini.IniReadValue(Country, "ef_control_05"); }
                        case Languages.ControlText.Resume: { return ini.IniReadValue(Country, "ef_control_06"); }
                        case Languages.ControlText.Stop: { return ini.IniReadValue(Country, "ef_control_07"); }
                    }
                }
                catch (Exception e)
                {
                    Feedback MessageForm = new Feedback();
                    MessageForm.ExceptionMessageHandle(e.Message, e.Source, e.StackTrace, e.TargetSite.ToString(), e.ToString());
                    MessageForm.ShowDialog();
                    return null;
                }
            }
            else
            {
                switch (infostatus)
                {
                    default: return null;
                    case Languages.ControlText.PlayEF: { return "Play Eastern Front"; }
                    case Languages.ControlText.CheckForUpdates: { return "Check For Updates"; }
                    case Languages.ControlText.ShowInfo: { return "Show Info"; }
                    case Languages.ControlText.Actions: { return "Actions"; }
                    case Languages.ControlText.Pause: { return "Pause"; }
                    case Languages.ControlText.Resume: { return "Resume"; }
                    case Languages.ControlText.Stop: { return "Stop"; }
                }
            }

        }

        public enum LanTitleStatus { GatheringInfo, RequestingLatestVersion, CheckingForUpdate, DownloadResuming }
        /// <summary>
        /// Same lookup pattern as the other Get methods, over the ef_titlestatus keys.
        /// </summary>
        public string GetLanTitleStatus(LanTitleStatus titlestatus)
        {
            if (File.Exists(lanFilePath))
            {
                try
                {
                    switch (titlestatus)
                    {
                        default: return null;
                        case Languages.LanTitleStatus.GatheringInfo: { return ini.IniReadValue(Country, "ef_titlestatus_01"); }
                        case Languages.LanTitleStatus.RequestingLatestVersion: { return ini.IniReadValue(Country, "ef_titlestatus_02"); }
                        case Languages.LanTitleStatus.CheckingForUpdate: { return ini.IniReadValue(Country, "ef_titlestatus_03"); }
                        case Languages.LanTitleStatus.DownloadResuming: { return ini.IniReadValue(Country, "ef_titlestatus_04"); }
                    }
                }
                catch (Exception e)
                {
                    Feedback MessageForm = new Feedback();
                    MessageForm.ExceptionMessageHandle(e.Message, e.Source, e.StackTrace, e.TargetSite.ToString(), e.ToString());
                    MessageForm.ShowDialog();
                    return null;
                }
            }
            else
            {
                switch (titlestatus)
                {
                    default: return null;
                    case Languages.LanTitleStatus.GatheringInfo: { return "Gathering Information"; }
                    case Languages.LanTitleStatus.RequestingLatestVersion: { return "Requesting Latest Version"; }
                    case Languages.LanTitleStatus.CheckingForUpdate: { return "Checking For Update"; }
                    case Languages.LanTitleStatus.DownloadResuming: { return "Download Resuming"; }
                }
            }
        }

        /// <summary>
        /// Turns '|' separators into line breaks so a single INI value can hold a message of
        /// several lines.
        /// </summary>
        string GetMessageLines(string messagevalue)
        {
            string[] parts = messagevalue.Split('|');
            string buildMessage = "";
            foreach (string cPart in parts)
            {
                // Every part, including the last, is followed by a newline: "A|B" becomes "A",
                // newline, "B", newline; a value with no '|' gains one trailing newline, and ""
                // becomes a lone newline.
                buildMessage = buildMessage + cPart + Environment.NewLine;
            }
            return buildMessage;
        }

        public enum LanMessage { CheckEFHomepage, CannotFindFile, VersionUpToData, UpdateAvailable, WouldYouLikeToDownload, CoHDirSavedSuccess, CoHDirSavedNotSuccess, SelectCoHDirectory }
        /// <summary>
        /// Like the other Get methods, but every result, from the file or from the built-in text,
        /// goes through GetMessageLines, so callers always get newline-terminated text.
        /// </summary>
        public string GetLanMessage(LanMessage message)
        {
            if (File.Exists(lanFilePath))
            {
                try
                {
                    switch (message)
                    {
                        default: return null;
                        case Languages.LanMessage.CheckEFHomepage: { return GetMessageLines(ini.IniReadValue(Country, "ef_message_01")); }
                        case Languages.LanMessage.CannotFindFile: { return GetMessageLines(ini.IniReadValue(Country, "ef_message_02")); }
                        case Languages.LanMessage.VersionUpToData: { return GetMessageLines(ini.IniReadValue(Country, "ef_message_03")); }
                        case Languages.LanMessage.UpdateAvailable: { return GetMessageLines(ini.IniReadValue(Country, "ef_message_04")); }
                        case Languages.LanMessage.WouldYouLikeToDownload: { return GetMessageLines(ini.IniReadValue(Country, "ef_message_05")); }
                        case Languages.LanMessage.CoHDirSavedSuccess: { return GetMessageLines(ini.IniReadValue(Country, "ef_message_06")); }
                        case Languages.LanMessage.CoHDirSavedNotSuccess: { return GetMessageLines(ini.IniReadValue(Country, "ef_message_07")); }
                        case Languages.LanMessage.SelectCoHDirectory: { return GetMessageLines(ini.IniReadValue(Country, "ef_message_08")); }
                    }
                }
                catch (Exception e)
                {
                    Feedback MessageForm = new Feedback();
                    MessageForm.ExceptionMessageHandle(e.Message, e.Source, e.StackTrace, e.TargetSite.ToString(), e.ToString());
                    MessageForm.ShowDialog();
                    return null;
                }
            }
            else
            {
                switch (message)
                {
                    default: return null;
                    // The fallback strings use the same '|' convention as the file;
                    // SelectCoHDirectory below therefore comes out as two lines.
                    case Languages.LanMessage.CheckEFHomepage: { return GetMessageLines("Would You Like To Proceed To The CoH: Eastern Front Homepage?"); }
                    case Languages.LanMessage.CannotFindFile: { return GetMessageLines("Cannot Locate File:"); }
                    case Languages.LanMessage.VersionUpToData: { return GetMessageLines("Your Current Eastern Front Version Is Up To Date."); }
                    case Languages.LanMessage.UpdateAvailable: { return GetMessageLines("An Update Is Available"); }
                    case Languages.LanMessage.WouldYouLikeToDownload: { return GetMessageLines("Would You Like To Download This Update?"); }
                    case Languages.LanMessage.CoHDirSavedSuccess: { return GetMessageLines("CoH Directory Information Succesfully Saved."); }
                    case Languages.LanMessage.CoHDirSavedNotSuccess: { return GetMessageLines("CoH Directory Information Did Not Save Succesfully."); }
                    case Languages.LanMessage.SelectCoHDirectory: { return GetMessageLines("Please Select Your' Company of Heroes Main Directory.|The Directory You Select Will Be Saved For Future Use."); }
                }
            }
        }
    }
}
