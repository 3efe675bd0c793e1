/*
 * Holds the two shared log handlers and the loop that writes their queues to disk. The static
 * write methods enqueue text into LogDCUObj or LogErrorObj. Each handler's WriteLog runs WriteLog
 * here, which waits on that handler's event, drains its queue and appends the batch to a file,
 * moving to a new file once the size limit is passed. Every running loop checks the static IsStop
 * flag, while WriteToLog_Common instead appends at once, without a queue.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace CalibrationTools
{
    public class LogManage
    {
        /// <summary>
        /// 允许日志存储最大值
        /// </summary>
        public static double NumPortMonitorLogMaxSize = 1024 * 1024 * 100;//默认100mb

        /// <summary>
        /// Both stay null until assigned; while null, the write methods drop their input without
        /// any error.
        /// </summary>
        public static LogDcuHandler LogDCUObj = null;
        public static LogErrorHandler LogErrorObj = null;

        /// <summary>
        /// Every WriteLog loop reads this at the top of each pass; setting it does not wake a loop
        /// that is blocked on its event.
        /// </summary>
        public static bool IsStop;

        /// <summary>
        /// 写指定key到指定文件
        /// </summary>
        /// <param name="str"></param>
        public static void WriteToDCULogAsLog4Net(string str)
        {
            if (LogDCUObj != null)
            {
                LogDCUObj.EnqueueMessage(str);
            }
        }

        /// <summary>
        /// error 
        /// </summary>
        /// <param name="ex"></param>
        public static void HandleException(Exception ex)
        {
            WriteToErrorLogAsLog4Net(ex);
        }

        /// <summary>
        /// 写Error到指定文件
        /// </summary>
        /// <param name="ex"></param>
        /// <param name="strMsg"></param>
        public static void WriteToErrorLogAsLog4Net(Exception ex, string strMsg = "")
        {
            string strValue = string.Empty;
            if (strMsg == string.Empty)
            {
                // ex.ToString() includes the type, message and stack trace; with the default empty
                // strMsg a null ex throws here.
                strValue = ex.ToString();
            }
            else
            {
                strValue = strMsg;
            }
            if (LogErrorObj != null)
            {
                LogErrorObj.EnqueueMessage(strValue);
            }

        }
        /// <summary>
        /// note error和显示error
        /// </summary>
        /// <param name="ex"></param>
        public static void WriteAndPresentError(Exception ex)
        {
            WriteToErrorLogAsLog4Net(ex);
            // The box is modal, so the calling thread waits here until the user closes it.
            MessageBox.Show(ex.ToString(), "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// 指定文件中写日志
        /// </summary>
        /// <param name="strFullDefaultFilePath"></param>
        public static void WriteLog(ref string strFullDefaultFilePath, ref System.Threading.ManualResetEvent mre, System.Collections.Concurrent.ConcurrentQueue<string> que)
        {
            // Runs until IsStop is seen or an exception ends it. The path is ref, so a rotation
            // also changes the caller's field, and later rotations start from the new name.
            FileStream fs = null;
            StreamWriter sw = null;
            try
            {
                while (true)
                {
                    //安全停止线程
                    if (IsStop)
                    {
                        break;
                    }

                    // Waits until the event is set, as EnqueueMessage does after each message;
                    // IsStop is checked only before this wait.
                    mre.WaitOne();
                    // Reset comes before the drain, so a message queued during the drain sets the
                    // event again and is written on the next pass.
                    mre.Reset();

                    //静态的列表
                    List<string> listStr = new List<string>();

                    //出队
                    string eachStr;
                    // Drains everything queued so far into one batch, so each wake costs one
                    // write. After a stop the batch is still written before the loop ends.
                    while (que.Count > 0 && que.TryDequeue(out eachStr))
                    {
                        listStr.Add(eachStr);
                    }

                    if (listStr.Count > 0)
                    {
                        // The stream is opened lazily in Append mode, which creates the file on
                        // the first non-empty batch and keeps any earlier content.
                        if (fs == null)
                        {
                            fs = new FileStream(strFullDefaultFilePath, System.IO.FileMode.Append);
                            sw = new StreamWriter(fs, System.Text.Encoding.Default);
                        }

                        string strINfoPacket = string.Join(string.Empty, listStr.ToArray());

                        //文件不存在直接写
                        if (!File.Exists(strFullDefaultFilePath))
                        {
                            sw.Write(strINfoPacket);
                            sw.Flush();
                        }
                        else
                        {
                            FileInfo fi = new FileInfo(strFullDefaultFilePath);
                            if (fi != null)
                            {
                                // The limit is checked before writing, so a file can pass it by up
                                // to one batch: a file at 104,857,599 bytes still takes the batch
                                // because the ratio is under 1, and the next batch rotates.
                                double dblTemp = fi.Length / NumPortMonitorLogMaxSize;
                                if (dblTemp < 1)
                                {
                                    sw.Write(strINfoPacket);
                                    sw.Flush();
                                }
                                else
                                {
                                    sw.Close();
                                    fs.Close();
                                    // The new file gets the LogInfo prefix and the current time,
                                    // in the same folder, whichever handler owns the loop.
                                    string strNowMinuteName = "LogInfo " + System.DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss fff") + ".txt";
                                    strFullDefaultFilePath = Path.Combine(Path.GetDirectoryName(strFullDefaultFilePath), strNowMinuteName);
                                    fs = new FileStream(strFullDefaultFilePath, System.IO.FileMode.Append);
                                    sw = new StreamWriter(fs, System.Text.Encoding.Default);
                                    sw.Write(strINfoPacket);
                                    sw.Flush();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The loop has ended at this point. The exception goes to the error queue, so it
                // is written only while the error handler's own loop is running.
                WriteToErrorLogAsLog4Net(ex);//出错
            }
            finally
            {
                if (fs != null)
                {
                    sw.Close();
                    sw.Dispose();
                    fs.Close();
                    fs.Dispose();
                }
            }
        }

        /// <summary>
        /// 写日志
        /// </summary>
        /// <param name="strTxtFileName"></param>
        /// <param name="strText"></param>
        /// <returns></returns>
        public static bool WriteToLog_Common(string strTxtFileName, string strText)
        {
            bool bwrite = false;
            try
            {
                using (FileStream fs = new FileStream(strTxtFileName, System.IO.FileMode.Append))
                {
                    // Without an encoding argument StreamWriter writes UTF-8, whereas WriteLog
                    // uses Encoding.Default.
                    StreamWriter sw = new StreamWriter(fs);
                    // The leading line break puts each text on its own line, so a new file starts
                    // with an empty first line.
                    sw.Write("\r\n" + strText);
                    sw.Close();
                    fs.Close();
                }
                bwrite = true;
            }
            catch (Exception ex)
            {
                WriteToErrorLogAsLog4Net(ex); 
            }
            return bwrite;


        }

    }
}
