/*
 * Tests the HTTP sender that the version check uses. The synchronous post either returns the
 * server's reply or returns false with a reason. The asynchronous post must deliver each body and
 * let its connection go. Every call runs through Ui.OnOwnThread. The asynchronous test sends
 * Console output to a synchronized writer so that the request lines written there can be searched.
 */
using System;
using System.IO;
using Xunit;

namespace SysFrame.Tests
{
    /// <summary>
    /// xUnit orders this class's tests with the SysFrame.Tests.AsyncPostLast orderer from the
    /// SysFrame.Tests assembly, not with its default order.
    /// </summary>
    [TestCaseOrderer("SysFrame.Tests.AsyncPostLast", "SysFrame.Tests")]
    public class CSendHttpPostTests : UiTest
    {
        [Fact]
        public void SendHttpWebPost_ReturnsTheReply_OrFalseWithTheReason()
        {
            Ui.LoadSettings();
            Ui.StandIn(3);
            string szReply = null, szError = null;
            bool bSent = false;
            Ui.OnOwnThread(() => bSent = CSendHttpPost.GetInstance().SendHttpWebPost("http://127.0.0.1:17001/version", "", out szReply, out szError));
            Assert.True(bSent);
            // With StandIn(3), port 17001 answers /version with version3, the name that
            // GetProtocolVersion parses into emServerProtocolVersion.
            Assert.Equal("version3", szReply);
            Assert.Equal("", szError);

            // Nothing listens on port 17009, so the post fails; the reply then comes back as an
            // empty string rather than null, and the reason is not empty.
            Ui.OnOwnThread(() => bSent = CSendHttpPost.GetInstance().SendHttpWebPost("http://127.0.0.1:17009/version", "", out szReply, out szError));
            Assert.False(bSent);
            Assert.Equal("", szReply);
            Assert.NotEqual("", szError);
        }

        [Fact]
        public void AsyncSendHttpWebPost_DeliversTheBody()
        {
            Ui.LoadSettings();
            StringWriter oRequests = new StringWriter();
            // Synchronized because the requests are written from other threads while WaitUntil
            // reads the text.
            Console.SetOut(TextWriter.Synchronized(oRequests));
            Ui.StandIn(1);
            string szError = null;
            bool bStarted = false;
            // Two posts one after the other: each sends its own body.
            Ui.OnOwnThread(() => bStarted = CSendHttpPost.GetInstance().AsyncSendHttpWebPost("http://127.0.0.1:17080/announce", "<request>async1</request>", out szError)
                && CSendHttpPost.GetInstance().AsyncSendHttpWebPost("http://127.0.0.1:17080/announce", "<request>async2</request>", out szError));
            Assert.True(bStarted);
            // The two asynchronous posts may finish in either order, so each body is looked for on
            // its own.
            Assert.True(Ui.WaitUntil(() => oRequests.ToString().Contains("POST /announce <request>async1</request>") && oRequests.ToString().Contains("POST /announce <request>async2</request>")));
            // The reply is read to the end and the connection let go.
            Assert.True(Ui.WaitUntil(() => System.Net.ServicePointManager.FindServicePoint(new Uri("http://127.0.0.1:17080/")).CurrentConnections == 0));
        }
    }
}
