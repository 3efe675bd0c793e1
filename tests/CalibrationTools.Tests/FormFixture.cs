/*
 * FormFixture starts the main form once on its own STA thread, the Form1 collection gives that one
 * instance to every test class in it, FormTestBase runs each control access on the UI thread and
 * polls rtb_Output from a mark, and SourcePeer is the TCP power source the form connects to. The
 * static builders make the exact meter frames, write operations, BCD values and standard replies
 * that tests send or expect to see logged.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace CalibrationTools.Tests
{
    /// <summary>
    /// 像 Program 一样启动主窗体: GetFormMainInstance()，在 STA 线程上 Application.Run。
    /// </summary>
    public class FormFixture
    {
        public Form1 Form;

        public FormFixture()
        {
            ManualResetEvent shown = new ManualResetEvent(false);
            Thread ui = new Thread(() =>
            {
                Form = Form1.GetFormMainInstance();
                Form.Shown += (s, e) => shown.Set();
                Application.Run(Form);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            // If the form isn't shown within 30 s, the fixture fails and with it every test in the
            // collection.
            Assert.True(shown.WaitOne(30000), "主窗体未显示");
        }
    }

    /// <summary>
    /// xUnit makes one FormFixture for all classes in this collection and runs them one at a time,
    /// so state left on the form carries over to later tests.
    /// </summary>
    [CollectionDefinition("Form1")]
    public class FormCollection : ICollectionFixture<FormFixture>
    {
    }

    /// <summary>
    /// 在界面线程上操作主窗体的控件
    /// </summary>
    public abstract class FormTestBase
    {
        protected readonly Form1 Form;

        protected FormTestBase(FormFixture fixture)
        {
            Form = fixture.Form;
        }

        protected T Ui<T>(Func<T> func)
        {
            // Invoke blocks until the delegate finishes on the UI thread, then returns its result.
            return (T)Form.Invoke(func);
        }

        protected void Ui(Action action)
        {
            Form.Invoke(action);
        }

        protected Control Find(string name)
        {
            // Searches nested controls too; Single throws if the name is missing or repeated.
            return Form.Controls.Find(name, true).Single();
        }

        internal void Click(string name)
        {
            Ui(() => ((Button)Find(name)).PerformClick());
        }

        internal void SetText(string name, string text)
        {
            Ui(() => Find(name).Text = text);
        }

        protected string Text(string name)
        {
            return Ui(() => Find(name).Text);
        }

        protected int OutputLength()
        {
            return Text("rtb_Output").Length;
        }

        protected string OutputSince(int mark)
        {
            // The mark is a length taken before acting, so text logged earlier can't satisfy a
            // check; a mark beyond the current text makes Substring throw.
            return Text("rtb_Output").Substring(mark);
        }

        protected static void WaitFor(Func<bool> condition, int milliseconds = 20000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // The condition is checked before the clock, then polled every 50 ms until the limit
            // (20 s by default).
            while (!condition())
            {
                Assert.True(watch.ElapsedMilliseconds < milliseconds, "等待超时");
                Thread.Sleep(50);
            }
        }

        protected void WaitForOutput(int mark, string text)
        {
            WaitFor(() => OutputSince(mark).Contains(text));
        }

        /// <summary>
        /// 关闭主窗体以外的窗口(消息框)，返回关闭的个数
        /// </summary>
        protected int CloseMessageBoxes()
        {
            return Ui(() =>
            {
                // Copied to a list first, because closing a form removes it from OpenForms while
                // it would still be walked.
                List<Form> others = Application.OpenForms.Cast<Form>().Where(f => f != Form).ToList();
                others.ForEach(f => f.Close());
                return others.Count;
            });
        }

        protected static string Hex(byte[] bytes)
        {
            return SdkCommon.ByteArrayToHexString(bytes);
        }

        /// <summary>
        /// 645 帧: 68 地址 68 控制码 长度 数据(+33) 和校验 16
        /// </summary>
        protected static byte[] MeterFrame(byte[] address, byte control, params byte[] data)
        {
            List<byte> frame = new List<byte> { 0x68 };
            frame.AddRange(address);
            frame.Add(0x68);
            frame.Add(control);
            frame.Add((byte)data.Length);
            frame.AddRange(data.Select(b => (byte)(b + 0x33)));
            // The checksum is the low byte of the sum of every byte from the first 68 through the
            // last data byte.
            frame.Add((byte)frame.Sum(b => b));
            frame.Add(0x16);
            return frame.ToArray();
        }

        protected static readonly byte[] Broadcast = { 0xAA, 0xAA, 0xAA, 0xAA, 0xAA, 0xAA };

        /// <summary>
        /// 0x14 命令的数据域: 58 4C 4A 42、8 字节 0、操作字节、值
        /// </summary>
        protected static byte[] Operation(byte operation, params uint[] values)
        {
            // Operation(0x02, 2205000, 55000) is 4 + 8 + 1 + 4 + 4 = 21 bytes; 2205000 =
            // 0x0021A548 appears as 48 A5 21 00.
            List<byte> data = new List<byte> { 0x58, 0x4c, 0x4a, 0x42 };
            data.AddRange(new byte[8]);
            data.Add(operation);
            foreach (uint value in values)
            {
                data.AddRange(BitConverter.GetBytes(value));
            }
            return data.ToArray();
        }

        /// <summary>
        /// BCD，低字节在前
        /// </summary>
        protected static byte[] Bcd(double value, int length)
        {
            string digits = ((long)Math.Round(value)).ToString().PadLeft(length * 2, '0');
            // Convert.ToByte(…, 16) reads each decimal digit pair as hex, giving packed BCD:
            // Bcd(2332, 2) yields 33 23, low pair first. Values must be non-negative and below
            // 10^(2×length); a longer digit string keeps only its leading digits.
            return Enumerable.Range(0, length).Select(i => Convert.ToByte(digits.Substring((length - 1 - i) * 2, 2), 16)).ToArray();
        }

        /// <summary>
        /// 读标准表(02 7F FF)的回复: A、B、C 相(下标 0、1、2)的电压、电流、有功、无功，其余为 0
        /// </summary>
        protected static byte[] StandardReply(double[] u, double[] i, double[] p, double[] q)
        {
            List<byte> block = new List<byte>();
            // Values are little-endian Int32s of value × scale, e.g. 220.5 V gives 220500000; at
            // these scales anything above about 2147 V or A, or 21474 W, doesn't fit.
            Action<double, double> put = (value, scale) => block.AddRange(BitConverter.GetBytes((int)Math.Round(value * scale)));
            int[] cba = { 2, 1, 0 };
            // Phases run C, B, A with a zero byte after each value, so phase A voltage lands at
            // block bytes 10–13.
            foreach (int k in cba) { put(u[k], 1e6); block.Add(0); }
            foreach (int k in cba) { put(i[k], 1e6); block.Add(0); }
            block.AddRange(new byte[68]);
            foreach (int k in cba) { block.Add(0); put(p[k], 1e5); }
            block.AddRange(new byte[5]);
            foreach (int k in cba) { block.Add(0); put(q[k], 1e5); }
            block.AddRange(new byte[26]);
            // 168 = 8 header bytes + a 159-byte block + the checksum.
            List<byte> frame = new List<byte> { 0x81, 0x00, 0x01, 168, 0xa0, 0x02, 0x7f, 0xff };
            frame.AddRange(block);
            frame.Add(frame.Skip(1).Aggregate((byte)0, (a, b) => (byte)(a ^ b)));
            return frame.ToArray();
        }

        /// <summary>
        /// Its checksum is 00 ^ 01 ^ 06 ^ 30 = 37, the XOR of every byte after 81.
        /// </summary>
        protected static readonly byte[] Ack = { 0x81, 0x00, 0x01, 0x06, 0x30, 0x37 };
    }

    /// <summary>
    /// 测试中的功率源: 127.0.0.1 上的 TcpListener，由主窗体的连接按钮连上
    /// </summary>
    public class SourcePeer : IDisposable
    {
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        TcpClient client;
        NetworkStream stream;

        public SourcePeer(FormTestBase test)
        {
            // Started before the click, so the form's connection is queued even if it arrives
            // before AcceptTcpClient runs.
            listener.Start();
            test.SetText("txt_IP", "127.0.0.1");
            test.SetText("txt_Port", ((IPEndPoint)listener.LocalEndpoint).Port.ToString());
            test.Click("btn_Connect");
            client = listener.AcceptTcpClient();
            stream = client.GetStream();
            stream.ReadTimeout = 20000;
        }

        /// <summary>
        /// 按长度字节读一帧
        /// </summary>
        public byte[] ReadFrame()
        {
            byte[] head = ReadExactly(4);
            // Byte 3 is the total frame length, so Ack (6) is read as 4 + 2 bytes; a value below 4
            // makes ReadExactly throw.
            return head.Concat(ReadExactly(head[3] - 4)).ToArray();
        }

        byte[] ReadExactly(int count)
        {
            byte[] bytes = new byte[count];
            for (int read = 0; read < count;)
            {
                // Read may return fewer bytes than asked; 0 means the form closed the connection.
                int n = stream.Read(bytes, read, count - read);
                Assert.True(n > 0, "连接已关闭");
                read += n;
            }
            return bytes;
        }

        public void Send(byte[] bytes)
        {
            stream.Write(bytes, 0, bytes.Length);
        }

        public void Dispose()
        {
            client.Close();
            listener.Stop();
        }
    }
}
