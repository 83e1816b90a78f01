// Stand-in for the trade and announcement servers, which are not rebuilt. It listens on 127.0.0.1
// on each port it is given; every port accepts the speed test's connects and answers two HTTP
// requests: /version with the protocol version it was started with (version1, version2, ...),
// and any other path with the announcements of its data file, in the reply layout
// EmergencyProclamationForm reads. Each request is printed, so a proxied one shows its full URL.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;

namespace StandInServer
{
    public class StandInServer
    {
        /// <summary>
        /// The protocol version it answers, and the announcement data file; both may change
        /// while it runs.
        /// </summary>
        public int Version;
        public string DataFile;

        public void Start(IEnumerable<int> ports)
        {
            foreach (int iPort in ports)
            {
                TcpListener oListener = new TcpListener(IPAddress.Loopback, iPort);
                oListener.Start();
                new Thread(Accept) { IsBackground = true }.Start(oListener);
            }
        }

        private void Accept(object oListener)
        {
            while (true)
            {
                TcpClient oClient;
                try
                {
                    oClient = ((TcpListener)oListener).AcceptTcpClient();
                }
                catch
                {
                    return;
                }
                new Thread(Serve) { IsBackground = true }.Start(oClient);
            }
        }

        private void Serve(object oData)
        {
            using (TcpClient oClient = (TcpClient)oData)
            {
                try
                {
                    oClient.ReceiveTimeout = 10000;
                    NetworkStream oStream = oClient.GetStream();
                    string szHead = ReadHead(oStream);
                    // A speed test only connects and closes: nothing to answer.
                    if (szHead.Length == 0)
                    {
                        return;
                    }
                    string[] vLines = szHead.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                    string[] vRequest = vLines[0].Split(' ');
                    int iLength = 0;
                    foreach (string szLine in vLines)
                    {
                        if (szLine.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                        {
                            iLength = int.Parse(szLine.Substring(15).Trim());
                        }
                    }
                    byte[] vBody = new byte[iLength];
                    for (int iRead = 0; iRead < iLength; )
                    {
                        int iCount = oStream.Read(vBody, iRead, iLength - iRead);
                        if (iCount == 0)
                        {
                            break;
                        }
                        iRead += iCount;
                    }
                    Console.WriteLine("{0} {1} {2}", vRequest[0], vRequest[1], Encoding.Default.GetString(vBody));
                    string szReply = vRequest[1].EndsWith("/version") ? "version" + Version : Announcements();
                    byte[] vReply = Encoding.Default.GetBytes(szReply);
                    Write(oStream, string.Format("HTTP/1.1 200 OK\r\nContent-Type: text/xml\r\nContent-Length: {0}\r\nConnection: close\r\n\r\n", vReply.Length));
                    oStream.Write(vReply, 0, vReply.Length);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }
        }

        /// <summary>
        /// The request line and headers, up to the blank line; empty when the client sent nothing.
        /// </summary>
        private static string ReadHead(NetworkStream oStream)
        {
            MemoryStream oHead = new MemoryStream();
            int iByte;
            while ((iByte = oStream.ReadByte()) >= 0)
            {
                oHead.WriteByte((byte)iByte);
                string szHead = Encoding.ASCII.GetString(oHead.ToArray());
                if (szHead.EndsWith("\r\n\r\n"))
                {
                    return szHead.TrimEnd();
                }
            }
            return string.Empty;
        }

        private static void Write(NetworkStream oStream, string szText)
        {
            byte[] vText = Encoding.ASCII.GetBytes(szText);
            oStream.Write(vText, 0, vText.Length);
        }

        /// <summary>
        /// The announce elements of the data file, read anew for each request, in
        /// return/head[@result='success'] and return/data.
        /// </summary>
        private string Announcements()
        {
            XmlDocument xData = new XmlDocument();
            xData.Load(DataFile);
            XmlDocument xReply = new XmlDocument();
            xReply.LoadXml("<return><head result=\"success\" /><data /></return>");
            XmlNode xList = xReply.SelectSingleNode("return/data");
            foreach (XmlNode xAnnounce in xData.DocumentElement.SelectNodes("announce"))
            {
                xList.AppendChild(xReply.ImportNode(xAnnounce, true));
            }
            return xReply.OuterXml;
        }

        /// <summary>
        /// StandInServer.exe &lt;protocol version&gt; &lt;announcement data file&gt; &lt;port&gt; [port ...]
        /// </summary>
        static void Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.WriteLine("usage: StandInServer.exe <protocol version> <announcement data file> <port> [port ...]");
                return;
            }
            StandInServer oServer = new StandInServer();
            oServer.Version = int.Parse(args[0]);
            oServer.DataFile = args[1];
            oServer.Start(args.Skip(2).Select(int.Parse));
            Console.WriteLine("version{0}, announcements from {1}, listening on 127.0.0.1: {2}", args[0], args[1], string.Join(" ", args.Skip(2)));
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
