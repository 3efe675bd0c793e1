/*
 * Drives the meter side of the shared form through its buttons and its ReceiveMeterFrame entry
 * point, and checks the frames and values written to the output box. Each test records the output
 * length first and asserts only on text written after that mark, because every test class in the
 * "Form1" collection shares one form instance. The replies are built with the base class's
 * MeterFrame and Bcd helpers and fed in on the UI thread.
 */
using System;
using System.Linq;
using Xunit;

namespace CalibrationTools.Tests
{
    /// <summary>
    /// 被校表(串口): 发送、接收解析、设置命令、读数、FFF0 参数块
    /// </summary>
    [Collection("Form1")]
    public class MeterTests : FormTestBase
    {
        public MeterTests(FormFixture fixture) : base(fixture)
        {
        }

        /// <summary>
        /// Builds a read reply with control code 0x91, a four-byte id carrying the item number, and
        /// the value as BCD of the given byte length.
        /// </summary>
        static byte[] ReadReply(byte item, double value, int length)
        {
            return MeterFrame(Broadcast, 0x91, new byte[] { 0x00, 0x01, item, 0x02 }.Concat(Bcd(value, length)).ToArray());
        }

        [Fact]
        public void ClosedOrMissingPortIsShownAndReplyFramesAreParsed()
        {
            int mark = OutputLength();
            // A port that cannot be opened must log "串口异常" and leave the button caption at "打开串口",
            // so the port is still closed for the steps that follow.
            SetText("txt_PortName", "/dev/不存在的串口");
            Click("btn_OpenPort");
            WaitForOutput(mark, "串口异常");
            Assert.Equal("打开串口", Text("btn_OpenPort"));

            // With the port closed, the request frame is still logged before "串口未打开" is reported.
            Click("btn_ReadVoltage");
            Assert.Contains("读取电压: " + Hex(MeterFrame(Broadcast, 0x11, 0x00, 0x01, 0x01, 0x02)), OutputSince(mark));
            Assert.Contains("串口未打开", OutputSince(mark));
            // The two leading 0xfe bytes must be skipped, and the BCD 2345 in two bytes is shown
            // as 234.5, one decimal place.
            Ui(() => Form.ReceiveMeterFrame(new byte[] { 0xfe, 0xfe }.Concat(ReadReply(0x01, 2345, 2)).ToArray()));
            Assert.Contains("645读取电压: 234.5", OutputSince(mark));

            byte[] corrupted = ReadReply(0x01, 1111, 2);
            // Changing the byte before the last one must make the parser drop the frame, so 111.1
            // never appears.
            corrupted[corrupted.Length - 2]++;
            Ui(() => Form.ReceiveMeterFrame(corrupted));
            Assert.DoesNotContain("645读取电压: 111.1", OutputSince(mark));
        }

        [Fact]
        public void MeterSetupButtonsSendTheirFrames()
        {
            int mark = OutputLength();
            SetText("txt_NodeAddress", "123456789012");
            Click("btn_SetNodeAddress");
            Click("btn_Clear");
            Click("btn_OpenCalibrated");
            Click("btn_CloseCalibrated");
            SetText("txt_MeterConst", "1200");
            SetText("txt_BasicCurrent", "5");
            Click("btn_ParaSet");
            // Expected address bytes for "123456789012": the digit pairs 12 34 56 78 90 12 in
            // reverse order.
            byte[] address = { 0x12, 0x90, 0x78, 0x56, 0x34, 0x12 };
            string output = OutputSince(mark);
            Assert.Contains(Hex(MeterFrame(address, 0x93, address)), output);
            // Clear sends control code 0x1a with eight zero bytes.
            Assert.Contains(Hex(MeterFrame(Broadcast, 0x1a, new byte[8])), output);
            Assert.Contains(Hex(MeterFrame(Broadcast, 0x14, Operation(0x00))), output);
            Assert.Contains(Hex(MeterFrame(Broadcast, 0x14, Operation(0x09))), output);
            // A basic current of 5 goes out as 50000 (five times 10000), and the meter constant
            // 1200 goes out unchanged.
            Assert.Contains("参数设置: " + Hex(MeterFrame(Broadcast, 0x14, Operation(0x01, 50000, 1200))), output);
        }

