/*
 * Drives a calibration bench with two links: a power source over TCP and the meter under
 * calibration over a serial port. Button handlers and public methods set flags and fields, then
 * build requests through fap, which sends them back through SendTCPData or SendData. Meter replies
 * are polled by timer_Serial, cut into whole frames in serialBuffer and passed to fap for parsing.
 * The form is a singleton and must be stored before fap and tcpClient are created. A
 * standard-calibration run repeats StandardCalibrated rounds and ends with CloseCalibrated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace CalibrationTools
{
    /// <summary>
    /// 主窗体: 功率源(TCP)与被校表(串口)的按钮、输入框和输出框，以及 FramingAndParse、TCP_CLient
    /// 读写的标志和数值。
    /// </summary>
    public partial class Form1 : Form
    {
        public delegate void Analysis_basic_delegate();

        /// <summary>
        /// Holds the single instance; the constructor sets it as its first step, so objects built
        /// later in the constructor can already fetch the form.
        /// </summary>
        private static Form1 formMain = null;

        /// <summary>
        /// 开启/关闭校准状态的操作字节(0x01~0x08、0xff 已被其它 0x14 操作占用)
        /// </summary>
        public const byte OpenCalibratedType = 0x00;
        public const byte CloseCalibratedType = 0x09;

        FramingAndParse fap;
        TCP_CLient tcpClient;
        /// <summary>
        /// Collects serial bytes across timer ticks until a whole meter frame is present; cleared
        /// whenever the port is opened.
        /// </summary>
        List<byte> serialBuffer = new List<byte>();

        /// <summary>
        /// Most of these flags are only ever set true in this form, just before the matching
        /// request is sent; Flag and AutoFlag are also set false here.
        /// </summary>
        public bool Flag, AutoFlag, CloseFlag, OnlineFlag, WiringTypeFlag, DeviceScreenFlag, SetTogglePortFlag, MeasurementFlag, shengyuanFlag;
        public bool Calibration1Flag, Calibration2Flag, Calibration3Flag, Calibration4Flag, Calibration5Flag, Calibration6Flag, Calibration7Flag, Calibration9Flag, Calibration10Flag;
        public bool ReadVoltageFlag, ReadCurrentFlag, ReadActivePowerFlag, ReactivePowerFlag;
        /// <summary>
        /// The averages are reset to 0 by btn_StandardCalibrated_Click at the start of each
        /// standard-calibration run.
        /// </summary>
        public double UA, IA, PA, QA, AverageUA, AverageIA, AveragePA, AverageQA;
        /// <summary>
        /// Round counter for StandardCalibrated: the button resets it to 0 and the first round
        /// raises it to 1.
        /// </summary>
        public int CalibratedIndex;

        /// <summary>
        /// Private, so the form is only created through GetFormMainInstance.
        /// </summary>
        private Form1()
        {
            formMain = this;
            InitializeComponent();
            LogManage.LogDCUObj = new LogDcuHandler();
            LogManage.LogErrorObj = new LogErrorHandler();
            // The log writer threads are background threads, so they do not keep the process
            // alive; Form1_FormClosed wakes them to stop.
            new Thread(LogManage.LogDCUObj.WriteLog) { IsBackground = true }.Start();
            new Thread(LogManage.LogErrorObj.WriteLog) { IsBackground = true }.Start();
            // FramingAndParse 和 TCP_CLient 在字段初始化时取主窗体实例，所以在实例保存之后才创建
            fap = new FramingAndParse();
            tcpClient = new TCP_CLient();
            com_PhaseType.SelectedIndex = 1;
            com_WiringType.SelectedIndex = 0;
        }

        /// <summary>
        /// The constructor stores itself in formMain, so after new Form1() the field already holds
        /// the new form and is returned.
        /// </summary>
        public static Form1 GetFormMainInstance()
        {
            if (formMain == null)
            {
                new Form1();
            }
            return formMain;
        }

        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            // IsStop is set before the events are signalled, so a writer woken by Set already sees
            // the stop request.
            LogManage.IsStop = true;
            LogManage.LogDCUObj.Mre.Set();
            LogManage.LogErrorObj.Mre.Set();
        }

        #region 输出
        /// <summary>
        /// 输出框追加一行并写本机日志，可在任意线程调用
        /// </summary>
        public void DisplayOutPut(string text)
        {
            // Called from a worker thread, the text is posted to the UI thread with BeginInvoke
            // and the caller returns without waiting; the same method then runs again on the UI
            // thread.
            if (rtb_Output.InvokeRequired)
            {
                rtb_Output.BeginInvoke(new Action<string>(DisplayOutPut), text);
                return;
            }
            // The line looks like "[14:03:07.125] text"; the same text, without the stamp, goes to
            // the log.
            rtb_Output.AppendText("[" + DateTime.Now.ToString("HH:mm:ss.fff") + "] " + text + Environment.NewLine);
            rtb_Output.ScrollToCaret();
            LogManage.WriteToDCULogAsLog4Net(text);
        }

        public void DoDisplayToRichBox(string text)
        {
            DisplayOutPut(text);
        }
        #endregion

        #region 功率源(TCP)
        private void btn_Connect_Click(object sender, EventArgs e)
        {
            // Mono 下连接被拒时 BeginReceive 不抛异常，ConnectServercer 仍返回 true，所以再看 Connected
            if (tcpClient.ConnectServercer(txt_IP.Text, txt_Port.Text) && tcpClient.clientT.Connected)
            {
                DisplayOutPut("连接成功: " + txt_IP.Text + ":" + txt_Port.Text);
            }
            else
            {
                DisplayOutPut("连接失败: " + txt_IP.Text + ":" + txt_Port.Text);
            }
        }

        public void SendTCPData(byte[] data, string text)
        {
            // The hex dump is shown before sending, so the output keeps the request even if Send
            // throws.
            DisplayOutPut(text + ": " + SdkCommon.ByteArrayToHexString(data));
            tcpClient.Send(data);
        }

        /// <summary>
        /// 电压幅值 V×10^4(指数 0xfc)
        /// </summary>
        private int VoltageAmplitude()
        {
            // "220" gives 2,200,000. Math.Round rounds halves to even. Non-numeric text throws
            // FormatException, which is caught by every caller shown.
            return (int)Math.Round(Convert.ToDouble(txt_Voltage.Text) * 10000);
        }

        /// <summary>
        /// 电流幅值 A×10^6(指数 0xfa)
        /// </summary>
        private int CurrentAmplitude()
        {
            // "5" gives 5,000,000; above about 2147 A the product no longer fits in an int.
            return (int)Math.Round(Convert.ToDouble(txt_Current.Text) * 1000000);
        }

        /// <summary>
        /// 频率 Hz×10^4
        /// </summary>
        private int Frequency()
        {
            // "50" gives 500,000.
            return (int)Math.Round(Convert.ToDouble(txt_Frequency.Text) * 10000);
        }

        /// <summary>
        /// 按电压、电流、角度、频率框设置源输出: UA 0°、UB 240°、UC 120°，电流相位 = 电压相位 + φ
        /// </summary>
        private void SetPowerSource()
        {
            try
            {
                double angle = Convert.ToDouble(txt_Angle.Text);
                // Folds any angle into 0..360 before scaling, so negative sums stay positive: with
                // φ = -30, IA is 330° (3,300,000), IB 210° (2,100,000) and IC 90° (900,000).
                Func<double, int> phase = deg => (int)Math.Round(((deg % 360) + 360) % 360 * 10000);
                DataClass.SetPower setPower = new DataClass.SetPower();
                setPower.UAPhase = phase(0);
                setPower.UBPhase = phase(240);
                setPower.UCPhase = phase(120);
                setPower.IAPhase = phase(0 + angle);
                setPower.IBPhase = phase(240 + angle);
                setPower.ICPhase = phase(120 + angle);
                // All three phases get the same voltage and current amplitude, each with its fixed
                // exponent byte.
                setPower.AVoltageAmplitude = setPower.BVoltageAmplitude = setPower.CVoltageAmplitude = VoltageAmplitude();
                setPower.FCH_A = setPower.FCH_B = setPower.FCH_C = 0xfc;
                setPower.AmplitudeCurrent_A = setPower.AmplitudeCurrent_B = setPower.AmplitudeCurrent_C = CurrentAmplitude();
                setPower.FAH_A = setPower.FAH_B = setPower.FAH_C = 0xfa;
                setPower.OutputPower = Frequency();
                // Any bad text box throws before this call, so no partial setting is sent; the
                // error is logged and shown instead.
                fap.SetPowers(setPower);
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                DisplayOutPut("设置源参数异常: " + ex.Message);
            }
        }

        public void SetShengyuan()
        {
            // The flag is raised before the source is set.
            shengyuanFlag = true;
            SetPowerSource();
        }

        public void SetWiringType(int wiring)
        {
            WiringTypeFlag = true;
            fap.SetWiringManner((byte)wiring);
        }

        public void SetToggleScreen(int screen)
        {
            DeviceScreenFlag = true;
            fap.ToggleDeviceScreen((byte)screen);
        }

        public void SetTogglePort(int port)
        {
            SetTogglePortFlag = true;
            fap.TogglePort((byte)port);
        }

        /// <summary>
        /// 读标准表: ABC三相电流、电压、功率、相位、频率(标识 02 7F FF)
        /// </summary>
        public void ReadABCPhaseInfo()
        {
            // Length is 6 plus the data length: 6 + 3 = 9 here, and 6 with the empty data of the
            // online command below.
            FrameFormats frameFormat = new FrameFormats();
            frameFormat.ID = 0x01;
            frameFormat.SD = 0x00;
            frameFormat.Length = 9;
            frameFormat.CommandCode = 0xa0;
            frameFormat.Data = new byte[] { 0x02, 0x7f, 0xff };
            fap.Framings(frameFormat, "读标准表");
        }

        private void btn_Measurement_Click(object sender, EventArgs e)
        {
            // Both flags are raised before the online request is sent.
            MeasurementFlag = true;
            OnlineFlag = true;
            FrameFormats frameFormat = new FrameFormats();
            frameFormat.ID = 0x01;
            frameFormat.SD = 0x00;
            frameFormat.Length = 6;
            frameFormat.CommandCode = 0xa1;
            frameFormat.Data = new byte[0];
            fap.Framings(frameFormat, "联机");
        }

        private void btn_ReadStandard_Click(object sender, EventArgs e)
        {
            ReadABCPhaseInfo();
        }

        private void btn_Shengyuan_Click(object sender, EventArgs e)
        {
            SetShengyuan();
        }

        private void btn_SetWiring_Click(object sender, EventArgs e)
        {
            // Unlike SetWiringType, this sends the combo index without raising WiringTypeFlag.
            fap.SetWiringManner((byte)com_WiringType.SelectedIndex);
        }

        private void btn_VoltageLevel_Click(object sender, EventArgs e)
        {
            try
            {
                // byte.Parse rejects text outside 0–255 with an exception that is caught below;
                // the one level is used for all three phases.
                byte level = byte.Parse(txt_VoltageLevel.Text);
                fap.SetVoltageLevel(level, level, level);
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                DisplayOutPut("电压档位异常: " + ex.Message);
            }
        }

        private void btn_CurrentLevel_Click(object sender, EventArgs e)
        {
            try
            {
                byte level = byte.Parse(txt_CurrentLevel.Text);
                fap.SetCurrentLevel(level, level, level);
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                DisplayOutPut("电流档位异常: " + ex.Message);
            }
        }

        private void btn_StartPower_Click(object sender, EventArgs e)
        {
            // Each check box becomes a 1 or 0 byte.
            fap.StartPower((byte)(chk_Frequency.Checked ? 1 : 0), (byte)(chk_Range.Checked ? 1 : 0), (byte)(chk_Phase.Checked ? 1 : 0));
        }

        private void btn_AmplitudeUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                // BitConverter gives the int's 4 bytes in machine order: 220 V is 2,200,000 =
                // 0x2191C0, sent as C0 91 21 00 on little-endian hardware. The same arrays are
                // passed for all three phases.
                byte[] u = BitConverter.GetBytes(VoltageAmplitude());
                byte[] i = BitConverter.GetBytes(CurrentAmplitude());
                fap.PhaseAndAmplitudeUpdate(u, u, u, i, i, i);
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                DisplayOutPut("幅值更新异常: " + ex.Message);
            }
        }

        private void btn_RateUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                // Four frequency bytes plus the exponent byte: 50 Hz gives 20 A1 07 00 FC on
                // little-endian hardware.
                List<byte> rate = BitConverter.GetBytes(Frequency()).ToList();
                rate.Add(0xfc);
                fap.RateUpdates(rate.ToArray());
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                DisplayOutPut("频率更新异常: " + ex.Message);
            }
        }
        #endregion

        #region 被校表(串口)
        private void btn_OpenPort_Click(object sender, EventArgs e)
        {
            try
            {
                if (serialPort.IsOpen)
                {
                    // The timer is stopped before the port closes, so polling ends with the port.
                    timer_Serial.Stop();
                    serialPort.Close();
                    btn_OpenPort.Text = "打开串口";
                    DisplayOutPut("串口已关闭");
                }
                else
                {
                    serialPort.PortName = txt_PortName.Text;
                    serialPort.BaudRate = int.Parse(txt_BaudRate.Text);
                    serialPort.Open();
                    // Clearing the buffer keeps bytes from an earlier session from being joined to
                    // new frames; the timer starts only after Open succeeded.
                    serialBuffer.Clear();
                    timer_Serial.Start();
                    btn_OpenPort.Text = "关闭串口";
                    DisplayOutPut("串口已打开: " + serialPort.PortName);
                }
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                DisplayOutPut("串口异常: " + ex.Message);
            }
        }

        public void SendData(byte[] data, string text)
        {
            DisplayOutPut(text + ": " + SdkCommon.ByteArrayToHexString(data));
            if (serialPort.IsOpen)
            {
                serialPort.Write(data, 0, data.Length);
            }
            else
            {
                DisplayOutPut("串口未打开");
            }
        }

        /// <summary>
        /// 轮询串口(Mono 下不触发 DataReceived)，按 68 地址 68 控制码 长度 数据 校验 16 切出整帧
        /// </summary>
        private void timer_Serial_Tick(object sender, EventArgs e)
        {
            try
            {
                if (!serialPort.IsOpen || serialPort.BytesToRead == 0)
                {
                    return;
                }
                // Takes only what is waiting now; a frame cut across ticks stays in serialBuffer
                // until the rest arrives.
                byte[] buffer = new byte[serialPort.BytesToRead];
                int read = serialPort.Read(buffer, 0, buffer.Length);
                serialBuffer.AddRange(buffer.Take(read));
                while (true)
                {
                    // Frame layout: 0x68 at start, six address bytes, 0x68 at start+7, control
                    // code at start+8, data length L at start+9, L data bytes, checksum, 0x16. At
                    // least ten bytes are needed to read L.
                    int start = serialBuffer.IndexOf(0x68);
                    if (start < 0 || serialBuffer.Count < start + 10)
                    {
                        break;
                    }
                    // A 0x68 not followed by a second 0x68 seven bytes later is not a frame start,
                    // so everything up to and including it is dropped and the search repeats.
                    if (serialBuffer[start + 7] != 0x68)
                    {
                        serialBuffer.RemoveRange(0, start + 1);
                        continue;
                    }
                    // Total size is 12 + L: with L = 4 a frame is 16 bytes. The checksum and end
                    // byte are not checked here.
                    int end = start + 12 + serialBuffer[start + 9];
                    if (serialBuffer.Count < end)
                    {
                        break;
                    }
                    byte[] frame = serialBuffer.GetRange(start, end - start).ToArray();
                    // Removes any junk before the frame together with the frame itself.
                    serialBuffer.RemoveRange(0, end);
                    ReceiveMeterFrame(frame);
                }
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                DisplayOutPut("串口接收异常: " + ex.Message);
            }
        }

        /// <summary>
        /// 显示并解析一帧表计回复，交给 Analysis 的长度是数据域长度 L
        /// </summary>
        public void ReceiveMeterFrame(byte[] frame)
        {
            DisplayOutPut("串口收到: " + SdkCommon.ByteArrayToHexString(frame));
            FrameFormat ff = new FrameFormat();
            // Frames from the timer start with 0x68, so the index is 0 and the length passed is L
            // at byte 9. Only when Analysis fills ff and returns true is the data dispatched,
            // keyed by DATA_ID as hex text.
            if (fap.Analysis(frame, frame[Array.IndexOf(frame, (byte)0x68) + 9], ref ff))
            {
                fap.AnalysisDataByDataId(SdkCommon.byteToHexStr(ff.DATA_ID), ff.Data);
            }
        }

        private void btn_SetNodeAddress_Click(object sender, EventArgs e)
        {
            fap.setNodeAddress(txt_NodeAddress.Text);
        }

        private void btn_Clear_Click(object sender, EventArgs e)
        {
            fap.Clear();
        }

        private void btn_OpenCalibrated_Click(object sender, EventArgs e)
        {
            fap.OpenOrCloseCalibrated(OpenCalibratedType);
        }

        private void btn_CloseCalibrated_Click(object sender, EventArgs e)
        {
            fap.OpenOrCloseCalibrated(CloseCalibratedType);
        }

        private void btn_ParaSet_Click(object sender, EventArgs e)
        {
            fap.ParaSet(txt_MeterConst.Text, txt_BasicCurrent.Text);
        }

        public void ReadVoltage()
        {
            fap.ReadVoltage();
        }

        public void ReadCurrent()
        {
            fap.ReadCurrent();
        }

        public void ReadActivePower()
        {
            fap.ReadActivePower();
        }

        public void ReactivePower()
        {
            fap.ReactivePower();
        }

        private void btn_ReadVoltage_Click(object sender, EventArgs e)
        {
            ReadVoltage();
        }

        private void btn_ReadCurrent_Click(object sender, EventArgs e)
        {
            ReadCurrent();
        }

        private void btn_ReadActivePower_Click(object sender, EventArgs e)
        {
            ReadActivePower();
        }

        private void btn_ReactivePower_Click(object sender, EventArgs e)
        {
            ReactivePower();
        }

        // 0x04 帧的回复带 2 字节标识，发送前清除 Flag(读数帧置位的 4 字节标识)
        private void btn_ReadAVoltage_Click(object sender, EventArgs e)
        {
            try
            {
                Flag = false;
                fap.ReadAVoltage(SdkCommon.strToHexByte(txt_HexData.Text));
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                DisplayOutPut("校表异常: " + ex.Message);
            }
        }

        private void btn_Test_Click(object sender, EventArgs e)
        {
            try
            {
                Flag = false;
                // The same hex text is passed both as text and, once converted, by its byte count.
                fap.Test(txt_HexData.Text, SdkCommon.strToHexByte(txt_HexData.Text).Length);
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                DisplayOutPut("测试异常: " + ex.Message);
            }
        }

        private void btn_Test1_Click(object sender, EventArgs e)
        {
            Flag = false;
            fap.Test1();
        }
        #endregion

        #region 校准
        private void btn_Calibration1_Click(object sender, EventArgs e)
        {
            // Each calibration button only raises its own flag and sets the source; the matching
            // meter command is in the public CalibrationN method below, which this form does not
            // call itself.
            Calibration1Flag = true;
            SetPowerSource();
        }

        private void btn_Calibration2_Click(object sender, EventArgs e)
        {
            Calibration2Flag = true;
            SetPowerSource();
        }

        private void btn_Calibration3_Click(object sender, EventArgs e)
        {
            Calibration3Flag = true;
            SetPowerSource();
        }

        private void btn_Calibration4_Click(object sender, EventArgs e)
        {
            Calibration4Flag = true;
            SetPowerSource();
        }

        private void btn_Calibration5_Click(object sender, EventArgs e)
        {
            Calibration5Flag = true;
            SetPowerSource();
        }

        private void btn_Calibration6_Click(object sender, EventArgs e)
        {
            Calibration6Flag = true;
            SetPowerSource();
        }

        private void btn_Calibration7_Click(object sender, EventArgs e)
        {
            Calibration7Flag = true;
            SetPowerSource();
        }

        private void btn_Calibration9_Click(object sender, EventArgs e)
        {
            Calibration9Flag = true;
            SetPowerSource();
        }

        public void Calibration1()
        {
            // The meter-side values are taken from the device text boxes as plain text.
            fap.Calibration1(txt_DeviceVoltage.Text, txt_DeviceCurrent.Text);
        }

        public void Calibration2()
        {
            fap.Calibration2(txt_DevicePower.Text);
        }

        public void Calibration3()
        {
            fap.Calibration3(txt_DevicePower.Text);
        }

        public void Calibration4()
        {
            fap.Calibration4(txt_DevicePower.Text);
        }

        public void Calibration5()
        {
            fap.Calibration5(txt_DevicePower.Text);
        }

        public void Calibration6()
        {
            // Sends the current offset command, with no input from the text boxes.
            fap.CurrentOFFSET();
        }

        public void Calibration7()
        {
            fap.Calibration7(txt_DeviceVoltage.Text, txt_DeviceCurrent.Text);
        }

        /// <summary>
        /// 角差: 逆向计算采样电压值，不读标准表
        /// </summary>
        public void Calibration9()
        {
            // Maps to fap.Calibration8 and passes the meter constant and basic current text.
            fap.Calibration8(txt_MeterConst.Text, txt_BasicCurrent.Text);
        }

        private void btn_StandardCalibrated_Click(object sender, EventArgs e)
        {
            // Counter and averages are reset once per run, before the first round.
            CalibratedIndex = 0;
            AverageUA = 0;
            AverageIA = 0;
            AveragePA = 0;
            AverageQA = 0;
            StandardCalibrated();
        }

        /// <summary>
        /// 误差校验的一轮: 调源，应答后读标准表，再依次读表计电压、电流、有功、无功
        /// </summary>
        public void StandardCalibrated()
        {
            // Each round raises the round count, AutoFlag, all four read flags and
            // Calibration10Flag, then sets the source.
            CalibratedIndex++;
            AutoFlag = true;
            ReadVoltageFlag = true;
            ReadCurrentFlag = true;
            ReadActivePowerFlag = true;
            ReactivePowerFlag = true;
            Calibration10Flag = true;
            SetPowerSource();
        }

        /// <summary>
        /// 十轮结束: 平均误差都在±5%以内(CloseFlag)则关闭校准状态
        /// </summary>
        public void CloseCalibrated()
        {
            // AutoFlag is cleared first whatever the result, ending automatic rounds; CloseFlag
            // alone decides whether the close command is sent.
            AutoFlag = false;
            if (CloseFlag)
            {
                fap.OpenOrCloseCalibrated(CloseCalibratedType);
                DisplayOutPut("误差校验合格，关闭校准状态");
            }
            else
            {
                DisplayOutPut("误差校验不合格");
            }
        }
        #endregion
    }
}
