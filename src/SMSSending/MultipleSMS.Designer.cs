namespace RENVABEX.SMSSending
{
    partial class MultipleSMS
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultipleSMS));
            this.comChannel = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.chkFlash = new System.Windows.Forms.CheckBox();
            this.chkEditDraft = new System.Windows.Forms.CheckBox();
            this.btnSend = new System.Windows.Forms.Button();
            this.comDraft = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.rtxtDraft = new System.Windows.Forms.RichTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.comVillage = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.chkRecipient = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // comChannel
            // 
            this.comChannel.FormattingEnabled = true;
            this.comChannel.Items.AddRange(new object[] {
            "Promotion",
            "Transaction"});
            this.comChannel.Location = new System.Drawing.Point(128, 68);
            this.comChannel.Name = "comChannel";
            this.comChannel.Size = new System.Drawing.Size(145, 21);
            this.comChannel.TabIndex = 67;
            this.comChannel.SelectedIndexChanged += new System.EventHandler(this.comChannel_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.CausesValidation = false;
            this.label1.Location = new System.Drawing.Point(40, 71);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 13);
            this.label1.TabIndex = 66;
            this.label1.Text = "Channel: ";
            // 
            // chkFlash
            // 
            this.chkFlash.AutoSize = true;
            this.chkFlash.Location = new System.Drawing.Point(43, 222);
            this.chkFlash.Name = "chkFlash";
            this.chkFlash.Size = new System.Drawing.Size(77, 17);
            this.chkFlash.TabIndex = 65;
            this.chkFlash.Text = "Flash SMS";
            this.chkFlash.UseVisualStyleBackColor = true;
            this.chkFlash.CheckedChanged += new System.EventHandler(this.chkFlash_CheckedChanged);
            // 
            // chkEditDraft
            // 
            this.chkEditDraft.AutoSize = true;
            this.chkEditDraft.Location = new System.Drawing.Point(43, 178);
            this.chkEditDraft.Name = "chkEditDraft";
            this.chkEditDraft.Size = new System.Drawing.Size(70, 17);
            this.chkEditDraft.TabIndex = 64;
            this.chkEditDraft.Text = "Edit Draft";
            this.chkEditDraft.UseVisualStyleBackColor = true;
            this.chkEditDraft.CheckedChanged += new System.EventHandler(this.chkEditDraft_CheckedChanged);
            // 
            // btnSend
            // 
            this.btnSend.Location = new System.Drawing.Point(272, 347);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(75, 23);
            this.btnSend.TabIndex = 63;
            this.btnSend.Text = "Send";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // comDraft
            // 
            this.comDraft.FormattingEnabled = true;
            this.comDraft.Location = new System.Drawing.Point(365, 68);
            this.comDraft.Name = "comDraft";
            this.comDraft.Size = new System.Drawing.Size(152, 21);
            this.comDraft.TabIndex = 62;
            this.comDraft.SelectedIndexChanged += new System.EventHandler(this.comDraft_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.CausesValidation = false;
            this.label5.Location = new System.Drawing.Point(301, 71);
            this.label5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(36, 13);
            this.label5.TabIndex = 61;
            this.label5.Text = "Draft: ";
            // 
            // rtxtDraft
            // 
            this.rtxtDraft.Font = new System.Drawing.Font("Arial Unicode MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtxtDraft.Location = new System.Drawing.Point(129, 137);
            this.rtxtDraft.Name = "rtxtDraft";
            this.rtxtDraft.Size = new System.Drawing.Size(388, 190);
            this.rtxtDraft.TabIndex = 58;
            this.rtxtDraft.Text = "";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.CausesValidation = false;
            this.label4.Location = new System.Drawing.Point(41, 137);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(36, 13);
            this.label4.TabIndex = 57;
            this.label4.Text = "Draft: ";
            // 
            // comVillage
            // 
            this.comVillage.FormattingEnabled = true;
            this.comVillage.Location = new System.Drawing.Point(128, 24);
            this.comVillage.Name = "comVillage";
            this.comVillage.Size = new System.Drawing.Size(145, 21);
            this.comVillage.TabIndex = 69;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.CausesValidation = false;
            this.label2.Location = new System.Drawing.Point(42, 27);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 13);
            this.label2.TabIndex = 68;
            this.label2.Text = "Village: ";
            // 
            // chkRecipient
            // 
            this.chkRecipient.AutoSize = true;
            this.chkRecipient.Location = new System.Drawing.Point(365, 28);
            this.chkRecipient.Name = "chkRecipient";
            this.chkRecipient.Size = new System.Drawing.Size(104, 17);
            this.chkRecipient.TabIndex = 71;
            this.chkRecipient.Text = "Select Recipient";
            this.chkRecipient.UseVisualStyleBackColor = true;
            // 
            // MultipleSMS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 417);
            this.Controls.Add(this.chkRecipient);
            this.Controls.Add(this.comVillage);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comChannel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.chkFlash);
            this.Controls.Add(this.chkEditDraft);
            this.Controls.Add(this.btnSend);
            this.Controls.Add(this.comDraft);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.rtxtDraft);
            this.Controls.Add(this.label4);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(600, 456);
            this.MinimumSize = new System.Drawing.Size(600, 456);
            this.Name = "MultipleSMS";
            this.Text = "MultipleSMS";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MultipleSMS_FormClosing);
            this.Load += new System.EventHandler(this.MultipleSMS_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox comChannel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chkFlash;
        private System.Windows.Forms.CheckBox chkEditDraft;
        private System.Windows.Forms.Button btnSend;
        private System.Windows.Forms.ComboBox comDraft;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.RichTextBox rtxtDraft;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox comVillage;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox chkRecipient;
    }
}