        [Fact]
        public void MeterReadButtonsSendTheirIdsAndRepliesShowTheValues()
        {
            var reads = new[]
            {
                new { Button = "btn_ReadVoltage", Item = (byte)0x01, Value = 2200.0, Length = 2, Shown = "645读取电压: 220" },
                new { Button = "btn_ReadCurrent", Item = (byte)0x02, Value = 5000.0, Length = 3, Shown = "645读取电流: 5" },
                new { Button = "btn_ReadActivePower", Item = (byte)0x03, Value = 5500.0, Length = 3, Shown = "645读取有功功率: 550" },
                new { Button = "btn_ReactivePower", Item = (byte)0x04, Value = 9526.0, Length = 3, Shown = "645读取无功功率: 952.6" },
            };
            foreach (var read in reads)
            {
                int mark = OutputLength();
                Click(read.Button);
                Assert.Contains(Hex(MeterFrame(Broadcast, 0x11, 0x00, 0x01, read.Item, 0x02)), OutputSince(mark));
                Ui(() => Form.ReceiveMeterFrame(ReadReply(read.Item, read.Value, read.Length)));
                // The newline at the end of the expected text stops a longer value such as 2201
                // from passing as 220.
                Assert.Contains(read.Shown + Environment.NewLine, OutputSince(mark));
            }
        }

        [Fact]
        public void ParameterReadAfterAMeterReadParsesTheTwoByteIdAndShowsTheDump()
        {
            int mark = OutputLength();
            Click("btn_ReadCurrent");
            // A meter read leaves Flag set, and the parameter read below depends on that to parse
            // the two-byte FFF0 id.
            Assert.True(Form.Flag);
            SetText("txt_HexData", "");
            Click("btn_ReadAVoltage");
            // With empty hex data, the read sends control code 0x04, then f0 ff, then four zero
            // bytes.
            Assert.Contains("校表: " + Hex(MeterFrame(Broadcast, 0x04, 0xf0, 0xff, 0, 0, 0, 0)), OutputSince(mark));
            byte[] block = new byte[114];
            // The block's fields are little-endian int32s: the pulse constant at offset 12 and the
            // A-phase voltage at offset 16.
            BitConverter.GetBytes(1200).CopyTo(block, 12);
            BitConverter.GetBytes(2205000).CopyTo(block, 16);
            // Bytes 112 and 113 are read high byte first: 0x01 * 256 + 0x02 = 258.
            block[112] = 0x01;
            block[113] = 0x02;
            Ui(() => Form.ReceiveMeterFrame(MeterFrame(Broadcast, 0x84, new byte[] { 0xf0, 0xff }.Concat(block).ToArray())));
            string output = OutputSince(mark);
            Assert.Contains("脉冲常数: 1200", output);
            Assert.Contains("A相电压: 2205000", output);
            Assert.Contains("高频脉冲常数系数,适用于所有表: 258", output);

            Form.Flag = true;
            SetText("txt_HexData", "0102");
            Click("btn_Test");
            // The Test button with hex data "0102" clears Flag.
            Assert.False(Form.Flag);
            Click("btn_Test1");
            output = OutputSince(mark);
            // The hex data 01 02 is appended after the four zero bytes of the read frame.
            Assert.Contains(Hex(MeterFrame(Broadcast, 0x04, 0xf0, 0xff, 0, 0, 0, 0, 0x01, 0x02)), output);
            Assert.Contains(Hex(MeterFrame(Broadcast, 0x04, 0x97, 0xc0, 0, 0, 0, 0, 0)), output);
        }
    }
}
