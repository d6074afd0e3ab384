namespace RalbeFen
{
    partial class Form_Update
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_Update));
            this.Button_Browse = new System.Windows.Forms.Button();
            this.Link_License_No = new System.Windows.Forms.LinkLabel();
            this.Link_Web_URl = new System.Windows.Forms.LinkLabel();
            this.label3 = new System.Windows.Forms.Label();
            this.Button_Exit = new System.Windows.Forms.Button();
            this.Button_Download = new System.Windows.Forms.Button();
            this.Panel_Progress = new System.Windows.Forms.Panel();
            this.label_percennt = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label_Progress_Time = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.timer_installation = new System.Windows.Forms.Timer(this.components);
            this.timer_Status_UPD = new System.Windows.Forms.Timer(this.components);
            this.Panel_Progress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // Button_Browse
            // 
            this.Button_Browse.Location = new System.Drawing.Point(165, 237);
            this.Button_Browse.Name = "Button_Browse";
            this.Button_Browse.Size = new System.Drawing.Size(80, 23);
            this.Button_Browse.TabIndex = 1498;
            this.Button_Browse.Text = "Browse";
            this.Button_Browse.UseVisualStyleBackColor = true;
            this.Button_Browse.Click += new System.EventHandler(this.Button_Browse_Click);
            // 
            // Link_License_No
            // 
            this.Link_License_No.AutoSize = true;
            this.Link_License_No.BackColor = System.Drawing.Color.Transparent;
            this.Link_License_No.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Link_License_No.Location = new System.Drawing.Point(12, 54);
            this.Link_License_No.Name = "Link_License_No";
            this.Link_License_No.Size = new System.Drawing.Size(70, 13);
            this.Link_License_No.TabIndex = 1497;
            this.Link_License_No.TabStop = true;
            this.Link_License_No.Text = "License No : ";
            this.Link_License_No.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Link_License_No_LinkClicked);
            // 
            // Link_Web_URl
            // 
            this.Link_Web_URl.AutoSize = true;
            this.Link_Web_URl.Location = new System.Drawing.Point(12, 77);
            this.Link_Web_URl.Name = "Link_Web_URl";
            this.Link_Web_URl.Size = new System.Drawing.Size(23, 13);
            this.Link_Web_URl.TabIndex = 1496;
            this.Link_Web_URl.TabStop = true;
            this.Link_Web_URl.Text = "link";
            this.Link_Web_URl.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Link_Web_URl_LinkClicked);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 103);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(9, 13);
            this.label3.TabIndex = 1495;
            this.label3.Text = "|";
            // 
            // Button_Exit
            // 
            this.Button_Exit.Location = new System.Drawing.Point(392, 237);
            this.Button_Exit.Name = "Button_Exit";
            this.Button_Exit.Size = new System.Drawing.Size(75, 23);
            this.Button_Exit.TabIndex = 1494;
            this.Button_Exit.Text = "Exit";
            this.Button_Exit.UseVisualStyleBackColor = true;
            this.Button_Exit.Click += new System.EventHandler(this.Button_Exit_Click);
            // 
            // Button_Download
            // 
            this.Button_Download.Location = new System.Drawing.Point(251, 237);
            this.Button_Download.Name = "Button_Download";
            this.Button_Download.Size = new System.Drawing.Size(135, 23);
            this.Button_Download.TabIndex = 1493;
            this.Button_Download.Text = "Get New Update";
            this.Button_Download.UseVisualStyleBackColor = true;
            this.Button_Download.Click += new System.EventHandler(this.Button_Download_Click);
            // 
            // Panel_Progress
            // 
            this.Panel_Progress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Panel_Progress.Controls.Add(this.label_percennt);
            this.Panel_Progress.Controls.Add(this.progressBar1);
            this.Panel_Progress.Controls.Add(this.label_Progress_Time);
            this.Panel_Progress.Controls.Add(this.pictureBox1);
            this.Panel_Progress.Location = new System.Drawing.Point(165, 22);
            this.Panel_Progress.Name = "Panel_Progress";
            this.Panel_Progress.Size = new System.Drawing.Size(150, 190);
            this.Panel_Progress.TabIndex = 1499;
            // 
            // label_percennt
            // 
            this.label_percennt.AutoSize = true;
            this.label_percennt.BackColor = System.Drawing.Color.Transparent;
            this.label_percennt.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_percennt.Location = new System.Drawing.Point(30, 154);
            this.label_percennt.Name = "label_percennt";
            this.label_percennt.Size = new System.Drawing.Size(92, 16);
            this.label_percennt.TabIndex = 1472;
            this.label_percennt.Text = "Installation 0%";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(3, 173);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(142, 12);
            this.progressBar1.TabIndex = 1471;
            // 
            // label_Progress_Time
            // 
            this.label_Progress_Time.AutoSize = true;
            this.label_Progress_Time.BackColor = System.Drawing.Color.White;
            this.label_Progress_Time.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_Progress_Time.Location = new System.Drawing.Point(46, 68);
            this.label_Progress_Time.Name = "label_Progress_Time";
            this.label_Progress_Time.Size = new System.Drawing.Size(59, 16);
            this.label_Progress_Time.TabIndex = 1470;
            this.label_Progress_Time.Text = "00:00:00";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.White;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(150, 150);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 1467;
            this.pictureBox1.TabStop = false;
            // 
            // richTextBox1
            // 
            this.richTextBox1.Location = new System.Drawing.Point(15, 125);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(452, 95);
            this.richTextBox1.TabIndex = 1492;
            this.richTextBox1.Text = "";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(9, 13);
            this.label2.TabIndex = 1491;
            this.label2.Text = "|";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(9, 13);
            this.label1.TabIndex = 1490;
            this.label1.Text = "|";
            // 
            // timer_installation
            // 
            this.timer_installation.Interval = 1000;
            this.timer_installation.Tick += new System.EventHandler(this.timer_installation_Tick);
            // 
            // timer_Status_UPD
            // 
            this.timer_Status_UPD.Interval = 1000;
            this.timer_Status_UPD.Tick += new System.EventHandler(this.timer_Status_UPD_Tick);
            // 
            // Form_Update
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(479, 271);
            this.Controls.Add(this.Panel_Progress);
            this.Controls.Add(this.Button_Browse);
            this.Controls.Add(this.Link_License_No);
            this.Controls.Add(this.Link_Web_URl);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.Button_Exit);
            this.Controls.Add(this.Button_Download);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Form_Update";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BRADAVAN Update 26.0";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.Form_Update_Load);
            this.Panel_Progress.ResumeLayout(false);
            this.Panel_Progress.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button Button_Browse;
        private System.Windows.Forms.LinkLabel Link_License_No;
        private System.Windows.Forms.LinkLabel Link_Web_URl;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button Button_Exit;
        private System.Windows.Forms.Button Button_Download;
        private System.Windows.Forms.Panel Panel_Progress;
        private System.Windows.Forms.Label label_percennt;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label label_Progress_Time;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Timer timer_installation;
        private System.Windows.Forms.Timer timer_Status_UPD;
    }
}
