namespace SysFrame
{
    partial class SetProxyServer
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
            this.cbUseProxy = new System.Windows.Forms.CheckBox();
            this.lb_address = new System.Windows.Forms.Label();
            this.tb_address = new System.Windows.Forms.TextBox();
            this.lb_port = new System.Windows.Forms.Label();
            this.tb_port = new System.Windows.Forms.TextBox();
            this.lb_user = new System.Windows.Forms.Label();
            this.tb_user = new System.Windows.Forms.TextBox();
            this.lb_password = new System.Windows.Forms.Label();
            this.tb_password = new System.Windows.Forms.TextBox();
            this.BtOK = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cbUseProxy
            // 
            this.cbUseProxy.AutoSize = true;
            this.cbUseProxy.Location = new System.Drawing.Point(20, 12);
            this.cbUseProxy.Name = "cbUseProxy";
            this.cbUseProxy.Size = new System.Drawing.Size(150, 16);
            this.cbUseProxy.TabIndex = 0;
            this.cbUseProxy.Text = "使用代理服务器";
            this.cbUseProxy.UseVisualStyleBackColor = true;
            // 
            // lb_address
            // 
            this.lb_address.AutoSize = true;
            this.lb_address.Location = new System.Drawing.Point(20, 44);
            this.lb_address.Name = "lb_address";
            this.lb_address.Size = new System.Drawing.Size(65, 12);
            this.lb_address.TabIndex = 1;
            this.lb_address.Text = "地址:";
            // 
            // tb_address
            // 
            this.tb_address.Location = new System.Drawing.Point(90, 40);
            this.tb_address.Name = "tb_address";
            this.tb_address.Size = new System.Drawing.Size(200, 21);
            this.tb_address.TabIndex = 2;
            // 
            // lb_port
            // 
            this.lb_port.AutoSize = true;
            this.lb_port.Location = new System.Drawing.Point(20, 74);
            this.lb_port.Name = "lb_port";
            this.lb_port.Size = new System.Drawing.Size(65, 12);
            this.lb_port.TabIndex = 3;
            this.lb_port.Text = "端口:";
            // 
            // tb_port
            // 
            this.tb_port.Location = new System.Drawing.Point(90, 70);
            this.tb_port.Name = "tb_port";
            this.tb_port.Size = new System.Drawing.Size(80, 21);
            this.tb_port.TabIndex = 4;
            // 
            // lb_user
            // 
            this.lb_user.AutoSize = true;
            this.lb_user.Location = new System.Drawing.Point(20, 104);
            this.lb_user.Name = "lb_user";
            this.lb_user.Size = new System.Drawing.Size(65, 12);
            this.lb_user.TabIndex = 5;
            this.lb_user.Text = "用户名:";
            // 
            // tb_user
            // 
            this.tb_user.Location = new System.Drawing.Point(90, 100);
            this.tb_user.Name = "tb_user";
            this.tb_user.Size = new System.Drawing.Size(200, 21);
            this.tb_user.TabIndex = 6;
            // 
            // lb_password
            // 
            this.lb_password.AutoSize = true;
            this.lb_password.Location = new System.Drawing.Point(20, 134);
            this.lb_password.Name = "lb_password";
            this.lb_password.Size = new System.Drawing.Size(65, 12);
            this.lb_password.TabIndex = 7;
            this.lb_password.Text = "密码:";
            // 
            // tb_password
            // 
            this.tb_password.Location = new System.Drawing.Point(90, 130);
            this.tb_password.Name = "tb_password";
            this.tb_password.PasswordChar = '*';
            this.tb_password.Size = new System.Drawing.Size(200, 21);
            this.tb_password.TabIndex = 8;
            // 
            // BtOK
            // 
            this.BtOK.Location = new System.Drawing.Point(140, 170);
            this.BtOK.Name = "BtOK";
            this.BtOK.Size = new System.Drawing.Size(70, 23);
            this.BtOK.TabIndex = 9;
            this.BtOK.Text = "确定";
            this.BtOK.UseVisualStyleBackColor = true;
            this.BtOK.Click += new System.EventHandler(this.BtOK_Click);
            // 
            // btCancel
            // 
            this.btCancel.Location = new System.Drawing.Point(220, 170);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(70, 23);
            this.btCancel.TabIndex = 10;
            this.btCancel.Text = "取消";
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // SetProxyServer
            // 
            this.AcceptButton = this.BtOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(310, 205);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.BtOK);
            this.Controls.Add(this.tb_password);
            this.Controls.Add(this.lb_password);
            this.Controls.Add(this.tb_user);
            this.Controls.Add(this.lb_user);
            this.Controls.Add(this.tb_port);
            this.Controls.Add(this.lb_port);
            this.Controls.Add(this.tb_address);
            this.Controls.Add(this.lb_address);
            this.Controls.Add(this.cbUseProxy);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetProxyServer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "代理服务器设置";
            this.Load += new System.EventHandler(this.SetProxyServer_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox cbUseProxy;
        private System.Windows.Forms.Label lb_address;
        private System.Windows.Forms.TextBox tb_address;
        private System.Windows.Forms.Label lb_port;
        private System.Windows.Forms.TextBox tb_port;
        private System.Windows.Forms.Label lb_user;
        private System.Windows.Forms.TextBox tb_user;
        private System.Windows.Forms.Label lb_password;
        private System.Windows.Forms.TextBox tb_password;
        private System.Windows.Forms.Button BtOK;
        private System.Windows.Forms.Button btCancel;
    }
}
