/*
 * Asks for a developer user name and password and lets the server judge them over a new TCP
 * connection to Main's ServerAddress and ServerPort. The request text comes from Main's
 * sxml.CheckDevLogin and is encoded with Main's encoder. The dialog ends with OK only when the
 * decoded reply is exactly "true". A refusal or a socket error shows a warning and leaves the
 * dialog open for another try. Cancel simply closes it.
 */
using System;
using System.Net.Sockets;
using System.Windows.Forms;

namespace Eastern_Front_Launcher
{
    public partial class DevLogin : Form
    {
        private Main MainForm;

        public DevLogin(Main _Main)
        {
            InitializeComponent();
            MainForm = _Main;
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            try
            {
                using (TcpClient tcpClient = new TcpClient())
                {
                    // Connects asynchronously with a 5 second limit, as the update check does
                    IAsyncResult ar = tcpClient.BeginConnect(MainForm.ServerAddress, MainForm.ServerPort, null, null);
                    if (!ar.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(5), false))
                    {
                        // Turns the expired 5-second wait into a SocketException, so the catch
                        // below reports it like any other connection failure.
                        throw new SocketException(10060);
                    }
                    tcpClient.EndConnect(ar);

                    NetworkStream nwStream = tcpClient.GetStream();
                    Byte[] sendBytes = MainForm.encoder.GetBytes(MainForm.sxml.CheckDevLogin(tbUsername.Text, tbPassword.Text));
                    nwStream.Write(sendBytes, 0, sendBytes.Length);
                    nwStream.Flush();

                    Byte[] recieveBytes = new Byte[1024];
                    // A single Read of at most 1024 bytes is taken as the whole reply.
                    int recieveCount = nwStream.Read(recieveBytes, 0, recieveBytes.Length);

                    if (MainForm.encoder.GetString(recieveBytes, 0, recieveCount) == "true")
                    {
                        DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        MessageBox.Show("The login was refused.", null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (SocketException SocExcep)
            {
                MessageBox.Show(SocExcep.Message, null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
