namespace Eastern_Front_Launcher
{
    partial class Feedback
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Feedback));
            this.btnSendFeedback = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.tbSecurityCode = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblSC = new System.Windows.Forms.Label();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.tstbName = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.tstbEmailAddress = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnFTImage = new System.Windows.Forms.ToolStripButton();
            this.tscbFeedbackType = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.rtbBody = new System.Windows.Forms.RichTextBox();
            this.easyMail1 = new EasyMail(this.components);
            this.groupBox1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSendFeedback
            // 
            this.btnSendFeedback.Enabled = false;
            this.btnSendFeedback.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSendFeedback.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSendFeedback.Location = new System.Drawing.Point(574, 228);
            this.btnSendFeedback.Name = "btnSendFeedback";
            this.btnSendFeedback.Size = new System.Drawing.Size(108, 31);
            this.btnSendFeedback.TabIndex = 1;
            this.btnSendFeedback.Text = "Send Feedback";
            this.btnSendFeedback.UseVisualStyleBackColor = true;
            this.btnSendFeedback.Click += new System.EventHandler(this.btnSendFeedback_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 237);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(135, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Please Type Security Code";
            // 
            // tbSecurityCode
            // 
            this.tbSecurityCode.Location = new System.Drawing.Point(153, 234);
            this.tbSecurityCode.Name = "tbSecurityCode";
            this.tbSecurityCode.Size = new System.Drawing.Size(100, 20);
            this.tbSecurityCode.TabIndex = 3;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblSC);
            this.groupBox1.Location = new System.Drawing.Point(259, 226);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(90, 33);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = " Secuirty Code";
            // 
            // lblSC
            // 
            this.lblSC.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSC.Location = new System.Drawing.Point(6, 15);
            this.lblSC.Name = "lblSC";
            this.lblSC.Size = new System.Drawing.Size(78, 13);
            this.lblSC.TabIndex = 0;
            this.lblSC.Text = "_num";
            this.lblSC.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.tstbName,
            this.toolStripLabel3,
            this.tstbEmailAddress,
            this.toolStripSeparator1,
            this.btnFTImage,
            this.tscbFeedbackType,
            this.toolStripLabel2});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.toolStrip1.Size = new System.Drawing.Size(694, 25);
            this.toolStrip1.TabIndex = 5;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(94, 22);
            this.toolStripLabel1.Text = "Name (optional)";
            // 
            // tstbName
            // 
            this.tstbName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tstbName.Name = "tstbName";
            this.tstbName.Size = new System.Drawing.Size(100, 25);
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(81, 22);
            this.toolStripLabel3.Text = "Email Address";
            // 
            // tstbEmailAddress
            // 
            this.tstbEmailAddress.Name = "tstbEmailAddress";
            this.tstbEmailAddress.Size = new System.Drawing.Size(100, 25);
            this.tstbEmailAddress.TextChanged += new System.EventHandler(this.tstbEmailAddress_TextChanged);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // btnFTImage
            // 
            this.btnFTImage.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnFTImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnFTImage.Image = ((System.Drawing.Image)(resources.GetObject("btnFTImage.Image")));
            this.btnFTImage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnFTImage.Name = "btnFTImage";
            this.btnFTImage.Size = new System.Drawing.Size(23, 22);
            this.btnFTImage.ToolTipText = "Click To View Information On THis Type Fo Feedback Report";
            this.btnFTImage.Click += new System.EventHandler(this.btnFTImage_Click);
            // 
            // tscbFeedbackType
            // 
            this.tscbFeedbackType.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tscbFeedbackType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tscbFeedbackType.Items.AddRange(new object[] {
            "Compliment",
            "Complaint",
            "Error Report"});
            this.tscbFeedbackType.Name = "tscbFeedbackType";
            this.tscbFeedbackType.Size = new System.Drawing.Size(121, 25);
            this.tscbFeedbackType.SelectedIndexChanged += new System.EventHandler(this.tscbFeedbackType_SelectedIndexChanged);
            this.tscbFeedbackType.Click += new System.EventHandler(this.tscbFeedbackType_Click);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(86, 22);
            this.toolStripLabel2.Text = "Feedback Type";
            // 
            // rtbBody
            // 
            this.rtbBody.Location = new System.Drawing.Point(0, 25);
            this.rtbBody.Name = "rtbBody";
            this.rtbBody.Size = new System.Drawing.Size(694, 195);
            this.rtbBody.TabIndex = 7;
            this.rtbBody.Text = "";
            this.rtbBody.TextChanged += new System.EventHandler(this.tstbEmailAddress_TextChanged);
            // 
            // easyMail1
            // 
            this.easyMail1.MailBody = "";
            this.easyMail1.MailFrom = "";
            this.easyMail1.MailSubject = "";
            this.easyMail1.MailTo = "";
            this.easyMail1.SMTPPassword = "";
            this.easyMail1.SMTPPort = 25;
            this.easyMail1.SMTPServer = "";
            this.easyMail1.SMTPSSL = true;
            this.easyMail1.SMTPUsername = "";
            // 
            // Feedback
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(694, 261);
            this.Controls.Add(this.rtbBody);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.tbSecurityCode);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnSendFeedback);
            this.Controls.Add(this.toolStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Feedback";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Eastern Front Launcher Feedback System v2.2";
            this.Load += new System.EventHandler(this.Feedback_Load);
            this.groupBox1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnSendFeedback;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbSecurityCode;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblSC;
        private EasyMail easyMail1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripTextBox tstbName;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripComboBox tscbFeedbackType;
        private System.Windows.Forms.ToolStripButton btnFTImage;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.ToolStripTextBox tstbEmailAddress;
        private System.Windows.Forms.RichTextBox rtbBody;
    }
}
