namespace SysFrame
{
    partial class SetNetWork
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
            this.BtOK = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.btApply = new System.Windows.Forms.Button();
            this.gbServerType = new System.Windows.Forms.GroupBox();
            this.tbTestSpeed = new System.Windows.Forms.TabControl();
            this.tp_tradesetup = new System.Windows.Forms.TabPage();
            this.lb_tradeinfo = new System.Windows.Forms.Label();
            this.lc_loadtrade = new ToolsLibrary.LoadingCircle();
            this.dv_testspeed = new System.Windows.Forms.DataGridView();
            this.tp_moneysetup = new System.Windows.Forms.TabPage();
            this.lc_loadmoney = new ToolsLibrary.LoadingCircle();
            this.lb_infomoney = new System.Windows.Forms.Label();
            this.dv_testspeedmoney = new System.Windows.Forms.DataGridView();
            this.tp_messagesetup = new System.Windows.Forms.TabPage();
            this.lb_infomessage = new System.Windows.Forms.Label();
            this.dv_testspeedmessage = new System.Windows.Forms.DataGridView();
            this.lc_loadmessage = new ToolsLibrary.LoadingCircle();
            this.tp_reportsetup = new System.Windows.Forms.TabPage();
            this.lb_inforeport = new System.Windows.Forms.Label();
            this.dv_testspeedreport = new System.Windows.Forms.DataGridView();
            this.lc_loadreport = new ToolsLibrary.LoadingCircle();
            this.btSetProxy = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.cbRunMode = new System.Windows.Forms.ComboBox();
            this.bttest = new System.Windows.Forms.Button();
            this.gbServerType.SuspendLayout();
            this.tbTestSpeed.SuspendLayout();
            this.tp_tradesetup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dv_testspeed)).BeginInit();
            this.tp_moneysetup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dv_testspeedmoney)).BeginInit();
            this.tp_messagesetup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dv_testspeedmessage)).BeginInit();
            this.dv_testspeedmessage.SuspendLayout();
            this.tp_reportsetup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dv_testspeedreport)).BeginInit();
            this.dv_testspeedreport.SuspendLayout();
            this.SuspendLayout();
            // 
            // BtOK
            // 
            this.BtOK.Location = new System.Drawing.Point(5, 274);
            this.BtOK.Name = "BtOK";
            this.BtOK.Size = new System.Drawing.Size(61, 23);
            this.BtOK.TabIndex = 0;
            this.BtOK.Text = "确定11";
            this.BtOK.UseVisualStyleBackColor = true;
            this.BtOK.Click += new System.EventHandler(this.BtOK_Click);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(76, 274);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(61, 23);
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "取消11";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // btApply
            // 
            this.btApply.Location = new System.Drawing.Point(147, 274);
            this.btApply.Name = "btApply";
            this.btApply.Size = new System.Drawing.Size(61, 23);
            this.btApply.TabIndex = 2;
            this.btApply.Text = "应用11";
            this.btApply.UseVisualStyleBackColor = true;
            this.btApply.Click += new System.EventHandler(this.btApply_Click);
            // 
            // gbServerType
            // 
            this.gbServerType.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbServerType.Controls.Add(this.tbTestSpeed);
            this.gbServerType.Location = new System.Drawing.Point(1, 32);
            this.gbServerType.Name = "gbServerType";
            this.gbServerType.Size = new System.Drawing.Size(414, 236);
            this.gbServerType.TabIndex = 3;
            this.gbServerType.TabStop = false;
            this.gbServerType.Text = "服务器选择";
            // 
            // tbTestSpeed
            // 
            this.tbTestSpeed.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbTestSpeed.Controls.Add(this.tp_tradesetup);
            this.tbTestSpeed.Controls.Add(this.tp_moneysetup);
            this.tbTestSpeed.Controls.Add(this.tp_messagesetup);
            this.tbTestSpeed.Controls.Add(this.tp_reportsetup);
            this.tbTestSpeed.Location = new System.Drawing.Point(4, 15);
            this.tbTestSpeed.Name = "tbTestSpeed";
            this.tbTestSpeed.SelectedIndex = 0;
            this.tbTestSpeed.Size = new System.Drawing.Size(409, 215);
            this.tbTestSpeed.TabIndex = 7;
            this.tbTestSpeed.SelectedIndexChanged += new System.EventHandler(this.tbTestSpeed_SelectedIndexChanged);
            // 
            // tp_tradesetup
            // 
            this.tp_tradesetup.Controls.Add(this.lb_tradeinfo);
            this.tp_tradesetup.Controls.Add(this.lc_loadtrade);
            this.tp_tradesetup.Controls.Add(this.dv_testspeed);
            this.tp_tradesetup.Location = new System.Drawing.Point(4, 21);
            this.tp_tradesetup.Name = "tp_tradesetup";
            this.tp_tradesetup.Padding = new System.Windows.Forms.Padding(3);
            this.tp_tradesetup.Size = new System.Drawing.Size(401, 190);
            this.tp_tradesetup.TabIndex = 0;
            this.tp_tradesetup.Text = "tabPage1";
            this.tp_tradesetup.UseVisualStyleBackColor = true;
            // 
            // lb_tradeinfo
            // 
            this.lb_tradeinfo.Location = new System.Drawing.Point(1, 4);
            this.lb_tradeinfo.Name = "lb_tradeinfo";
            this.lb_tradeinfo.Size = new System.Drawing.Size(400, 17);
            this.lb_tradeinfo.TabIndex = 25;
            // 
            // lc_loadtrade
            // 
            this.lc_loadtrade.Active = false;
            this.lc_loadtrade.BackColor = System.Drawing.SystemColors.Window;
            this.lc_loadtrade.Color = System.Drawing.Color.OrangeRed;
            this.lc_loadtrade.InnerCircleRadius = 5;
            this.lc_loadtrade.Location = new System.Drawing.Point(188, 101);
            this.lc_loadtrade.Name = "lc_loadtrade";
            this.lc_loadtrade.NumberSpoke = 12;
            this.lc_loadtrade.OuterCircleRadius = 11;
            this.lc_loadtrade.RotationSpeed = 100;
            this.lc_loadtrade.Size = new System.Drawing.Size(20, 21);
            this.lc_loadtrade.SpokeThickness = 2;
            this.lc_loadtrade.StylePreset = ToolsLibrary.LoadingCircle.StylePresets.MacOSX;
            this.lc_loadtrade.TabIndex = 22;
            this.lc_loadtrade.Visible = false;
            // 
            // dv_testspeed
            // 
            this.dv_testspeed.AllowDrop = true;
            this.dv_testspeed.AllowUserToAddRows = false;
            this.dv_testspeed.AllowUserToDeleteRows = false;
            this.dv_testspeed.AllowUserToResizeColumns = false;
            this.dv_testspeed.AllowUserToResizeRows = false;
            this.dv_testspeed.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dv_testspeed.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dv_testspeed.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dv_testspeed.GridColor = System.Drawing.SystemColors.ControlText;
            this.dv_testspeed.Location = new System.Drawing.Point(2, 26);
            this.dv_testspeed.MultiSelect = false;
            this.dv_testspeed.Name = "dv_testspeed";
            this.dv_testspeed.ReadOnly = true;
            this.dv_testspeed.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dv_testspeed.RowHeadersVisible = false;
            this.dv_testspeed.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dv_testspeed.RowTemplate.Height = 23;
            this.dv_testspeed.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dv_testspeed.Size = new System.Drawing.Size(394, 163);
            this.dv_testspeed.TabIndex = 11;
            this.dv_testspeed.Sorted += new System.EventHandler(this.TestSpeedGridView_Sorted);
            this.dv_testspeed.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.TestSpeedGridView_CellDoubleClick);
            this.dv_testspeed.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dv_testspeed_CellMouseDown);
            // 
            // tp_moneysetup
            // 
            this.tp_moneysetup.Controls.Add(this.lc_loadmoney);
            this.tp_moneysetup.Controls.Add(this.lb_infomoney);
            this.tp_moneysetup.Controls.Add(this.dv_testspeedmoney);
            this.tp_moneysetup.Location = new System.Drawing.Point(4, 21);
            this.tp_moneysetup.Name = "tp_moneysetup";
            this.tp_moneysetup.Padding = new System.Windows.Forms.Padding(3);
            this.tp_moneysetup.Size = new System.Drawing.Size(401, 190);
            this.tp_moneysetup.TabIndex = 1;
            this.tp_moneysetup.Text = "tabPage2";
            this.tp_moneysetup.UseVisualStyleBackColor = true;
            // 
            // lc_loadmoney
            // 
            this.lc_loadmoney.Active = false;
            this.lc_loadmoney.BackColor = System.Drawing.SystemColors.Window;
            this.lc_loadmoney.Color = System.Drawing.Color.OrangeRed;
            this.lc_loadmoney.InnerCircleRadius = 5;
            this.lc_loadmoney.Location = new System.Drawing.Point(188, 101);
            this.lc_loadmoney.Name = "lc_loadmoney";
            this.lc_loadmoney.NumberSpoke = 12;
            this.lc_loadmoney.OuterCircleRadius = 11;
            this.lc_loadmoney.RotationSpeed = 100;
            this.lc_loadmoney.Size = new System.Drawing.Size(20, 21);
            this.lc_loadmoney.SpokeThickness = 2;
            this.lc_loadmoney.StylePreset = ToolsLibrary.LoadingCircle.StylePresets.MacOSX;
            this.lc_loadmoney.TabIndex = 25;
            this.lc_loadmoney.Visible = false;
            // 
            // lb_infomoney
            // 
            this.lb_infomoney.Location = new System.Drawing.Point(1, 4);
            this.lb_infomoney.Name = "lb_infomoney";
            this.lb_infomoney.Size = new System.Drawing.Size(400, 17);
            this.lb_infomoney.TabIndex = 24;
            // 
            // dv_testspeedmoney
            // 
            this.dv_testspeedmoney.AllowDrop = true;
            this.dv_testspeedmoney.AllowUserToAddRows = false;
            this.dv_testspeedmoney.AllowUserToDeleteRows = false;
            this.dv_testspeedmoney.AllowUserToResizeColumns = false;
            this.dv_testspeedmoney.AllowUserToResizeRows = false;
            this.dv_testspeedmoney.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dv_testspeedmoney.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dv_testspeedmoney.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dv_testspeedmoney.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dv_testspeedmoney.GridColor = System.Drawing.SystemColors.ControlText;
            this.dv_testspeedmoney.Location = new System.Drawing.Point(2, 26);
            this.dv_testspeedmoney.MultiSelect = false;
            this.dv_testspeedmoney.Name = "dv_testspeedmoney";
            this.dv_testspeedmoney.ReadOnly = true;
            this.dv_testspeedmoney.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dv_testspeedmoney.RowHeadersVisible = false;
            this.dv_testspeedmoney.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dv_testspeedmoney.RowTemplate.Height = 23;
            this.dv_testspeedmoney.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dv_testspeedmoney.Size = new System.Drawing.Size(394, 163);
            this.dv_testspeedmoney.TabIndex = 12;
            this.dv_testspeedmoney.Sorted += new System.EventHandler(this.TestSpeedGridViewOther_Sorted);
            this.dv_testspeedmoney.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.TestSpeedGridViewOther_CellDoubleClick);
            this.dv_testspeedmoney.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dv_testspeedmoney_CellMouseDown);
            // 
            // tp_messagesetup
            // 
            this.tp_messagesetup.Controls.Add(this.lb_infomessage);
            this.tp_messagesetup.Controls.Add(this.dv_testspeedmessage);
            this.tp_messagesetup.Location = new System.Drawing.Point(4, 21);
            this.tp_messagesetup.Name = "tp_messagesetup";
            this.tp_messagesetup.Size = new System.Drawing.Size(401, 190);
            this.tp_messagesetup.TabIndex = 2;
            this.tp_messagesetup.Text = "公告";
            this.tp_messagesetup.UseVisualStyleBackColor = true;
            // 
            // lb_infomessage
            // 
            this.lb_infomessage.Location = new System.Drawing.Point(1, 4);
            this.lb_infomessage.Name = "lb_infomessage";
            this.lb_infomessage.Size = new System.Drawing.Size(400, 17);
            this.lb_infomessage.TabIndex = 28;
            // 
            // dv_testspeedmessage
            // 
            this.dv_testspeedmessage.AllowDrop = true;
            this.dv_testspeedmessage.AllowUserToAddRows = false;
            this.dv_testspeedmessage.AllowUserToDeleteRows = false;
            this.dv_testspeedmessage.AllowUserToResizeColumns = false;
            this.dv_testspeedmessage.AllowUserToResizeRows = false;
            this.dv_testspeedmessage.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dv_testspeedmessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dv_testspeedmessage.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dv_testspeedmessage.Controls.Add(this.lc_loadmessage);
            this.dv_testspeedmessage.GridColor = System.Drawing.SystemColors.ControlText;
            this.dv_testspeedmessage.Location = new System.Drawing.Point(2, 26);
            this.dv_testspeedmessage.MultiSelect = false;
            this.dv_testspeedmessage.Name = "dv_testspeedmessage";
            this.dv_testspeedmessage.ReadOnly = true;
            this.dv_testspeedmessage.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dv_testspeedmessage.RowHeadersVisible = false;
            this.dv_testspeedmessage.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dv_testspeedmessage.RowTemplate.Height = 23;
            this.dv_testspeedmessage.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dv_testspeedmessage.Size = new System.Drawing.Size(394, 163);
            this.dv_testspeedmessage.TabIndex = 26;
            this.dv_testspeedmessage.Sorted += new System.EventHandler(this.dv_testspeedmessage_Sorted);
            this.dv_testspeedmessage.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dv_testspeedmessage_CellDoubleClick);
            this.dv_testspeedmessage.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dv_testspeedmessage_CellMouseDown);
            // 
            // lc_loadmessage
            // 
            this.lc_loadmessage.Active = false;
            this.lc_loadmessage.BackColor = System.Drawing.SystemColors.Window;
            this.lc_loadmessage.Color = System.Drawing.Color.OrangeRed;
            this.lc_loadmessage.InnerCircleRadius = 5;
            this.lc_loadmessage.Location = new System.Drawing.Point(186, 75);
            this.lc_loadmessage.Name = "lc_loadmessage";
            this.lc_loadmessage.NumberSpoke = 12;
            this.lc_loadmessage.OuterCircleRadius = 11;
            this.lc_loadmessage.RotationSpeed = 100;
            this.lc_loadmessage.Size = new System.Drawing.Size(20, 21);
            this.lc_loadmessage.SpokeThickness = 2;
            this.lc_loadmessage.StylePreset = ToolsLibrary.LoadingCircle.StylePresets.MacOSX;
            this.lc_loadmessage.TabIndex = 27;
            this.lc_loadmessage.Visible = false;
            // 
            // tp_reportsetup
            // 
            this.tp_reportsetup.Controls.Add(this.lb_inforeport);
            this.tp_reportsetup.Controls.Add(this.dv_testspeedreport);
            this.tp_reportsetup.Location = new System.Drawing.Point(4, 21);
            this.tp_reportsetup.Name = "tp_reportsetup";
            this.tp_reportsetup.Padding = new System.Windows.Forms.Padding(3);
            this.tp_reportsetup.Size = new System.Drawing.Size(401, 190);
            this.tp_reportsetup.TabIndex = 3;
            this.tp_reportsetup.Text = "报表";
            this.tp_reportsetup.UseVisualStyleBackColor = true;
            // 
            // lb_inforeport
            // 
            this.lb_inforeport.BackColor = System.Drawing.Color.Transparent;
            this.lb_inforeport.Location = new System.Drawing.Point(1, 4);
            this.lb_inforeport.Name = "lb_inforeport";
            this.lb_inforeport.Size = new System.Drawing.Size(400, 17);
            this.lb_inforeport.TabIndex = 28;
            // 
            // dv_testspeedreport
            // 
            this.dv_testspeedreport.AllowDrop = true;
            this.dv_testspeedreport.AllowUserToAddRows = false;
            this.dv_testspeedreport.AllowUserToDeleteRows = false;
            this.dv_testspeedreport.AllowUserToResizeColumns = false;
            this.dv_testspeedreport.AllowUserToResizeRows = false;
            this.dv_testspeedreport.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dv_testspeedreport.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dv_testspeedreport.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dv_testspeedreport.Controls.Add(this.lc_loadreport);
            this.dv_testspeedreport.GridColor = System.Drawing.SystemColors.ControlText;
            this.dv_testspeedreport.Location = new System.Drawing.Point(2, 26);
            this.dv_testspeedreport.MultiSelect = false;
            this.dv_testspeedreport.Name = "dv_testspeedreport";
            this.dv_testspeedreport.ReadOnly = true;
            this.dv_testspeedreport.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dv_testspeedreport.RowHeadersVisible = false;
            this.dv_testspeedreport.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dv_testspeedreport.RowTemplate.Height = 23;
            this.dv_testspeedreport.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dv_testspeedreport.Size = new System.Drawing.Size(394, 163);
            this.dv_testspeedreport.TabIndex = 26;
            this.dv_testspeedreport.Sorted += new System.EventHandler(this.dv_testspeedreport_Sorted);
            this.dv_testspeedreport.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dv_testspeedreport_CellDoubleClick);
            this.dv_testspeedreport.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dv_testspeedreport_CellMouseDown);
            // 
            // lc_loadreport
            // 
            this.lc_loadreport.Active = false;
            this.lc_loadreport.BackColor = System.Drawing.SystemColors.Window;
            this.lc_loadreport.Color = System.Drawing.Color.OrangeRed;
            this.lc_loadreport.InnerCircleRadius = 5;
            this.lc_loadreport.Location = new System.Drawing.Point(186, 75);
            this.lc_loadreport.Name = "lc_loadreport";
            this.lc_loadreport.NumberSpoke = 12;
            this.lc_loadreport.OuterCircleRadius = 11;
            this.lc_loadreport.RotationSpeed = 100;
            this.lc_loadreport.Size = new System.Drawing.Size(20, 21);
            this.lc_loadreport.SpokeThickness = 2;
            this.lc_loadreport.StylePreset = ToolsLibrary.LoadingCircle.StylePresets.MacOSX;
            this.lc_loadreport.TabIndex = 27;
            this.lc_loadreport.Visible = false;
            // 
            // btSetProxy
            // 
            this.btSetProxy.Location = new System.Drawing.Point(289, 274);
            this.btSetProxy.Name = "btSetProxy";
            this.btSetProxy.Size = new System.Drawing.Size(107, 23);
            this.btSetProxy.TabIndex = 4;
            this.btSetProxy.Text = "213";
            this.btSetProxy.UseVisualStyleBackColor = true;
            this.btSetProxy.Click += new System.EventHandler(this.btSetProxy_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = "运行模式";
            // 
            // cbRunMode
            // 
            this.cbRunMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRunMode.FormattingEnabled = true;
            this.cbRunMode.Location = new System.Drawing.Point(88, 6);
            this.cbRunMode.Name = "cbRunMode";
            this.cbRunMode.Size = new System.Drawing.Size(121, 20);
            this.cbRunMode.TabIndex = 6;
            // 
            // bttest
            // 
            this.bttest.Location = new System.Drawing.Point(218, 274);
            this.bttest.Name = "bttest";
            this.bttest.Size = new System.Drawing.Size(61, 23);
            this.bttest.TabIndex = 2;
            this.bttest.Text = "应用11";
            this.bttest.UseVisualStyleBackColor = true;
            this.bttest.Click += new System.EventHandler(this.bttest_Click);
            // 
            // SetNetWork
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(418, 304);
            this.Controls.Add(this.gbServerType);
            this.Controls.Add(this.cbRunMode);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btSetProxy);
            this.Controls.Add(this.bttest);
            this.Controls.Add(this.btApply);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.BtOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetNetWork";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "12";
            this.Load += new System.EventHandler(this.SetNetWork_Load);
            this.gbServerType.ResumeLayout(false);
            this.tbTestSpeed.ResumeLayout(false);
            this.tp_tradesetup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dv_testspeed)).EndInit();
            this.tp_moneysetup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dv_testspeedmoney)).EndInit();
            this.tp_messagesetup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dv_testspeedmessage)).EndInit();
            this.dv_testspeedmessage.ResumeLayout(false);
            this.tp_reportsetup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dv_testspeedreport)).EndInit();
            this.dv_testspeedreport.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button BtOK;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Button btApply;
        private System.Windows.Forms.GroupBox gbServerType;
        private System.Windows.Forms.Button btSetProxy;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbRunMode;
        private System.Windows.Forms.Button bttest;
        private System.Windows.Forms.TabControl tbTestSpeed;
        private System.Windows.Forms.TabPage tp_tradesetup;
        private System.Windows.Forms.TabPage tp_moneysetup;
        private ToolsLibrary.LoadingCircle lc_loadtrade;
        private System.Windows.Forms.DataGridView dv_testspeed;
        private System.Windows.Forms.DataGridView dv_testspeedmoney;
        private System.Windows.Forms.Label lb_infomoney;
        private System.Windows.Forms.Label lb_tradeinfo;
        private ToolsLibrary.LoadingCircle lc_loadmoney;
        private System.Windows.Forms.TabPage tp_messagesetup;
        private System.Windows.Forms.Label lb_infomessage;
        private ToolsLibrary.LoadingCircle lc_loadmessage;
        private System.Windows.Forms.DataGridView dv_testspeedmessage;
        private System.Windows.Forms.TabPage tp_reportsetup;
        private System.Windows.Forms.Label lb_inforeport;
        private ToolsLibrary.LoadingCircle lc_loadreport;
        private System.Windows.Forms.DataGridView dv_testspeedreport;
    }
}
