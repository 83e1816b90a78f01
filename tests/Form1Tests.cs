/*
 * Shows a form named Form1 and tests two paths into its message boxes: text sent through
 * WinSendMessage to this very process by name, and button1. Each box is closed and collected as a
 * caption|text string, and here the caption is empty.
 */
using System.Diagnostics;
using System.Windows.Forms;
using SysFrame.util;
using Xunit;

namespace SysFrame.Tests
{
    public class Form1Tests : UiTest
    {
        [Fact]
        public void CopyDataSentToThisProcess_IsShownByForm1()
        {
            using (Form1 form = new Form1())
            {
                form.Show();
                bool bSent = false;
                // The process is found by this process's own name, so the text reaches the form
                // shown here.
                var listBoxes = Ui.WithBoxesClosed(() => bSent = WinSendMessage.SendMessageByProcessName(Process.GetCurrentProcess().ProcessName, "AAAAASDFFFFFFFF", form.Handle));
                Assert.True(bSent);
                Assert.Equal(new[] { "|AAAAASDFFFFFFFF" }, listBoxes);
            }
        }

        [Fact]
        public void Button1_WithNoSysFrameVshostProcess_ShowsFalse()
        {
            using (Form1 form = new Form1())
            {
                form.Show();
                var listBoxes = Ui.WithBoxesClosed(() => Ui.Get<Button>(form, "button1").PerformClick());
                Assert.Equal(new[] { "|False" }, listBoxes);
            }
        }
    }
}
