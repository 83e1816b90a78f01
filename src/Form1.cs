/*
 * A test form for passing strings between processes. Button1 sends a string to a process found by
 * name through WinSendMessage and shows whether the call succeeded. DefWndProc shows the text of
 * any WM_COPYDATA message it receives and answers with 1. Two static helpers read Vendue.xml, one
 * with XmlTextReader and one with XmlDocument, and look for a CommunicationUrl element. Button2
 * and button3 do nothing.
 */
using System;
using System.Windows.Forms;
using SysFrame.util;
using System.Xml;

namespace SysFrame
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// A relative path, so it is resolved against the process's current working directory.
        /// </summary>
        public   static string XmlFileName = "Vendue.xml";
       
        public Form1()
        {
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {

        }

        
      

        static void XmlTextReaderTest()
        {
            XmlTextReader textReader = new XmlTextReader(XmlFileName);
          

            // The flag bo is reset for each node. Reading stops at the first element named
            // CommunicationUrl or the first text node whose value equals that word.
            while (textReader.Read())
            {
                bool bo = false;
                switch (textReader.NodeType)
                {
                    case   XmlNodeType.Element:
                        if (textReader.Name ==  "CommunicationUrl")
                        {
                            bo = true;
                        }
                        break;
                    case XmlNodeType.Text:
                         if (textReader.Value ==  "CommunicationUrl")
                        {
                            bo = true;
                        }
                        break;
                    case   XmlNodeType.Attribute:
                     
                        break;

                    case  XmlNodeType.EndElement:
                     
                        break;

                    default:
                       
                        break;
                  }
                if (bo)
                {
                    break;
                }
            }
            textReader.Close();

        }

        static void XmlDocumentTest()
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(XmlFileName);
          
              // The path is absolute, so it matches only a CommunicationUrl directly under a root
              // ConfigInfo element.
              XmlNode xmlNode = xmlDoc.SelectSingleNode("/ConfigInfo/CommunicationUrl");
        }

        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {

        }

        private void button1_Click(object sender, EventArgs e)
        {
           bool bResult= WinSendMessage.SendMessageByProcessName("SysFrame.vshost","AAAAASDFFFFFFFF",this.Handle);
           MessageBox.Show(bResult.ToString());
        }
        protected override void DefWndProc(ref   Message m)
        {
            switch (m.Msg)
            {
                // GetLParam copies the structure that LParam points to into a CopyDataStruct
                // before its text is read.
                case GlobalConstants.WM_COPYDATA:
                     // 接收另一个进程发来的WM_CopyData消息
                      
                     CopyDataStruct st = (CopyDataStruct)m.GetLParam(typeof(CopyDataStruct));
                     // A result of 1 is what the sending process gets back from its SendMessage
                     // call.
                     m.Result = (IntPtr)1;
                     MessageBox.Show(st.str );
                     break;

                default:
                    // Every other message goes to the default handling, so the form behaves
                    // normally for them.
                    base.DefWndProc(ref m);     
                    break;
            }  
         
        }

        private void button2_Click(object sender, EventArgs e)
        {
           
        }

        private void button3_Click(object sender, EventArgs e)
        {
         
        }

     
    }
}
