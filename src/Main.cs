/*
 * Runs the launcher's main window, where each button is a small state machine driven by
 * btnUpdates_Function and btnPlay_Function. At startup it picks a language and reads command-line
 * switches, which can start the game, open a dev login or begin an update check. An update check
 * gathers local facts on the UI thread, then a worker thread exchanges two XML messages with a
 * version server over raw TCP. If a newer build exists and the user agrees, a second worker
 * streams the installer over HTTP with a byte range, so Pause can resume from the partial file's
 * length. Worker threads reach the form only through Invoke with the delegate types declared
 * below. enableExit and the grayed system-menu Close item keep the window open while that work
 * runs.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Text;
using System.Runtime.InteropServices;

using Eastern_Front_Launcher.Properties;
using EF.API.Taskbar;

namespace Eastern_Front_Launcher
{
    /// <summary>
    /// One form holds both the UI and the update state, so the stream, request and flag fields
    /// below are shared between the UI thread and the download threads.
    /// </summary>
    public class Main : Form
    {
        /// <summary>
        /// Static because the instance field initializer for ini reads it, and C# field
        /// initializers may not read instance fields.
        /// </summary>
        private static string lanFilePath = Application.StartupPath + @"\EF_LauncherData\EFL_Languages.ini";
        /// <summary>
        /// System-menu command id of Close, passed as the item id to EnableMenuItem in
        /// ButtonsEnabled.
        /// </summary>
        private const uint SC_CLOSE = 0xF060;
        /// <summary>
        /// Flag value that grays a menu item; ButtonsEnabled(false) uses it to disable the
        /// title-bar close.
        /// </summary>
        private const uint MF_GRAYED = 0x00000001;

        /// <summary>
        /// Built in the constructor around lvProperties; every Get* method reports into it, and its
        /// stored client/server version fields feed the comparison in GetEFLatestVersion and the
        /// request in DownloadInfo.
        /// </summary>
        public PropertyCatagorys propC;
        public VisualStyling vs;
        /// <summary>
        /// Chosen in the constructor, from the ini override if set or else from the UI culture; all
        /// user-visible text in this form comes from it.
        /// </summary>
        public Languages lan;
        string decimalChar;

        #region Delegates

        /// <summary>
        /// Each delegate matches the signature of a form method that a worker thread calls through
        /// Control.Invoke, so the call runs on the UI thread and the worker waits until it returns.
        /// </summary>
        private delegate void BoolArgumentCallBack(Boolean Condition);
        private delegate void IntArgumentCallBack(int Num);
        private delegate void SingleArgumentCallBack(float Num);
        private delegate void StringArgumentCallBack(string Text);
        private delegate void NoArgumentCallBack();
        /// <summary>
        /// Matches UpdateProgress and UpdateProgressW7, which take bytes written so far and the
        /// total expected.
        /// </summary>
        private delegate void UpdateProgessCallback(Int64 BytesRead, Int64 TotalBytes);
        /// <summary>
        /// Matches propC.SetProperty so worker threads can update a property row.
        /// </summary>
        private delegate void SetPropArgumentCallBack(PropertyCatagorys.EFProperty prop, String text, Boolean Condition);
        /// <summary>
        /// Matches ShowMessageBox, letting DownloadInfo raise a dialog from the UI thread.
        /// </summary>
        private delegate void MSGArgumentCallBack(String message, String title, MessageBoxButtons button, MessageBoxIcon icon);

        #endregion Delegates

        #region Internal Variables

        /// <summary>
        /// Holds whichever worker is current: first the DownloadInfo thread, then the Download
        /// thread. The Pause and Stop paths call Abort on it.
        /// </summary>
        Thread thrDownload;
        /// <summary>
        /// System-menu handle fetched once in the constructor; ButtonsEnabled grays or restores
        /// Close through it.
        /// </summary>
        IntPtr hMenu;
        /// <summary>
        /// The HTTP body stream is a field, not a local, so that Pause and Stop on the UI thread
        /// can close it while Download is blocked reading it.
        /// </summary>
        System.IO.Stream strResponse;
        /// <summary>
        /// Target file stream for the installer; created or appended in Download, closed by Pause,
        /// Stop and Download's own cleanup.
        /// </summary>
        System.IO.Stream strLocal;
        /// <summary>
        /// Request and response are kept as fields for the same reason as the streams:
        /// btnUpdates_Click and btnPlay_Click close webResponse directly.
        /// </summary>
        HttpWebRequest webRequest;
        HttpWebResponse webResponse;
        /// <summary>
        /// Last computed percentage, written by both progress methods before it goes to the
        /// progress bar.
        /// </summary>
        static int PercentProgress;
        private ContextMenuStrip cmsLabel;
        private ToolStripMenuItem copyToolStripMenuItem;
        /// <summary>
        /// Tick handler grows the form one 5-pixel step per tick until it reaches 430.
        /// </summary>
        private System.Windows.Forms.Timer FormSlideTimer;
        private Panel BlackPanel1;
        private PictureBox pbFeedback;
        private ProgressBar pbMain;
        private PictureBox pbLogo;
        /// <summary>
        /// Tick handler shrinks the form one 5-pixel step per tick until it reaches 255.
        /// </summary>
        private System.Windows.Forms.Timer FormAscendTimer;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ImageList lvImages;
        public ComboBox cbActions;
        public Label lblActions;
        public CheckBox cbShowInfo;
        public Button btnUpdates;
        public Button btnPlay;
        public ListView lvProperties;
        private PictureBox pbLanguage;
        private PictureBox pbNews;
        private Panel panel1;

        #endregion Internal Variables

        #region Procedures and Functions

        // Used to import windows api methods/calls //
        [DllImport("wininet.dll")]
        private extern static bool InternetGetConnectedState(out int Description, int ReservedValue);

        /// <summary>
        /// Returns only the success result of the wininet call; the flags written to Desc are
        /// discarded. GetFileServerStatus checks this before pinging.
        /// </summary>
        public static bool IsConnectedToInternet()
        {
            int Desc;
            return InternetGetConnectedState(out Desc, 0);
        }

        /// <summary>
        /// With bRevert false this returns the window's own system menu so items on it can be
        /// changed.
        /// </summary>
        [DllImport("user32.dll")]
        static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        /// <summary>
        /// Enables or grays one system-menu item; the result is not checked by callers.
        /// </summary>
        [DllImport("user32.dll")]
        static extern int EnableMenuItem(IntPtr hMenu, uint wIDEnableItem, uint wEnable);

        /// <summary>
        /// Applied to lvProperties with "explorer" in the constructor.
        /// </summary>
        [DllImport("uxtheme", CharSet = CharSet.Unicode)]
        public extern static Int32 SetWindowTheme(IntPtr hWnd, String textSubAppName, String textSubIdList);

        #endregion Procedures and Functions

        #region Public Variables

        // Socket Vars //
        public SocketXMLData sxml = new SocketXMLData();
        /// <summary>
        /// Captured once; its Platform and Version drive GetOSInfo, the choice of progress callback
        /// (6.1 gets taskbar progress) and the news window offsets.
        /// </summary>
        OperatingSystem os = Environment.OSVersion;
        /// <summary>
        /// ASCII, so any non-ASCII character in a request or reply becomes '?'.
        /// </summary>
        public ASCIIEncoding encoder = new ASCIIEncoding();
        /// <summary>
        /// Default server, replaced by a -server: switch. DownloadInfo passes it to
        /// IPAddress.Parse, so it must be a literal IP; a host name throws FormatException, which
        /// ends in the feedback dialog and FailFast.
        /// </summary>
        public String ServerAddress = "203.0.113.10";
        /// <summary>
        /// Port used for both the endpoint and BeginConnect in DownloadInfo.
        /// </summary>
        public int ServerPort = 3695;

        // Passed Vars //
        string argPort = "";
        /// <summary>
        /// Set by the constructor's switch handling and read only when btnPlay_Click builds the
        /// game's argument string.
        /// </summary>
        bool argNoMovies = false;
        bool argWindow = false;
        /// <summary>
        /// Collects unrecognized arguments, each prefixed with a space, for passing through to the
        /// game.
        /// </summary>
        string argExtra = "";

        // News Panel //
        public bool newsShown = false;
        /// <summary>
        /// Stays null until another window assigns it; the location and size handlers below swallow
        /// the resulting NullReferenceException.
        /// </summary>
        public News newsDLG = null;

        #endregion Public Variables

        #region Private Variables

        /// <summary>
        /// Language preference store; the constructor reads key DEFAULT in section lan_config.
        /// </summary>
        IniFile ini = new IniFile(lanFilePath);
        System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.CurrentUICulture;
        /// <summary>
        /// Set by GetRegCohDirectory from the first registry value found; stays empty when neither
        /// key exists.
        /// </summary>
        public String CoHDirectory = "";
        private String LauncherDataDir = Application.StartupPath + @"\EF_LauncherData";

        // Update Vars //
        public int btnUpdates_Function = 0;
        /// <summary>
        /// Written by ShowUpdateAvailable on the UI thread and read by UpdateDownload on the worker
        /// right after that Invoke returns. Invoke waits for the call to finish, so the answer is
        /// always in place by then.
        /// </summary>
        Boolean downloadUpdate = false;
        /// <summary>
        /// Set by Pause. Download checks it after every chunk and breaks out; its exception filter
        /// and finally block also use it to tell a pause from a failure.
        /// </summary>
        Boolean goPause = false;
        /// <summary>
        /// Set by Stop before the streams are closed, so Download's exception filter swallows the
        /// resulting read error instead of calling FailFast.
        /// </summary>
        Boolean goStop = false;

        // File Path Vars //
        public String dwnFilePath = "";
        /// <summary>
        /// URL and target version come from the server's update XML in UpdateDownload; Download
        /// reads all three again on each resume.
        /// </summary>
        private String downloadURL = "";
        private String downloadMajor = "";
        private String downloadMinor = "";

        // Play Button Vars //
        public int btnPlay_Function = 0;

        // Close Button //
        private Boolean enableExit = true;

        #endregion Private Variables

        /// <summary>
        /// Designer container for the timers, image list and context menu; disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Order matters: propC, lan and the menu handle must exist before the argument loop,
        /// because -update and -play call the button handlers, which use all three. The -dev dialog
        /// opens modally during construction, before the main form is shown.
        /// </summary>
        public Main()
        {
            InitializeComponent();

            // Start launcher in collapsed mode //
            this.Height = 255;

            // Gives the property list the Explorer visual style. Reading Handle here also creates
            // the window handle early.
            SetWindowTheme(lvProperties.Handle, "explorer", null);
            hMenu = GetSystemMenu(this.Handle, false);
            propC = new PropertyCatagorys(lvProperties);

            // Check for language preference on start
            if (ini.IniReadValue("lan_config", "DEFAULT") == "")
                lan = new Languages(this, ci.TwoLetterISOLanguageName);
            else
                lan = new Languages(this, ini.IniReadValue("lan_config", "DEFAULT"));

            // Built after lan, which it receives as a constructor argument.
            vs = new VisualStyling(pbFeedback, pbLanguage, pbNews, this, lan);

            // Currency decimal separator of the UI culture; stored but not read again in this
            // form.
            decimalChar = ci.NumberFormat.CurrencyDecimalSeparator;
            string[] aPassedArgs = Environment.GetCommandLineArgs();
            // Deferred, so the game starts only after the whole argument list is read. For
            // example, "-play -window" still launches windowed.
            bool argPlay = false; // Play waits for the arguments that follow it
            foreach (string cmdLine_arg in aPassedArgs)
            {
                switch (cmdLine_arg) // Looks for the following arguments if wanted //
                {
                    case "-dev":
                        Eastern_Front_Launcher.DevLogin devLogin = new Eastern_Front_Launcher.DevLogin(this);
                        devLogin.ShowDialog(); //--> shows the DevLogin dialog
                        break;
                    case "-play":
                        argPlay = true;
                        break;
                    case "-update":
                        Application.DoEvents();
                        // The handler ignores sender and e, so nulls are fine; it starts the same
                        // update check as the button.
                        btnUpdates_Click(null, null);
                        break;
                    default:
                        // Values are split on ':'. For example, "-port:6112" gives argPort "6112",
                        // while "-server:a:b" splits into three parts and is ignored.
                        if (cmdLine_arg.StartsWith("-port:"))
                        {
                            String[] split = cmdLine_arg.Split(':');
                            if (split.Length == 2)
                                argPort = split[1];
                        }
                        else if (cmdLine_arg.StartsWith("-server:"))
                        {
                            String[] split = cmdLine_arg.Split(':');
                            if (split.Length == 2)
                                ServerAddress = split[1];
                        }
                        else if (cmdLine_arg.StartsWith("-nomovies"))
                        {
                            argNoMovies = true;
                        }
                        else if (cmdLine_arg.StartsWith("-window"))
                        {
                            argWindow = true;
                        }
                        else if (cmdLine_arg != aPassedArgs[0])
                        {
                            argExtra += " " + cmdLine_arg;
                        }
                        break;
                }
            }
            // Launching here uses the port, server and window flags gathered above, whatever their
            // order on the command line.
            if (argPlay)
                btnPlay_Click(null, null);
        }

        /// <summary>
        /// Runs on a worker thread started by btnUpdates_Click and talks to the server in two
        /// request/reply rounds over one TCP connection. The first round fetches the latest
        /// version. The second sends the client's major and minor numbers and gets back "false" or
        /// update XML. Socket errors mark the server version row as failed and re-enable the UI.
        /// WebException, which comes from UpdateDownload's file fetch, and every other exception
        /// end the process. All UI work goes through Invoke.
        /// </summary>
        private void DownloadInfo()
        {
            // initilize client
            TcpClient tcpClient = new TcpClient();
            try
            {
                // Building the endpoint parses ServerAddress; a non-IP string throws
                // FormatException here, before any connect attempt.
                IPEndPoint ep = new IPEndPoint(System.Net.IPAddress.Parse(ServerAddress), ServerPort);

                // Starts connecting with asyncronous method to avoid frozen loader in case it wont connect
                IAsyncResult ar = tcpClient.BeginConnect(ServerAddress, ServerPort, null, null);
                System.Threading.WaitHandle wh = ar.AsyncWaitHandle;
                try
                {
                    // Try connecting for 5 seconds - if connection fails client shows socketexceprion
                    if (!ar.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(5), false))
                    {
                        tcpClient.Close();
                        throw new SocketException(10060);
                    }

                    // Ends the connect; a refused or failed connection surfaces here as
                    // SocketException.
                    tcpClient.EndConnect(ar);
                }
                finally
                {
                    // Releases the wait handle whether or not the connect succeeded.
                    wh.Close();
                }

                NetworkStream nwStream = tcpClient.GetStream();
                Object[] objs;

                StringArgumentCallBack ta = new StringArgumentCallBack(SetTitleStatus);
                objs = new Object[1]; objs[0] = lan.GetLanTitleStatus(Languages.LanTitleStatus.RequestingLatestVersion);
                // Invoke waits until the title is set on the UI thread before the request is sent.
                this.Invoke(ta, objs);
                Application.DoEvents();

                // Sends request to receive the latest EFVersion on server side
                string strRequest = sxml.RequestLatestVersion();
                Byte[] sendBytes = encoder.GetBytes(strRequest);
                nwStream.Write(sendBytes, 0, sendBytes.Length);
                nwStream.Flush();

                // Recieve the response from the server
                Byte[] recieveBytes = new Byte[204800];
                // One Read call; whatever bytes it returns, up to the 204800-byte buffer, are
                // treated as the whole reply.
                int recieveCount = nwStream.Read(recieveBytes, 0, recieveBytes.Length);
                String strResponse = encoder.GetString(recieveBytes, 0, recieveCount);

                // Parses the reply and, through Invoke, records the server version and may flag
                // the client version as outdated.
                GetEFLatestVersion(strResponse);

                ta = new StringArgumentCallBack(SetTitleStatus);
                objs = new Object[1]; objs[0] = lan.GetLanTitleStatus(Languages.LanTitleStatus.CheckingForUpdate);
                this.Invoke(ta, objs);

                // Request to on server side to check if the client version is older than latest on the server ---> is their an update available
                strRequest = sxml.CheckVersion(propC._clientEFVersionMajor, propC._clientEFVersionMinor);
                // Uses the major and minor numbers that GetEFClientVersion stored on the UI thread
                // before this thread started.
                sendBytes = encoder.GetBytes(strRequest);
                nwStream.Write(sendBytes, 0, sendBytes.Length);
                nwStream.Flush();

                // Recieve the response from the server
                recieveCount = nwStream.Read(recieveBytes, 0, recieveBytes.Length);
                strResponse = encoder.GetString(recieveBytes, 0, recieveCount);

                // The literal "false" means no update; any other text is treated as update XML.
                if (strResponse != "false")
                {
                    // UpdateDownload asks the user and may start the Download thread; this thread
                    // then ends after the finally.
                    UpdateDownload(strResponse);
                }
                else
                {
                    MSGArgumentCallBack m = new MSGArgumentCallBack(ShowMessageBox);
                    objs = new Object[4]; objs[0] = lan.GetLanMessage(Languages.LanMessage.VersionUpToData); objs[1] = ""; objs[2] = MessageBoxButtons.OK; objs[3] = MessageBoxIcon.Asterisk;
                    this.Invoke(m, objs);

                    BoolArgumentCallBack b = new BoolArgumentCallBack(ButtonsEnabled);
                    objs = new Object[1]; objs[0] = true;
                    this.Invoke(b, objs);

                    StringArgumentCallBack s = new StringArgumentCallBack(SetTitleStatus);
                    objs = new Object[1]; objs[0] = "";
                    this.Invoke(s, objs);
                }
            }
            catch (SocketException SocExcep)
            {
                // The false flag goes with the failure text, as on every failure path in this
                // form.
                SetPropArgumentCallBack p = new SetPropArgumentCallBack(propC.SetProperty);
                Object[] objs1 = new Object[3]; objs1[0] = PropertyCatagorys.EFProperty.ServerEFVersion; objs1[1] = lan.GetLanInfoStatus(Languages.LanInfoStatus.UnableToRecieve); objs1[2] = false;

                this.Invoke(p, objs1);
                // Shown directly from this worker thread rather than through Invoke.
                MessageBox.Show(SocExcep.Message, null, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                BoolArgumentCallBack b = new BoolArgumentCallBack(ButtonsEnabled);
                Object[] objs2 = new Object[1]; objs2[0] = true;
                this.Invoke(b, objs2);

                StringArgumentCallBack s = new StringArgumentCallBack(SetTitleStatus);
                Object[] objs3 = new Object[1]; objs3[0] = "";
                this.Invoke(s, objs3);
            }
            catch (WebException WebExcep)
            {
                MessageBox.Show(WebExcep.Message, null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // FailFast ends the process at once, so the finally below does not run on this
                // path.
                Environment.FailFast(WebExcep.Message);
            }
            catch (Exception Excep)
            {
                Feedback Feed = new Feedback();
                // Exception details go to the Feedback dialog, which is shown modally before the
                // process is ended.
                Feed.ExceptionMessageHandle(Excep.Message, Excep.Source, Excep.StackTrace, Excep.TargetSite.ToString(), Excep.ToString());
                Feed.ShowDialog();
                Environment.FailFast(Excep.Message);
            }
            finally
            {
                // Closes the TCP connection after both rounds or after a handled socket error.
                tcpClient.Close();
            }
        }

        /// <summary>
        /// Acts on btnUpdates_Function. 0 starts a check: local facts are gathered synchronously on
        /// the UI thread, then DownloadInfo runs on a thread. 1 pauses a running download. 2
        /// resumes it from the partial file's size. Later transitions are set by
        /// EnableDownloadButtons and by Stop in btnPlay_Click.
        /// </summary>
        private void btnUpdates_Click(object sender, EventArgs e)
        {
            if (btnUpdates_Function == 0)
            {
                cbShowInfo.Enabled = true;
                ButtonsEnabled(false);
                UseWaitCursor = true;
                SetTitleStatus(lan.GetLanTitleStatus(Languages.LanTitleStatus.GatheringInfo));
                // Must run first: it ends the process if the version ini is missing, and its major
                // and minor numbers are needed by DownloadInfo's second request.
                GetEFClientVersion();
                GetRegCohDirectory();
                GetEFLauncherVersion();
                // Pings synchronously, so the UI thread can stall for the ping timeout here.
                GetFileServerStatus();
                GetOSInfo();
                Application.DoEvents();
                thrDownload = new Thread(new ThreadStart(DownloadInfo));
                thrDownload.Start();
                // Reset as soon as the thread starts, not when the check finishes.
                UseWaitCursor = false;
            }
            else if (btnUpdates_Function == 1 && thrDownload != null)
            {
                // Set before the streams are closed, so Download's filter treats the read failure
                // as a pause.
                goPause = true;
                btnUpdates.Text = lan.GetControlText(Languages.ControlText.Resume);
                btnUpdates_Function = 2;

                // Closing the response and streams makes the blocked Read in Download fail, which
                // ends its loop.
                webResponse.Close();
                strResponse.Close();
                strLocal.Close();

                thrDownload.Abort();
            }
            else if (btnUpdates_Function == 2 && thrDownload != null)
            {
                goPause = false;
                btnUpdates.Text = lan.GetControlText(Languages.ControlText.Pause);
                btnUpdates_Function = 1;
                long iStartPos = 0;

                // A paused download resumes at the current file size. For example, 1,048,576 bytes
                // on disk gives a range request starting at byte 1,048,576 and opens the file in
                // Append mode.
                if (File.Exists(dwnFilePath)) // Just makes sure we can continue because the file exists
                {
                    iStartPos = new FileInfo(dwnFilePath).Length;
                }
                else
                {
                    // If the file is gone, iStartPos stays 0, so the download below restarts from
                    // the beginning and Download recreates the file.
                    MessageBox.Show("The file you choosed to resume doesn't exist.", "Could not resume", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                SetTitleStatus(lan.GetLanTitleStatus(Languages.LanTitleStatus.DownloadResuming));
                // The long offset is boxed and passed as the thread argument; Download converts it
                // back with Convert.ToInt32.
                thrDownload = new Thread(new ParameterizedThreadStart(Download));
                thrDownload.Start(iStartPos);

                btnUpdates.Enabled = true;
            }
        }

        private void cbShowInfo_CheckedChanged(object sender, EventArgs e)
        {
            // Checked grows the form to show the property list; unchecked shrinks it back.
            if (cbShowInfo.Checked == true)
            {
                SlideFormDown();
            }
            else if (cbShowInfo.Checked == false)
            {
                SlideFormUp();
            }
        }

        /// <summary>
        /// Each list index maps to one tool: ipconfig, ping, tracert, system info or the directory
        /// picker. SelectedIndexChanged fires only when the index changes, so choosing the same
        /// entry again does nothing.
        /// </summary>
        private void cbActions_SelectedIndexChanged(object sender, EventArgs e)
        {
            String cmdPath = Environment.GetEnvironmentVariable("comspec");
            String systemPath = Environment.GetEnvironmentVariable("systemroot");
            try
            {
                switch (cbActions.SelectedIndex)
                {
                    case 0:
                        // /k keeps the console open after the command; %windir% is expanded by
                        // cmd.exe, not by Process.Start.
                        Process.Start(cmdPath, @"/k %windir%\system32\ipconfig.exe");
                        break;
                    case 1:
                        Process.Start(cmdPath, "/k ping \"fileserver.example\"");
                        break;
                    case 2:
                        Process.Start(cmdPath, "/k tracert \"fileserver.example\"");
                        break;
                    case 3:
                        Process.Start(systemPath + @"\System32\msinfo32.exe");
                        break;
                    case 4:
                        SetRegCohDirectory();
                        break;
                }
            }
            catch (Exception ex)
            {
                // A failure to start any of the tools ends in the feedback dialog and FailFast.
                Feedback Feed = new Feedback();
                Feed.ExceptionMessageHandle(ex.Message, ex.Source, ex.StackTrace, ex.TargetSite.ToString(), ex.ToString());
                Feed.ShowDialog();
                Environment.FailFast(ex.Message);
            }
        }
        /// <summary>
        /// Reads Major and Minor from the version ini next to the executable and builds a decimal
        /// by using the digit count of Minor as the scale. For example, "1" and "25" give 125 with
        /// scale 2, which is 1.25; "1" and "05" give 105 with scale 2, which is 1.05. If the file
        /// or either value is missing, a warning is shown and the process ends.
        /// </summary>
        private void GetEFClientVersion()
        {
            String fPath = Application.StartupPath + "\\EF_Version.ini";
            String section = "EFVERSIONINFO";
            IniFile ini = new IniFile(fPath);

            if (File.Exists(fPath) && ini.IniReadValue(section, "Major") != "" && ini.IniReadValue(section, "Minor") != "")
            {
                String Major = ini.IniReadValue(section, "Major");
                String Minor = ini.IniReadValue(section, "Minor");
                String EFVersion = Major + Minor;

                // The decimal constructor accepts a scale of only 0 to 28, so a Minor longer than
                // 28 digits throws.
                Byte Scale = Convert.ToByte(Minor.Length);
                Decimal DecimalEFVer = new Decimal(Int32.Parse(EFVersion), 0, 0, false, Scale);

                propC.SetProperty(PropertyCatagorys.EFProperty.ClientMajor, Major, true);
                propC.SetProperty(PropertyCatagorys.EFProperty.ClientMinor, Minor, true);
                // Decimal.ToString uses the current culture's separator, for example "1,25" under
                // German settings. The Double.Parse calls in GetEFLatestVersion use the same
                // culture, so the two stay consistent.
                propC.SetProperty(PropertyCatagorys.EFProperty.ClientEFVersion, DecimalEFVer.ToString(), true);
            }
            else
            {
                MessageBox.Show(lan.GetLanMessage(Languages.LanMessage.CannotFindFile) + "\n" + fPath, null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Environment.FailFast("GetEFClientVersion()");
            }
        }

        /// <summary>
        /// Runs on the DownloadInfo thread. The reply must have a root HEADER element with a
        /// function attribute; any other function value is ignored. Missing attributes throw
        /// NullReferenceException, which ends in DownloadInfo's general catch.
        /// </summary>
        private void GetEFLatestVersion(String XMLData) // If the XML is invalid the program will crash
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(XMLData);

            XmlNode node = doc.SelectSingleNode("HEADER");
            XmlAttributeCollection atc = node.Attributes;

            if (atc["function"].Value == "EF_ReturnRequestLatestVersion")
            {
                String Major = atc["major"].Value;
                String Minor = atc["minor"].Value;
                String EFVersion = Major + Minor;

                Byte Scale = Convert.ToByte(Minor.Length);
                // Same digit-count scaling as GetEFClientVersion, so both versions compare on the
                // same basis.
                Decimal DecimalEFVer = new Decimal(Int32.Parse(EFVersion), 0, 0, false, Scale);

                SetPropArgumentCallBack p = new SetPropArgumentCallBack(propC.SetProperty);
                Object[] objs = new Object[3]; objs[0] = PropertyCatagorys.EFProperty.ServerEFVersion; objs[1] = DecimalEFVer.ToString(); objs[2] = true;
                // Invoke waits for SetProperty, so the stored server version is set before the
                // comparison below reads it.
                this.Invoke(p, objs);

                // Both stored strings are parsed as doubles. For example, client 1.25 and server
                // 1.3 compare as 1.25 < 1.3, so the client row is re-set with the same text and
                // the false flag.
                if (Double.Parse(propC._clientEFVersion) < Double.Parse(propC._serverEFVersion))
                {
                    p = new SetPropArgumentCallBack(propC.SetProperty);
                    objs = new Object[3]; objs[0] = PropertyCatagorys.EFProperty.ClientEFVersion; objs[1] = propC._clientEFVersion; objs[2] = false;
                    this.Invoke(p, objs);
                }
            }
        }

        /// <summary>
        /// Tries two registry locations in turn and uses the first non-null value as the install
        /// folder. If neither has a value, the property row gets the localized not-found text with
        /// the false flag.
        /// </summary>
        private void GetRegCohDirectory()
        {

            RegistryRead CohInstRead = new RegistryRead();
            String softwareKey = "";
            String cohLocName = "InstallLocation";

            // An 8-byte IntPtr means a 64-bit process, which reads the 32-bit view under
            // Wow6432Node; a 4-byte IntPtr reads SOFTWARE directly.
            if (IntPtr.Size == 8)
            {
                softwareKey = @"SOFTWARE\Wow6432Node\";
            }
            else if (IntPtr.Size == 4)
            {
                softwareKey = @"SOFTWARE\";
            }

            try
            {
                string cohLoc = CohInstRead.Read(cohLocName, softwareKey + @"Microsoft\Windows\CurrentVersion\Uninstall\Company of Heroes");
                string cohLoc2 = CohInstRead.Read(cohLocName, softwareKey + @"THQ\Company of Heroes");

                // Check if all registry entries exists and put them in the info boxes // otherwise alert user with text set to "Cannot locate directory"
                if (cohLoc != null)
                {
                    propC.SetProperty(PropertyCatagorys.EFProperty.CoHDirectory, cohLoc, true);
                    CoHDirectory = cohLoc;
                }
                else if (cohLoc2 != null)
                {
                    propC.SetProperty(PropertyCatagorys.EFProperty.CoHDirectory, cohLoc2, true);
                    CoHDirectory = cohLoc2;
                }
                else
                {
                    propC.SetProperty(PropertyCatagorys.EFProperty.CoHDirectory, lan.GetLanInfoStatus(Languages.LanInfoStatus.CannotLocateDirectory), false);
                }
            }
            catch (Exception ex)
            {
                Feedback Feed = new Feedback();
                Feed.ExceptionMessageHandle(ex.Message, ex.Source, ex.StackTrace, ex.TargetSite.ToString(), ex.ToString());
                Feed.ShowDialog();
                Environment.FailFast(ex.Message);
            }
        }

        /// <summary>
        /// Lets the user pick the install folder and writes it as InstallLocation under the
        /// uninstall key, using the same Wow6432Node choice as GetRegCohDirectory. It then reads
        /// the value back to confirm the write. The CoHDirectory field and the property row are not
        /// refreshed here; they change on the next GetRegCohDirectory call.
        /// </summary>
        private void SetRegCohDirectory()
        {
            RegistryRead CohInstRead = new RegistryRead();
            String softwareKey = "";
            String cohLocName = "InstallLocation";

            if (IntPtr.Size == 8)
            {
                softwareKey = @"SOFTWARE\Wow6432Node\";
            }
            else if (IntPtr.Size == 4)
            {
                softwareKey = @"SOFTWARE\";
            }

            //Create an instance of the Folder Browser Dialog class.
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            // Opens the picker at Program Files; the New Folder button is hidden.
            folderBrowserDialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            folderBrowserDialog.Description = lan.GetLanMessage(Languages.LanMessage.SelectCoHDirectory);
            folderBrowserDialog.ShowNewFolderButton = false;

            try
            {
                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    Microsoft.Win32.RegistryKey key; // 64-bit systems require opening the registry under Wow6432Node or the data will not save correctly
                    // CreateSubKey under HKEY_LOCAL_MACHINE throws without write access to that
                    // hive; the catch below shows the message and the process continues.
                    key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(softwareKey + @"Microsoft\Windows\CurrentVersion\Uninstall\Company of Heroes");
                    key.SetValue(cohLocName, folderBrowserDialog.SelectedPath);
                    key.Close();

                    // Success is judged by reading the value back and comparing it with the chosen
                    // path exactly.
                    if (CohInstRead.Read(cohLocName, softwareKey + @"Microsoft\Windows\CurrentVersion\Uninstall\Company of Heroes") == folderBrowserDialog.SelectedPath)
                    {
                        MessageBox.Show(lan.GetLanMessage(Languages.LanMessage.CoHDirSavedSuccess), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        MessageBox.Show(lan.GetLanMessage(Languages.LanMessage.CoHDirSavedNotSuccess), null, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void GetEFLauncherVersion() // Simply gets the version of the current launcher used
        {
            propC.SetProperty(PropertyCatagorys.EFProperty.LauncherVersion, System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(), true);
        }

        /// <summary>
        /// Runs synchronously on the UI thread during an update check, so a slow ping stalls the
        /// window. Any non-success status, the absence of a connection, or a thrown PingException
        /// (for example, a failed name lookup) all mark the server Unavailable.
        /// </summary>
        private void GetFileServerStatus() // Tries to ping our file server to make sure it is active
        {
            try
            {
                PingReply PRepl;
                IPStatus status;

                Ping pSender;
                if (IsConnectedToInternet())
                {
                    using (pSender = new Ping())
                    {
                        PRepl = pSender.Send("fileserver.example");
                        status = PRepl.Status;

                        if (status == IPStatus.Success)
                        {
                            propC.SetProperty(PropertyCatagorys.EFProperty.FileServerStatus, lan.GetLanInfoStatus(Languages.LanInfoStatus.Online), true);
                        }
                        else
                        {
                            propC.SetProperty(PropertyCatagorys.EFProperty.FileServerStatus, lan.GetLanInfoStatus(Languages.LanInfoStatus.Unavailable), false);
                        }
                    }
                }
                else
                {
                    propC.SetProperty(PropertyCatagorys.EFProperty.FileServerStatus, lan.GetLanInfoStatus(Languages.LanInfoStatus.Unavailable), false);
                }
            }
            catch (Exception)
            {
                propC.SetProperty(PropertyCatagorys.EFProperty.FileServerStatus, lan.GetLanInfoStatus(Languages.LanInfoStatus.Unavailable), false);
            }
        }

        /// <summary>
        /// The localized "not recognised" text works as a sentinel: build starts equal to it, and
        /// if no case replaces it the row is set with the false flag. For example, NT version 6.2
        /// matches no case and stays unrecognised, while 5.1 gives "Windows XP [" plus the full
        /// version string plus "]".
        /// </summary>
        public void GetOSInfo() // Finds the OS the user is using so we can make compitable changes to the launcher
        {
            // default
            string opsystem = lan.GetLanInfoStatus(Languages.LanInfoStatus.OSVersionNotRecognised);

            // test for windows 95, 98, ME, NT, 2000, XP, Server 2003
            string build = opsystem;
            switch (os.Platform)
            {
                case PlatformID.Win32Windows:
                    // The Win9x family is told apart by minor version: 0, 10 and 90.
                    switch (os.Version.Minor)
                    {
                        case 0:
                            build = "Windows 95";
                            break;
                        case 10:
                            build = "Windows 98";
                            break;
                        case 90:
                            build = "Windows ME";
                            break;
                    }
                    break;
                case PlatformID.Win32NT:
                    switch (os.Version.Major)
                    {
                        case 3:
                            build = "Windws NT 3.51";
                            break;
                        case 4:
                            build = "Windows NT 4";
                            break;
                        case 5:
                            if (os.Version.Minor == 0) build = "Windows 2000";
                            else if (os.Version.Minor == 1) build = "Windows XP";
                            else if (os.Version.Minor == 2) build = "Windows Server 2003";
                            break;
                        case 6:
                            if (os.Version.Minor == 0) build = "Windows Vista";
                            else if (os.Version.Minor == 1) build = "Windows 7";
                            break;
                    }
                    break;

            }
            if (build != opsystem) propC.SetProperty(PropertyCatagorys.EFProperty.OSInfo, build + " [" + os.Version.ToString() + "]", true);
            else propC.SetProperty(PropertyCatagorys.EFProperty.OSInfo, build, false);
        }

        /// <summary>
        /// Runs on the DownloadInfo thread with the update XML. It fetches a length-prefixed
        /// message file named by messageurl, shows it and asks the user. If the user agrees, it
        /// stores url, major and minor and starts Download at offset 0. Otherwise it restores the
        /// buttons and title.
        /// </summary>
        private void UpdateDownload(String XMLData)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(XMLData);

            XmlNode node = doc.SelectSingleNode("HEADER");
            XmlAttributeCollection atc = node.Attributes;
            WebClient webClient = new WebClient();

            int RandNum = RandomNumber(0, 99999);
            string tPath = LauncherDataDir + @"\Temp\Update_Info_v" + atc["major"].Value + '.' + atc["minor"].Value;
            // CreateDirectory does nothing if the folder already exists; the folder name carries
            // the offered major.minor version.
            Directory.CreateDirectory(tPath); // this will be where the message will be downloaded
            string fMessagePath = tPath + @"\updateinfo.dat";
            // A WebException from this fetch is caught by DownloadInfo, which ends the process.
            webClient.DownloadFile(atc["messageurl"].Value, fMessagePath);

            FileStream fs = File.OpenRead(fMessagePath);
            BinaryReader reader = new BinaryReader(fs);
            // BinaryReader.ReadString expects a length prefix before the text, so the file must be
            // written in that format.
            String message = reader.ReadString();
            fs.Close();
            reader.Close();

            try
            {
                File.Delete(fMessagePath);
                // Directory.Delete without recursion throws IOException if anything else is in the
                // folder; that is swallowed and the folder stays.
                Directory.Delete(tPath);
            }
            catch (IOException) { }

            StringArgumentCallBack s = new StringArgumentCallBack(ShowUpdateAvailable);
            Object[] objs = new Object[1]; objs[0] = message;
            // Invoke waits for the dialog to close, so downloadUpdate holds the answer when the
            // next line reads it.
            this.Invoke(s, objs);

            if (downloadUpdate == true)
            {
                downloadURL = atc["url"].Value;
                downloadMajor = atc["major"].Value;
                downloadMinor = atc["minor"].Value;

                // Switches the buttons to Pause and Stop before the thread starts, so the user can
                // act on the first chunk.
                this.Invoke(new NoArgumentCallBack(EnableDownloadButtons));

                thrDownload = new Thread(new ParameterizedThreadStart(Download));
                // goStop is cleared before the thread starts so that the completion check in
                // Download's finally can pass.
                goStop = false;
                thrDownload.Start(0);
            }
            else
            {
                BoolArgumentCallBack b = new BoolArgumentCallBack(ButtonsEnabled);
                objs = new Object[1]; objs[0] = true;
                this.Invoke(b, objs);
                StringArgumentCallBack a = new StringArgumentCallBack(SetTitleStatus);
                objs = new Object[1]; objs[0] = "";
                this.Invoke(a, objs);
            }
        }

        /// <summary>
        /// Sets both buttons to their download state (1). enableExit stays false from
        /// ButtonsEnabled(false) and the system-menu Close stays grayed, so the window cannot be
        /// closed while the download runs.
        /// </summary>
        private void EnableDownloadButtons()
        {
            btnUpdates.Text = lan.GetControlText(Languages.ControlText.Pause);
            btnUpdates_Function = 1;
            btnUpdates.Enabled = true;
            btnPlay.Enabled = true;
            btnPlay.Text = lan.GetControlText(Languages.ControlText.Stop);
            btnPlay_Function = 1;
        }

        private void ShowUpdateAvailable(string UpdateInfo)
        {
            // Lines are joined with "\r". Yes sets downloadUpdate true and any other result sets
            // it false.
            DialogResult Questionresult = MessageBox.Show(lan.GetLanMessage(Languages.LanMessage.UpdateAvailable) + "\r----------------------------------\r" + UpdateInfo + "\r\r\r" + lan.GetLanMessage(Languages.LanMessage.WouldYouLikeToDownload), "", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
            if (Questionresult == DialogResult.Yes)
            {
                downloadUpdate = true;
            }
            else
            {
                downloadUpdate = false;
            }
        }

        /// <summary>
        /// Streams the installer from downloadURL to EF_Updates beside the executable, starting at
        /// the boxed byte offset. The file name joins the client and target versions, for example
        /// "EF_Update v1.25 - v1.3.exe". Progress goes to the UI through Invoke after each
        /// 2048-byte chunk. When the bar reaches 100 without Pause or Stop, the completion dialog
        /// is shown and the form closes.
        /// </summary>
        private void Download(Object startPoint)
        {
            using (var wb = new WebClient()) // Used to clean up downloadclient variable
            {
                strResponse = null;

                String filePath = Application.StartupPath + @"\EF_Updates" + @"\";

                Directory.CreateDirectory(filePath);

                String filePathName = filePath + @"EF_Update v" + propC._clientEFVersion + @" - v" + downloadMajor + @"." + downloadMinor + @".exe";
                // Stored so that a later Resume can measure the partial file.
                dwnFilePath = filePathName;

                try
                {
                    // Convert.ToInt32 throws OverflowException for offsets above Int32.MaxValue
                    // (about 2 GB); with neither flag set, that reaches the bare catch and
                    // FailFast.
                    int startPos = Convert.ToInt32(startPoint);
                    webRequest = (HttpWebRequest)HttpWebRequest.Create(downloadURL);
                    // Requests bytes from startPos to the end, so ContentLength is the remaining
                    // length, not the whole file.
                    webRequest.AddRange(startPos);

                    webRequest.Credentials = CredentialCache.DefaultCredentials;
                    webResponse = (HttpWebResponse)webRequest.GetResponse();
                    Int64 iFileSize = webResponse.ContentLength;

                    strResponse = webResponse.GetResponseStream();

                    if (startPos == 0)
                    {
                        // Offset 0 truncates or creates the file; any other offset appends to the
                        // partial file on disk.
                        strLocal = new FileStream(filePathName, FileMode.Create, FileAccess.Write, FileShare.None);
                    }
                    else
                    {
                        strLocal = new FileStream(filePathName, FileMode.Append, FileAccess.Write, FileShare.None);
                    }

                    int bytesSize = 0;
                    byte[] downBuffer = new byte[2048];

                    while ((bytesSize = strResponse.Read(downBuffer, 0, downBuffer.Length)) > 0)
                    {
                        // The chunk is written before the pause check, so every byte read is kept
                        // for the resume offset.
                        strLocal.Write(downBuffer, 0, bytesSize);

                        if (goPause == true)
                        {
                            break;
                        }
                        else
                        {
                            if (os.Version.Major == 6 && os.Version.Minor == 1)
                            {
                                UpdateProgessCallback d = new UpdateProgessCallback(UpdateProgressW7);
                                // In Append mode strLocal.Length includes the bytes already on
                                // disk. For example, resuming at 1,000,000 of 5,000,000 bytes
                                // gives a ContentLength of 4,000,000 and a total of 5,000,000, so
                                // the percentage continues where it stopped.
                                Object[] objs1 = new Object[2]; objs1[0] = strLocal.Length; objs1[1] = (iFileSize + startPos);
                                this.Invoke(d, objs1);
                            }
                            else
                            {
                                UpdateProgessCallback d = new UpdateProgessCallback(UpdateProgress);
                                Object[] objs1 = new Object[2]; objs1[0] = strLocal.Length; objs1[1] = (iFileSize + startPos);
                                this.Invoke(d, objs1);
                            }
                        }
                    }
                }
                catch (IOException)
                {
                    strResponse.Close();
                    strLocal.Close();
                }
                catch (ThreadAbortException)
                {
                    strResponse.Close();
                    strLocal.Close();
                }
                catch (Exception) when (goPause || goStop) { } // Pause and Stop close the streams under the loop
                catch
                {
                    // Any other failure ends the process.
                    Environment.FailFast("Download Exception");
                }
                finally
                {
                    strResponse.Close();
                    strLocal.Close();

                    // pbMain.Value is read from this thread. It reaches 100 only when
                    // UpdateProgress computes 100, which happens once bytes written equal the
                    // expected total.
                    if ((goPause == false && goStop == false) && pbMain.Value == 100)
                    {
                        StringArgumentCallBack stringCall = new StringArgumentCallBack(CallPatchCompleteDiag);
                        Object[] objs2 = new Object[1]; objs2[0] = filePathName;
                        this.Invoke(stringCall, objs2);

                        // Cleared before Close so that Main_FormClosing does not cancel the close.
                        enableExit = true;
                        this.Invoke(new NoArgumentCallBack(this.Close));
                    }
                }
            } // Done downloading process
        }

        /// <summary>
        /// Float division by 1024 twice. For example, 1,572,864 bytes gives 1.5.
        /// </summary>
        static double ConvertBytesToMegabytes(long bytes)
        {
            return (bytes / 1024f) / 1024f;
        }

        /// <summary>
        /// Integer percentage. For example, 1,048,576 of 5,242,880 bytes gives 104,857,600 /
        /// 5,242,880 = 20. A total of 0 throws DivideByZeroException, and the progress bar accepts
        /// only 0 to 100, so any other out-of-range result throws when it is assigned.
        /// </summary>
        private void UpdateProgress(Int64 BytesRead, Int64 TotalBytes)
        {
            PercentProgress = Convert.ToInt32(
            (BytesRead * 100) / TotalBytes
           );

            pbMain.Value = PercentProgress;

            double dBytesRead = ConvertBytesToMegabytes(BytesRead);
            double dTotalBytes = ConvertBytesToMegabytes(TotalBytes);

            StringArgumentCallBack b = new StringArgumentCallBack(SetTitleStatus);
            Object[] objs1 = new Object[1];
            objs1[0] =
                "Downloaded " + dBytesRead.ToString("F") + "mb / " +
                dTotalBytes.ToString("F") + "mb (" + PercentProgress + "%)";
            // This already runs on the UI thread through Invoke, so this Invoke calls
            // SetTitleStatus directly. "F" formats with two decimals in the current culture.
            this.Invoke(b, objs1);
        }

        private void UpdateProgressW7(Int64 BytesRead, Int64 TotalBytes)
        {
            PercentProgress = Convert.ToInt32(
            (BytesRead * 100) / TotalBytes
           );

            pbMain.Value = PercentProgress;
            // Same as UpdateProgress, but the percentage is also sent to the taskbar button, out
            // of 100.
            TaskbarManager.Instance.SetProgressValue(PercentProgress, 100);

            double dBytesRead = ConvertBytesToMegabytes(BytesRead);
            double dTotalBytes = ConvertBytesToMegabytes(TotalBytes);

            StringArgumentCallBack b = new StringArgumentCallBack(SetTitleStatus);
            Object[] objs1 = new Object[1];
            objs1[0] =
                "Downloaded " + dBytesRead.ToString("F") + "mb / " +
                dTotalBytes.ToString("F") + "mb (" + PercentProgress + "%)";
            this.Invoke(b, objs1);
        }

        /// <summary>
        /// With btnPlay_Function 0 it starts the game executable beside the launcher, with the
        /// fixed arguments plus forwarded switches. For example, -port:6112, -window and -foo give
        /// " -port 6112 -window  -foo", with a double space because argExtra already starts with
        /// one. With any other value it acts as Stop: it sets goStop first, aborts the thread,
        /// closes the streams and resets both buttons to state 0. The partial file stays on disk.
        /// </summary>
        private void btnPlay_Click(object sender, EventArgs e)
        {
            try
            {
                if (btnPlay_Function == 0)
                {
                    if (File.Exists(Application.StartupPath + "\\RelicCOH.exe"))
                    {
                        ProcessStartInfo processInfo = new ProcessStartInfo();
                        // The working directory is the launcher's folder, which is also where the
                        // executable is looked up.
                        processInfo.WorkingDirectory = Application.StartupPath;
                        processInfo.FileName = "RelicCOH.exe";
                        processInfo.Arguments = "-dev -mod Eastern_Front";
                        if (argPort.Trim() != "")
                        {
                            processInfo.Arguments += " -port " + argPort;
                        }
                        if (argNoMovies == true)
                        {
                            processInfo.Arguments += " -nomovies";
                        }
                        if (argWindow == true)
                        {
                            processInfo.Arguments += " -window";
                        }
                        if (argExtra.Trim() != "")
                        {
                            processInfo.Arguments += " " + argExtra;
                        }
                        Process.Start(processInfo);
                    }
                    else
                    {
                        MessageBox.Show(lan.GetLanMessage(Languages.LanMessage.CannotFindFile) + "\nRelicCOH.exe", null, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    goStop = true;
                    // goStop is already true, so Download's filter or abort handling does not end
                    // the process.
                    thrDownload.Abort();
                    webResponse.Close();
                    strResponse.Close();
                    strLocal.Close();
                    pbMain.Value = 0;
                    if (os.Version.Major == 6 && os.Version.Minor == 1)
                    {
                        // Taskbar progress is set to 1 of 100 rather than cleared.
                        TaskbarManager.Instance.SetProgressValue(1, 100);
                    }
                    SetTitleStatus("Download Stopped");
                    btnPlay.Text = lan.GetControlText(Languages.ControlText.PlayEF);
                    btnPlay_Function = 0;
                    btnUpdates.Text = lan.GetControlText(Languages.ControlText.CheckForUpdates);
                    btnUpdates_Function = 0;
                    // Also restores the system-menu Close and enableExit.
                    ButtonsEnabled(true);
                }
            }
            catch (Exception Excep)
            {
                // Any failure here, such as Process.Start failing, is only shown; the state is
                // left as it was.
                MessageBox.Show(Excep.Message, null, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region Support Functions

        /// <summary>
        /// Creates a new Random on each call, seeded from the clock; the upper bound is exclusive,
        /// so (0, 99999) yields 0 to 99998.
        /// </summary>
        private int RandomNumber(int min, int max)
        {
            Random random = new Random();

            return random.Next(min, max);
        }

        #endregion Support Functions

        #region Modular Functions

        private void CallPatchCompleteDiag(String FilePath)
        {
            // Modal, so the Download thread that invoked this waits until the dialog closes before
            // the form is closed.
            PatchComplete PC = new PatchComplete();
            PC.fileStartPath = FilePath;
            PC.ShowDialog();
        }

        private void SetTitleStatus(String Status)
        {
            // An empty status restores the bare window title.
            if (Status != "") this.Text = "Eastern Front Launcher : " + Status;
            else this.Text = "Eastern Front Launcher";
        }

        private void ShowMessageBox(String message, String title, MessageBoxButtons button, MessageBoxIcon icon)
        {
            MessageBox.Show(message, title, button, icon);
        }

        /// <summary>
        /// Switches all four controls, the system-menu Close item and enableExit together. Pumping
        /// messages and refreshing makes the change visible before callers go on to blocking work
        /// such as the ping.
        /// </summary>
        private void ButtonsEnabled(bool enabled)
        {
            if (enabled == true)
            {
                EnableMenuItem(hMenu, SC_CLOSE, SC_CLOSE);
                btnPlay.Enabled = true;
                btnUpdates.Enabled = true;
                cbShowInfo.Enabled = true;
                cbActions.Enabled = true;
                enableExit = true;
            }
            else if (enabled == false)
            {
                EnableMenuItem(hMenu, SC_CLOSE, MF_GRAYED);
                btnPlay.Enabled = false;
                btnUpdates.Enabled = false;
                cbShowInfo.Enabled = false;
                cbActions.Enabled = false;
                enableExit = false;
            }

            Application.DoEvents();
            Refresh();
        }

        #endregion Modular Functions

        #region Sliding Form

        // Slide the form size to allow for detailed properties
        private void SlideFormDown()
        {
            // Grows in 5-pixel steps from 255 to 430, which is 35 steps, pumping messages between
            // steps. The loop stops only on exact equality, so the starting height must differ
            // from 430 by a multiple of 5.
            lvProperties.Visible = true;
            while (this.Height != 430)
            {
                Application.DoEvents();
                this.Height = this.Height + 5;
                Application.DoEvents();
            }

            cbShowInfo.Enabled = true;
        }

        private void SlideFormUp()
        {
            // Shrinks in 5-pixel steps back to the collapsed height of 255 set in the constructor;
            // the same exact-equality rule applies.
            while (this.Height != 255)
            {
                Application.DoEvents();
                this.Height = this.Height - 5;
                Application.DoEvents();
            }
            cbShowInfo.Enabled = true;
            // The list is hidden only after the form has shrunk, so it does not vanish
            // mid-animation.
            lvProperties.Visible = false;
        }

        //same thing except uses a timer instead better for smoother effect
        private void FormSlideTimer_Tick(object sender, EventArgs e)
        {
            lvProperties.Visible = true;
            // Each tick adds 5 pixels and keeps the checkbox disabled until the target is reached.
            if (this.Height != 430)
            {
                cbShowInfo.Enabled = false;

                this.Height = this.Height + 5;
            }
            else //form is at selected height, time to stop the timer and set properties back to normal.
            {
                cbShowInfo.Enabled = true;
                FormSlideTimer.Stop();
            }
        }

        private void FormAscendTimer_Tick(object sender, EventArgs e)
        {
            if (this.Height != 255)
            {
                cbShowInfo.Enabled = false;

                this.Height = this.Height - 5;
            }
            else //form is at selected height, time to stop the timer and set properties back to normal.
            {
                cbShowInfo.Enabled = true;
                lvProperties.Visible = false;
                FormAscendTimer.Stop();
            }
        }

        #endregion Sliding Form

        #region Button Controls

        private void Main_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            // The Help button on the title bar shows the credits dialog instead.
            Credits credits = new Credits();
            credits.ShowDialog();
            // Cancelling stops the form from entering its help-cursor mode.
            e.Cancel = true;
        }

        private void Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Blocks every close request, including Alt+F4, while ButtonsEnabled(false) is in
            // effect or a download runs.
            if (enableExit == false) e.Cancel = true;
        }

        private void pbLogo_MouseClick(object sender, MouseEventArgs e)
        {
            // Asks first; Yes opens the homepage through the shell's default handler.
            DialogResult LogoResult = MessageBox.Show(lan.GetLanMessage(Languages.LanMessage.CheckEFHomepage), "", MessageBoxButtons.YesNo);
            if (LogoResult == DialogResult.Yes)
            {
                System.Diagnostics.Process.Start("http://homepage.example/");
            }
        }

        #endregion Button Controls

        #region News Window

        /// <summary>
        /// Keeps the news window docked under the main window. On versions 6.0 and 6.1 it is offset
        /// by 5 pixels down and left; on others it sits flush. TopMost is set and then cleared to
        /// bring it to the front once. When newsDLG is null, the exception is swallowed and nothing
        /// moves.
        /// </summary>
        public void Main_LocationChanged(object sender, EventArgs e)
        {
            try
            {
                newsDLG.TopMost = true;

                if (((os.Version.Major == 6 && os.Version.Minor == 1) || (os.Version.Major == 6 && os.Version.Minor == 0)))
                {
                    newsDLG.Top = this.Top + this.Height + 5;
                    newsDLG.Left = this.Left - 5;
                }
                else
                {
                    newsDLG.Top = this.Top + this.Height;
                    newsDLG.Left = this.Left;
                }

                newsDLG.TopMost = false;
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Uses the 5-pixel offsets on every OS version and swallows only NullReferenceException,
        /// raised when no news window exists.
        /// </summary>
        private void Main_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                newsDLG.Top = this.Top + this.Height + 5;
                newsDLG.Left = this.Left - 5;
            }
            catch (NullReferenceException) { }
        }

        #endregion News Window



        /// <summary>
        /// Disposes the designer container (timers, image list, context menu); the base call
        /// disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(new string[] {
            "Latest Eastern Front Version",
            ""}, -1);
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem(new string[] {
            "Your Eastern Front Version",
            ""}, -1);
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem(new string[] {
            "Company of Heroes Directory",
            ""}, -1);
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem(new string[] {
            "Launcher Version",
            ""}, -1);
            System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem(new string[] {
            "File Server Status",
            ""}, -1);
            System.Windows.Forms.ListViewItem listViewItem6 = new System.Windows.Forms.ListViewItem(new string[] {
            "Operating System Info",
            ""}, -1);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this.cmsLabel = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FormSlideTimer = new System.Windows.Forms.Timer(this.components);
            this.cbActions = new System.Windows.Forms.ComboBox();
            this.lblActions = new System.Windows.Forms.Label();
            this.BlackPanel1 = new System.Windows.Forms.Panel();
            this.pbLanguage = new System.Windows.Forms.PictureBox();
            this.pbFeedback = new System.Windows.Forms.PictureBox();
            this.cbShowInfo = new System.Windows.Forms.CheckBox();
            this.btnUpdates = new System.Windows.Forms.Button();
            this.pbMain = new System.Windows.Forms.ProgressBar();
            this.btnPlay = new System.Windows.Forms.Button();
            this.FormAscendTimer = new System.Windows.Forms.Timer(this.components);
            this.lvProperties = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.lvImages = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.pbNews = new System.Windows.Forms.PictureBox();
            this.pbLogo = new System.Windows.Forms.PictureBox();
            this.cmsLabel.SuspendLayout();
            this.BlackPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLanguage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbFeedback)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbNews)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // cmsLabel
            // 
            this.cmsLabel.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem});
            this.cmsLabel.Name = "cmsLabel";
            this.cmsLabel.Size = new System.Drawing.Size(175, 26);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.copyToolStripMenuItem.Text = "Copy To Clipboard";
            // 
            // FormSlideTimer
            // 
            this.FormSlideTimer.Interval = 1;
            this.FormSlideTimer.Tick += new System.EventHandler(this.FormSlideTimer_Tick);
            // 
            // cbActions
            // 
            this.cbActions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbActions.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbActions.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbActions.FormattingEnabled = true;
            this.cbActions.Items.AddRange(new object[] {
            "ICP Info",
            "Ping File Server",
            "Trace File Server",
            "System Info",
            "Set CoH Directory"});
            this.cbActions.Location = new System.Drawing.Point(440, 192);
            this.cbActions.Name = "cbActions";
            this.cbActions.Size = new System.Drawing.Size(173, 23);
            this.cbActions.TabIndex = 19;
            this.cbActions.SelectedIndexChanged += new System.EventHandler(this.cbActions_SelectedIndexChanged);
            // 
            // lblActions
            // 
            this.lblActions.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblActions.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(22)))), ((int)(((byte)(22)))));
            this.lblActions.Location = new System.Drawing.Point(344, 195);
            this.lblActions.Name = "lblActions";
            this.lblActions.Size = new System.Drawing.Size(90, 17);
            this.lblActions.TabIndex = 18;
            this.lblActions.Text = "Actions";
            this.lblActions.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // BlackPanel1
            // 
            this.BlackPanel1.BackColor = System.Drawing.Color.Black;
            this.BlackPanel1.Controls.Add(this.pbLanguage);
            this.BlackPanel1.Controls.Add(this.pbFeedback);
            this.BlackPanel1.Controls.Add(this.cbShowInfo);
            this.BlackPanel1.Location = new System.Drawing.Point(274, 0);
            this.BlackPanel1.Name = "BlackPanel1";
            this.BlackPanel1.Size = new System.Drawing.Size(344, 75);
            this.BlackPanel1.TabIndex = 16;
            // 
            // pbLanguage
            // 
            this.pbLanguage.BackColor = System.Drawing.Color.Transparent;
            this.pbLanguage.Image = global::Eastern_Front_Launcher.Properties.Resources.Lan_Button;
            this.pbLanguage.Location = new System.Drawing.Point(83, 4);
            this.pbLanguage.Name = "pbLanguage";
            this.pbLanguage.Size = new System.Drawing.Size(126, 20);
            this.pbLanguage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbLanguage.TabIndex = 13;
            this.pbLanguage.TabStop = false;
            // 
            // pbFeedback
            // 
            this.pbFeedback.BackColor = System.Drawing.Color.Transparent;
            this.pbFeedback.Image = global::Eastern_Front_Launcher.Properties.Resources.Feedback_Button;
            this.pbFeedback.Location = new System.Drawing.Point(215, 4);
            this.pbFeedback.Name = "pbFeedback";
            this.pbFeedback.Size = new System.Drawing.Size(126, 20);
            this.pbFeedback.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbFeedback.TabIndex = 7;
            this.pbFeedback.TabStop = false;
            // 
            // cbShowInfo
            // 
            this.cbShowInfo.AutoSize = true;
            this.cbShowInfo.Enabled = false;
            this.cbShowInfo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbShowInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbShowInfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(22)))), ((int)(((byte)(22)))));
            this.cbShowInfo.Location = new System.Drawing.Point(215, 30);
            this.cbShowInfo.Name = "cbShowInfo";
            this.cbShowInfo.Size = new System.Drawing.Size(86, 19);
            this.cbShowInfo.TabIndex = 8;
            this.cbShowInfo.Text = "Show Info";
            this.cbShowInfo.UseVisualStyleBackColor = true;
            this.cbShowInfo.CheckedChanged += new System.EventHandler(this.cbShowInfo_CheckedChanged);
            // 
            // btnUpdates
            // 
            this.btnUpdates.AutoSize = true;
            this.btnUpdates.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnUpdates.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUpdates.Location = new System.Drawing.Point(159, 192);
            this.btnUpdates.Name = "btnUpdates";
            this.btnUpdates.Size = new System.Drawing.Size(146, 24);
            this.btnUpdates.TabIndex = 15;
            this.btnUpdates.Text = "Check For Updates";
            this.btnUpdates.UseVisualStyleBackColor = true;
            this.btnUpdates.Click += new System.EventHandler(this.btnUpdates_Click);
            // 
            // pbMain
            // 
            this.pbMain.Location = new System.Drawing.Point(9, 167);
            this.pbMain.Name = "pbMain";
            this.pbMain.Size = new System.Drawing.Size(604, 16);
            this.pbMain.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.pbMain.TabIndex = 14;
            // 
            // btnPlay
            // 
            this.btnPlay.AutoSize = true;
            this.btnPlay.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnPlay.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPlay.Location = new System.Drawing.Point(9, 192);
            this.btnPlay.Name = "btnPlay";
            this.btnPlay.Size = new System.Drawing.Size(146, 24);
            this.btnPlay.TabIndex = 12;
            this.btnPlay.Text = "Play Eastern Front";
            this.btnPlay.UseVisualStyleBackColor = true;
            this.btnPlay.Click += new System.EventHandler(this.btnPlay_Click);
            // 
            // FormAscendTimer
            // 
            this.FormAscendTimer.Interval = 1;
            this.FormAscendTimer.Tick += new System.EventHandler(this.FormAscendTimer_Tick);
            // 
            // lvProperties
            // 
            this.lvProperties.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lvProperties.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lvProperties.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvProperties.FullRowSelect = true;
            this.lvProperties.GridLines = true;
            this.lvProperties.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            listViewItem1.StateImageIndex = 0;
            listViewItem2.StateImageIndex = 0;
            listViewItem3.StateImageIndex = 0;
            listViewItem4.StateImageIndex = 0;
            listViewItem5.StateImageIndex = 0;
            listViewItem6.StateImageIndex = 0;
            this.lvProperties.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2,
            listViewItem3,
            listViewItem4,
            listViewItem5,
            listViewItem6});
            this.lvProperties.Location = new System.Drawing.Point(7, 237);
            this.lvProperties.Name = "lvProperties";
            this.lvProperties.Size = new System.Drawing.Size(607, 153);
            this.lvProperties.SmallImageList = this.lvImages;
            this.lvProperties.TabIndex = 20;
            this.lvProperties.UseCompatibleStateImageBehavior = false;
            this.lvProperties.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Item";
            this.columnHeader1.Width = 301;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Value";
            this.columnHeader2.Width = 301;
            // 
            // lvImages
            // 
            this.lvImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("lvImages.ImageStream")));
            this.lvImages.TransparentColor = System.Drawing.Color.Transparent;
            this.lvImages.Images.SetKeyName(0, "accept-16x16.png");
            this.lvImages.Images.SetKeyName(1, "remove-16x16.png");
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Controls.Add(this.pbNews);
            this.panel1.Location = new System.Drawing.Point(190, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(167, 25);
            this.panel1.TabIndex = 15;
            // 
            // pbNews
            // 
            this.pbNews.BackColor = System.Drawing.Color.Transparent;
            this.pbNews.Image = global::Eastern_Front_Launcher.Properties.Resources.News_Button;
            this.pbNews.Location = new System.Drawing.Point(35, 1);
            this.pbNews.Name = "pbNews";
            this.pbNews.Size = new System.Drawing.Size(126, 20);
            this.pbNews.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbNews.TabIndex = 14;
            this.pbNews.TabStop = false;
            // 
            // pbLogo
            // 
            this.pbLogo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbLogo.Dock = System.Windows.Forms.DockStyle.Top;
            this.pbLogo.Image = global::Eastern_Front_Launcher.Properties.Resources.eflogo2;
            this.pbLogo.Location = new System.Drawing.Point(0, 0);
            this.pbLogo.Name = "pbLogo";
            this.pbLogo.Size = new System.Drawing.Size(621, 161);
            this.pbLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbLogo.TabIndex = 13;
            this.pbLogo.TabStop = false;
            this.pbLogo.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pbLogo_MouseClick);
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(621, 402);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lvProperties);
            this.Controls.Add(this.pbMain);
            this.Controls.Add(this.cbActions);
            this.Controls.Add(this.BlackPanel1);
            this.Controls.Add(this.btnUpdates);
            this.Controls.Add(this.lblActions);
            this.Controls.Add(this.pbLogo);
            this.Controls.Add(this.btnPlay);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Main";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Eastern Front Launcher";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.Main_HelpButtonClicked);
            this.SizeChanged += new System.EventHandler(this.Main_SizeChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Main_FormClosing);
            this.LocationChanged += new System.EventHandler(this.Main_LocationChanged);
            this.cmsLabel.ResumeLayout(false);
            this.BlackPanel1.ResumeLayout(false);
            this.BlackPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLanguage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbFeedback)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbNews)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
