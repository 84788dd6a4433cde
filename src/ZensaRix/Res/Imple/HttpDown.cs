/*
 * Downloads a url through BestHTTP streaming, starting at a byte offset through a Range header.
 * The request callback passes each batch of streamed fragments to downBytesCB and adds their
 * length to downLoadedLength. It reports completion through finCB once streaming ends, and reports
 * a non-success server status through finCB with the status code. Errors, aborts and both kinds of
 * timeout go to timeoutCB so the owner can retry. The constructor copies every callback and the
 * downloaded length from another downloader, which is how a replacement resumes where the previous
 * one stopped.
 */
using System;
using System.Collections.Generic;
using ZensaRix.Util;
using Debug = UnityEngine.Debug;

namespace ZensaRix.Res.Imple
{
    /// <summary>
    /// http是在实现文件下载过程中常见的一种方式
    /// </summary>
    public class HttpDown : IDownloader
    {
        private BestHTTP.HTTPRequest request = null;

        /// <summary>
        /// Holds the latest state text, which is used in the log calls.
        /// </summary>
        private string status = string.Empty;

        private float progress = 0;

        /// <summary>
        /// Passed as StreamFragmentSize, so the library hands data over in pieces of about this
        /// many bytes.
        /// </summary>
        private int fragmentSize = 4096;

        public HttpDown(IDownloader other)
        {
            this.url = other.url;
            this.finCB = other.finCB;
            this.downBytesCB = other.downBytesCB;
            this.timeoutCB = other.timeoutCB;
            this.userData = other.userData;
            this.downLoadedLength = other.downLoadedLength;
            request = null;
        }

        public string url
        {
            get; set;
        }

        public Void_Bool_Object_String finCB
        {
            get; set;
        }

        public Void_ByteArray_Int_Object downBytesCB
        {
            get; set;
        }

        public Void_IDownloader_Object timeoutCB
        {
            get; set;
        }

        public object userData
        {
            get; set;
        }

        public int downLoadedLength
        {
            get; set;
        }

        public void Start(int aOffset)
        {
            // The callback can run many times for one request: Processing each time more data
            // streams in, then once for a terminal state.
            request = new BestHTTP.HTTPRequest(new Uri(this.url), (req, resp) =>
            {
                switch (req.State)
                {
                    // The request is currently processed. You can get downloaded bytes byreq.Response.DownloadedBytes (if not null)
                    //当前请求正在被处理，在回返码不空值的情况她可以获得下载的字节数的值
                    case BestHTTP.HTTPRequestStates.Processing:
                        // Get the streamed fragments
                        ProcessFragments(resp.GetStreamedFragments());
                        status = "Processing";
                        break;

                    // The request finished without any problem.
                    case BestHTTP.HTTPRequestStates.Finished:
                        // The request finished without any problem.
                        if (resp.IsSuccess)
                        {
                            // 获得流碎片
                            ProcessFragments(resp.GetStreamedFragments());
                            // A successful Finished response can still have streaming pending.
                            // finCB fires only once IsStreamingFinished is true; otherwise the
                            // state stays Processing.
                            if (resp.IsStreamingFinished)
                            {
                                status = "Streaming finished!";
                                OnDownFin(true, string.Empty);
                            }
                            else
                            {
                                status = "Processing";
                            }
                        }
                        // Internal server error
                        else
                        {
                            // A non-success status is final. It goes to finCB with the numeric
                            // code as the error text, so a 404 yields "404", and it does not take
                            // the retry path.
                            status = string.Format("Request finished Successfully, but the server sent an error. Status Code: {0}-{1} Message: {2}",
                                resp.StatusCode,
                                resp.Message,
                                resp.DataAsText);
                            Debug.LogWarning(status);
                            OnDownFin(false, resp.StatusCode.ToString());
                            this.request = null;
                        }
                        break;

                    // The request finished with an error.
                    case BestHTTP.HTTPRequestStates.Error:
                        status = "Request Finished with Error! " + (req.Exception != null ?
                        (req.Exception.Message + "\n" + req.Exception.StackTrace) : "No Exception");
                        Debug.LogError(status);
                        // ReTry invokes timeoutCB. With DownloaderImpl as the owner, that
                        // schedules a clone rather than reporting failure to finCB.
                        ReTry();
                        this.request = null;
                        break;

                    // The request aborted, initiated by the user.客户端发起的取消请求
                    case BestHTTP.HTTPRequestStates.Aborted:
                        status = "Request Aborted!";
                        Debug.LogWarning(status);
                        ReTry();
                        this.request = null;
                        break;

                    // Connecting to the server is timed out.连接服务器超时
                    case BestHTTP.HTTPRequestStates.ConnectionTimedOut:
                        status = "Connection Timed Out!";
                        Debug.LogError(status);
                        ReTry();
                        this.request = null;
                        break;

                    // The request didn't finished in the given time.  
                    //没有在指定给定时间下完成请求
                    case BestHTTP.HTTPRequestStates.TimedOut:
                        status = "Processing the request Timed Out!";
                        Debug.LogError(status);
                        ReTry();
                        this.request = null;
                        break;
                }
            });
            //输出一个HTTP标头与开始和结束字节数定义
            request.SetRangeHeader(aOffset);
            //不使用缓存
            request.DisableCache = true;
            //在请求对象上使用流式数据返回定义
            request.UseStreaming = true;
            //在流式数组阈值不空值情况下每一个流式数据返回请求数据流的字节数
            request.StreamFragmentSize = this.fragmentSize;
            //启用在流式数据请求超时
            request.EnableTimoutForStreaming = true;
            // An offset of 0 fetches from the start. A resumed clone passes its downLoadedLength,
            // for example 8192 after 8192 bytes arrived, so the request asks only for the
            // remainder.
            request.Send();
        }

        /// <summary>
        /// Sums the fragment sizes, so fragments of 4096 and 1000 bytes add 5096 to
        /// downLoadedLength. It then passes the list and that total to downBytesCB, which must
        /// therefore be set before Start. A null or empty list changes nothing.
        /// </summary>
        private void ProcessFragments(List<byte[]> fragments)
        {
            if (fragments != null && fragments.Count > 0)
            {
                int length = 0;
                for (int i = 0; i < fragments.Count; ++i)
                {
                    length += fragments[i].Length;
                }

                this.downLoadedLength += length;
                //获得片段 length已下载片段长度
                this.downBytesCB(fragments, length, userData);
            }
        }
        /// <summary>
        /// 将当前对象拷贝一份给newDown
        /// </summary>
        /// <returns></returns>
        public IDownloader Clone()
        {
            var newDown = new HttpDown(this);
            return newDown;
        }

        /// <summary>
        /// Passing this instance lets the owner clone it together with its offset.
        /// </summary>
        private void ReTry()
        {
            if (this.timeoutCB != null)
            {
                this.timeoutCB(this, this.userData);
            }
        }

        /// <summary>
        /// finCB is optional. On success the error argument is an empty string.
        /// </summary>
        private void OnDownFin(bool succ, string errorCode)
        {
            if (this.finCB != null)
            {
                this.finCB(succ, userData, errorCode);
            }
        }

        /// <summary>
        /// Resetting downLoadedLength means this instance no longer holds the resume point, which
        /// is why DownloaderImpl clones it first.
        /// </summary>
        public void Shutdown()
        {
            this.downLoadedLength = 0;
            request = null;
        }

        public void Destroy()
        {
            this.downLoadedLength = 0;
            request = null;
        }
    }
}
