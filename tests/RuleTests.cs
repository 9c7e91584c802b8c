/*
 * Tests the launcher's language fallback, INI reading and writing, XML socket messages, property
 * rows, email checks, mail sending, and the update and play paths against the real Main form and
 * helper classes. Tests that need the form get it from Launcher.Start, which shows it and pumps
 * the message loop. Tests that expect a modal message create a Dialogs watcher before the form, so
 * a message raised during startup is also recorded and answered. The using blocks dispose in
 * reverse order, so the form closes before the watcher and the stub server stop.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using netDumbster.smtp;
using Xunit;

namespace Eastern_Front_Launcher.Tests
{
    /// <summary>The rules and error paths that the jobs rest on.</summary>
    public class RuleTests
    {
        [Fact]
        public void Languages_fall_back_to_en_for_a_missing_section_and_break_lines_at_the_bar()
        {
            // The checks expect English both on the form's controls and from the French Languages
            // object, and they expect the message's lines joined by Environment.NewLine, with a
            // trailing one.
            using (Main main = Launcher.Start())
            {
                Languages french = new Languages(main, "fr");
                Assert.Equal("Play Eastern Front", main.btnPlay.Text);
                Assert.Equal("Set CoH Directory", main.cbActions.Items[4]);
                Assert.Equal("Please Select Your' Company of Heroes Main Directory." + Environment.NewLine + "The Directory You Select Will Be Saved For Future Use." + Environment.NewLine,
                    french.GetLanMessage(Languages.LanMessage.SelectCoHDirectory));
            }
        }

        [Fact]
        public void Without_the_language_file_a_warning_is_shown_and_built_in_English_is_used()
        {
            // KeepFile puts the language file's bytes back even if an assertion throws, so later
            // tests still find the file.
            Launcher.KeepFile(Launcher.LanguageFile, () =>
            {
                File.Delete(Launcher.LanguageFile);
                // The warning appears while the form is built and shown, so the watcher must
                // already be running; it answers OK by default.
                using (Dialogs dialogs = new Dialogs())
                using (Main main = Launcher.Start())
                {
                    Assert.StartsWith("Cannot Locate Language File:", dialogs.All);
                    Assert.Equal("Set CoH Directory", main.cbActions.Items[4]);
                    Assert.Equal("Pause", main.lan.GetControlText(Languages.ControlText.Pause));
                    Assert.Equal("Unable To Recieve Info", main.lan.GetLanInfoStatus(Languages.LanInfoStatus.UnableToRecieve));
                    // Counting the non-empty lines checks that the built-in message keeps its two
                    // lines without fixing their wording.
                    Assert.Equal(2, main.lan.GetLanMessage(Languages.LanMessage.SelectCoHDirectory).Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).Length);
                }
            });
        }

        [Fact]
        public void IniFile_matches_regardless_of_case_and_a_write_keeps_the_rest_of_the_file()
        {
            string path = Path.GetTempFileName();
            try
            {
                // The reader is built before the file has its content, so these reads rely on each
                // call looking at the file as it is at that moment.
                IniFile ini = new IniFile(path);
                // The spaces in "DEFAULT = de " are trimmed on read. "other" belongs to
                // Lan_Config, so reading it from en gives "", which shows that a lookup stays
                // within its section.
                File.WriteAllText(path, "; comment\n[Lan_Config]\nDEFAULT = de \nother=1\n[EN]\nkey=value\n");
                Assert.Equal("de", ini.IniReadValue("lan_config", "default"));
                Assert.Equal("value", ini.IniReadValue("en", "KEY"));
                Assert.Equal("", ini.IniReadValue("en", "other"));
                Assert.Equal("", ini.IniReadValue("fr", "key"));

                ini.IniWriteValue("lan_config", "DEFAULT", "en");
                ini.IniWriteValue("en", "new", "added");
                ini.IniWriteValue("fr", "key", "valeur");
                // An existing key is rewritten in place without spaces. A new key goes straight
                // after its section's header, ahead of key=value. A missing section is appended at
                // the end under the name exactly as written.
                Assert.Equal(new[] { "; comment", "[Lan_Config]", "DEFAULT=en", "other=1", "[EN]", "new=added", "key=value", "[fr]", "key=valeur" }, File.ReadAllLines(path));

                // A file that does not exist reads as an empty string rather than throwing.
                Assert.Equal("", new IniFile(path + ".missing").IniReadValue("en", "key"));
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void Socket_messages_keep_any_value_well_formed()
        {
            XmlDocument doc = new XmlDocument();
            // Quotes, angle brackets, an ampersand and an apostrophe must come back unchanged
            // after XmlDocument parses the message.
            doc.LoadXml(new SocketXMLData().CheckDevLogin("a\"b", "<&'>"));
            Assert.Equal("EF_CheckDevLogin", doc.DocumentElement.GetAttribute("function"));
            Assert.Equal("a\"b", doc.DocumentElement.GetAttribute("username"));
            Assert.Equal("<&'>", doc.DocumentElement.GetAttribute("password"));
        }

        [Fact]
        public void Properties_go_to_their_row_with_the_icon_of_their_condition()
        {
            using (Main main = Launcher.Start())
            {
                // The flag picks the row's icon: true gives image 0 and false gives image 1.
                // OSInfo goes to row 5 and CoHDirectory to row 2.
                main.propC.SetProperty(PropertyCatagorys.EFProperty.OSInfo, "Linux", true);
                main.propC.SetProperty(PropertyCatagorys.EFProperty.CoHDirectory, "none", false);
                main.propC.SetProperty(PropertyCatagorys.EFProperty.ClientMinor, "05", true);
                Assert.Equal("Linux", main.lvProperties.Items[5].SubItems[1].Text);
                Assert.Equal(0, main.lvProperties.Items[5].ImageIndex);
                Assert.Equal("none", main.lvProperties.Items[2].SubItems[1].Text);
                Assert.Equal(1, main.lvProperties.Items[2].ImageIndex);
                // ClientMinor is only stored in the field and appears in no row.
                Assert.Equal("05", main.propC._clientEFVersionMinor);
                Assert.DoesNotContain(main.lvProperties.Items.Cast<ListViewItem>(), row => row.SubItems[1].Text == "05");
            }
        }

        [Fact]
        public void Email_addresses_are_checked_by_their_form()
        {
            // These cases require text before the @ and a dotted domain whose last part may be
            // longer than three letters. Null gives false.
            Assert.True(Feedback.IsValidEmailAddress("player.one@mail.example.de"));
            Assert.True(Feedback.IsValidEmailAddress("a@b.museum"));
            Assert.False(Feedback.IsValidEmailAddress("player@example"));
            Assert.False(Feedback.IsValidEmailAddress("@example.com"));
            Assert.False(Feedback.IsValidEmailAddress(null));
        }

        [Fact]
        public void EasyMail_sends_the_mail_to_the_SMTP_server()
        {
            // FreePort releases the port before returning, so the SMTP server can bind it.
            int port = UpdateServer.FreePort();
            using (SimpleSmtpServer smtp = SimpleSmtpServer.Start(port))
            {
                EasyMail mail = new EasyMail { MailFrom = "feedback@feedback-desk.example", MailTo = "support@feedback-desk.example", MailSubject = "Subject", MailBody = "Body text", SMTPServer = "127.0.0.1", SMTPPort = port };
                Assert.True(mail.Send());
                Assert.True(Launcher.WaitFor(() => smtp.ReceivedEmailCount == 1, 5000));
                Assert.Equal("Subject", smtp.ReceivedEmail[0].Headers["Subject"]);
                Assert.Contains("Body text", smtp.ReceivedEmail[0].MessageParts[0].BodyData);
            }
        }

        [Fact]
        public void Update_check_says_up_to_date_when_the_server_has_no_newer_version()
        {
            using (UpdateServer server = new UpdateServer("--major 1 --minor 0"))
            using (Dialogs dialogs = new Dialogs())
            using (Main main = Launcher.Start(server))
            {
                main.btnUpdates.PerformClick();
                // The test also waits for the button to be enabled again, so the check has
                // finished before the rows are read.
                Assert.True(Launcher.WaitFor(() => dialogs.Texts.Count == 1 && main.btnUpdates.Enabled));
                Assert.Equal("Your Current Eastern Front Version Is Up To Date." + Environment.NewLine, dialogs.Texts[0]);
                Assert.Equal(0, main.lvProperties.Items[1].ImageIndex);
            }
        }

        [Fact]
        public void Update_check_without_a_server_reports_the_socket_error()
        {
            using (Dialogs dialogs = new Dialogs())
            using (Main main = Launcher.Start())
            {
                // Nothing listens on a freshly freed port, so the connection is refused. The
                // message only has to contain "refused" in any case.
                main.ServerPort = UpdateServer.FreePort();
                main.btnUpdates.PerformClick();
                Assert.True(Launcher.WaitFor(() => dialogs.Texts.Count == 1 && main.btnUpdates.Enabled));
                Assert.Contains("refused", dialogs.Texts[0], StringComparison.OrdinalIgnoreCase);
                Assert.Equal("Unable To Recieve Info", main.lvProperties.Items[0].SubItems[1].Text);
                Assert.Equal(1, main.lvProperties.Items[0].ImageIndex);
            }
        }

        [Fact]
        public void Play_without_the_game_says_it_cannot_find_it()
        {
            using (Dialogs dialogs = new Dialogs())
            using (Main main = Launcher.Start())
            {
                main.btnPlay.PerformClick();
                // Equality with dialogs.All also proves that exactly one message appeared. Its
                // text mixes Environment.NewLine with a literal \n before the file name.
                Assert.Equal("Cannot Locate File:" + Environment.NewLine + "\nRelicCOH.exe", dialogs.All);
            }
        }
    }
}
