/*
 * Builds and sends two kinds of binary command frames for a meter-calibration tool, and parses and
 * decodes the replies. The 645-style frames (0x68, address, 0x68, control, length, data offset by
 * 0x33, sum checksum, 0x16) are assembled in Framing and passed to form1.SendData. The
 * power-source frames (head 0x81, XOR checksum) are assembled in Framings and passed to
 * form1.SendTCPData. Each public command method only fills a FrameFormat or FrameFormats and calls
 * one of these two. Replies go through Analysis or AnalysisTCP, and AnalysisDataByDataId routes
 * the data field by identifier to a decoder that writes to form1. State shared across calls lives
 * on form1: Flag sets the identifier width used when parsing, and step flags chain each decoded
 * reply to the next request.
 */
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace CalibrationTools
{
    /// <summary>
    /// The class has only two fields, the form reference and a DataClass instance. Frames are built
    /// in locals on each call. State that must outlive a call, such as Flag, the step flags and the
    /// running error sums, is read from and written to the form.
    /// </summary>
    public class FramingAndParse
    {
        /// <summary>
        /// Fetched once when the object is constructed. Every send, display and flag read or write
        /// below goes through this one reference, so all instances act on the same form.
        /// </summary>
        Form1 form1 = Form1.GetFormMainInstance();
        DataClass dataClass = new DataClass();
        /// <summary>
        /// 645帧结构
        /// </summary>
        /// <param name="frameFormat">645组帧格式</param>
        /// <returns></returns>
        public void Framing(FrameFormat frameFormat,string text)
        {
            try
            {
                int j = 0;
                int k = 0;
                int i = 0;
                byte _CS = 0;
                List<byte> bytes = new List<byte>();
                // k stays 0. The checksum loop below therefore starts at the first 0x68 and covers
                // every byte up to the end of the data field.
                k = j;
                bytes.Add(0x68);
                byte[] bytVar = frameFormat.addr;
                // Array.Reverse works in place on the caller's addr array, so the address goes out
                // low byte first and the FrameFormat passed in keeps the reversed order
                // afterwards. In setNodeAddress, addr and Data are the same array, so the data
                // bytes are reversed as well before the loop below adds them.
                Array.Reverse(bytVar);
                bytes.AddRange(bytVar);
                bytes.Add(0x68);
                bytes.Add(frameFormat.ctr_Code);
                // DataLen is written exactly as the caller set it and is not recomputed from Data.
                // The callers must keep the two consistent, and the loop below trusts DataLen.
                bytes.Add(frameFormat.DataLen);
                // Reads exactly DataLen bytes from Data. If Data is shorter, the
                // IndexOutOfRangeException is caught below and only reported, and nothing is sent.
                // Bytes beyond DataLen are never sent.
                for (i = 0; i < frameFormat.DataLen; i++)
                {
                    // Each data byte is offset by 0x33, with wraparound from the byte cast. For
                    // example, 0x00 becomes 0x33 and 0xF0 becomes 0x23 (0x123 truncated). Analysis
                    // and AnalysisCIPHER subtract 0x33 to undo this.
                    bytes.Add((byte)(frameFormat.Data[i] + 0x33));
                }
                for (i = k; i < bytes.Count; i++)
                {
                    // Sum modulo 256 through the byte cast, from the first 0x68 through the last
                    // data byte. For example, 0x68 + 0xAA = 0x112 keeps only 0x12 and carries on
                    // from there.
                    _CS = (byte)(_CS + bytes[i]);
                }
                bytes.Add(_CS);

                // The end marker follows the checksum and is not part of the sum.
                bytes.Add(0x16);
                // text is passed along only as a label for this send.
                form1.SendData(bytes.ToArray(), text);
            }
            catch (Exception ex)
            {
                // On any failure the exception is logged and shown in the form's text box. Nothing
                // is sent, and the caller is not told, because the method returns void.
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议组帧异常: " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// TCP
        /// </summary>
        /// <param name="frameFormat"></param>
        /// <returns></returns>
        public void Framings(FrameFormats frameFormat,string text)
        {
            try
            {
                int j = 0;
                int k = 0;
                int i = 0;
                byte _CS = 0;
                List<byte> bytes = new List<byte>();
                // The head byte 0x81 is written first and is left out of the XOR below.
                bytes.Add(0x81);
                bytes.Add(frameFormat.ID);
                bytes.Add(frameFormat.SD);
                // Length is the caller's value, written as is. Every caller in this class sets it
                // to the full frame size: head, ID, SD, Length, command, data and checksum.
                bytes.Add(frameFormat.Length);
                bytes.Add(frameFormat.CommandCode);
                // Unlike Framing, the whole Data array is copied, with no separate length field to
                // limit it.
                for (j = 0; j < frameFormat.Data.Length; j++)
                {
                    bytes.Add(frameFormat.Data[j]);
                }
                // XOR of every byte after the head through the last data byte. For example, ID
                // 0x01, SD 0x00, Length 0x0A and command 0xA3 give 0x01 ^ 0x0A ^ 0xA3 = 0xA8
                // before the data bytes are folded in.
                for (j = 1; j < bytes.Count; j++)
                {
                    _CS ^= bytes[j];
                }
                // The checksum is the last byte of this frame; no end marker follows it.
                bytes.Add(_CS);
                form1.SendTCPData(bytes.ToArray(),text);
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议组帧异常: " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// 设置节点地址
        /// </summary>
        /// <param name="nodeAddress"></param>
        public void setNodeAddress(string nodeAddress)
        {
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                // Left-pads the address to 12 digits, so "123" becomes "000000000123". This
                // matches the six address bytes and the DataLen of 0x06 set below.
                byte[] BCDByte = SdkCommon.strToHexByte(nodeAddress.PadLeft(12,'0'));
                frameFormat.addr = BCDByte;
                // Control code 0x93 carries the address in both the address field and the data
                // field.
                frameFormat.ctr_Code = 0x93;
                frameFormat.DataLen = 0x06;
                // The same array serves as addr and Data. The in-place reverse in Framing
                // therefore applies to both, and the node address goes out low byte first twice,
                // the second time offset by 0x33.
                frameFormat.Data = BCDByte;
                Framing(frameFormat, "设置节点地址");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议设置节点地址组帧触发异常: " + ex.Message.ToString());
            }
        }
        public void Clear()
        {
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                // This fixed all-A address string is used by every 645 request in this class
                // except setNodeAddress.
                byte[] BCDByte = SdkCommon.strToHexByte("AAAAAAAAAAAA");
                frameFormat.addr = BCDByte;
                // Control code 0x1a with eight data bytes, all zero, since a new byte array starts
                // zeroed and the loop sets zero again.
                frameFormat.ctr_Code = 0x1a;
                frameFormat.DataLen = 0x08;
                byte[] bytes = new byte[8];
                for (int i = 0; i < 8; i++) bytes[i] = 0;
                frameFormat.Data = bytes;
                Framing(frameFormat, "设置节点地址");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议设置节点地址组帧触发异常: " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// 开启校准状态标志，关闭校准状态标志
        /// </summary>
        public void OpenOrCloseCalibrated(byte type)
        {
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] BCDByte = SdkCommon.strToHexByte("AAAAAAAAAAAA");
                frameFormat.addr = BCDByte;
                frameFormat.ctr_Code = 0x14;
                List<byte> list = new List<byte>();
                // These same four leading bytes open every 0x14 command in this class:
                // OpenOrCloseCalibrated, ParaSet, Calibration1 to 5, 7 and 8, and CurrentOFFSET.
                // In each of them, eight zero bytes follow.
                byte[] omen = new byte[] { 0x58, 0x4c, 0x4a, 0x42 };
                list.AddRange(omen);
                for (int i = 0; i < 8; i++)
                {
                    //密码
                    list.Add(0x00);
                }
                // type fills the position that the other 0x14 commands use for a fixed
                // sub-command: 0x01 in ParaSet, 0x02 to 0x06 in Calibration1 to 5, 0x07 in
                // CurrentOFFSET, 0x08 in Calibration7 and 0xff in Calibration8.
                list.Add(type);
                frameFormat.Data = list.ToArray();
                // DataLen is taken from the list, 4 + 8 + 1 = 13 here. Going through the string,
                // Byte.Parse throws OverflowException for counts above 255, and the catch below
                // reports it.
                frameFormat.DataLen = Byte.Parse(list.Count().ToString());
                Framing(frameFormat, "开启校准状态标志");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议开启校准状态标志组帧触发异常: " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// 参数设置
        /// </summary>
        public void ParaSet(string MeterConst, string BasicCurrent)
        {
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] BCDByte = SdkCommon.strToHexByte("AAAAAAAAAAAA");
                frameFormat.addr = BCDByte;
                frameFormat.ctr_Code = 0x14;
                List<byte> list = new List<byte>();
                byte[] omen = new byte[] { 0x58, 0x4c, 0x4a, 0x42 };
                list.AddRange(omen);
                for (int i = 0; i < 8; i++) list.Add(0x00);
                list.Add(0x01);
                list.AddRange(BitConverter.GetBytes((uint)(Convert.ToDouble(BasicCurrent) * 10000.0)));
                // MeterConst is only truncated, not scaled, so "1200.7" is sent as 1200 in four
                // bytes.
                list.AddRange(BitConverter.GetBytes((uint)Convert.ToDouble(MeterConst)));
                // 4 + 8 + 1 + 4 + 4 = 21 data bytes, set as DataLen before Data. Framing reads
                // both only when it runs, so the order of these two assignments does not matter.
                frameFormat.DataLen = Byte.Parse(list.Count.ToString());
                frameFormat.Data = list.ToArray();
                Framing(frameFormat, "参数设置");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议参数设置组帧触发异常: " + ex.Message);
            }
        }
        /// <summary>
        /// 逆向计算采样电压值
        /// </summary>
        /// <param name="MeterConst">脉冲常数</param>
        /// <param name="BasicCurrent">基本电流</param>
        public void Calibration8(string MeterConst, string BasicCurrent)
        {
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] BCDByte = SdkCommon.strToHexByte("AAAAAAAAAAAA");
                frameFormat.addr = BCDByte;
                frameFormat.ctr_Code = 0x14;
                List<byte> list = new List<byte>();
                byte[] omen = new byte[] { 0x58, 0x4c, 0x4a, 0x42 };
                list.AddRange(omen);
                for (int i = 0; i < 8; i++) list.Add(0x00);
                // Same layout as ParaSet, 21 data bytes with the current scaled by 10000 and the
                // constant truncated; only the sub-command byte differs (0xff here).
                list.Add(0xff);
                list.AddRange(BitConverter.GetBytes((uint)(Convert.ToDouble(BasicCurrent) * 10000.0)));
                list.AddRange(BitConverter.GetBytes((uint)Convert.ToDouble(MeterConst)));
                frameFormat.DataLen = Byte.Parse(list.Count.ToString());
                frameFormat.Data = list.ToArray();
                Framing(frameFormat, "逆向计算采样电压值");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议逆向计算采样电压值组帧触发异常: " + ex.Message);
            }
        }
        /// <summary>
        /// 标准表测量参数+功率源参数=> 1.增益校正
        /// </summary>
        /// <param name="Voltage">设备电压</param>
        /// <param name="Current">设备电流</param>
        public void Calibration1(string Voltage, string Current)
        {
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] BCDByte = SdkCommon.strToHexByte("AAAAAAAAAAAA");
                frameFormat.addr = BCDByte;
                frameFormat.ctr_Code = 0x14;
                List<byte> list = new List<byte>();
                byte[] omen = new byte[] { 0x58, 0x4c, 0x4a, 0x42 };
                list.AddRange(omen);
                for (int i = 0; i < 8; i++) list.Add(0x00);
                list.Add(0x02);
                // Voltage and current are both scaled by 10000 and truncated. For example, "220"
                // gives 2,200,000 and "5" gives 50,000, each as four bytes.
                list.AddRange(BitConverter.GetBytes((uint)(Convert.ToDouble(Voltage) * 10000.0)));
                list.AddRange(BitConverter.GetBytes((uint)(Convert.ToDouble(Current) * 10000.0)));
                // 4 + 8 + 1 + 4 + 4 = 21 data bytes.
                frameFormat.DataLen = Byte.Parse(list.Count.ToString());
                frameFormat.Data = list.ToArray();
                Framing(frameFormat, "通道功率增益测试");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议通道功率增益测试组帧触发异常: " + ex.Message);
            }
        }
        /// <summary>
        /// 标准表测量参数 + 功率源参数=> 2.相位校正
        /// </summary>
        /// <param name="Power">设备功率</param>
        public void Calibration2(string Power)
        {
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] BCDByte = SdkCommon.strToHexByte("AAAAAAAAAAAA");
                frameFormat.addr = BCDByte;
                frameFormat.ctr_Code = 0x14;
                List<byte> list = new List<byte>();
                byte[] omen = new byte[] { 0x58, 0x4c, 0x4a, 0x42 };
                list.AddRange(omen);
                for (int i = 0; i < 8; i++) list.Add(0x00);
                list.Add(0x03);
                // A single scaled value. For example, "1100.5" gives 11,005,000, and DataLen is 4
                // + 8 + 1 + 4 = 17.
                list.AddRange(BitConverter.GetBytes((uint)(Convert.ToDouble(Power) * 10000.0)));
                frameFormat.DataLen = Byte.Parse(list.Count.ToString());
                frameFormat.Data = list.ToArray();
                Framing(frameFormat, "通道相位校正");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议通道相位校正组帧触发异常: " + ex.Message);
            }
        }
        /// <summary>
        /// 标准表测量参数 + 功率源参数=> 3.有功功率OFFSET校正
        /// </summary>
        /// <param name="Power">设备功率</param>
        public void Calibration3(string Power)
        {
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] BCDByte = SdkCommon.strToHexByte("AAAAAAAAAAAA");
                frameFormat.addr = BCDByte;
                frameFormat.ctr_Code = 0x14;
                List<byte> list = new List<byte>();
                byte[] omen = new byte[] { 0x58, 0x4c, 0x4a, 0x42 };
                list.AddRange(omen);
                for (int i = 0; i < 8; i++) list.Add(0x00);
                // Same 17-byte layout as Calibration2; only sub-command 0x04 differs.
                list.Add(0x04);
                list.AddRange(BitConverter.GetBytes((uint)(Convert.ToDouble(Power) * 10000.0)));
                frameFormat.DataLen = Byte.Parse(list.Count.ToString());
                frameFormat.Data = list.ToArray();
                Framing(frameFormat, "有功功率OFFSET校正");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议有功功率OFFSET校正组帧触发异常: " + ex.Message);
            }
        }
        /// <summary>
        /// 标准表测量参数 + 功率源参数=> 4.无功功率相位补偿
        /// </summary>
        /// <param name="Power">设备功率</param>
        public void Calibration4(string Power)
        {
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] BCDByte = SdkCommon.strToHexByte("AAAAAAAAAAAA");
                frameFormat.addr = BCDByte;
                frameFormat.ctr_Code = 0x14;
                List<byte> list = new List<byte>();
                byte[] omen = new byte[] { 0x58, 0x4c, 0x4a, 0x42 };
                list.AddRange(omen);
                for (int i = 0; i < 8; i++) list.Add(0x00);
                // Same 17-byte layout as Calibration2, with sub-command 0x05.
                list.Add(0x05);
                list.AddRange(BitConverter.GetBytes((uint)(Convert.ToDouble(Power) * 10000.0)));
                frameFormat.DataLen = Byte.Parse(list.Count.ToString());
                frameFormat.Data = list.ToArray();
                Framing(frameFormat, "无功功率相位补偿");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议无功功率相位补偿组帧触发异常: " + ex.Message);
            }
        }
        /// <summary>
        /// 标准表测量参数 + 功率源参数=> 5.无功功率相位OFFSET校正
        /// </summary>
        /// <param name="Power">设备功率</param>
        public void Calibration5(string Power)
        {
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] BCDByte = SdkCommon.strToHexByte("AAAAAAAAAAAA");
                frameFormat.addr = BCDByte;
                frameFormat.ctr_Code = 0x14;
                List<byte> list = new List<byte>();
                byte[] omen = new byte[] { 0x58, 0x4c, 0x4a, 0x42 };
                list.AddRange(omen);
                for (int i = 0; i < 8; i++) list.Add(0x00);
                // Same 17-byte layout as Calibration2, with sub-command 0x06.
                list.Add(0x06);
                list.AddRange(BitConverter.GetBytes((uint)(Convert.ToDouble(Power) * 10000.0)));
                frameFormat.DataLen = Byte.Parse(list.Count.ToString());
                frameFormat.Data = list.ToArray();
                Framing(frameFormat, "无功功率相位OFFSET校正");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议无功功率相位OFFSET校正组帧触发异常: " + ex.Message);
            }
        }
        /// <summary>
        /// 计算转换系数
        /// </summary>
        /// <param name="Voltage">设备电压</param>
        /// <param name="Current">设备电流</param>
        public void Calibration7(string Voltage, string Current)
        {
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] BCDByte = SdkCommon.strToHexByte("AAAAAAAAAAAA");
                frameFormat.addr = BCDByte;
                frameFormat.ctr_Code = 0x14;
                List<byte> list = new List<byte>();
                byte[] omen = new byte[] { 0x58, 0x4c, 0x4a, 0x42 };
                list.AddRange(omen);
                for (int i = 0; i < 8; i++) list.Add(0x00);
                // Same 21-byte voltage and current layout as Calibration1, with sub-command 0x08.
                list.Add(0x08);
                list.AddRange(BitConverter.GetBytes((uint)(Convert.ToDouble(Voltage) * 10000.0)));
                list.AddRange(BitConverter.GetBytes((uint)(Convert.ToDouble(Current) * 10000.0)));
                frameFormat.DataLen = Byte.Parse(list.Count.ToString());
                frameFormat.Data = list.ToArray();
                Framing(frameFormat, "计算转换系数");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议计算转换系数组帧触发异常: " + ex.Message);
            }
        }
        /// <summary>
        /// 电流OFFSET矫正
        /// </summary>
        public void CurrentOFFSET()
        {
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                byte[] BCDByte = SdkCommon.strToHexByte("AAAAAAAAAAAA");
                frameFormat.addr = BCDByte;
                frameFormat.ctr_Code = 0x14;
                List<byte> list = new List<byte>();
                byte[] omen = new byte[] { 0x58, 0x4c, 0x4a, 0x42 };
                list.AddRange(omen);
                for (int i = 0; i < 8; i++) list.Add(0x00);
                // No value follows the sub-command, so DataLen comes out as 13.
                list.Add(0x07);
                frameFormat.DataLen = Byte.Parse(list.Count.ToString());
                frameFormat.Data = list.ToArray();
                Framing(frameFormat, "电流OFFSET矫正");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议电流OFFSET矫正组帧触发异常: " + ex.Message);
            }
        }
        /// <summary>
        /// 启动功率源
        /// </summary>
        /// <param name="frequencyUpdate">频率</param>
        /// <param name="rangeUpdate">幅度立即发生</param>
        /// <param name="phaseUpdate">相位立即发生</param>
        /// <returns></returns>
        public void StartPower(byte frequencyUpdate, byte rangeUpdate, byte phaseUpdate)
        {
            try
            {
                FrameFormats frameFormat = new FrameFormats();
                frameFormat.ID = 0x01;
                frameFormat.SD = 0x00;
                // Length 13 is the whole frame: head, ID, SD, Length, command, 3 identify bytes,
                // 4 parameter bytes and the checksum.
                frameFormat.Length = Byte.Parse("13");
                frameFormat.CommandCode = 0xa3;
                List<byte> list = new List<byte>();
                // IdentifyCode is written by index, so FrameFormats must already supply an array
                // of at least three elements. Those three bytes lead the data.
                frameFormat.IdentifyCode[0] = 0x05;
                frameFormat.IdentifyCode[1] = 0x44;
                frameFormat.IdentifyCode[2] = 0x80;
                list.AddRange(frameFormat.IdentifyCode);
                list.Add(frequencyUpdate);
                // A fixed 0x03 sits between the frequency and amplitude bytes, giving 3 + 4 = 7
                // data bytes.
                list.Add(0x03);
                list.Add(rangeUpdate);
                list.Add(phaseUpdate);
                frameFormat.Data = list.ToArray();
                Framings(frameFormat, "启动功率源");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("启动功率源组帧异常: " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// 读取芯片寄存器(电压)
        /// </summary>
        public void ReadVoltage()
        {
            try
            {
                // Setting Flag before the send makes Analysis read a 4-byte data identifier from
                // the reply. It also makes AnalysisCIPHER take len - 4 data bytes after that
                // identifier.
                form1.Flag = true;
                FrameFormat frameFormat = new FrameFormat();
                byte[] bytes = SdkCommon.strToHexByte("AAAAAAAAAAAA");
                frameFormat.addr = bytes;
                // Control code 0x11 with a four-byte identifier as the only data.
                frameFormat.ctr_Code = 0x11;
                frameFormat.DataLen = 4;
                byte[] data = new byte[] { 0x02, 0x01, 0x01, 0x00 };
                // Identifier 02 01 01 00 is reversed so it goes out low byte first. Analysis
                // reverses it back, so the reply's identifier reads 02 01 01 00 again, matching
                // the "02010100" case in AnalysisDataByDataId.
                Array.Reverse(data);
                frameFormat.Data = data;
                Framing(frameFormat, "读取电压");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议读取电压组帧触发异常: " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// 读取芯片寄存器(电流)
        /// </summary>
        public void ReadCurrent()
        {
            try
            {
                form1.Flag = true;
                FrameFormat frameFormat = new FrameFormat();
                byte[] bytes = SdkCommon.strToHexByte("AAAAAAAAAAAA");
                frameFormat.addr = bytes;
                frameFormat.ctr_Code = 0x11;
                frameFormat.DataLen = 4;
                byte[] data = new byte[] { 0x02, 0x02, 0x01, 0x00 };
                // 02 02 01 00 is sent reversed and matches the "02020100" case on the way back.
                Array.Reverse(data);
                frameFormat.Data = data;
                Framing(frameFormat, "读取电流");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议读取电流组帧触发异常: " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// 读取芯片寄存器(有功)(ABC总)
        /// </summary>
        public void ReadActivePower()
        {
            try
            {
                form1.Flag = true;
                FrameFormat frameFormat = new FrameFormat();
                byte[] bytes = SdkCommon.strToHexByte("AAAAAAAAAAAA");
                frameFormat.addr = bytes;
                frameFormat.ctr_Code = 0x11;
                frameFormat.DataLen = 4;
                byte[] data = new byte[] { 0x02, 0x03, 0x01, 0x00 };
                // 02 03 01 00 is sent reversed and matches the "02030100" case on the way back.
                Array.Reverse(data);
                frameFormat.Data = data;
                Framing(frameFormat, "读取有功");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议读取电流组帧触发异常: " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// 读取芯片寄存器(无功)(ABC总)
        /// </summary>
        public void ReactivePower()
        {
            try
            {
                form1.Flag = true;
                FrameFormat frameFormat = new FrameFormat();
                byte[] bytes = SdkCommon.strToHexByte("AAAAAAAAAAAA");
                frameFormat.addr = bytes;
                frameFormat.ctr_Code = 0x11;
                frameFormat.DataLen = 4;
                byte[] data = new byte[] { 0x02, 0x04, 0x01, 0x00 };
                // 02 04 01 00 is sent reversed and matches the "02040100" case on the way back.
                Array.Reverse(data);
                frameFormat.Data = data;
                Framing(frameFormat, "读取无功");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议读取电流组帧触发异常: " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// 设置接线方式
        /// </summary>
        /// <param name="Wiring"></param>
        public void SetWiringManner(byte Wiring)
        {
            try
            {
                FrameFormats frameFormat = new FrameFormats();
                frameFormat.ID = 0x01;
                frameFormat.SD = 0x00;
                // 5 header bytes + 3 identify bytes + 1 wiring byte + 1 checksum = 10.
                frameFormat.Length = 10;
                frameFormat.CommandCode = 0xa3;
                List<byte> list = new List<byte>();
                frameFormat.IdentifyCode[0] = 0x00;
                frameFormat.IdentifyCode[1] = 0x01;
                frameFormat.IdentifyCode[2] = 0x20;
                list.AddRange(frameFormat.IdentifyCode);
                list.Add(Wiring);
                frameFormat.Data = list.ToArray();
                Framings(frameFormat, "设置接线方式");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("设置接线方式组帧异常: " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// 设置电压档位
        /// </summary>
        /// <param name="Ua"></param>
        /// <param name="Ub"></param>
        /// <param name="Uc"></param>
        /// <returns></returns>
        public void SetVoltageLevel(byte Ua, byte Ub, byte Uc)
        {
            try
            {
                FrameFormats frameFormat = new FrameFormats();
                frameFormat.ID = 0x01;
                frameFormat.SD = 0x00;
                // 5 header bytes + 3 identify bytes + 3 level bytes + 1 checksum = 12.
                frameFormat.Length = Byte.Parse("12");
                frameFormat.CommandCode = 0xa3;
                List<byte> list = new List<byte>();
                frameFormat.IdentifyCode[0] = 0x02;
                frameFormat.IdentifyCode[1] = 0x02;
                frameFormat.IdentifyCode[2] = 0x07;
                list.AddRange(frameFormat.IdentifyCode);
                // Levels are sent in the order C, B, A, the reverse of the parameter order.
                list.Add(Uc);
                list.Add(Ub);
                list.Add(Ua);
                frameFormat.Data = list.ToArray();
                Framings(frameFormat, "设置电压档位");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("设置电压档位组帧异常: " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// 设置电流档位
        /// </summary>
        /// <param name="Ia"></param>
        /// <param name="Ib"></param>
        /// <param name="Ic"></param>
        /// <returns></returns>
        public void SetCurrentLevel(byte Ia, byte Ib, byte Ic)
        {
            try
            {
                FrameFormats frameFormat = new FrameFormats();
                frameFormat.ID = 0x01;
                frameFormat.SD = 0x00;
                frameFormat.Length = Byte.Parse("12");
                frameFormat.CommandCode = 0xa3;
                List<byte> list = new List<byte>();
                frameFormat.IdentifyCode[0] = 0x02;
                frameFormat.IdentifyCode[1] = 0x02;
                // Differs from SetVoltageLevel only in the third identify byte, 0x38 instead of
                // 0x07. The same C, B, A order and Length of 12 apply.
                frameFormat.IdentifyCode[2] = 0x38;
                list.AddRange(frameFormat.IdentifyCode);
                list.Add(Ic);
                list.Add(Ib);
                list.Add(Ia);
                frameFormat.Data = list.ToArray();
                Framings(frameFormat, "设置电流档位");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("设置电流档位组帧异常: " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// 设置AC，相位，幅值，频率值
        /// </summary>
        /// <param name="setPower"></param>
        public void SetPowers(DataClass.SetPower setPower)
        {
            try
            {
                FrameFormats frameFormat = new FrameFormats();
                frameFormat.ID = 0x01;
                frameFormat.SD = 0x00;
                // Length must equal the whole frame: 5 header bytes, the data built below and the
                // checksum. It is fixed at 72, so it relies on the byte widths
                // BitConverter.GetBytes produces for the SetPower fields. Changing any field's
                // type changes the frame size but not this value.
                frameFormat.Length = Byte.Parse("72");
                frameFormat.CommandCode = 0xa3;
                List<byte> list = new List<byte>();
                frameFormat.IdentifyCode[0] = 0x05;
                frameFormat.IdentifyCode[1] = 0x46;
                frameFormat.IdentifyCode[2] = 0x3f;
                list.AddRange(frameFormat.IdentifyCode);
                // Phases are added in the order C, B, A, first for voltage and then for current.
                list.AddRange(BitConverter.GetBytes(setPower.UCPhase));
                list.AddRange(BitConverter.GetBytes(setPower.UBPhase));
                list.AddRange(BitConverter.GetBytes(setPower.UAPhase));
                list.AddRange(BitConverter.GetBytes(setPower.ICPhase));
                list.AddRange(BitConverter.GetBytes(setPower.IBPhase));
                list.AddRange(BitConverter.GetBytes(setPower.IAPhase));
                // A fixed 0xff separates the phase block from the amplitude block.
                list.Add(0xff);
                // Each amplitude is followed by its one-byte FCH or FAH field from setPower, again
                // in the order C, B, A.
                list.AddRange(BitConverter.GetBytes(setPower.CVoltageAmplitude));
                list.Add(setPower.FCH_C);
                list.AddRange(BitConverter.GetBytes(setPower.BVoltageAmplitude));
                list.Add(setPower.FCH_B);
                list.AddRange(BitConverter.GetBytes(setPower.AVoltageAmplitude));
                list.Add(setPower.FCH_A);
                list.AddRange(BitConverter.GetBytes(setPower.AmplitudeCurrent_C));
                list.Add(setPower.FAH_C);
                list.AddRange(BitConverter.GetBytes(setPower.AmplitudeCurrent_B));
                list.Add(setPower.FAH_B);
                list.AddRange(BitConverter.GetBytes(setPower.AmplitudeCurrent_A));
                list.Add(setPower.FAH_A);
                list.AddRange(BitConverter.GetBytes(setPower.OutputPower));
                // Four fixed bytes close the data after the output power.
                list.Add(0x07);
                list.Add(0x03);
                list.Add(0x3f);
                list.Add(0x3f);
                frameFormat.Data = list.ToArray();
                Framings(frameFormat, "设置AC，相位，幅值，频率值");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("设置AC，相位，幅值，频率值组帧异常: " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// 切换设备屏幕界面
        /// </summary>
        /// <param name="Screen"></param>
        public void ToggleDeviceScreen(byte Screen)
        {
            try
            {
                FrameFormats frameFormat = new FrameFormats();
                frameFormat.ID = 0x01;
                frameFormat.SD = 0x00;
                // 5 header bytes + 3 identify bytes + 1 screen byte + 1 checksum = 10.
                frameFormat.Length = Byte.Parse("10");
                frameFormat.CommandCode = 0xa3;
                List<byte> list = new List<byte>();
                frameFormat.IdentifyCode[0] = 0x00;
                frameFormat.IdentifyCode[1] = 0x10;
                frameFormat.IdentifyCode[2] = 0x80;
                list.AddRange(frameFormat.IdentifyCode);
                list.Add(Screen);
                frameFormat.Data = list.ToArray();
                Framings(frameFormat, "切换设备屏幕界面");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("切换设备屏幕界面组帧异常: " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// 切换底层接口
        /// </summary>
        /// <param name="Port"></param>
        public void TogglePort(byte Port)
        {
            try
            {
                FrameFormats frameFormat = new FrameFormats();
                frameFormat.ID = 0x01;
                frameFormat.SD = 0x00;
                frameFormat.Length = 10;
                frameFormat.CommandCode = 0xa3;
                List<byte> list = new List<byte>();
                frameFormat.IdentifyCode[0] = 0x00;
                // Same 10-byte frame as ToggleDeviceScreen; only the middle identify byte differs,
                // 0x20 instead of 0x10.
                frameFormat.IdentifyCode[1] = 0x20;
                frameFormat.IdentifyCode[2] = 0x80;
                list.AddRange(frameFormat.IdentifyCode);
                list.Add(Port);
                frameFormat.Data = list.ToArray();
                Framings(frameFormat, "切换底层接口");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("切换底层接口组帧异常: " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// 相位更新 幅值更新
        /// </summary>
        /// <param name="Uc">电压C相位</param>
        /// <param name="Ub"></param>
        /// <param name="Ua"></param>
        /// <param name="Ic"></param>
        /// <param name="Ib"></param>
        /// <param name="Ia"></param>
        public void PhaseAndAmplitudeUpdate(byte[] Uc, byte[] Ub, byte[] Ua, byte[] Ic, byte[] Ib, byte[] Ia)
        {
            try
            {
                FrameFormats frameFormat = new FrameFormats();
                frameFormat.ID = 0x01;
                frameFormat.SD = 0x00;
                // 41 = 5 header + 3 identify + six arrays + six marker bytes + 2 trailing bytes +
                // checksum, which is 17 plus the array bytes. The six arrays must therefore total
                // 24 bytes, for example 4 bytes each. Other sizes leave this Length out of step
                // with the frame actually sent.
                frameFormat.Length = Byte.Parse("41");
                frameFormat.CommandCode = 0xa3;
                List<byte> list = new List<byte>();
                frameFormat.IdentifyCode[0] = 0x05;
                frameFormat.IdentifyCode[1] = 0x44;
                frameFormat.IdentifyCode[2] = 0x3f;
                list.AddRange(frameFormat.IdentifyCode);
                list.AddRange(Uc);
                // Each voltage array is followed by 0xfc and each current array by 0xfa.
                list.Add(0xfc);
                list.AddRange(Ub);
                list.Add(0xfc);
                list.AddRange(Ua);
                list.Add(0xfc);
                list.AddRange(Ic);
                list.Add(0xfa);
                list.AddRange(Ib);
                list.Add(0xfa);
                list.AddRange(Ia);
                list.Add(0xfa);
                // Two fixed bytes end the data after the last current marker.
                list.Add(0x02);
                list.Add(0x3f);
                frameFormat.Data = list.ToArray();
                Framings(frameFormat, "相位更新 幅值更新");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("相位更新 幅值更新组帧异常: " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// 频率更新
        /// </summary>
        /// <param name="Rate"></param>
        public void RateUpdates(byte[] Rate)
        {
            try
            {
                FrameFormats frameFormat = new FrameFormats();
                frameFormat.ID = 0x01;
                frameFormat.SD = 0x00;
                // 14 = 5 header + 3 identify + Rate + 1 checksum, so Rate is expected to be 5
                // bytes long.
                frameFormat.Length = Byte.Parse("14");
                frameFormat.CommandCode = 0xa3;
                List<byte> list = new List<byte>();
                frameFormat.IdentifyCode[0] = 0x05;
                frameFormat.IdentifyCode[1] = 0x04;
                frameFormat.IdentifyCode[2] = 0xc0;
                list.AddRange(frameFormat.IdentifyCode);
                list.AddRange(Rate);
                frameFormat.Data = list.ToArray();
                Framings(frameFormat, "频率更新");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("频率更新组帧异常: " + ex.Message.ToString());
            }
        }
        public void ReadAVoltage(byte[] bytes)
        {
            try
            {
                FrameFormat frameFormat = new FrameFormat();
                frameFormat.addr = SdkCommon.strToHexByte("AAAAAAAAAAAA");
                frameFormat.ctr_Code = 0x04;
                // DataLen counts 2 identifier bytes, 4 zero bytes and the payload, so a 10-byte
                // payload gives 16. Payloads over 249 bytes make Byte.Parse throw, which is caught
                // below.
                frameFormat.DataLen = Byte.Parse((bytes.Length + 6).ToString());
                byte[] data = new byte[] { 0xff, 0xf0 };
                // FF F0 is reversed to F0 FF so the identifier goes out low byte first. On the
                // reply side, "FFF0" is the key that routes to AnalysisFFF0.
                Array.Reverse(data);
                List<byte> list = new List<byte>();
                list.AddRange(data);
                list.Add(0x00);
                list.Add(0x00);
                list.Add(0x00);
                list.Add(0x00);
                list.AddRange(bytes);
                frameFormat.Data = list.ToArray();
                // Control code 0x04 frames like this one are all labeled "校表" for display,
                // whatever the payload.
                Framing(frameFormat, "校表");
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议读A相电压异常: " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Same layout as ReadAVoltage but with the payload given as hex text. It has no try/catch,
        /// so parse or overflow exceptions reach the caller.
        /// </summary>
        public void Test(string text, int len)
        {
            FrameFormat frameFormat = new FrameFormat();
            frameFormat.addr = SdkCommon.strToHexByte("AAAAAAAAAAAA");
            frameFormat.ctr_Code = 0x04;
            // len must equal the number of bytes SdkCommon.strToHexByte yields for text. Framing
            // reads exactly DataLen bytes, so a smaller len truncates and a larger one throws
            // inside Framing's catch.
            frameFormat.DataLen = Byte.Parse((len + 4 + 2).ToString());
            byte[] data = new byte[] { 0xff, 0xf0 };
            Array.Reverse(data);
            List<byte> list = new List<byte>();
            list.AddRange(data);
            list.Add(0x00);
            list.Add(0x00);
            list.Add(0x00);
            list.Add(0x00);
            list.AddRange(SdkCommon.strToHexByte(text));
            frameFormat.Data = list.ToArray();
            Framing(frameFormat, "测试");
        }
        public void Test1()
        {
            FrameFormat frameFormat = new FrameFormat();
            frameFormat.addr = SdkCommon.strToHexByte("AAAAAAAAAAAA");
            frameFormat.ctr_Code = 0x04;
            // 1 + 4 + 2 = 7, matching the two identifier bytes and the five zero bytes added
            // below.
            frameFormat.DataLen = Byte.Parse((1 + 4 + 2).ToString());
            // C0 97 is reversed to 97 C0 so it goes out low byte first, as in the other 0x04
            // frames.
            byte[] data = new byte[] { 0xC0, 0x97 };
            Array.Reverse(data);
            List<byte> list = new List<byte>();
            list.AddRange(data);
            list.Add(0x00);
            list.Add(0x00);
            list.Add(0x00);
            list.Add(0x00);
            list.Add(0x00);
            frameFormat.Data = list.ToArray();
            Framing(frameFormat, "测试");
        }
        #region 645协议解析
        /// <summary>
        /// 数据解析
        /// </summary>
        /// <param name="inBuf">输入数据</param>
        /// <param name="len">长度</param>
        /// <param name="outBuf">输出数据</param>
        /// <returns>true:成功 false:失败</returns>
        public bool Analysis(byte[] inBuf, int len, ref FrameFormat outBuf)
        {
            try
            {
                int j = 0;
                int k = 0;
                int i = 0;
                byte _CS = 0;
                // A fresh FrameFormat is created before any check, so the caller receives a new
                // object even when the method returns false.
                outBuf = new FrameFormat();
                // Anything shorter than 14 bytes is rejected before any index is read.
                if (inBuf.Length < 14)
                {
                    return false;
                }
                if (inBuf.Length < 4)
                {
                    return false;
                }
                //找到起始符个数
                for (i = 0; i < 4; i++)
                {
                    if (inBuf[i] == 0xfe) j++;
                }
                // k marks the first 0x68, where the checksum sum starts.
                k = j;
                // Requires 0x68 at j and at j + 7, after the six address bytes, and 0x16 as the
                // very last byte of inBuf, not at a position derived from the length field.
                if (((inBuf[j] != 0x68) || (inBuf[j + 7] != 0x68)) || (inBuf[inBuf.Length - 1] != 0x16))
                {
                    return false;
                }
                j++;
                if (inBuf.Length > j + 6)
                    for (i = 0; i < 6; i++)
                    {
                        // The address is copied in wire order, low byte first, without reversing.
                        // outBuf.addr is written by index, so FrameFormat must supply at least six
                        // bytes.
                        outBuf.addr[i] = inBuf[j++];
                    }
                // Skips the second 0x68.
                j++;
                if (inBuf.Length > j + 1)
                    outBuf.ctr_Code = inBuf[j++];
                if (inBuf.Length > j + 1)
                    outBuf.DataLen = inBuf[j++];
                if (outBuf.DataLen > 0)
                {
                    // Flag sets the identifier width. After ReadVoltage, ReadCurrent,
                    // ReadActivePower or ReactivePower it is 4 bytes; otherwise it is 2 bytes,
                    // such as FFF0.
                    if (form1.Flag)
                    {
                        if (inBuf.Length > j + 4)
                        {
                            outBuf.DATA_ID = new byte[4];
                            for (i = 0; i < 4; i++)
                            {
                                // Subtracting 0x33 undoes the offset added on sending. The byte
                                // cast wraps, so 0x23 becomes 0xF0.
                                outBuf.DATA_ID[i] = (byte)(inBuf[j++] - 0x33);
                            }
                        }
                        // Reversed so the identifier reads high byte first. For example, wire 00
                        // 01 01 02 becomes 02 01 01 00.
                        Array.Reverse(outBuf.DATA_ID);
                        // Called with type 2, so no cipher or operator code is read. j is passed
                        // by ref and comes back pointing at the checksum byte.
                        AnalysisCIPHER(2, ref outBuf, inBuf, ref j, len);
                    }
                    else
                    {
                        if (inBuf.Length > j + 2)
                        {
                            outBuf.DATA_ID = new byte[2];
                            for (i = 0; i < 2; i++)
                            {
                                outBuf.DATA_ID[i] = (byte)(inBuf[j++] - 0x33);
                            }
                        }
                        Array.Reverse(outBuf.DATA_ID);
                        // The same type-2 call as the 4-byte branch. AnalysisCIPHER itself reads
                        // Flag again and takes len - 2 data bytes here.
                        AnalysisCIPHER(2, ref outBuf, inBuf, ref j, len);
                    }
                }
                //判断帧校验
                for (i = k; i < j; i++)
                {
                    _CS += inBuf[i];
                }
                // CheckSum is stored whether or not it matches, so the caller can see the received
                // value after a false return.
                outBuf.CheckSum = inBuf[j];
                if (_CS == inBuf[j])
                {
                    outBuf.CheckSum = inBuf[j];
                    return true;
                }
                outBuf.CheckSum = inBuf[j];
                // On a mismatch the method returns false, but outBuf keeps every field parsed
                // above.
                return false;
            }
            catch (Exception ex)
            {
                // Index errors from a too-short frame or an oversized len end here: they are
                // logged, shown, and turned into false.
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议解析异常: " + ex.Message.ToString());
                return false;
            }
        }
        /// <summary>
        /// 645协议解析
        /// </summary>
        /// <param name="inBuf"></param>
        /// <param name="len"></param>
        /// <param name="outBuf"></param>
        /// <returns></returns>
        public bool AnalysisTCP(byte[] inBuf, int len, ref FrameFormats outBuf)
        {
            try
            {
                int j = 0;
                int k = 0;
                int i = 0;
                outBuf = new FrameFormats();
                // Only a minimum of 4 bytes is required before the start offset is found.
                if (inBuf.Length < 4)
                {
                    return false;
                }
                //找到起始符个数
                for (i = 0; i < 4; i++)
                {
                    if (inBuf[i] == 0xfe) j++;
                }
                k = j;
                // The frame must start with head 0x81 right after any 0xFE bytes.
                if (!(inBuf[j] == 0x81))
                {
                    return false;
                }
                j++;
                // The byte after the head is stored as SD and the next one as ID.
                outBuf.SD = inBuf[j];
                j++;
                outBuf.ID = inBuf[j];
                j++;
                // Length and CommandCode are read only if more bytes remain; otherwise they keep
                // their defaults and j does not move.
                if (inBuf.Length > j + 1)
                    outBuf.Length = inBuf[j++];
                if (inBuf.Length > j + 1)
                    outBuf.CommandCode = inBuf[j++];
                if (inBuf.Length > j + 3)
                {
                    // Replaces IdentifyCode with a fresh three-byte array holding the reply's
                    // identify bytes.
                    outBuf.IdentifyCode = new byte[3];
                    for (i = 0; i < 3; i++)
                    {
                        outBuf.IdentifyCode[i] = inBuf[j++];
                    }
                }
                int length = j;
                // len is treated as the whole frame length, and Data gets everything between the
                // identify code and the final byte. A 13-byte reply without 0xFE bytes has j = 8
                // here and yields 13 - 8 - 1 = 4 data bytes. The final byte, the checksum position
                // in the Framings layout, is left out of Data.
                outBuf.Data = new byte[len - length - 1];
                for (i = 0; i < (len - length - 1); i++)
                {
                    outBuf.Data[i] = inBuf[j++];
                }
                // Returns true once the data is copied; a len larger than inBuf ends in the catch
                // instead.
                return true;
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议解析异常: " + ex.Message.ToString());
                return false;
            }
        }
        /// <summary>
        /// 解析加密
        /// </summary>
        /// <param name="type">1: 带操作码 2: 不带操作码</param>
        /// <param name="outBuf"></param>
        /// <param name="inBuf"></param>
        /// <param name="i"></param>
        /// <param name="len"></param>
        private void AnalysisCIPHER(int type,ref FrameFormat outBuf, byte[] inBuf, ref int i, int len)
        {
            // len is the data-field length, counted from the identifier. With Flag set, 4
            // identifier bytes have already been read, so len - 4 remain; without it, 2 were read
            // and len - 2 remain. For example, len 6 with Flag set copies 2 data bytes.
            if (form1.Flag)
            {
                // Type 1 also reads 4 cipher bytes and 4 operator bytes after a 4-byte identifier,
                // so 4 + 4 + 4 = 12 are subtracted from len. Both Flag branches handle type 1 the
                // same way.
                if (type == 1)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        // CIPHER, operator_Code and Data are written by index into arrays that
                        // FrameFormat must already provide, large enough for these counts.
                        outBuf.CIPHER[j] = (byte)(inBuf[i++] - 0x33);
                    }
                    for (int j = 0; j < 4; j++)
                    {
                        outBuf.operator_Code[j] = (byte)(inBuf[i++] - 0x33);
                    }
                    for (int j = 0; j < (len - 12); j++)
                    {
                        outBuf.Data[j] = (byte)(inBuf[i++] - 0x33);
                    }
                }
                else
                {
                    for (int j = 0; j < (len - 4); j++)
                    {
                        // Each byte has 0x33 removed; i moves past every byte read, leaving the
                        // caller's index on the checksum.
                        outBuf.Data[j] = (byte)(inBuf[i++] - 0x33);
                    }
                }
            }
            else
            {
                if (type == 1)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        outBuf.CIPHER[j] = (byte)(inBuf[i++] - 0x33);
                    }
                    for (int j = 0; j < 4; j++)
                    {
                        outBuf.operator_Code[j] = (byte)(inBuf[i++] - 0x33);
                    }
                    for (int j = 0; j < (len - 12); j++)
                    {
                        outBuf.Data[j] = (byte)(inBuf[i++] - 0x33);
                    }
                }
                else
                {
                    // The 2-byte identifier case: len - 2 bytes are copied, each with 0x33
                    // removed.
                    for (int j = 0; j < (len - 2); j++)
                    {
                        outBuf.Data[j] = (byte)(inBuf[i++] - 0x33);
                    }
                }
            }
        }
        #endregion
        #region 根据数据标识解析数据域内容
        /// <summary>
        /// 根据数据标识解析数据域内容
        /// </summary>
        /// <param name="dataId"></param>
        /// <param name="Data"></param>
        /// <returns></returns>
        public void AnalysisDataByDataId(string dataId, byte[] Data)
        {
            try
            {
                // Exact match on the identifier's hex text; unknown identifiers fall through with
                // no effect. The six-digit key is three bytes wide, the width of the IdentifyCode
                // AnalysisTCP reads. The four- and eight-digit keys match the 2-byte and 4-byte
                // DATA_ID widths from Analysis.
                switch (dataId)
                {
                    //ABC三相电流、电压、功率、相位、频率
                    case "027FFF":
                        AnalysisReadABCPhaseInfo(Data);
                        break;
                    //T0315 读取功率源设置的参数
                    case "FFF0":
                        AnalysisFFF0(Data);
                        break;
                    //读电压
                    case "02010100":
                        AnalysisReadVoltage(Data);
                        break;
                    //读电流
                    case "02020100":
                        AnalysisReadCurrent(Data);
                        break;
                    //读有功功率
                    case "02030100":
                        AnalysisReadActivePower(Data);
                        break;
                    //读无功功率
                    case "02040100":
                        AnalysisReadReactivePower(Data);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the decoders, such as double.Parse on text that is not decimal,
                // are caught here, so one bad reply does not stop the caller.
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("645协议根据数据标识解析数据域异常：" + ex.Message.ToString());
            }
        }
        /// <summary>
        /// 解析读取电压数据
        /// </summary>
        /// <param name="info"></param>
        private void AnalysisReadVoltage(byte[] info)
        {
            // Works on a copy of info; a null info stays null.
            byte[] Data = info?.ToArray();
            byte[] tempData = null;
            // Requests the 2-byte voltage field; the callback reads it through tempData.
            SdkCommon.Basic_analysis(ref Data, ref tempData, 2, () =>
            {
                // The reversed bytes are turned into hex text and parsed as a decimal number, so
                // the field is BCD. Wire bytes 05 22 become 22 05, then "2205", then 2205 / 10 =
                // 220.5. A nibble such as 0x2A makes double.Parse throw.
                Array.Reverse(tempData);
                double val = double.Parse(SdkCommon.ByteArrayToHexString(tempData, " ").Replace(" ", "")) / 10;
                if (form1.AutoFlag)
                {
                    // Percentage error against form1.UA, rounded to 4 places. With UA 220 and a
                    // reading of 220.5, (220 - 220.5) / 220 * 100 = -0.2273; a reading below UA
                    // gives a positive error. A UA of 0 yields infinity or NaN.
                    double er = Math.Round((form1.UA - val) / form1.UA * 100, 4);
                    form1.DisplayOutPut($"645读取电压: {val.ToString()}; 设备电压: {form1.UA.ToString()}; 误差率: {er.ToString()}%");
                    // The sum is averaged in AnalysisReadReactivePower after the round count is
                    // reached.
                    form1.AverageUA += er;
                }
                else
                {
                    form1.DisplayOutPut($"645读取电压: {val.ToString()}");
                }
            });
            // ReadVoltageFlag links this reply to the next read. It is cleared before
            // form1.ReadCurrent is called, so a repeated voltage reply does not start a second
            // current read.
            if (form1.ReadVoltageFlag)
            {
                form1.ReadVoltageFlag = false;
                form1.ReadCurrent();
            }
        }
        /// <summary>
        /// 解析读取电流数据
        /// </summary>
        /// <param name="info"></param>
        private void AnalysisReadCurrent(byte[] info)
        {
            byte[] Data = info?.ToArray();
            byte[] tempData = null;
            SdkCommon.Basic_analysis(ref Data, ref tempData, 3, () =>
            {
                Array.Reverse(tempData);
                // Three BCD bytes divided by 1000. Wire bytes 00 50 01 are reversed to 01 50 00,
                // which gives "015000", then 15000 / 1000 = 15.
                double val = double.Parse(SdkCommon.ByteArrayToHexString(tempData, " ").Replace(" ", "")) / 1000;
                if (form1.AutoFlag)
                {
                    // Percentage error against form1.IA, rounded to 4 places. It is added to
                    // AverageIA in the same way as the voltage error.
                    double er = Math.Round((form1.IA - val) / form1.IA * 100, 4);
                    form1.DisplayOutPut($"645读取电流: {val.ToString()}; 设备电流: {form1.IA.ToString()}; 误差率: {er.ToString()}%");
                    form1.AverageIA += er;
                }
                else
                {
                    form1.DisplayOutPut($"645读取电流: {val.ToString()}");
                }
            });
            // Next link of the chain: the flag is cleared first, then form1.ReadActivePower is
            // called.
            if (form1.ReadCurrentFlag)
            {
                form1.ReadCurrentFlag = false;
                form1.ReadActivePower();
            }
        }
        /// <summary>
        /// 解析读取有功功率
        /// </summary>
        /// <param name="info"></param>
        private void AnalysisReadActivePower(byte[] info)
        {
            byte[] Data = info?.ToArray();
            byte[] tempData = null;
            SdkCommon.Basic_analysis(ref Data, ref tempData, 3, () =>
            {
                Array.Reverse(tempData);
                // Three BCD bytes divided by 10, so "012345" becomes 1234.5.
                double val = double.Parse(SdkCommon.ByteArrayToHexString(tempData, " ").Replace(" ", "")) / 10;
                if (form1.AutoFlag)
                {
                    double er = Math.Round((form1.PA - val) / form1.PA * 100, 4);
                    form1.DisplayOutPut($"645读取有功功率: {val.ToString()}; 设备有功功率: {form1.PA.ToString()}; 误差率: {er.ToString()}%");
                    form1.AveragePA += er;
                }
                else
                {
                    form1.DisplayOutPut($"645读取有功功率: {val.ToString()}");
                }
            });
            // Next link of the chain: the flag is cleared first, then form1.ReactivePower is
            // called.
            if (form1.ReadActivePowerFlag)
            {
                form1.ReadActivePowerFlag = false;
                form1.ReactivePower();
            }
        }
        /// <summary>
        /// Decodes the reactive-power reply like the active-power one and closes each round of the
        /// read chain: it either starts another round or evaluates the averages.
        /// </summary>
        private void AnalysisReadReactivePower(byte[] info)
        {
            byte[] Data = info?.ToArray();
            byte[] tempData = null;
            SdkCommon.Basic_analysis(ref Data, ref tempData, 3, () =>
            {
                Array.Reverse(tempData);
                // Three BCD bytes divided by 10, the same scaling as active power.
                double val = double.Parse(SdkCommon.ByteArrayToHexString(tempData, " ").Replace(" ", "")) / 10;
                if (form1.AutoFlag)
                {
                    // Error against form1.QA, which the Calibration10 branch of
                    // AnalysisReadABCPhaseInfo sets from the selected phase.
                    double er = Math.Round((form1.QA - val) / form1.QA * 100, 4);
                    form1.DisplayOutPut($"645读取无功功率: {val.ToString()}; 设备无功功率: {form1.QA.ToString()}; 误差率: {er.ToString()}%");
                    form1.AverageQA += er;
                }
                else
                {
                    form1.DisplayOutPut($"645读取无功功率: {val.ToString()}");
                }
            });
            if (form1.ReactivePowerFlag)
            {
                form1.ReactivePowerFlag = false;
                // At ten or more rounds the averages are evaluated and the calibration is closed;
                // otherwise another round starts. CalibratedIndex is reset to 0 here and not
                // advanced in this class.
                if (form1.CalibratedIndex >= 10)
                {
                    form1.CalibratedIndex = 0;
                    // Averages divide each sum by a fixed 10, so the sums are expected to hold ten
                    // rounds. For example, a sum of -2.5 reports -0.25%.
                    form1.DisplayOutPut($"平均电压误差: {(form1.AverageUA / 10).ToString()}%");
                    form1.DisplayOutPut($"平均电流误差: {(form1.AverageIA / 10).ToString()}%");
                    form1.DisplayOutPut($"平均有功功率误差: {(form1.AveragePA / 10).ToString()}%");
                    form1.DisplayOutPut($"平均无功功率误差: {(form1.AverageQA / 10).ToString()}%");
                    // CloseFlag starts out true, and any average outside ±5% clears it after a
                    // modal error box. Exactly 5 passes; 5.01 fails.
                    form1.CloseFlag = true;
                    if ((form1.AverageUA / 10) > 5 || (form1.AverageUA / 10) < -5)
                    {
                        XtraMessageBox.Show("平均电压误差太大","提示",MessageBoxButtons.OK,MessageBoxIcon.Error);
                        form1.CloseFlag = false;
                    }
                    if ((form1.AverageIA / 10) > 5 || (form1.AverageIA / 10) < -5)
                    {
                        XtraMessageBox.Show("平均电流误差太大", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        form1.CloseFlag = false;
                    }
                    if ((form1.AveragePA / 10) > 5 || (form1.AveragePA / 10) < -5)
                    {
                        XtraMessageBox.Show("平均有功功率误差太大", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        form1.CloseFlag = false;
                    }
                    if ((form1.AverageQA / 10) > 5 || (form1.AverageQA / 10) < -5)
                    {
                        XtraMessageBox.Show("平均无功功率误差太大", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        form1.CloseFlag = false;
                    }
                    // The sums are zeroed before CloseCalibrated, so the next session starts from
                    // zero.
                    form1.AverageUA = 0;
                    form1.AverageIA = 0;
                    form1.AveragePA = 0;
                    form1.AverageQA = 0;
                    form1.CloseCalibrated();
                }
                else
                {
                    // Fewer than ten rounds: form1.StandardCalibrated starts the next round.
                    form1.StandardCalibrated();
                }
            }
        }
        /// <summary>
        /// 解析FFF0读取功率源设置的参数
        /// </summary>
        /// <param name="info"></param>
        private void AnalysisFFF0(byte[] info)
        {
            // Works on a copy of info; a null info stays null.
            byte[] Data = info?.ToArray();
            // Data and tempData are passed by ref to every call below, so the calls depend on this
            // order. The widths 4, 1, 1, 1, 1, 2, 2 and then the 4-byte and 2-byte groups lay out
            // the reply, and resizing or reordering one changes what every later callback sees.
            byte[] tempData = null;
            //设备类型
            SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
            {
            });
            //接线模式
            SdkCommon.Basic_analysis(ref Data, ref tempData, 1, () =>
            {
                // Single-byte fields are shown as unsigned numbers with no scaling.
                form1.DisplayOutPut("接线模式: " + tempData[0].ToString());
            });
            //校准精度
            SdkCommon.Basic_analysis(ref Data, ref tempData, 1, () =>
            {
                form1.DisplayOutPut("校准精度: " + tempData[0].ToString());
            });
            //电流小数位数
            SdkCommon.Basic_analysis(ref Data, ref tempData, 1, () =>
            {
                form1.DisplayOutPut("电流小数位数: " + tempData[0].ToString());
            });
            //电能小数位数
            SdkCommon.Basic_analysis(ref Data, ref tempData, 1, () =>
            {
                form1.DisplayOutPut("电能小数位数: " + tempData[0].ToString());
            });
            //额定电压
            SdkCommon.Basic_analysis(ref Data, ref tempData, 2, () =>
            {
                // BitConverter.ToInt16 reads in host byte order, low byte first on little-endian
                // hosts, so bytes 20 4E give 20000. These fields are binary, unlike the BCD fields
                // decoded for the 0x11 reads.
                form1.DisplayOutPut("额定电压: " + BitConverter.ToInt16(tempData,0).ToString());
            });
            //额定电流
            SdkCommon.Basic_analysis(ref Data, ref tempData, 2, () =>
            {
                form1.DisplayOutPut("额定电流: " + BitConverter.ToInt16(tempData, 0).ToString());
            });
            // Four-byte fields go through ToInt32 in host byte order and are shown unscaled. Sign
            // is kept, so FF FF FF FF shows as -1.
            SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
            {
                form1.DisplayOutPut("脉冲常数: " + BitConverter.ToInt32(tempData, 0).ToString());
            });
            SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
            {
                form1.DisplayOutPut("A相电压: " + BitConverter.ToInt32(tempData, 0).ToString());
            });
            SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
            {
                form1.DisplayOutPut("B相电压: " + BitConverter.ToInt32(tempData, 0).ToString());
            });
            SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
            {
                form1.DisplayOutPut("C相电压: " + BitConverter.ToInt32(tempData, 0).ToString());
            });
            SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
            {
                form1.DisplayOutPut("A相电流: " + BitConverter.ToInt32(tempData, 0).ToString());
            });
            SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
            {
                form1.DisplayOutPut("B相电流: " + BitConverter.ToInt32(tempData, 0).ToString());
            });
            SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
            {
                form1.DisplayOutPut("C相电流: " + BitConverter.ToInt32(tempData, 0).ToString());
            });
            SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
            {
                form1.DisplayOutPut("A相有功功率: " + BitConverter.ToInt32(tempData, 0).ToString());
            });
            SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
            {
                form1.DisplayOutPut("B相有功功率: " + BitConverter.ToInt32(tempData, 0).ToString());
            });
            SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
            {
                form1.DisplayOutPut("C相有功功率: " + BitConverter.ToInt32(tempData, 0).ToString());
            });
            SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
            {
                form1.DisplayOutPut("A相无功功率: " + BitConverter.ToInt32(tempData, 0).ToString());
            });
            SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
            {
                form1.DisplayOutPut("B相无功功率: " + BitConverter.ToInt32(tempData, 0).ToString());
            });
            SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
            {
                form1.DisplayOutPut("C相无功功率: " + BitConverter.ToInt32(tempData, 0).ToString());
            });
            SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
            {
                form1.DisplayOutPut("基本电流对应的采样值: " + BitConverter.ToInt32(tempData, 0).ToString());
            });
            SdkCommon.Basic_analysis(ref Data, ref tempData, 2, () =>
            {
                // Two-byte partition points and phase compensations are signed Int16, so FF FF
                // shows as -1.
                form1.DisplayOutPut("分区点1: " + BitConverter.ToInt16(tempData, 0).ToString());
            });
            SdkCommon.Basic_analysis(ref Data, ref tempData, 2, () =>
            {
                form1.DisplayOutPut("分区点2: " + BitConverter.ToInt16(tempData, 0).ToString());
            });
            SdkCommon.Basic_analysis(ref Data, ref tempData, 2, () =>
            {
                form1.DisplayOutPut("分区点3: " + BitConverter.ToInt16(tempData, 0).ToString());
            });
            SdkCommon.Basic_analysis(ref Data, ref tempData, 2, () =>
            {
                form1.DisplayOutPut("分区点4: " + BitConverter.ToInt16(tempData, 0).ToString());
            });
            SdkCommon.Basic_analysis(ref Data, ref tempData, 2, () =>
            {
                form1.DisplayOutPut("A1相位补偿: " + BitConverter.ToInt16(tempData, 0).ToString());
            });
            SdkCommon.Basic_analysis(ref Data, ref tempData, 2, () =>
            {
                form1.DisplayOutPut("B1相位补偿: " + BitConverter.ToInt16(tempData, 0).ToString());
            });
            SdkCommon.Basic_analysis(ref Data, ref tempData, 2, () =>
            {
                form1.DisplayOutPut("C1相位补偿: " + BitConverter.ToInt16(tempData, 0).ToString());
            });
            SdkCommon.Basic_analysis(ref Data, ref tempData, 2, () =>
            {
                form1.DisplayOutPut("A2相位补偿: " + BitConverter.ToInt16(tempData, 0).ToString());
            });
            SdkCommon.Basic_analysis(ref Data, ref tempData, 2, () =>
            {
                form1.DisplayOutPut("B2相位补偿: " + BitConverter.ToInt16(tempData, 0).ToString());
            });
            SdkCommon.Basic_analysis(ref Data, ref tempData, 2, () =>
            {
                form1.DisplayOutPut("C2相位补偿: " + BitConverter.ToInt16(tempData, 0).ToString());
            });
            SdkCommon.Basic_analysis(ref Data, ref tempData, 2, () =>
            {
                form1.DisplayOutPut("A3相位补偿: " + BitConverter.ToInt16(tempData, 0).ToString());
            });
            SdkCommon.Basic_analysis(ref Data, ref tempData, 2, () =>
            {
                form1.DisplayOutPut("B3相位补偿: " + BitConverter.ToInt16(tempData, 0).ToString());
            });
            SdkCommon.Basic_analysis(ref Data, ref tempData, 2, () =>
            {
                form1.DisplayOutPut("C3相位补偿: " + BitConverter.ToInt16(tempData, 0).ToString());
            });
            SdkCommon.Basic_analysis(ref Data, ref tempData, 2, () =>
            {
                form1.DisplayOutPut("A4相位补偿: " + BitConverter.ToInt16(tempData, 0).ToString());
            });
            SdkCommon.Basic_analysis(ref Data, ref tempData, 2, () =>
            {
                form1.DisplayOutPut("B4相位补偿: " + BitConverter.ToInt16(tempData, 0).ToString());
            });
            SdkCommon.Basic_analysis(ref Data, ref tempData, 2, () =>
            {
                form1.DisplayOutPut("C4相位补偿: " + BitConverter.ToInt16(tempData, 0).ToString());
            });
            SdkCommon.Basic_analysis(ref Data, ref tempData, 2, () =>
            {
                form1.DisplayOutPut("A5相位补偿: " + BitConverter.ToInt16(tempData, 0).ToString());
            });
            SdkCommon.Basic_analysis(ref Data, ref tempData, 2, () =>
            {
                form1.DisplayOutPut("B5相位补偿: " + BitConverter.ToInt16(tempData, 0).ToString());
            });
            SdkCommon.Basic_analysis(ref Data, ref tempData, 2, () =>
            {
                form1.DisplayOutPut("C5相位补偿: " + BitConverter.ToInt16(tempData, 0).ToString());
            });
            SdkCommon.Basic_analysis(ref Data, ref tempData, 2, () =>
            {
                // One two-byte read is split into two separate one-byte values.
                form1.DisplayOutPut("电流互感器二次侧采样电阻: " + tempData[0].ToString());
                form1.DisplayOutPut("电压通道增益倍数: " + tempData[1].ToString());
            });
            SdkCommon.Basic_analysis(ref Data, ref tempData, 2, () =>
            {
                form1.DisplayOutPut("电流互感器变比: " + BitConverter.ToInt16(tempData, 0).ToString());
            });
            SdkCommon.Basic_analysis(ref Data, ref tempData, 2, () =>
            {
                form1.DisplayOutPut("自测三相电流系数,对旧系列表有用: " + BitConverter.ToInt16(tempData, 0).ToString());
            });
            SdkCommon.Basic_analysis(ref Data, ref tempData, 2, () =>
            {
                // Only this last field is converted with SdkCommon.ParseBytesToInt, called with
                // true, instead of BitConverter.
                form1.DisplayOutPut("高频脉冲常数系数,适用于所有表: " + SdkCommon.ParseBytesToInt(tempData,true).ToString());
            });
        }
        /// <summary>
        /// 解析ABC三相电流、电压、功率、相位、频率
        /// </summary>
        /// <param name="info"></param>
        private void AnalysisReadABCPhaseInfo(byte[] info)
        {
            try
            {
                // Control.Invoke runs the whole decode on the form's UI thread and waits for it.
                // The callbacks write text boxes and call form methods that belong to that thread.
                form1.Invoke(new EventHandler((__,_) =>
                {
                    // The per-phase reactive powers are kept outside their callbacks, so the
                    // Calibration10 branch at the end can pick one by phase.
                    double Qa = 0;
                    double Qb = 0;
                    double Qc = 0;
                    byte[] Data = info?.ToArray();
                    byte[] tempData = null;
                    //UC
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
                    {
                        int val = BitConverter.ToInt32(tempData, 0);
                        // Raw Int32 divided by 1e6. For example, 220000000 becomes 220; txtUc
                        // below shows it rounded to 4 decimals.
                        double input = double.Parse(val.ToString()) / 1000000;
                        form1.DisplayOutPut("UC: " + input.ToString());
                        // com_PhaseType indices 3, 2 and 1 select phases C, B and A for the
                        // device-voltage field. Index 0 leaves that field as it was.
                        if (form1.com_PhaseType.SelectedIndex == 3)
                        {
                            form1.txt_DeviceVoltage.Text = input.ToString();
                        }
                        form1.txtUc.Text = Math.Round(input, 4).ToString();
                    });
                    //UC告警码
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 1, () =>
                    {
                    });
                    //UB
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
                    {
                        int val = BitConverter.ToInt32(tempData, 0);
                        double input = double.Parse(val.ToString()) / 1000000;
                        form1.DisplayOutPut("UB: " + input.ToString());
                        if (form1.com_PhaseType.SelectedIndex == 2)
                        {
                            form1.txt_DeviceVoltage.Text = input.ToString();
                        }
                        form1.txtUb.Text = Math.Round(input, 4).ToString();
                    });
                    //UB告警码
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 1, () =>
                    {
                    });
                    //UA
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
                    {
                        int val = BitConverter.ToInt32(tempData, 0);
                        double input = double.Parse(val.ToString()) / 1000000;
                        form1.DisplayOutPut("UA: " + input.ToString());
                        if (form1.com_PhaseType.SelectedIndex == 1)
                        {
                            form1.txt_DeviceVoltage.Text = input.ToString();
                        }
                        form1.txtUa.Text = Math.Round(input, 4).ToString();
                    });
                    //UA告警码
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 1, () =>
                    {
                    });
                    //IC
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
                    {
                        int val = BitConverter.ToInt32(tempData, 0);
                        // Currents use the same 1e6 scaling, so 5000000 becomes 5. The per-phase
                        // boxes round currents to 6 decimals instead of 4.
                        double input = double.Parse(val.ToString()) / 1000000;
                        form1.DisplayOutPut("IC: " + input.ToString());
                        // Index 3 copies phase C into the device-current field, as for voltage.
                        if (form1.com_PhaseType.SelectedIndex == 3)
                        {
                            form1.txt_DeviceCurrent.Text = input.ToString();
                        }
                        form1.txtIc.Text = Math.Round(input, 6).ToString();
                    });
                    //IC告警码
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 1, () =>
                    {
                    });
                    //IB
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
                    {
                        int val = BitConverter.ToInt32(tempData, 0);
                        double input = double.Parse(val.ToString()) / 1000000;
                        form1.DisplayOutPut("IB: " + input.ToString());
                        if (form1.com_PhaseType.SelectedIndex == 2)
                        {
                            form1.txt_DeviceCurrent.Text = input.ToString();
                        }
                        form1.txtIb.Text = Math.Round(input, 6).ToString();
                    });
                    //IB告警码
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 1, () =>
                    {
                    });
                    //IA
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
                    {
                        int val = BitConverter.ToInt32(tempData, 0);
                        double input = double.Parse(val.ToString()) / 1000000;
                        form1.DisplayOutPut("IA: " + input.ToString());
                        if (form1.com_PhaseType.SelectedIndex == 1)
                        {
                            form1.txt_DeviceCurrent.Text = input.ToString();
                        }
                        form1.txtIa.Text = Math.Round(input, 6).ToString();
                    });
                    //IA告警码
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 1, () =>
                    {
                    });
                    //Fre
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
                    {
                        double val = BitConverter.ToInt32(tempData, 0);
                        // Frequency raw value divided by 10000, so 500000 becomes 50.
                        val = val / 10000;
                        form1.DisplayOutPut("Fre: " + val.ToString());
                    });
                    //Fre告警码
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 1, () =>
                    {
                    });
                    //Dat
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 1, () =>
                    {
                        // A single byte, shown without scaling.
                        form1.DisplayOutPut("Dat: " + tempData[0].ToString());
                    });
                    //Dat
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
                    {
                        double val = BitConverter.ToInt32(tempData, 0);
                        val = val / 10000;
                        form1.DisplayOutPut("Dat: " + val.ToString());
                    });
                    //PhiUc告警
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 1, () =>
                    {
                    });
                    //PhiUc
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
                    {
                        double val = BitConverter.ToInt32(tempData, 0);
                        // Phase angles divided by 10000, so 1200000 becomes 120.
                        val = val / 10000;
                        form1.DisplayOutPut("PhiUc: " + val.ToString());
                    });
                    //PhiUb
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
                    {
                        double val = BitConverter.ToInt32(tempData, 0);
                        val = val / 10000;
                        form1.DisplayOutPut("PhiUb: " + val.ToString());
                    });
                    //PhiUa
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
                    {
                        double val = BitConverter.ToInt32(tempData, 0);
                        val = val / 10000;
                        form1.DisplayOutPut("PhiUa: " + val.ToString());
                    });
                    //PhiIc
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
                    {
                        double val = BitConverter.ToInt32(tempData, 0);
                        val = val / 10000;
                        form1.DisplayOutPut("PhiIc: " + val.ToString());
                    });
                    //PhiIb
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
                    {
                        double val = BitConverter.ToInt32(tempData, 0);
                        val = val / 10000;
                        form1.DisplayOutPut("PhiIb: " + val.ToString());
                    });
                    //PhiIa
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
                    {
                        double val = BitConverter.ToInt32(tempData, 0);
                        val = val / 10000;
                        form1.DisplayOutPut("PhiIa: " + val.ToString());
                    });
                    //AbsPhiC告警
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 1, () =>
                    {
                    });
                    //AbsPhiC
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
                    {
                        double val = BitConverter.ToInt32(tempData, 0);
                        val = val / 10000;
                        form1.DisplayOutPut("PhiC: " + val.ToString());
                    });
                    //AbsPhiB
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
                    {
                        double val = BitConverter.ToInt32(tempData, 0);
                        val = val / 10000;
                        form1.DisplayOutPut("PhiB: " + val.ToString());
                    });
                    //AbsPhiA
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
                    {
                        double val = BitConverter.ToInt32(tempData, 0);
                        val = val / 10000;
                        form1.DisplayOutPut("PhiA: " + val.ToString());
                    });
                    //CosC
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
                    {
                        double val = BitConverter.ToInt32(tempData, 0);
                        val = val / 10000;
                        // The three per-phase power factors and the total are all labeled "Cos" in
                        // the output, so they can be told apart only by their order.
                        form1.DisplayOutPut("Cos: " + val.ToString());
                    });
                    //CosB
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
                    {
                        double val = BitConverter.ToInt32(tempData, 0);
                        val = val / 10000;
                        form1.DisplayOutPut("Cos: " + val.ToString());
                    });
                    //CosA
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
                    {
                        double val = BitConverter.ToInt32(tempData, 0);
                        val = val / 10000;
                        form1.DisplayOutPut("Cos: " + val.ToString());
                    });
                    //Cos
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
                    {
                        double val = BitConverter.ToInt32(tempData, 0);
                        val = val / 10000;
                        form1.DisplayOutPut("Cos: " + val.ToString());
                    });
                    //Sin
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
                    {
                        double val = BitConverter.ToInt32(tempData, 0);
                        val = val / 10000;
                        form1.DisplayOutPut("Sin: " + val.ToString());
                    });
                    //PC告警
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 1, () =>
                    {
                    });
                    //PC
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
                    {
                        double val = BitConverter.ToInt32(tempData, 0);
                        // Active powers divided by 100000, so 110000000 becomes 1100; the boxes
                        // show 4 decimals.
                        val = val / 100000;
                        form1.DisplayOutPut("Pc: " + val.ToString());
                        // Index 3 copies phase C into the device-power field, matching the voltage
                        // and current fields.
                        if (form1.com_PhaseType.SelectedIndex == 3)
                        {
                            form1.txt_DevicePower.Text = Math.Round(val, 4).ToString();
                        }
                        form1.txtPcPower.Text = Math.Round(val, 4).ToString();
                    });
                    //PB告警
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 1, () =>
                    {
                    });
                    //PB
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
                    {
                        double val = BitConverter.ToInt32(tempData, 0);
                        val = val / 100000;
                        form1.DisplayOutPut("Pb: " + val.ToString());
                        if (form1.com_PhaseType.SelectedIndex == 2)
                        {
                            form1.txt_DevicePower.Text = Math.Round(val, 4).ToString();
                        }
                        form1.txtPbPower.Text = Math.Round(val, 4).ToString();
                    });
                    //PA告警
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 1, () =>
                    {
                    });
                    //PA
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
                    {
                        double val = BitConverter.ToInt32(tempData, 0);
                        val = val / 100000;
                        form1.DisplayOutPut("Pa: " + val.ToString());
                        if (form1.com_PhaseType.SelectedIndex == 1)
                        {
                            form1.txt_DevicePower.Text = Math.Round(val, 4).ToString();
                        }
                        form1.txtPaPower.Text = Math.Round(val, 4).ToString();
                    });
                    //P告警
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 1, () =>
                    {
                    });
                    //P
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
                    {
                        double val = BitConverter.ToInt32(tempData, 0);
                        val = val / 100000;
                        form1.DisplayOutPut("P: " + val.ToString());
                    });
                    //QC告警
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 1, () =>
                    {
                    });
                    //QC
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
                    {
                        // Assigns the captured Qc instead of a callback local, so the value is
                        // still available after this callback returns.
                        Qc = BitConverter.ToInt32(tempData, 0);
                        Qc = Qc / 100000;
                        form1.DisplayOutPut("Qc: " + Qc.ToString());
                        form1.txtQcPower.Text = Math.Round(Qc, 4).ToString();
                    });
                    //QB告警
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 1, () =>
                    {
                    });
                    //QB
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
                    {
                        // Captured in Qb for the same reason as Qc.
                        Qb = BitConverter.ToInt32(tempData, 0);
                        Qb = Qb / 100000;
                        form1.DisplayOutPut("Qb: " + Qb.ToString());
                        form1.txtQbPower.Text = Math.Round(Qb, 4).ToString();
                    });
                    //QA告警
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 1, () =>
                    {
                    });
                    //QA
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
                    {
                        // Captured in Qa for the same reason as Qc.
                        Qa = BitConverter.ToInt32(tempData, 0);
                        Qa = Qa / 100000;
                        form1.DisplayOutPut("Qa: " + Qa.ToString());
                        form1.txtQaPower.Text = Math.Round(Qa, 4).ToString();
                    });
                    //Q告警
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 1, () =>
                    {
                    });
                    //Q
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
                    {
                        double val = BitConverter.ToInt32(tempData, 0);
                        val = val / 100000;
                        form1.DisplayOutPut("Q: " + val.ToString());
                    });
                    //Sc
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 2, () =>
                    {
                    });
                    //Sc
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
                    {
                        // Apparent powers use the same 100000 scaling as active and reactive
                        // power.
                        double val = BitConverter.ToInt32(tempData, 0);
                        val = val / 100000;
                        form1.DisplayOutPut("Sc: " + val.ToString());
                    });
                    //SC告警
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 1, () =>
                    {
                    });
                    //Sb
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
                    {
                        double val = BitConverter.ToInt32(tempData, 0);
                        val = val / 100000;
                        form1.DisplayOutPut("Sb: " + val.ToString());
                    });
                    //SB告警
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 1, () =>
                    {
                    });
                    //Sa
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
                    {
                        double val = BitConverter.ToInt32(tempData, 0);
                        val = val / 100000;
                        form1.DisplayOutPut("Sa: " + val.ToString());
                    });
                    //SA告警
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 1, () =>
                    {
                    });
                    //S
                    SdkCommon.Basic_analysis(ref Data, ref tempData, 4, () =>
                    {
                        double val = BitConverter.ToInt32(tempData, 0);
                        val = val / 100000;
                        form1.DisplayOutPut("S: " + val.ToString());
                    });

                    // Only the first set step flag runs, and it is cleared before its step is
                    // called, so each frame advances at most one step. Any later flags wait for
                    // later frames.
                    if (form1.Calibration1Flag)
                    {
                        form1.Calibration1Flag = false;
                        form1.Calibration1();
                    }
                    else if (form1.Calibration2Flag)
                    {
                        form1.Calibration2Flag = false;
                        form1.Calibration2();
                    }
                    else if (form1.Calibration3Flag)
                    {
                        form1.Calibration3Flag = false;
                        form1.Calibration3();
                    }
                    else if (form1.Calibration4Flag)
                    {
                        form1.Calibration4Flag = false;
                        form1.Calibration4();
                    }
                    else if (form1.Calibration5Flag)
                    {
                        form1.Calibration5Flag = false;
                        form1.Calibration5();
                    }
                    else if (form1.Calibration6Flag)
                    {
                        form1.Calibration6Flag = false;
                        form1.Calibration6();
                    }
                    else if (form1.Calibration7Flag)
                    {
                        form1.Calibration7Flag = false;
                        form1.Calibration7();
                    }
                    else if (form1.Calibration10Flag)
                    {
                        // double.Parse reads the device text boxes that the callbacks above fill
                        // for the selected phase. With phase index 0 they keep their earlier text,
                        // and the switch below leaves QA unchanged.
                        form1.UA = double.Parse(form1.txt_DeviceVoltage.Text);
                        form1.IA = double.Parse(form1.txt_DeviceCurrent.Text);
                        form1.PA = double.Parse(form1.txt_DevicePower.Text);
                        switch (form1.com_PhaseType.SelectedIndex)
                        {
                            case 1:
                                form1.QA = Qa;
                                break;
                            case 2:
                                form1.QA = Qb;
                                break;
                            case 3:
                                form1.QA = Qc;
                                break;
                        }
                        // The flag is cleared, then form1.ReadVoltage is called. The decoders
                        // above then pass through ReadCurrent, ReadActivePower and ReactivePower
                        // whenever their step flags are set.
                        form1.Calibration10Flag = false;
                        form1.ReadVoltage();
                    }
                    else if (form1.shengyuanFlag)
                    {
                        form1.shengyuanFlag = false;
                        // The modal box is shown on the UI thread, so the calling thread stays
                        // blocked in Invoke until the box is closed.
                        XtraMessageBox.Show("源稳定,可以校准");
                    }
                }));
            }
            catch (Exception ex)
            {
                // Failures raised while this decode runs are logged and shown here, so the calling
                // code keeps running.
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                form1.DoDisplayToRichBox("TCP解析ABC三相电流、电压、功率、相位、频率数据域异常: " + ex.Message.ToString());
            }
        }
        #endregion
    }
}
