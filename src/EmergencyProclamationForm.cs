/*
 * Fetches announcements from a server and shows them in a dialog, one page per message. Instance
 * starts a worker thread, at most once and only when the form was built as visible. That thread
 * posts a fixed request XML through CSendHttpPost and checks the head result of the reply. It then
 * loads each child of the data element into m_dirMessageData and shows the form modally from the
 * worker thread. On Load the form sets up paging, fills its labels for m_iIndex and raises a
 * static flag that is cleared on close. It starts transparent and becomes opaque on the first
 * timer tick.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ToolsLibrary;
using System.Threading;
using System.Xml;

namespace SysFrame
{
    public partial class EmergencyProclamationForm :  DIYForm.MyForm
    {
        private string m_szUrl = string.Empty;

        private XmlDocument m_xmlSendData = new XmlDocument();

        /// <summary>
        /// When this is false, Instance does nothing, so no request is sent and no dialog appears.
        /// </summary>
        private bool m_bVisible;

        /// <summary>
        /// Set by a Load that has messages and cleared when the form closes. It is static, so every
        /// instance shares it.
        /// </summary>
        public static bool s_bShowEmergencyProclamation;
       

        /// <summary>
        /// A 1-based position of the shown message; the paging buttons keep it within 1 to Count.
        /// </summary>
        private int m_iIndex = 1;
        /// <summary>
        /// Keys are the positions as strings: three data children give "1", "2" and "3", which
        /// match m_iIndex.ToString().
        /// </summary>
        private Dictionary<string, MessageData> m_dirMessageData = new Dictionary<string, MessageData>();

        public EmergencyProclamationForm(string szUrl, bool bVisible)
        {
            
            m_bVisible = bVisible;
            m_szUrl = szUrl;
            InitializeComponent();
        }
        Thread m_thSendData;
        public void Instance()
        {


            try
            {
                // The null check means a second call on the same form starts no second thread.
                if (m_bVisible && m_thSendData==null)
                {
                    m_thSendData = new Thread(SendData);
                    // The URL is passed as the thread argument and reaches SendData as an object.
                    m_thSendData.Start(m_szUrl);
                }
            }
            catch (Exception ex)
            {
                Logger.wirte(MsgType.ERROR, ex.Message);

            }
        }

        /// <summary>
        /// Runs on its own thread and calls ShowDialog from that thread, which blocks it until the
        /// dialog closes. Every failure, a failed post or a reply it cannot read, is logged.
        /// </summary>
        private void SendData(object oData)
        {
            try
            {
                string szmyUrl = oData.ToString();
                m_xmlSendData.LoadXml(SysFrame.Properties.Resources.xml_request);

                string strSend = m_xmlSendData.InnerXml;


                string strOutdata = string.Empty;
                string strMsg = string.Empty;
                //向服务器发送数据
                if (szmyUrl.Length > 0)
                {

                    // A blocking post, which is acceptable here because this runs on the worker
                    // thread, not the UI thread.
                    bool bResult = CSendHttpPost.GetInstance().SendHttpWebPost(szmyUrl, strSend, out strOutdata, out strMsg);
                    if (!bResult)
                    {
                        Logger.wirte(MsgType.ERROR, strMsg);
                        return;
                    }

                    XmlDocument xmlSend = new XmlDocument();
                    // With a null resolver, loading the reply resolves no external resources.
                    xmlSend.XmlResolver = null;

                    // An empty reply ends the thread without showing anything or writing to the
                    // log.
                    if (strOutdata.Length > 0)
                    {
                        xmlSend.LoadXml(strOutdata);
                        XmlNode xmlHead = xmlSend.SelectSingleNode("return/head");
                        XmlElement headElm = (XmlElement)xmlHead;
                        string result = headElm.GetAttribute("result");
                        // Only a head result of "success", in any letter case, leads to reading
                        // the data. A missing head element throws, and that is logged by the
                        // outer catch.
                        if(result.ToLower().Equals("success"))
                        {
                            try
                            {
                                int buildindex = 1;
                                // A missing data element throws here and is logged by the inner
                                // catch. An attribute that is absent gives an empty string through
                                // GetAttribute.
                                XmlNodeList xmlDataNode = xmlSend.SelectSingleNode("return/data").ChildNodes;
                                foreach (XmlNode dataXmlNode in xmlDataNode)
                                {
                                    XmlElement elmw = (XmlElement)dataXmlNode;
                                    MessageData mdata = new MessageData();
                                    mdata.m_sztitle = elmw.GetAttribute("announce_title");
                                    mdata.m_szContent = elmw.GetAttribute("announce_content");
                                    mdata.m_szoperator = elmw.GetAttribute("pub_operator");
                                    mdata.m_szStartTime = elmw.GetAttribute("pub_start_time");
                                    mdata.m_szEndTime = elmw.GetAttribute("pub_end_time");
                                    m_dirMessageData.Add(buildindex.ToString(), mdata);

                                    
                                    buildindex++;
                                }
                                if (m_dirMessageData.Count > 0)
                                {
                                    // ShowDialog blocks this worker thread until the user closes
                                    // the form.
                                    ShowDialog();
                                }
                               
                            }
                            catch (Exception ex)
                            {
                                Logger.wirte(MsgType.ERROR, ex.Message);
                            }
                        }
                    }
                }



              
            }
            catch (Exception ex)
            {
                Logger.wirte(MsgType.ERROR, ex.Message);
            }
          
        }
        delegate void CallbackShowForm();


        private void InvokeShowDlg()
        {
            ShowDialog();
        }

        private void EmergencyProclamationForm_Load(object sender, EventArgs e)
        {
            // The paging controls appear only when there is more than one message. With none, Load
            // returns before setting the flag, and the designer's placeholder text stays on
            // screen.
            if (m_dirMessageData.Count > 1)
            {
                bt_pagenext.Visible = true;
                bt_pageprevious.Visible = true;
                lb_page.Text = string.Format("{0}/{1}", m_iIndex, m_dirMessageData.Count);
                lb_page.Visible = true;
            }
            else if (m_dirMessageData.Count <= 0)
            {
                return;
            }
            s_bShowEmergencyProclamation = true;
            MessageDataAssignment();
            // Keeps the form invisible until timerShow's first tick makes it fully opaque.
            Opacity = 0;
            timerShow.Start();
            // Setting TopMost to true and then false brings the form to the front once without
            // keeping it above other windows.
            this.TopMost = true;
            this.TopMost = false;
           
        }

        private void MessageDataAssignment()
        {
            // If the key is missing, the labels keep whatever they already show.
            if (m_dirMessageData.ContainsKey(m_iIndex.ToString()))
            {
                lb_text_title.Text = m_dirMessageData[m_iIndex.ToString()].m_sztitle;
                lb_Text_operator.Text = m_dirMessageData[m_iIndex.ToString()].m_szoperator;
                lb_starttime.Text = m_dirMessageData[m_iIndex.ToString()].m_szStartTime;
                lb_endtime.Text = m_dirMessageData[m_iIndex.ToString()].m_szEndTime;
                rtb_content.Text = m_dirMessageData[m_iIndex.ToString()].m_szContent;
            }
        }

        /// <summary>
        /// Goes to the next message and stops at the last.
        /// </summary>
        private void bt_pagenext_Click(object sender, EventArgs e)
        {
            int iCount =m_dirMessageData.Count;
            // Stops at the last message. For example, with Count 3 and m_iIndex 3, a click changes
            // nothing.
            if (m_iIndex < iCount)
            {
                m_iIndex++;
                MessageDataAssignment();
                lb_page.Text = string.Format("{0}/{1}", m_iIndex, iCount);
            }
            
        }

        private void bt_pageprevious_Click(object sender, EventArgs e)
        {
            int iCount = m_dirMessageData.Count;
            // Stops at the first message, mirroring the next-page button.
            if (m_iIndex > 1)
            {
                m_iIndex--;
                MessageDataAssignment();
                lb_page.Text = string.Format("{0}/{1}", m_iIndex, iCount);
            }


        }

        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void timerShow_Tick(object sender, EventArgs e)
        {
            // The timer fires once in effect: the first tick sets full opacity and stops it.
            if (Opacity < 1)
            {
                Opacity = 1;
                timerShow.Stop();
            }
        }

        private void EmergencyProclamationForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            s_bShowEmergencyProclamation = false;
        }

       
    }

    /// <summary>
    /// Holds the attribute values of one announcement; any field whose attribute is absent stays
    /// empty.
    /// </summary>
    public class MessageData
    {
        public string m_sztitle = string.Empty;
        public string m_szStartTime = string.Empty;
        public string m_szEndTime = string.Empty;
        public string m_szContent = string.Empty;
        public string m_szoperator = string.Empty;

    }
}
