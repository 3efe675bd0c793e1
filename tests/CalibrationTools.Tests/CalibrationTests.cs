/*
 * Each test clicks one step button on the shared form and plays the power source over TCP: it
 * checks the length of every frame the form sends (72 bytes, then 9), answers with Ack or a built
 * standard reading, feeds meter replies where needed, and then looks for the expected frame or
 * verdict in rtb_Output.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace CalibrationTools.Tests
{
    /// <summary>
    /// 校准流程: 调源、应答、读标准表，再发表计命令
    /// </summary>
    [Collection("Form1")]
    public class CalibrationTests : FormTestBase
    {
        public CalibrationTests(FormFixture fixture) : base(fixture)
        {
        }

        static byte[] PhaseAReply(double u, double i, double p, double q)
        {
            return StandardReply(new[] { u, 0, 0 }, new[] { i, 0, 0 }, new[] { p, 0, 0 }, new[] { q, 0, 0 });
        }

        [Fact]
        public void CalibrationStepSendsItsMeterFrameWithTheStandardReading()
        {
            using (SourcePeer peer = new SourcePeer(this))
            {
                int mark = OutputLength();
                Click("btn_Calibration1");
                Assert.Equal(72, peer.ReadFrame().Length);
                peer.Send(Ack);
                Assert.Equal(9, peer.ReadFrame().Length);
                peer.Send(PhaseAReply(220.5, 5.5, 1212.75, 0));
                // Values are the reading ×10^4: 220.5 V gives 2205000 and 5.5 A gives 55000.
                WaitForOutput(mark, "通道功率增益测试: " + Hex(MeterFrame(Broadcast, 0x14, Operation(0x02, 2205000, 55000))));
                Assert.False(Form.Calibration1Flag);
            }
        }

        [Fact]
        public void AngleDifferenceSendsTheReverseCalculationWithTheBoxValues()
        {
            using (SourcePeer peer = new SourcePeer(this))
            {
                int mark = OutputLength();
                SetText("txt_MeterConst", "6400");
                SetText("txt_BasicCurrent", "1.5");
                Click("btn_Calibration9");
                Assert.Equal(72, peer.ReadFrame().Length);
                peer.Send(Ack);
                // No reading is requested here; the frame comes from the boxes, 1.5 A as 15000 and
                // 6400 unchanged.
                WaitForOutput(mark, "逆向计算采样电压值: " + Hex(MeterFrame(Broadcast, 0x14, Operation(0xff, 15000, 6400))));
                // The form is shared by the whole collection, so the boxes are set back to 1200
                // and 5.
                SetText("txt_MeterConst", "1200");
                SetText("txt_BasicCurrent", "5");
            }
        }

        /// <summary>
        /// With 1.06 every reading runs 6% high, e.g. 2200 × 1.06 = 2332, or 233.2 V against 220 V,
        /// which must average to -6% and fail.
        /// </summary>
        [Theory]
        [InlineData(1.00, "0", "误差校验合格")]
        [InlineData(1.06, "-6", "误差校验不合格")]
        public void ErrorCheckAveragesTenRoundsAndClosesCalibrationOnlyWithinFivePercent(double factor, string voltageError, string verdict)
        {
            int mark = OutputLength();
            using (SourcePeer peer = new SourcePeer(this))
            {
                Click("btn_StandardCalibrated");
                for (int round = 1; round <= 10; round++)
                {
                    Assert.Equal(72, peer.ReadFrame().Length);
                    peer.Send(Ack);
                    Assert.Equal(9, peer.ReadFrame().Length);
                    // 550 W and 952.6 var are 220 V × 5 A × cos 60° and × sin 60°.
                    peer.Send(PhaseAReply(220, 5, 550, 952.6));
                    WaitFor(() => Regex.Matches(OutputSince(mark), "读取电压: 68").Count == round);
                    byte[][] replies =
                    {
                        MeterFrame(Broadcast, 0x91, new byte[] { 0x00, 0x01, 0x01, 0x02 }.Concat(Bcd(2200 * factor, 2)).ToArray()),
                        MeterFrame(Broadcast, 0x91, new byte[] { 0x00, 0x01, 0x02, 0x02 }.Concat(Bcd(5000 * factor, 3)).ToArray()),
                        MeterFrame(Broadcast, 0x91, new byte[] { 0x00, 0x01, 0x03, 0x02 }.Concat(Bcd(5500 * factor, 3)).ToArray()),
                        MeterFrame(Broadcast, 0x91, new byte[] { 0x00, 0x01, 0x04, 0x02 }.Concat(Bcd(9526 * factor, 3)).ToArray()),
                    };
                    // Invoke hands over the first three replies and waits; BeginInvoke posts the
                    // fourth and returns, so the loop goes back to ReadFrame while the UI thread
                    // handles it.
                    Ui(() => replies.Take(3).ToList().ForEach(Form.ReceiveMeterFrame));
                    Form.BeginInvoke(new Action(() => Form.ReceiveMeterFrame(replies[3])));
                }
                // The count test is always true, so each poll also closes any open dialog before
                // looking for the verdict.
                WaitFor(() => CloseMessageBoxes() >= 0 && OutputSince(mark).Contains(verdict));
            }
            string output = OutputSince(mark);
            Assert.Contains("平均电压误差: " + voltageError + "%", output);
            // The 0x09 operation frame must be logged exactly when the check passes.
            Assert.Equal(verdict == "误差校验合格", output.Contains(Hex(MeterFrame(Broadcast, 0x14, Operation(0x09)))));
            Assert.False(Form.AutoFlag);
        }
    }
}
