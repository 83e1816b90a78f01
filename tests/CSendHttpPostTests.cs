using System;
using System.IO;
using Xunit;

namespace SysFrame.Tests
{
    public class CSendHttpPostTests
    {
        [Fact]
        public void SendHttpWebPost_ReturnsTheReply_OrFalseWithTheReason()
        {
            Ui.LoadSettings();
            StandInServer.StandInServer oServer = Ui.StartStandIn(3);
            string szReply, szError;
            try
            {
                Assert.True(CSendHttpPost.GetInstance().SendHttpWebPost("http://127.0.0.1:17001/version", "", out szReply, out szError));
                Assert.Equal("version3", szReply);
                Assert.Equal("", szError);
            }
            finally
            {
                oServer.Stop();
            }
            Assert.False(CSendHttpPost.GetInstance().SendHttpWebPost("http://127.0.0.1:17001/version", "", out szReply, out szError));
            Assert.Equal("", szReply);
            Assert.NotEqual("", szError);
        }

        [Fact]
        public void AsyncSendHttpWebPost_DeliversTheBody()
        {
            Ui.LoadSettings();
            StringWriter oRequests = new StringWriter();
            Console.SetOut(TextWriter.Synchronized(oRequests));
            StandInServer.StandInServer oServer = Ui.StartStandIn(1);
            try
            {
                string szError;
                Assert.True(CSendHttpPost.GetInstance().AsyncSendHttpWebPost("http://127.0.0.1:17080/announce", "<request>async</request>", out szError));
                Assert.True(Ui.WaitUntil(() => oRequests.ToString().Contains("POST /announce <request>async</request>")));
            }
            finally
            {
                oServer.Stop();
            }
        }
    }
}
