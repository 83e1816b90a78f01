/*
 * Posts form-encoded text to a URL over HTTP, either waiting for the reply or passing the work
 * through a chain of callbacks. SendHttpWebPost blocks and returns the reply text. The other path
 * runs AsyncSendHttpWebPost, then RequestStreamCallBack to write the body, then ResponseCallBack
 * to read the reply, which is thrown away; after the first step, failures reach only the log. Both
 * paths share one instance from GetInstance. Each reads the timeout under m_lockData, encodes the
 * body with m_oEncode and uses GlobalInfo.g_oWebProxy when it is set.
 */
using System;
using System.Text;
using ToolsLibrary;
using System.Net;
using System.IO;

namespace SysFrame
{
    public class CSendHttpPost
    {
        /// <summary>
        /// Both senders copy the timeout under this lock before they build a request, so each
        /// request sees one whole value.
        /// </summary>
        private object m_lockData = new object();

        /// <summary>
        /// The timeout is in seconds and is multiplied by 1000 when applied, so 180 becomes a
        /// 180000 ms request timeout.
        /// </summary>
        private int m_iHttpRequestOverTime = 180;

        /// <summary>
        /// Encodes the posted text in both paths and decodes the reply in the synchronous path, so
        /// the server must use the same encoding.
        /// </summary>
        private Encoding m_oEncode = Encoding.Default;

        private IWebProxy m_oProxy = null;
        

