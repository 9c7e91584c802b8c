/*
 * Runs each launcher job end to end through a Main form started by Launcher.Start, sometimes
 * against a local UpdateServer. Dialogs supplies the answer for modal dialogs and records their
 * texts. Tests click buttons, set controls or call private handlers by name, then check control
 * texts, info rows, files and dialog texts. Language and feedback settings are changed only inside
 * KeepFile, and files, folders and processes a test creates are removed at its end.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using netDumbster.smtp;
using Xunit;

namespace Eastern_Front_Launcher.Tests
{
    /// <summary>One test for each job of the launcher, through Main as Program starts it.</summary>
    public class JobTests
    {
        /// <summary>
        /// DEFAULT is set to "de" before Main starts, so the button, label, first info row and all
        /// five action entries must come from the German section.
        /// </summary>
        [Fact]
        public void Start_takes_every_text_from_the_section_that_DEFAULT_names()
        {
            Launcher.KeepFile(Launcher.LanguageFile, () =>
            {
                new IniFile(Launcher.LanguageFile).IniWriteValue("lan_config", "DEFAULT", "de");
                using (Main main = Launcher.Start())
                {
                    Assert.Equal("Eastern Front Spielen", main.btnPlay.Text);
                    Assert.Equal("Aktionen", main.lblActions.Text);
                    Assert.Equal("Neueste Eastern Front Version", main.lvProperties.Items[0].Text);
                    Assert.Equal(new[] { "IP Info", "Dateiserver Anpingen", "Route Zum Dateiserver", "Systeminformationen", "CoH Verzeichnis Festlegen" }, main.cbActions.Items.Cast<string>());
                }
            });
        }

        [Fact]
        public void Play_argument_starts_the_game_with_the_launchers_arguments_in_one_instance_only()
        {
            string game = Path.Combine(Launcher.Dir, "RelicCOH.exe"), log = Path.Combine(Launcher.Dir, "RelicCOH.log");
            File.Copy(Launcher.Repo("stubs/RelicCOH.exe"), game, true);
            File.Delete(log);
            // Expected log for "-port:6112 -play -nomovies -window +extra +more": "-dev -mod
            // Eastern_Front" comes first, -port:6112 becomes "-port 6112", -play is dropped, and
            // the other switches keep their order.
            Process launcher = Launcher.Run("-port:6112 -play -nomovies -window +extra +more"), second = null;
            try
            {
                Assert.True(Launcher.WaitFor(() => File.Exists(log)));
                Assert.Equal("-dev -mod Eastern_Front -port 6112 -nomovies -window +extra +more", File.ReadAllText(log).Trim());

                // One instance only: a second launcher stops at its warning and never plays.
                second = Launcher.Run("-play");
                // A condition that is never true just waits the full 4000 ms, giving the second
                // launcher time to start the game if it were going to.
                Launcher.WaitFor(() => false, 4000);
                Assert.False(second.HasExited);
                Assert.Single(File.ReadAllLines(log));
            }
            finally
            {
                // second is still null if an earlier assertion failed, hence the null-conditional
                // Kill.
                second?.Kill();
                launcher.Kill();
                File.Delete(game);
                File.Delete(log);
            }
        }

        [Fact]
        public void Check_for_updates_fills_the_info_list_and_shows_the_update_notes()
        {
            // The server offers version 1.1 with notes, and answering No to the update prompt
            // keeps it the only dialog.
            using (UpdateServer server = new UpdateServer("--major 1 --minor 1 --notes \"Better tanks\""))
            using (Dialogs dialogs = new Dialogs(DialogResult.No))
            using (Main main = Launcher.Start(server))
            {
                main.btnUpdates.PerformClick();
                // Waiting for btnUpdates to be enabled again makes sure the check has finished
                // before the rows are read.
                Assert.True(Launcher.WaitFor(() => dialogs.Texts.Count == 1 && main.btnUpdates.Enabled));
                Assert.Contains("An Update Is Available", dialogs.All);
                Assert.Contains("Better tanks", dialogs.All);
                ListViewItem[] rows = main.lvProperties.Items.Cast<ListViewItem>().ToArray();
                // Rows 0 and 1 are the server and client versions: the newer 1.1 gets the accept
                // icon 0, and the client's 1.0 gets the remove icon 1.
                Assert.Equal(new[] { "1.1", "1.0" }, rows.Take(2).Select(row => row.SubItems[1].Text));
                Assert.Equal(new[] { 0, 1 }, rows.Take(2).Select(row => row.ImageIndex));
                Assert.Equal("1.0.0.0", rows[3].SubItems[1].Text);
                Assert.Equal("Unavailable", rows[4].SubItems[1].Text);
                Assert.Equal("Eastern Front Launcher", main.Text);
            }
        }

        [Fact]
        public void Download_pauses_and_resumes_with_a_range_request_to_the_whole_file()
        {
            using (UpdateServer server = new UpdateServer("--size 1048576 --rate 256"))
            using (Dialogs dialogs = new Dialogs(DialogResult.Yes))
            {
                Main main = Launcher.Start(server);
                ProgressBar bar = Launcher.Field<ProgressBar>(main, "pbMain");
                main.btnUpdates.PerformClick();
                Assert.True(Launcher.WaitFor(() => bar.Value >= 10));
                // For example "Downloaded 0.10mb / 1.00mb (10%)": two decimals against the 1.00mb
                // total of 1048576 bytes.
                Assert.Matches(@"Downloaded \d+\.\d\dmb / 1\.00mb \(\d+%\)$", main.Text);

                // The second click pauses. The partial file's length, read after 500 ms, must not
                // change in the next 500 ms.
                main.btnUpdates.PerformClick();
                Assert.Equal("Resume", main.btnUpdates.Text);
                Launcher.WaitFor(() => false, 500);
                long paused = new FileInfo(main.dwnFilePath).Length;
                Assert.InRange(paused, 1, 1048575);
                Launcher.WaitFor(() => false, 500);
                Assert.Equal(paused, new FileInfo(main.dwnFilePath).Length);

                // The third click resumes. The exact length and byte i equal to i mod 256 (byte
                // 300 holds 44) show the download continued at the paused offset, without a
                // restart or duplicated bytes.
                main.btnUpdates.PerformClick();
                Assert.True(Launcher.WaitFor(() => main.IsDisposed));
                // Skip(1) drops the update prompt, so PatchComplete is the only dialog after it.
                Assert.Equal(new[] { "PatchComplete" }, dialogs.Texts.Skip(1));
                byte[] file = File.ReadAllBytes(main.dwnFilePath);
                Assert.Equal(1048576, file.Length);
                Assert.True(file.Select((b, i) => b == (byte)i).All(same => same));
                Directory.Delete(Path.GetDirectoryName(main.dwnFilePath), true);
            }
        }

        [Fact]
        public void Show_info_slides_the_window_open_and_closed()
        {
            using (Main main = Launcher.Start())
            {
                // Heights are read right after setting Checked, so the resize from 255 to 430 and
                // back must finish inside the handler.
                Assert.Equal(255, main.Height);
                main.cbShowInfo.Checked = true;
                Assert.Equal(430, main.Height);
                Assert.True(main.lvProperties.Visible);
                main.cbShowInfo.Checked = false;
                Assert.Equal(255, main.Height);
                Assert.False(main.lvProperties.Visible);
            }
        }

        [Fact]
        public void Actions_start_the_windows_programs_and_save_the_chosen_directory()
        {
            string log = Path.Combine(Launcher.Dir, "actions.log"), cmd = Path.Combine(Launcher.Dir, "cmd"), system32 = Path.Combine(Launcher.Dir, "System32");
            Directory.CreateDirectory(system32);
            // comspec and systemroot point at the test folder, so the actions start the recording
            // scripts instead of the shell and msinfo32.exe.
            Environment.SetEnvironmentVariable("comspec", Recorder(cmd, log));
            Environment.SetEnvironmentVariable("systemroot", Launcher.Dir);
            Recorder(Path.Combine(system32, "msinfo32.exe"), log);
            string chosen = null;
            try
            {
                // The answer stores the folder browser's selected path and presses its OK, so
                // action 4 saves a known directory.
                using (Dialogs dialogs = new Dialogs(DialogResult.OK, form =>
                {
                    chosen = Launcher.Field<FolderBrowserDialog>(form, "owner").SelectedPath;
                    form.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
                }))
                using (Main main = Launcher.Start())
                {
                    // Indices 0 to 3 each start one program. The empty log line is msinfo32.exe
                    // run without arguments.
                    for (int action = 0; action < 4; action++) main.cbActions.SelectedIndex = action;
                    Assert.True(Launcher.WaitFor(() => File.Exists(log) && File.ReadAllLines(log).Length == 4));
                    // Mono reads the backslashes of the arguments as escapes.
                    Assert.Equal(new[] { "", "/k %windir%system32ipconfig.exe", "/k ping fileserver.example", "/k tracert fileserver.example" }, File.ReadAllLines(log).OrderBy(line => line, StringComparer.Ordinal));

                    main.cbActions.SelectedIndex = 4;
                    Assert.Equal("CoH Directory Information Succesfully Saved." + Environment.NewLine, dialogs.Texts.Last());
                    // Once GetRegCohDirectory runs, info row 2 and CoHDirectory must both hold the
                    // chosen path.
                    Launcher.Call(main, "GetRegCohDirectory");
                    Assert.Equal(chosen, main.lvProperties.Items[2].SubItems[1].Text);
                    Assert.Equal(chosen, main.CoHDirectory);
                }
            }
            finally
            {
                File.Delete(log);
                File.Delete(cmd);
                Directory.Delete(system32, true);
            }
        }

        // A program that appends the arguments it was given to the log.
        private static string Recorder(string path, string log)
        {
            // Each run appends all its arguments, joined by spaces, as one line. WaitForExit makes
            // sure chmod has finished before the script is used.
            File.WriteAllText(path, "#!/bin/sh\necho \"$*\" >> \"" + log + "\"\n");
            Process.Start("chmod", "+x \"" + path + "\"").WaitForExit();
            return path;
        }

        [Fact]
        public void Language_button_switches_every_text_and_keeps_the_choice_while_cancel_changes_nothing()
        {
            Launcher.KeepFile(Launcher.LanguageFile, () =>
            {
                using (Main main = Launcher.Start())
                {
                    // Cancel must leave the English texts and an empty DEFAULT.
                    using (new Dialogs(answer: form => form.DialogResult = DialogResult.Cancel))
                        main.vs.pbLanguage_Click(null, null);
                    Assert.Equal("Play Eastern Front", main.btnPlay.Text);
                    Assert.Equal("", new IniFile(Launcher.LanguageFile).IniReadValue("lan_config", "DEFAULT"));

                    // Index 1 is "Deutsch - DE". Accepting it switches every text at once and
                    // stores "de", the lower-cased last two letters.
                    using (new Dialogs(answer: form =>
                    {
                        form.Controls.OfType<ListBox>().Single().SelectedIndex = 1;
                        ((Button)form.AcceptButton).PerformClick();
                    }))
                        main.vs.pbLanguage_Click(null, null);
                    Assert.Equal("Eastern Front Spielen", main.btnPlay.Text);
                    Assert.Equal("Info Zeigen", main.cbShowInfo.Text);
                    Assert.Equal("Datei Nicht Gefunden:" + Environment.NewLine, main.lan.GetLanMessage(Languages.LanMessage.CannotFindFile));
                    Assert.Equal("de", new IniFile(Launcher.LanguageFile).IniReadValue("lan_config", "DEFAULT"));
                }
            });
        }

        [Fact]
        public void Feedback_checks_the_code_and_the_address_before_it_sends_and_sends_only_over_TLS()
        {
            string settings = Path.Combine(Launcher.Dir, "EF_LauncherData", "EFL_Feedback.ini");
            int port = UpdateServer.FreePort();
            Launcher.KeepFile(settings, () =>
            {
                new IniFile(settings).IniWriteValue("smtp", "SERVER", "127.0.0.1");
                new IniFile(settings).IniWriteValue("smtp", "PORT", port.ToString());
                using (SimpleSmtpServer smtp = SimpleSmtpServer.Start(port))
                using (Main main = Launcher.Start())
                using (Dialogs dialogs = new Dialogs(DialogResult.Cancel, form =>
                {
                    Launcher.Field<RichTextBox>(form, "rtbBody").Text = "Great mod";
                    ToolStripTextBox address = Launcher.Field<ToolStripTextBox>(form, "tstbEmailAddress");
                    TextBox code = Launcher.Field<TextBox>(form, "tbSecurityCode");
                    Button send = Launcher.Field<Button>(form, "btnSendFeedback");
                    // Send is pressed three times: with a wrong code, then the right code padded
                    // with spaces but a bad address, then with both valid. The padded code passing
                    // shows it is trimmed.
                    address.Text = "not an address";
                    code.Text = "1";
                    send.PerformClick();
                    code.Text = " " + Launcher.Field<Label>(form, "lblSC").Text + " ";
                    send.PerformClick();
                    address.Text = "player@example.com";
                    send.PerformClick();
                    form.Close();
                }))
                {
                    main.vs.pbFeedback_Click(null, null);
                    // Exactly four dialogs: the form, the code error, the address error and the
                    // send error, and the server receives nothing.
                    Assert.Equal("Feedback", dialogs.Texts[0]);
                    Assert.Equal("Secuirty Code Has Been Typed Incorrectly", dialogs.Texts[1]);
                    Assert.StartsWith("The email address you have entered apears to be incorrect", dialogs.Texts[2]);
                    // The test server offers no STARTTLS, so nothing is sent to it in plain text.
                    Assert.StartsWith("Error Sending Feedback.", dialogs.Texts[3]);
                    Assert.Contains("secure connections", dialogs.Texts[3]);
                    Assert.Equal(4, dialogs.Texts.Count);
                    Assert.Equal(0, smtp.ReceivedEmailCount);
                }
            });
        }

        [Fact]
        public void News_opens_once_under_the_main_window_follows_it_and_opens_again_after_closing()
        {
            using (Main main = Launcher.Start())
            {
                main.vs.pbNews_Click(null, null);
                News news = main.newsDLG;
                Assert.True(news.Visible && main.newsShown);
                // The window opens below the main window, and a second click reuses it.
                Assert.True(news.Top >= main.Top + main.Height);
                main.vs.pbNews_Click(null, null);
                Assert.Same(news, main.newsDLG);

                int left = news.Left;
                // Moving the main window 40 pixels right moves the news window by the same 40.
                main.Left += 40;
                Assert.Equal(left + 40, news.Left);

                news.Close();
                Assert.False(main.newsShown);
                Assert.Null(main.newsDLG);
                main.vs.pbNews_Click(null, null);
                Assert.NotSame(news, main.newsDLG);
                main.newsDLG.Close();
            }
        }

        [Fact]
        public void Help_button_opens_the_credits()
        {
            using (Main main = Launcher.Start())
            using (Dialogs dialogs = new Dialogs())
            {
                // The handler must show only Credits and set Cancel to true.
                CancelEventArgs help = new CancelEventArgs();
                Launcher.Call(main, "Main_HelpButtonClicked", main, help);
                Assert.Equal(new[] { "Credits" }, dialogs.Texts);
                Assert.True(help.Cancel);
            }
        }

        [Fact]
        public void Logo_asks_before_it_opens_the_homepage()
        {
            using (Main main = Launcher.Start())
            {
                using (Dialogs dialogs = new Dialogs(DialogResult.No))
                {
                    Launcher.Call(main, "pbLogo_MouseClick", main, null);
                    Assert.Contains("Homepage?", dialogs.All);
                }
                // Yes hands the address to Process.Start, which has no browser on this machine.
                using (new Dialogs(DialogResult.Yes))
                    Assert.Throws<Win32Exception>(() => Launcher.Call(main, "pbLogo_MouseClick", main, null));
            }
        }

        [Fact]
        public void Developer_login_is_checked_by_the_server()
        {
            // The server accepts user tester with password s3cret.
            using (UpdateServer server = new UpdateServer("--dev tester:s3cret"))
            using (Main main = Launcher.Start(server))
            {
                string password = "wrong";
                // The wrong password must leave the form visible. The right one must then end
                // ShowDialog with OK.
                using (Dialogs dialogs = new Dialogs(DialogResult.OK, form =>
                {
                    Launcher.Field<TextBox>(form, "tbUsername").Text = "tester";
                    Launcher.Field<TextBox>(form, "tbPassword").Text = password;
                    ((Button)form.AcceptButton).PerformClick();
                    Assert.True(form.Visible);
                    Launcher.Field<TextBox>(form, "tbPassword").Text = "s3cret";
                    ((Button)form.AcceptButton).PerformClick();
                }))
                {
                    Assert.Equal(DialogResult.OK, new DevLogin(main).ShowDialog());
                    Assert.Equal(new[] { "DevLogin", "The login was refused." }, dialogs.Texts);
                }
            }
        }

        [Fact]
        public void Closing_is_refused_while_a_download_runs_and_allowed_after_stop()
        {
            using (UpdateServer server = new UpdateServer("--size 1048576 --rate 128"))
            using (new Dialogs(DialogResult.Yes))
            {
                Main main = Launcher.Start(server);
                ProgressBar bar = Launcher.Field<ProgressBar>(main, "pbMain");
                main.btnUpdates.PerformClick();
                Assert.True(Launcher.WaitFor(() => bar.Value > 0));
                // Close during the download is refused, so the form is not disposed.
                main.Close();
                Assert.False(main.IsDisposed);

                // btnPlay stops the download here. Afterwards both buttons show their idle texts
                // and Close disposes the form.
                main.btnPlay.PerformClick();
                Assert.Equal("Play Eastern Front", main.btnPlay.Text);
                Assert.Equal("Check For Updates", main.btnUpdates.Text);
                main.Close();
                Assert.True(main.IsDisposed);
                Directory.Delete(Path.GetDirectoryName(main.dwnFilePath), true);
            }
        }
    }
}
