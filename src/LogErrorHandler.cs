/*
 * Works the same way as LogDcuHandler, but holds exception text. Its files go in their own folder
 * under the application base directory, and LogManage routes exception text here through
 * LogErrorObj.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.IO;

namespace CalibrationTools
{
    /// <summary>
    /// LogErrorHandler
    /// </summary>
    public class LogErrorHandler
    {
        public ConcurrentQueue<string> Que = null;//存储内存中的日志信息
        public ManualResetEvent Mre = null;//信号量

        public bool IsStop = false;

        public string FullDefaultFilePath = null;
        public string LogParentFolder = @"Logs\异常日志";

        /// <summary>
        /// 构造函数
        /// </summary>
        public LogErrorHandler()
        {
            Que = new ConcurrentQueue<string>();
            Mre = new ManualResetEvent(false);

            //日志初始化
            string strCurrentPath = AppDomain.CurrentDomain.BaseDirectory;

            string strLogParentFolder = Path.Combine(strCurrentPath, LogParentFolder);
            if (!Directory.Exists(strLogParentFolder))
            {
                Directory.CreateDirectory(strLogParentFolder);
            }
            string strNowMinuteName = "LogError " + System.DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss fff") + ".txt";
            // Only the path is fixed here; WriteLog opens the file on its first batch and may
            // switch to a new name once the size limit is reached.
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
        /// 入队
        /// </summary>
        /// <param name="message"></param>
        public void EnqueueMessage(string message)
        {
            if (message != string.Empty)
            {
                // Unlike the DCU handler, the milliseconds follow a comma and a space separates
                // the bracket from the text, so anything reading both files must allow for both
                // forms.
                Que.Enqueue("[" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss,fff") + "] " + message+ "\r\n");

                Mre.Set();
            }
        }
    }
}