        public CSendHttpPost()
        {
           
        }
        /// <summary>
        /// Marked volatile so a thread that reads it outside the lock sees a fully built instance
        /// once it is stored.
        /// </summary>
        private static volatile CSendHttpPost g_oSendHttpPost = null;
        public static CSendHttpPost GetInstance()
        {
            // Checked once without the lock so later calls skip locking, and again inside it so two
            // threads arriving together store one instance.
            if (g_oSendHttpPost == null)
            {
                lock (typeof(CSendHttpPost))
                {
                    try
                    {
                        if (g_oSendHttpPost == null)
                        {
                            g_oSendHttpPost = new CSendHttpPost();
                        }
                     }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
            }
            return g_oSendHttpPost;
        }

       

        /// <summary>
        /// Returns true with the reply text in outdata. On failure it returns false, puts the
        /// exception message in strErrMessage and leaves outdata empty. The caller is blocked until
        /// the reply is read or the timeout passes.
        /// </summary>
        public bool SendHttpWebPost(string url, string indata, out string outdata, out string strErrMessage)
        {
            outdata = string.Empty;
            strErrMessage = string.Empty;
            Stream myRequestStream = null;
            Stream myResponseStream = null;
            HttpWebResponse myHttpWebResponse = null;
            HttpWebRequest myHttpWebRequest = null;
             bool blnSucceed=true;
            int iHttpRequestOverTime=0;
            lock (m_lockData)
            {
                iHttpRequestOverTime = m_iHttpRequestOverTime;
            }
            try
            {

                // ContentLength below is set from this byte count, which can differ from the
                // string's length when the text has multi-byte characters.
                byte[] postData = m_oEncode.GetBytes(indata);
                myHttpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                if (GlobalInfo.g_oWebProxy != null)
                {
                    myHttpWebRequest.Proxy = GlobalInfo.g_oWebProxy;
                }
                myHttpWebRequest.Timeout = iHttpRequestOverTime * 1000;
                myHttpWebRequest.AllowAutoRedirect = true;
                myHttpWebRequest.Method = "POST";
                myHttpWebRequest.ContentType = "application/x-www-form-urlencoded";
                myHttpWebRequest.ContentLength = postData.Length;
                // The whole body has to be written and the stream closed before GetResponse is
                // called; otherwise the request is not complete.
                myRequestStream = myHttpWebRequest.GetRequestStream();
                myRequestStream.Write(postData, 0, postData.Length);
                myRequestStream.Close();


                // An HTTP error status throws a WebException here, so control goes straight to the
                // catch and outdata stays empty.
                myHttpWebResponse = (HttpWebResponse)myHttpWebRequest.GetResponse();

                myResponseStream = myHttpWebResponse.GetResponseStream();

                using (StreamReader reader = new StreamReader(myResponseStream, m_oEncode))
                {
                    outdata = reader.ReadToEnd();
                }


            }
            catch (Exception ex)
            {
                blnSucceed = false;
                strErrMessage = ex.Message;
                // An error status brings its response inside the exception; it is closed too.
                if (ex is WebException && ((WebException)ex).Response != null)
                {
                    ((WebException)ex).Response.Close();
                }
            }
            finally
            {
                // This also covers a failure after the request stream was opened but before it was
                // closed on the normal path.
                if (myRequestStream != null)
                {
                    myRequestStream.Close();
                    myRequestStream.Dispose();
                }
                if (myResponseStream != null)
                {
                    myResponseStream.Close();
                    myResponseStream.Dispose();
                }

                if (myHttpWebResponse != null)
                {
                    myHttpWebResponse.Close();

                }
            }


            return blnSucceed;
        }

        /// <summary>
        /// Returning true means only that the send has started, not that the post succeeded. The
        /// body is written later on a callback thread, and whatever happens afterwards is only
        /// logged and never reaches this caller.
        /// </summary>
        public bool AsyncSendHttpWebPost(string url, string indata,  out string strErrMessage)
        {
           
            strErrMessage = string.Empty;
            HttpWebRequest myHttpWebRequest = null;
            bool blnSucceed = true;
            int iHttpRequestOverTime = 0;
            lock (m_lockData)
            {
                iHttpRequestOverTime = m_iHttpRequestOverTime;
            }
            try
            {
                 byte[] postData = m_oEncode.GetBytes(indata);
                 //构造HttpWebRequest
                 myHttpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                if (GlobalInfo.g_oWebProxy != null)
                {
                    myHttpWebRequest.Proxy = GlobalInfo.g_oWebProxy;
                }
                myHttpWebRequest.Timeout = iHttpRequestOverTime * 1000;
                myHttpWebRequest.AllowAutoRedirect = true;
                myHttpWebRequest.Method = "POST";
                myHttpWebRequest.ContentType = "application/x-www-form-urlencoded";               
                myHttpWebRequest.ContentLength = postData.Length;

                // The request object and its own body are passed as the state so the callbacks
                // finish the same request, whatever later calls send.
                myHttpWebRequest.BeginGetRequestStream(new AsyncCallback(RequestStreamCallBack), Tuple.Create(myHttpWebRequest, postData));


            }
            catch (Exception ex)
            {
                blnSucceed = false;
                strErrMessage = ex.Message;
            }
            finally
            {
              
            }


            return blnSucceed;
        }

        /// <summary>
        /// Invoked by the framework once the request stream is available. If writing fails, the
        /// error is logged and no response is ever requested.
        /// </summary>
        public void RequestStreamCallBack(IAsyncResult result)
        {
            try
            {
                Tuple<HttpWebRequest, byte[]> state = (Tuple<HttpWebRequest, byte[]>)result.AsyncState;
                HttpWebRequest myHttpWebRequest = state.Item1;
                byte[] postData = state.Item2;

                using (Stream myRequestStream = myHttpWebRequest.EndGetRequestStream(result))
                {
                    myRequestStream.Write(postData, 0, postData.Length);
                    myRequestStream.Close();
                    myRequestStream.Dispose();
                }
               
                // The request is passed as the state so that ResponseCallBack can call
                // EndGetResponse on the same object.
                myHttpWebRequest.BeginGetResponse(new AsyncCallback(ResponseCallBack), myHttpWebRequest);
            }
            catch (Exception ex)
            {
                Logger.wirte(MsgType.ERROR, ex.Message);
            }

            
          }
            

        

        /// <summary>
        /// Reads the reply body to its end and discards it. A failure leaves a trace only in the
        /// log.
        /// </summary>
        public static void ResponseCallBack(IAsyncResult result)
        {
            HttpWebResponse myHttpWebResponse = null;
            try
            {
                HttpWebRequest myHttpWebRequest = (HttpWebRequest)result.AsyncState;

                myHttpWebResponse = (HttpWebResponse)myHttpWebRequest.EndGetResponse(result);

                using (Stream myResponseStream = myHttpWebResponse.GetResponseStream())
                {

                    // No encoding is given here, so StreamReader uses its UTF-8 default rather
                    // than m_oEncode; this does not matter because the text is discarded.
                    using (StreamReader reader = new StreamReader(myResponseStream))
                    {
                        reader.ReadToEnd();
                    }
                    myResponseStream.Close();
                    myResponseStream.Dispose();
                }
                if (myHttpWebResponse != null)
                {
                    myHttpWebResponse.Close();
                    myHttpWebResponse = null;
                }
             }
            catch (Exception ex)
            {
                Logger.wirte(MsgType.ERROR, ex.Message);
                // The response is closed whether the read failed or an error status brought it
                // inside the exception.
                if (myHttpWebResponse != null)
                {
                    myHttpWebResponse.Close();
                }
                if (ex is WebException && ((WebException)ex).Response != null)
                {
                    ((WebException)ex).Response.Close();
                }
            }
        }

    }
}
