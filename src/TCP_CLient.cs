/*
 * Keeps one TCP client connection to a device and feeds what it receives into the main form's
 * workflow. ConnectServercer opens the socket, waits a second for the asynchronous connect, then
 * starts a receive loop in which ReceiveCallback posts the next receive after each chunk. Each
 * chunk is shown as hex, kept in RevBuf, checked against two fixed acknowledgement frames that
 * advance a flag-driven sequence of form commands, and passed to FramingAndParse for decoding.
 * Send queues outgoing bytes on the same socket. Errors are logged and shown on the form, not
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace CalibrationTools
{
    public class TCP_CLient
    {
        /// <summary>
        /// Per-receive state: the buffer handed to BeginReceive and the socket it belongs to.
        /// Receive creates one instance, and every later receive on that socket reuses it.
        /// </summary>
        public class StateObject
        {
            /// <summary>
            /// BeginReceive is called with this count against buffer, so the array length below
            /// must stay at least this large or BeginReceive throws ArgumentOutOfRangeException.
            /// </summary>
            public const int BufferSize = 20200;
            public Socket workSocket = null;
            public byte[] buffer = new byte[20200];
        }

        /// <summary>
        /// Taken once when the client is constructed. All status text and workflow commands go
        /// through this form instance.
        /// </summary>
        Form1 form1 = Form1.GetFormMainInstance();
        /// <summary>
        /// Stays null until the first non-empty chunk arrives.
        /// </summary>
        public List<byte> RevBuf;
        public Socket clientT;//定义一个客户端

        /// <summary>
        /// Returns true once the connect has had its second and a receive is posted. A malformed ip
        /// or port, such as "abc" or "70000", throws inside the try, so the call logs the error and
        /// returns false.
        /// </summary>
        public Boolean ConnectServercer(String ip, String port)//创建Tcp连接
        {
            try
            {
                IPAddress ipAddress = IPAddress.Parse(ip);
                IPEndPoint ipEndpoint = new IPEndPoint(ipAddress, int.Parse(port));
                // A reconnect closes the previous socket first, so it is not left open.
                if (clientT != null)
                {
                    clientT.Close();
                }
                // Create a TCP/IP socket.   
                clientT = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                // The connect completes asynchronously; the one-second sleep gives it time before
                // receiving starts. If it is still pending, BeginReceive throws, the socket is
                // closed and this returns false.
                clientT.BeginConnect(ipEndpoint, new AsyncCallback(ConnectCallback), clientT);
                Thread.Sleep(1000);
                if (Receive(clientT))
                {
                    return true;
                }
                clientT.Close();
                return false;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Runs when the connect completes. A failure here is only logged and shown.
        /// ConnectServercer sees it only through Receive failing on the unconnected socket.
        /// </summary>
        private void ConnectCallback(IAsyncResult ar)
        {
            try
            {
                Socket worker = (Socket)ar.AsyncState;
                worker.EndConnect(ar);
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox(ex.Message);
            }
        }

        /// <summary>
        /// True only means the first receive was posted, not that any data arrived.
        /// </summary>
        private Boolean Receive(Socket client)
        {
            try
            {
                StateObject state = new StateObject();
                state.workSocket = client;
                client.BeginReceive(state.buffer, 0, StateObject.BufferSize, 0,
                    new AsyncCallback(ReceiveCallback), state);
                return true;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DisplayOutPut(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// If the socket is no longer Connected, this returns without EndReceive or a new receive,
        /// so the loop stops. A read of 0 also ends it.
        /// </summary>
        public void ReceiveCallback(IAsyncResult ar)
        {
            StateObject state = (StateObject)ar.AsyncState;
            Socket client = state.workSocket;

            if (client != null)
            {
                if (client.Connected) //如果client客户端有连接，则
                {
                    try
                    {
                        int read = client.EndReceive(ar);  //read为读到的字节数。如果为0，表示客户端已关闭连接
                        if (read > 0)
                        {
                            // The chunk is copied out before the next receive is posted, because
                            // that receive writes into the same state buffer.
                            byte[] temp = new byte[read];
                            //将字节数组中指定数目的字节复制到另一个字节数组中。
                            System.Buffer.BlockCopy(state.buffer, 0, temp, 0, read);
                            client.BeginReceive(state.buffer, 0, StateObject.BufferSize, 0,
                new AsyncCallback(ReceiveCallback), state);
                            // RevBuf is replaced on every chunk, so it holds only the most recent
                            // one. It is filled before it is assigned, so a callback running at
                            // the same time cannot add its bytes to it.
                            RevBuf = new List<Byte>(temp);
                            string receivedDataString1 = SdkCommon.ByteArrayToHexString(temp, " ");

                            form1.DisplayOutPut("客户端收到: " + receivedDataString1);
                            // Both literals end with a space, so they match only if the hex text
                            // also has a separator after the last byte. Either acknowledgement
                            // advances whichever workflow step is pending.
                            if (receivedDataString1 == "81 00 01 06 30 37 " || receivedDataString1 == "81 00 01 29 39 43 4C 54 31 2E 31 2D 63 6C 33 30 31 33 30 30 30 30 30 30 31 2E 30 2D 30 30 30 30 30 30 30 30 30 30 30 30 45 ")
                            {
                                // The branches are tested in order, and only the first set flag
                                // acts. Most branches clear their own flag and send the next
                                // command, so each acknowledgement moves the sequence one step.
                                // The calibration and frequency branches leave their flags set.
                                if (form1.OnlineFlag)
                                {
                                    //检查接线方式  000 三相四线(OPT100) 001 三相四线(OPT401)  002 三相三线  003 单相二线  004 单相三线
                                    form1.OnlineFlag = false;
                                    form1.SetWiringType(0);     //切换接线方式-切到正三相四线
                                }
                                else if (form1.WiringTypeFlag)
                                {
                                    //06 30 03 点击切换屏
                                    form1.WiringTypeFlag = false;
                                    form1.SetToggleScreen(1);       //111、切换屏幕
                                }
                                else if (form1.DeviceScreenFlag)
                                {
                                    //06 30 06 点击软件端口
                                    form1.DeviceScreenFlag = false;
                                    form1.SetTogglePort(0);   //115、切换端口
                                }
                                else if (form1.SetTogglePortFlag)
                                {
                                    //06 30 01 点击校准上行口   ---源输出
                                    form1.SetTogglePortFlag = false;
                                    if (form1.MeasurementFlag)  //单表检测回来的话，调源
                                    {
                                        form1.MeasurementFlag = false;
                                        form1.SetShengyuan();
                                    }
                                }
                                else if (form1.Calibration1Flag || form1.Calibration2Flag || form1.Calibration3Flag || form1.Calibration4Flag || form1.Calibration5Flag || form1.Calibration6Flag || form1.Calibration7Flag || form1.shengyuanFlag)
                                {
                                    form1.DisplayOutPut("等待源稳定");
                                    // The sleep runs on this callback's thread. The next receive
                                    // is already posted, so later chunks can be handled while it
                                    // waits.
                                    Thread.Sleep(5000);

                                    form1.ReadABCPhaseInfo();
                                }
                                else if (form1.Calibration9Flag)    //角差
                                {
                                    form1.DisplayOutPut("等待源稳定");
                                    Thread.Sleep(5000);
                                    form1.Calibration9Flag = false;

                                    form1.Calibration9();
                                }
                                else if (form1.Calibration10Flag)  //频率
                                {
                                    form1.DisplayOutPut("等待源稳定");
                                    Thread.Sleep(2000);
                                    form1.ReadABCPhaseInfo();
                                }                       
                            }

                            #region 解析TCP协议(回复)
                            // Every chunk reaches this parse, including the acknowledgements
                            // matched above. The hex text is turned back into bytes. If the frame
                            // analysis succeeds, the hex form of IdentifyCode selects how ff.Data
                            // is handled.
                            FramingAndParse fap = new FramingAndParse();
                            FrameFormats ff = new FrameFormats();
                            byte[] temp1 = SdkCommon.HexStringToBuffer(receivedDataString1, 16);
                            if (fap.AnalysisTCP(temp1, temp1.Length, ref ff))
                            {
                                //是否转换只为id字符串去业务处理
                                string idstr = SdkCommon.byteToHexStr(ff.IdentifyCode);//如果信息唯一ID有链路层转换    
                                fap.AnalysisDataByDataId(idstr, ff.Data);
                            }
                            #endregion
                        }
                    }
                    catch (Exception ex)
                    {
                        LogManage.WriteToErrorLogAsLog4Net(ex, "");
                        form1.DisplayOutPut("----退出" + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the send is queued. A later failure shows only in SendCallback. Before
        /// any connect clientT is null, so the call throws inside the try and returns false.
        /// </summary>
        public Boolean Send(byte[] data)//发送数据
        {
            try
            {
                clientT.BeginSend(data, 0, data.Length, 0, new AsyncCallback(SendCallback), clientT);
                return true;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Completes the queued send. Errors are logged and shown but never reach the caller of
        /// Send.
        /// </summary>
        private void SendCallback(IAsyncResult ar)
        {
            try
            {
                Socket client = (Socket)ar.AsyncState;

                // Complete sending the data to the remote device.  
                int bytesSent = client.EndSend(ar);
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox(ex.Message);
            }
        }
    }
}
