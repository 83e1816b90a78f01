/*
 * Dialog that edits Proxy.ini: on load it fills the boxes from GlobalInfo.ReadProxyIni, and 确定
 * writes the file or deletes it. It changes only the file; the proxy used for posts is whatever
 * GlobalInfo.GetWebProxy last built from it. Errors are shown and logged, and the dialog stays
 * open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ToolsLibrary;

namespace SysFrame
{
    /// <summary>
    /// 代理服务器设置: edits Proxy.ini in the working directory. 确定 writes it, or deletes it when
    /// the proxy is off; 取消 changes nothing.
    /// </summary>
    public partial class SetProxyServer : Form
    {
        public SetProxyServer()
        {
            InitializeComponent();
        }

        private void SetProxyServer_Load(object sender, EventArgs e)
        {
            try
            {
                Dictionary<string, string> dicProxy = GlobalInfo.ReadProxyIni();
                // Checked exactly when Proxy.ini exists, even if the file has none of these keys;
                // a missing key leaves its box empty.
                cbUseProxy.Checked = dicProxy != null;
                if (dicProxy != null)
                {
                    tb_address.Text = dicProxy.ContainsKey("Address") ? dicProxy["Address"] : string.Empty;
                    tb_port.Text = dicProxy.ContainsKey("Port") ? dicProxy["Port"] : string.Empty;
                    tb_user.Text = dicProxy.ContainsKey("UserName") ? dicProxy["UserName"] : string.Empty;
                    tb_password.Text = dicProxy.ContainsKey("Password") ? dicProxy["Password"] : string.Empty;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.wirte(MsgType.Error, ex.Message);
            }
        }

        private void BtOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (cbUseProxy.Checked)
                {
                    // A port that is not a number throws, and nothing is written.
                    int iPort = int.Parse(tb_port.Text.Trim());
                    // ReadProxyIni skips the [Proxy] line, which has no '=', and splits the other
                    // lines at their first '=', so a password holding '=' reads back whole. The
                    // password is not trimmed, unlike the other fields, so its spaces are kept.
                    File.WriteAllLines("Proxy.ini", new string[] {
                        "[Proxy]",
                        "Address=" + tb_address.Text.Trim(),
                        "Port=" + iPort,
                        "UserName=" + tb_user.Text.Trim(),
                        "Password=" + tb_password.Text });
                }
                else if (File.Exists("Proxy.ini"))
                {
                    File.Delete("Proxy.ini");
                }
                // Reached only when the write or delete succeeded.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.wirte(MsgType.Error, ex.Message);
            }
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
