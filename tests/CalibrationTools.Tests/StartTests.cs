/*
 * Checks that text written to the output box is also written to the local log, and that a caught
 * parse error reaches the error log under Logs in the base directory.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace CalibrationTools.Tests
{
    [Collection("Form1")]
    public class StartTests : FormTestBase
    {
        public StartTests(FormFixture fixture) : base(fixture)
        {
        }

        static string LogText(string folder)
        {
            // LogText joins all files in one Logs subfolder, opened with FileShare.ReadWrite so
            // files the logger still holds open can be read.
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs", folder);
            return string.Concat(Directory.GetFiles(path).Select(file =>
            {
                using (FileStream stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    return new StreamReader(stream).ReadToEnd();
                }
            }));
        }

        [Fact]
        public void OutputGoesToTheBoxAndTheLocalLogAndCaughtErrorsToTheErrorLog()
        {
            string line = "输出测试 " + Guid.NewGuid();
            Ui(() => Form.DisplayOutPut(line));
            Assert.Contains(line, Text("rtb_Output"));
            // The log is written asynchronously, so the test polls until the line appears.
            WaitFor(() => LogText("本机日志").Contains(line));

            // Non-numeric voltage text makes the set-source click throw a FormatException, which
            // must end up in "异常日志".
            SetText("txt_Voltage", "二百二十");
            Click("btn_Shengyuan");
            // Puts back the voltage and flag that the failed click left behind.
            SetText("txt_Voltage", "220");
            Form.shengyuanFlag = false;
            WaitFor(() => LogText("异常日志").Contains("FormatException"));
        }
    }
}
