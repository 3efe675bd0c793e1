/*
 * Runs the power-source commands over TCP against a SourcePeer, which plays the other end, and
 * compares the bytes it reads with the frames each button should send. Frames start with 0x81,
 * carry their total length in byte 3, and end with an XOR byte that WithXor rebuilds. The form is
 * shared by every class in the collection, so tests put back the text boxes, selections and flags
 * they change.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CalibrationTools.Tests
{
    /// <summary>
    /// 功率源(TCP): 连接、命令按钮、读标准表、单表检测
    /// </summary>
    [Collection("Form1")]
    public class SourceTests : FormTestBase
    {
        public SourceTests(FormFixture fixture) : base(fixture)
        {
        }

        /// <summary>
        /// Appends the XOR of every byte except the first; for 81 01 00 06 a1, that is 01 ^ 00 ^ 06
        /// ^ a1 = a6.
        /// </summary>
        static byte[] WithXor(params byte[] frame)
        {
            return frame.Concat(new[] { frame.Skip(1).Aggregate((byte)0, (a, b) => (byte)(a ^ b)) }).ToArray();
        }

        [Fact]
        public void ConnectShowsTheResultAndEveryFrameThePeerSends()
        {
            int mark = OutputLength();
            using (SourcePeer peer = new SourcePeer(this))
            {
                // Creating the peer is enough to get "连接成功" into the output, and each frame it
                // sends is echoed in hex.
                WaitForOutput(mark, "连接成功");
                peer.Send(new byte[] { 0x81, 0x00, 0x01, 0x07, 0x50, 0x12, 0x44 });
                WaitForOutput(mark, "客户端收到: 81 00 01 07 50 12 44");
            }

            // Port 1 has nothing listening, so connecting must report "连接失败".
            SetText("txt_Port", "1");
            Click("btn_Connect");
            WaitForOutput(mark, "连接失败");
        }

        [Fact]
        public void SourceCommandButtonsPutTheirFramesOnTheWire()
        {
            using (SourcePeer peer = new SourcePeer(this))
            {
                SetText("txt_Voltage", "220");
                SetText("txt_Current", "1.5");
                SetText("txt_Angle", "-30");
                SetText("txt_Frequency", "50");
                Click("btn_Shengyuan");
                byte[] setPower = peer.ReadFrame();
                // The set-source click leaves shengyuanFlag set, and it is cleared by hand so
                // later tests start from false.
                Form.shengyuanFlag = false;
                // 72 bytes, matching the 0x48 length in byte 3.
                Assert.Equal(72, setPower.Length);
                Assert.Equal(setPower, WithXor(setPower.Take(71).ToArray()));
                Assert.Equal("81 01 00 48 A3 05 46 3F ", Hex(setPower.Take(8).ToArray()));
                int[] phases = Enumerable.Range(0, 6).Select(k => BitConverter.ToInt32(setPower, 8 + 4 * k)).ToArray();
                // Angles are scaled by 10000. The voltage angles are 120, 240 and 0 degrees; the
                // current angles are those plus -30, so 0 - 30 wraps to 330 (3300000).
                Assert.Equal(new[] { 1200000, 2400000, 0, 900000, 2100000, 3300000 }, phases);
                Assert.Equal(0xff, setPower[32]);
                for (int k = 0; k < 3; k++)
                {
                    // Each phase amplitude is an int32 scaled by 10000 followed by one byte: 220 V
                    // becomes 2200000 with 0xfc, and 1.5 A becomes 1500000 with 0xfa.
                    Assert.Equal(2200000, BitConverter.ToInt32(setPower, 33 + 5 * k));
                    Assert.Equal(0xfc, setPower[37 + 5 * k]);
                    Assert.Equal(1500000, BitConverter.ToInt32(setPower, 48 + 5 * k));
                    Assert.Equal(0xfa, setPower[52 + 5 * k]);
                }
                // The frequency of 50 is 500000 at offset 63.
                Assert.Equal(500000, BitConverter.ToInt32(setPower, 63));

                // chk_Range is unchecked only for the StartPower frame and is checked again right
                // after.
                Ui(() => ((CheckBox)Find("chk_Range")).Checked = false);
                Click("btn_StartPower");
                Ui(() => ((CheckBox)Find("chk_Range")).Checked = true);
                Assert.Equal(WithXor(0x81, 0x01, 0x00, 0x0d, 0xa3, 0x05, 0x44, 0x80, 0x01, 0x03, 0x00, 0x01), peer.ReadFrame());

                Click("btn_AmplitudeUpdate");
                byte[] amplitude = peer.ReadFrame();
                Assert.Equal(41, amplitude.Length);
                // The same amplitudes are sent little-endian: C0 91 21 00 is 2200000 and 60 E3 16
                // 00 is 1500000.
                Assert.Equal("A3 05 44 3F C0 91 21 00 FC ", Hex(amplitude.Skip(4).Take(9).ToArray()));
                Assert.Equal("60 E3 16 00 FA 02 3F ", Hex(amplitude.Skip(33).Take(7).ToArray()));

                Click("btn_RateUpdate");
                Assert.Equal(WithXor(0x81, 0x01, 0x00, 0x0e, 0xa3, 0x05, 0x04, 0xc0, 0x20, 0xa1, 0x07, 0x00, 0xfc), peer.ReadFrame());

                // Wiring index 3 is sent unchanged as the frame's last data byte.
                Ui(() => ((ComboBox)Find("com_WiringType")).SelectedIndex = 3);
                Click("btn_SetWiring");
                Assert.Equal(WithXor(0x81, 0x01, 0x00, 0x0a, 0xa3, 0x00, 0x01, 0x20, 0x03), peer.ReadFrame());

                // Current level 2 appears as the three trailing 02 bytes.
                SetText("txt_CurrentLevel", "2");
                Click("btn_CurrentLevel");
                Assert.Equal(WithXor(0x81, 0x01, 0x00, 0x0c, 0xa3, 0x02, 0x02, 0x38, 0x02, 0x02, 0x02), peer.ReadFrame());
            }
            // Puts the current and angle back to 5 and 60 for the tests that follow on the same
            // form.
            SetText("txt_Current", "5");
            SetText("txt_Angle", "60");
        }

        [Fact]
        public void StandardReplyFillsThePhaseBoxesAndTheChosenPhasesDeviceBoxes()
        {
            using (SourcePeer peer = new SourcePeer(this))
            {
                // Phase type index 2 makes the device boxes take the second value of each
                // quantity, as checked at the end.
                Ui(() => Form.com_PhaseType.SelectedIndex = 2);
                Click("btn_ReadStandard");
                Assert.Equal(WithXor(0x81, 0x01, 0x00, 0x09, 0xa0, 0x02, 0x7f, 0xff), peer.ReadFrame());
                peer.Send(StandardReply(new[] { 220.1, 220.2, 220.3 }, new[] { 5.1, 5.2, 5.3 }, new[] { 561.3, 572.5, 583.8 }, new[] { 10.1, 10.2, 10.3 }));
                // The test waits on txtQcPower because it is the last box to be filled.
                WaitFor(() => Text("txtQcPower") != "");
                // Restores phase type index 1 for the other tests.
                Ui(() => Form.com_PhaseType.SelectedIndex = 1);
            }
            string[] boxes = { "txtUa", "txtUb", "txtUc", "txtIa", "txtIb", "txtIc", "txtPaPower", "txtPbPower", "txtPcPower", "txtQaPower", "txtQbPower", "txtQcPower" };
            Assert.Equal(new[] { "220.1", "220.2", "220.3", "5.1", "5.2", "5.3", "561.3", "572.5", "583.8", "10.1", "10.2", "10.3" }, boxes.Select(Text).ToArray());
            Assert.Equal(new[] { "220.2", "5.2", "572.5" }, new[] { "txt_DeviceVoltage", "txt_DeviceCurrent", "txt_DevicePower" }.Select(Text).ToArray());
        }

        [Fact]
        public void SingleMeterCheckRunsTheAcknowledgementChainToTheStableSource()
        {
            using (SourcePeer peer = new SourcePeer(this))
            {
                int mark = OutputLength();
                Click("btn_Measurement");
                // Each command in the chain is sent only after the previous one is acknowledged,
                // so the frames must arrive in this order.
                Assert.Equal(WithXor(0x81, 0x01, 0x00, 0x06, 0xa1), peer.ReadFrame());
                peer.Send(Ack);
                Assert.Equal(WithXor(0x81, 0x01, 0x00, 0x0a, 0xa3, 0x00, 0x01, 0x20, 0x00), peer.ReadFrame());
                peer.Send(Ack);
                Assert.Equal(WithXor(0x81, 0x01, 0x00, 0x0a, 0xa3, 0x00, 0x10, 0x80, 0x01), peer.ReadFrame());
                peer.Send(Ack);
                Assert.Equal(WithXor(0x81, 0x01, 0x00, 0x0a, 0xa3, 0x00, 0x20, 0x80, 0x00), peer.ReadFrame());
                peer.Send(Ack);
                Assert.Equal("81 01 00 48 A3 05 46 3F ", Hex(peer.ReadFrame().Take(8).ToArray()));
                peer.Send(Ack);
                Assert.Equal(WithXor(0x81, 0x01, 0x00, 0x09, 0xa0, 0x02, 0x7f, 0xff), peer.ReadFrame());
                // After the standard-meter read is sent, the form reports "等待源稳定" until a standard
                // reply arrives.
                Assert.Contains("等待源稳定", OutputSince(mark));
                peer.Send(StandardReply(new[] { 220.0, 220, 220 }, new[] { 5.0, 5, 5 }, new[] { 550.0, 550, 550 }, new[] { 952.6, 952.6, 952.6 }));
                // The check finishes by showing a message box, which has to be closed before the
                // peer is disposed.
                WaitFor(() => CloseMessageBoxes() > 0);
            }
            // The completed check leaves shengyuanFlag cleared.
            Assert.False(Form.shengyuanFlag);
        }
    }
}
