namespace SysFrame
{
    partial class EmergencyProclamationForm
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel_main = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.bt_pagenext = new System.Windows.Forms.Button();
            this.bt_pageprevious = new System.Windows.Forms.Button();
            this.lb_page = new System.Windows.Forms.Label();
            this.pl_title = new System.Windows.Forms.Panel();
            this.lb_text_title = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lb_Text_operator = new System.Windows.Forms.Label();
            this.lb_operator = new System.Windows.Forms.Label();
            this.lb_endtime = new System.Windows.Forms.Label();
            this.lb_starttime = new System.Windows.Forms.Label();
            this.lb_sendtime1 = new System.Windows.Forms.Label();
            this.rtb_content = new System.Windows.Forms.RichTextBox();
            this.timerShow = new System.Windows.Forms.Timer(this.components);
            this.panel_main.SuspendLayout();
            this.panel2.SuspendLayout();
            this.pl_title.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_main
            // 
            this.panel_main.BackColor = System.Drawing.Color.White;
            this.panel_main.Controls.Add(this.panel2);
            this.panel_main.Controls.Add(this.pl_title);
            this.panel_main.Controls.Add(this.rtb_content);
            this.panel_main.Location = new System.Drawing.Point(2, 27);
            this.panel_main.Name = "panel_main";
            this.panel_main.Size = new System.Drawing.Size(637, 415);
            this.panel_main.TabIndex = 6;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.Control;
            this.panel2.Controls.Add(this.button1);
            this.panel2.Controls.Add(this.bt_pagenext);
            this.panel2.Controls.Add(this.bt_pageprevious);
            this.panel2.Controls.Add(this.lb_page);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 384);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(637, 31);
            this.panel2.TabIndex = 25;
            // 
            // button1
            // 
            this.button1.AutoSize = true;
            this.button1.BackColor = System.Drawing.SystemColors.Control;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Location = new System.Drawing.Point(504, 5);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(62, 24);
            this.button1.TabIndex = 24;
            this.button1.Text = "关闭";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // bt_pagenext
            // 
            this.bt_pagenext.AutoSize = true;
            this.bt_pagenext.BackColor = System.Drawing.SystemColors.Control;
            this.bt_pagenext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_pagenext.Location = new System.Drawing.Point(346, 5);
            this.bt_pagenext.Name = "bt_pagenext";
            this.bt_pagenext.Size = new System.Drawing.Size(62, 24);
            this.bt_pagenext.TabIndex = 22;
            this.bt_pagenext.Text = "下一页";
            this.bt_pagenext.UseVisualStyleBackColor = false;
            this.bt_pagenext.Visible = false;
            this.bt_pagenext.Click += new System.EventHandler(this.bt_pagenext_Click);
            // 
            // bt_pageprevious
            // 
            this.bt_pageprevious.AutoSize = true;
            this.bt_pageprevious.BackColor = System.Drawing.SystemColors.Control;
            this.bt_pageprevious.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_pageprevious.Location = new System.Drawing.Point(160, 6);
            this.bt_pageprevious.Name = "bt_pageprevious";
            this.bt_pageprevious.Size = new System.Drawing.Size(62, 24);
            this.bt_pageprevious.TabIndex = 22;
            this.bt_pageprevious.Text = "上一页";
            this.bt_pageprevious.UseVisualStyleBackColor = false;
            this.bt_pageprevious.Visible = false;
            this.bt_pageprevious.Click += new System.EventHandler(this.bt_pageprevious_Click);
            // 
            // lb_page
            // 
            this.lb_page.AutoSize = true;
            this.lb_page.Location = new System.Drawing.Point(264, 9);
            this.lb_page.Name = "lb_page";
            this.lb_page.Size = new System.Drawing.Size(41, 12);
            this.lb_page.TabIndex = 23;
            this.lb_page.Text = "label1";
            this.lb_page.UseMnemonic = false;
            this.lb_page.Visible = false;
            // 
            // pl_title
            // 
            this.pl_title.BackColor = System.Drawing.Color.White;
            this.pl_title.Controls.Add(this.lb_text_title);
            this.pl_title.Controls.Add(this.label1);
            this.pl_title.Controls.Add(this.lb_Text_operator);
            this.pl_title.Controls.Add(this.lb_operator);
            this.pl_title.Controls.Add(this.lb_endtime);
            this.pl_title.Controls.Add(this.lb_starttime);
            this.pl_title.Controls.Add(this.lb_sendtime1);
            this.pl_title.Dock = System.Windows.Forms.DockStyle.Top;
            this.pl_title.Location = new System.Drawing.Point(0, 0);
            this.pl_title.Name = "pl_title";
            this.pl_title.Size = new System.Drawing.Size(637, 61);
            this.pl_title.TabIndex = 24;
            // 
            // lb_text_title
            // 
            this.lb_text_title.Dock = System.Windows.Forms.DockStyle.Top;
            this.lb_text_title.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lb_text_title.Location = new System.Drawing.Point(0, 0);
            this.lb_text_title.Name = "lb_text_title";
            this.lb_text_title.Size = new System.Drawing.Size(637, 38);
            this.lb_text_title.TabIndex = 23;
            this.lb_text_title.Text = "12345*&D";
            this.lb_text_title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lb_text_title.UseMnemonic = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(237, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 12);
            this.label1.TabIndex = 22;
            this.label1.Text = "结束时间:";
            this.label1.UseMnemonic = false;
            // 
            // lb_Text_operator
            // 
            this.lb_Text_operator.AutoSize = true;
            this.lb_Text_operator.Location = new System.Drawing.Point(476, 38);
            this.lb_Text_operator.Name = "lb_Text_operator";
            this.lb_Text_operator.Size = new System.Drawing.Size(41, 12);
            this.lb_Text_operator.TabIndex = 18;
            this.lb_Text_operator.Text = "啊啊啊";
            this.lb_Text_operator.UseMnemonic = false;
            // 
            // lb_operator
            // 
            this.lb_operator.AutoSize = true;
            this.lb_operator.Location = new System.Drawing.Point(433, 38);
            this.lb_operator.Name = "lb_operator";
            this.lb_operator.Size = new System.Drawing.Size(47, 12);
            this.lb_operator.TabIndex = 16;
            this.lb_operator.Text = "发布人:";
            this.lb_operator.UseMnemonic = false;
            // 
            // lb_endtime
            // 
            this.lb_endtime.AutoSize = true;
            this.lb_endtime.Location = new System.Drawing.Point(298, 38);
            this.lb_endtime.Name = "lb_endtime";
            this.lb_endtime.Size = new System.Drawing.Size(119, 12);
            this.lb_endtime.TabIndex = 21;
            this.lb_endtime.Text = "2011-11-11 00:00:00";
            this.lb_endtime.UseMnemonic = false;
            // 
            // lb_starttime
            // 
            this.lb_starttime.AutoSize = true;
            this.lb_starttime.Location = new System.Drawing.Point(103, 38);
            this.lb_starttime.Name = "lb_starttime";
            this.lb_starttime.Size = new System.Drawing.Size(119, 12);
            this.lb_starttime.TabIndex = 20;
            this.lb_starttime.Text = "2011-11-11 00:00:00";
            this.lb_starttime.UseMnemonic = false;
            // 
            // lb_sendtime1
            // 
            this.lb_sendtime1.AutoSize = true;
            this.lb_sendtime1.Location = new System.Drawing.Point(45, 38);
            this.lb_sendtime1.Name = "lb_sendtime1";
            this.lb_sendtime1.Size = new System.Drawing.Size(59, 12);
            this.lb_sendtime1.TabIndex = 12;
            this.lb_sendtime1.Text = "发布时间:";
            this.lb_sendtime1.UseMnemonic = false;
            // 
            // rtb_content
            // 
            this.rtb_content.BackColor = System.Drawing.Color.White;
            this.rtb_content.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtb_content.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.rtb_content.ForeColor = System.Drawing.SystemColors.WindowText;
            this.rtb_content.Location = new System.Drawing.Point(10, 63);
            this.rtb_content.Name = "rtb_content";
            this.rtb_content.ReadOnly = true;
            this.rtb_content.Size = new System.Drawing.Size(617, 320);
            this.rtb_content.TabIndex = 0;
            this.rtb_content.Text = "快捷键就斤斤计较";
            // 
            // timerShow
            // 
            this.timerShow.Tick += new System.EventHandler(this.timerShow_Tick);
            // 
            // EmergencyProclamationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(641, 445);
            this.Controls.Add(this.panel_main);
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.DIYMaximizeBox = false;
            this.DIYMinimizeBox = false;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(641, 445);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(641, 445);
            this.Name = "EmergencyProclamationForm";
            this.Opacity = 0D;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "紧急公告";
            this.Load += new System.EventHandler(this.EmergencyProclamationForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.EmergencyProclamationForm_FormClosed);
            this.Controls.SetChildIndex(this.panel_main, 0);
            this.panel_main.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.pl_title.ResumeLayout(false);
            this.pl_title.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Panel panel_main;
        private System.Windows.Forms.Label lb_sendtime1;
        private System.Windows.Forms.Label lb_operator;
        private System.Windows.Forms.Label lb_endtime;
        private System.Windows.Forms.Label lb_starttime;
        private System.Windows.Forms.Label lb_Text_operator;
        private System.Windows.Forms.Button bt_pagenext;
        private System.Windows.Forms.Button bt_pageprevious;
        private System.Windows.Forms.Label lb_page;
        private System.Windows.Forms.RichTextBox rtb_content;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel pl_title;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Timer timerShow;
        private System.Windows.Forms.Label lb_text_title;
    }
}
