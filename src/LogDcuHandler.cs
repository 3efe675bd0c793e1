/*
 * Buffers timestamped text lines in a concurrent queue and hands that queue, its signal event and
 * a file path to LogManage.WriteLog, which writes them to disk. The constructor fixes the folder
 * and file name. EnqueueMessage may be called from any thread, while WriteLog blocks the thread
 * that runs it.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Threading;
using System.IO;

namespace CalibrationTools
{
    /// <summary>
    /// LogDcuHandler
    /// </summary>
    public class LogDcuHandler
    {
        public static object LockObj;//线程锁
        public ConcurrentQueue<string> Que = null;//存储内存中的日志信息
        public ManualResetEvent Mre = null;//信号量

        public bool IsStop = false;

        public string FullDefaultFilePath = null;
        public string LogParentFolder = @"Logs\本机日志";

        /// <summary>
        /// 构造函数
        /// </summary>
        public LogDcuHandler() {
            Que = new ConcurrentQueue<string>();
            Mre = new ManualResetEvent(false);

            string strCurrentPath;
            string strProcessName = Assembly.GetExecutingAssembly().Location;
            string processFileName = Path.GetFileName(strProcessName);
            // Removes the assembly's file name from its full location, leaving the folder path
            // with its trailing separator.
            strCurrentPath = strProcessName.Replace(processFileName, string.Empty);


            string strLogParentFolder = Path.Combine(strCurrentPath, LogParentFolder);
            if (!Directory.Exists(strLogParentFolder))
            {
                Directory.CreateDirectory(strLogParentFolder);
            }
            // Only the name is fixed here; WriteLog creates the file on its first non-empty batch.
            string strNowMinuteName = "LogDCU " + System.DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss fff") + ".txt";
            FullDefaultFilePath = Path.Combine(strLogParentFolder, strNowMinuteName);

           
        }
        /// <summary>
        /// 写日志
        /// </summary>
        public void WriteLog()
        {
            LogManage.WriteLog(ref FullDefaultFilePath, ref Mre, Que);
        }

        /// <summary>
        /// Enqueuemessage
        /// </summary>
        /// <param name="message"></param>
        public void EnqueueMessage(string message)
        {
            if (message != string.Empty)
            {
                // A null message is not equal to string.Empty, so it still queues a line holding
                // only the timestamp.
                Que.Enqueue("[" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "]" + message + "\r\n");
                // Wakes the WriteLog loop waiting on this event, which then drains everything
                // queued so far.
                Mre.Set();
            }
        }
    }
}
