// 替身(stand-in): 代替校表台上的两台设备，不是本产品的代码。
// 1. 三相功率源(内含标准表)，TCP 0x81 帧: 应答写命令和联机命令，记下设置的输出，
//    读标准表(02 7F FF)时按输出算出电压、电流、相位和功率。
// 2. 被校表，串口 645 帧: 按功率源当前的 A 相输出计量，再乘以 (1 + e/100)，e 为表计误差。
// 用法: mono Bench.exe [端口, 默认 10001] [串口设备路径] [表计误差%, 默认 0]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Bench
{
    class Program
    {
        static readonly byte[] Ack = { 0x81, 0x00, 0x01, 0x06, 0x30, 0x37 };
        static readonly object sync = new object();

        // 源输出，下标 0/1/2 = A/B/C 相；相位单位为度
        static double[] voltage = new double[3], current = new double[3];
        static double[] voltagePhase = { 0, 240, 120 }, currentPhase = { 0, 240, 120 };
        static double frequency = 50;

        // 被校表记下的内容
        static double meterError;
        static byte[] meterAddress = Enumerable.Repeat((byte)0xAA, 6).ToArray();
        static bool calibrating;
        static uint ratedCurrent, meterConst, gainVoltage, gainCurrent, activePower, reactivePower;

        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 10001;
            meterError = args.Length > 2 ? double.Parse(args[2], CultureInfo.InvariantCulture) : 0;
            if (args.Length > 1)
            {
                new Thread(() => RunMeter(args[1])) { IsBackground = true }.Start();
            }
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("功率源: 127.0.0.1:" + port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => RunSource(client)) { IsBackground = true }.Start();
            }
        }

        static string Hex(IEnumerable<byte> bytes)
        {
            return string.Join(" ", bytes.Select(b => b.ToString("X2")));
        }

        #region 功率源
        static void RunSource(TcpClient client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                List<byte> buffer = new List<byte>();
                byte[] chunk = new byte[4096];
                int read;
                while ((read = stream.Read(chunk, 0, chunk.Length)) > 0)
                {
                    buffer.AddRange(chunk.Take(read));
                    // 按长度字节取帧
                    while (buffer.Count >= 4)
                    {
                        if (buffer[0] != 0x81 || buffer[3] < 6)
                        {
                            buffer.RemoveAt(0);
                            continue;
                        }
                        if (buffer.Count < buffer[3])
                        {
                            break;
                        }
                        byte[] frame = buffer.GetRange(0, buffer[3]).ToArray();
                        buffer.RemoveRange(0, frame.Length);
                        byte[] reply = SourceReply(frame);
                        if (reply != null)
                        {
                            stream.Write(reply, 0, reply.Length);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("功率源连接结束: " + ex.Message);
            }
        }

        static byte[] SourceReply(byte[] frame)
        {
            Console.WriteLine("源收到: " + Hex(frame));
            byte cs = 0;
            for (int i = 1; i < frame.Length - 1; i++)
            {
                cs ^= frame[i];
            }
            if (cs != frame[frame.Length - 1])
            {
                Console.WriteLine("异或校验错误，不应答");
                return null;
            }
            byte command = frame[4];
            byte[] data = frame.Skip(5).Take(frame.Length - 6).ToArray();
            string id = Hex(data.Take(3));
            if (command == 0xa0 && id == "02 7F FF")
            {
                return StandardReply(command);
            }
            if (command == 0xa3)
            {
                KeepOutput(id, data.Skip(3).ToArray());
                return Ack;
            }
            return command == 0xa1 ? Ack : null;
        }

        /// <summary>
        /// 幅值 4 字节，后跟 10 的指数(0xfc = -4，0xfa = -6)
        /// </summary>
        static double Amplitude(byte[] v, int offset)
        {
            return BitConverter.ToInt32(v, offset) * Math.Pow(10, (sbyte)v[offset + 4]);
        }

        static void KeepOutput(string id, byte[] v)
        {
            lock (sync)
            {
                switch (id)
                {
                    case "05 46 3F": // 设置AC，相位，幅值，频率值: 各量按 C、B、A 相排列
                        for (int p = 0; p < 3; p++)
                        {
                            voltagePhase[2 - p] = BitConverter.ToInt32(v, 4 * p) / 10000.0;
                            currentPhase[2 - p] = BitConverter.ToInt32(v, 12 + 4 * p) / 10000.0;
                            voltage[2 - p] = Amplitude(v, 25 + 5 * p);
                            current[2 - p] = Amplitude(v, 40 + 5 * p);
                        }
                        frequency = BitConverter.ToInt32(v, 55) / 10000.0;
                        break;
                    case "05 44 3F": // 相位更新 幅值更新
                        for (int p = 0; p < 3; p++)
                        {
                            voltage[2 - p] = Amplitude(v, 5 * p);
                            current[2 - p] = Amplitude(v, 15 + 5 * p);
                        }
                        break;
                    case "05 04 C0": // 频率更新
                        frequency = Amplitude(v, 0);
                        break;
                    default:
                        return;
                }
                Console.WriteLine("源输出: U = {0} V, I = {1} A, φ(A) = {2}°, f = {3} Hz", string.Join("/", voltage), string.Join("/", current), Angle(0), frequency);
            }
        }

        static double Angle(int p)
        {
            return ((currentPhase[p] - voltagePhase[p]) % 360 + 360) % 360;
        }

        static byte[] StandardReply(byte command)
        {
            List<byte> block = new List<byte>();
            Action<double, double> put = (value, scale) => block.AddRange(BitConverter.GetBytes((int)Math.Round(value * scale)));
            double[] p = new double[4], q = new double[4], s = new double[4];
            int[] cba = { 2, 1, 0 };
            lock (sync)
            {
                for (int i = 0; i < 3; i++)
                {
                    s[i] = voltage[i] * current[i];
                    p[i] = s[i] * Math.Cos(Angle(i) * Math.PI / 180);
                    q[i] = s[i] * Math.Sin(Angle(i) * Math.PI / 180);
                }
                p[3] = p.Take(3).Sum();
                q[3] = q.Take(3).Sum();
                s[3] = s.Take(3).Sum();
                foreach (int i in cba) { put(voltage[i], 1e6); block.Add(0); }
                foreach (int i in cba) { put(current[i], 1e6); block.Add(0); }
                put(frequency, 1e4);
                block.Add(0);
                block.AddRange(new byte[6]);    // Dat(1)、Dat(4)、相位告警(1)
                foreach (int i in cba) put(voltagePhase[i], 1e4);
                foreach (int i in cba) put(currentPhase[i], 1e4);
                block.Add(0);
                foreach (int i in cba) put(Angle(i), 1e4);
                foreach (int i in cba) put(Math.Cos(Angle(i) * Math.PI / 180), 1e4);
                put(s[3] == 0 ? 0 : p[3] / s[3], 1e4);
                put(s[3] == 0 ? 0 : q[3] / s[3], 1e4);
            }
            foreach (int i in new[] { 2, 1, 0, 3 }) { block.Add(0); put(p[i], 1e5); }
            foreach (int i in new[] { 2, 1, 0, 3 }) { block.Add(0); put(q[i], 1e5); }
            block.AddRange(new byte[2]);
            put(s[2], 1e5);
            foreach (int i in new[] { 1, 0, 3 }) { block.Add(0); put(s[i], 1e5); }

            List<byte> frame = new List<byte> { 0x81, 0x00, 0x01, (byte)(block.Count + 9), command, 0x02, 0x7f, 0xff };
            frame.AddRange(block);
            byte cs = 0;
            for (int i = 1; i < frame.Count; i++)
            {
                cs ^= frame[i];
            }
            frame.Add(cs);
            return frame.ToArray();
        }
        #endregion

        #region 被校表
        static void RunMeter(string path)
        {
            try
            {
                using (FileStream line = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1))
                {
                    Console.WriteLine("被校表: " + path + "，误差 " + meterError + "%");
                    List<byte> buffer = new List<byte>();
                    byte[] chunk = new byte[1024];
                    int read;
                    while ((read = line.Read(chunk, 0, chunk.Length)) > 0)
                    {
                        buffer.AddRange(chunk.Take(read));
                        // 68 地址(6) 68 控制码 长度 数据 校验 16
                        while (true)
                        {
                            int start = buffer.IndexOf(0x68);
                            if (start < 0 || buffer.Count < start + 10)
                            {
                                break;
                            }
                            if (buffer[start + 7] != 0x68)
                            {
                                buffer.RemoveRange(0, start + 1);
                                continue;
                            }
                            int end = start + 12 + buffer[start + 9];
                            if (buffer.Count < end)
                            {
                                break;
                            }
                            byte[] reply = MeterReply(buffer.GetRange(start, end - start).ToArray());
                            buffer.RemoveRange(0, end);
                            if (reply != null)
                            {
                                line.Write(reply, 0, reply.Length);
                                line.Flush();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("被校表串口结束: " + ex.Message);
            }
        }

        /// <summary>
        /// BCD，低字节在前
        /// </summary>
        static byte[] Bcd(double value, int length)
        {
            // Math.Abs drops the sign, so a negative current or power is sent as its magnitude;
            // DL/T 645-2007 meters mark a negative value with the top bit of its highest byte.
            string digits = ((long)Math.Round(Math.Abs(value))).ToString().PadLeft(length * 2, '0');
            digits = digits.Substring(digits.Length - length * 2);
            byte[] bytes = new byte[length];
            for (int i = 0; i < length; i++)
            {
                bytes[length - 1 - i] = Convert.ToByte(digits.Substring(i * 2, 2), 16);
            }
            return bytes;
        }

        static byte[] MeterReply(byte[] frame)
        {
            Console.WriteLine("表收到: " + Hex(frame));
            byte sum = 0;
            for (int i = 0; i < frame.Length - 2; i++)
            {
                sum += frame[i];
            }
            if (sum != frame[frame.Length - 2] || frame[frame.Length - 1] != 0x16)
            {
                Console.WriteLine("和校验错误，不应答");
                return null;
            }
            byte control = frame[8];
            byte[] data = frame.Skip(10).Take(frame[9]).Select(b => (byte)(b - 0x33)).ToArray();
            List<byte> answer = new List<byte>();
            switch (control)
            {
                case 0x11:
                    answer.AddRange(data.Take(4));
                    double u, i, angle, k = 1 + meterError / 100;
                    lock (sync)
                    {
                        u = voltage[0];
                        i = current[0];
                        angle = Angle(0) * Math.PI / 180;
                    }
                    switch (BitConverter.ToUInt32(data, 0))
                    {
                        case 0x02010100: answer.AddRange(Bcd(u * k * 10, 2)); break;
                        case 0x02020100: answer.AddRange(Bcd(i * k * 1000, 3)); break;
                        case 0x02030100: answer.AddRange(Bcd(u * i * Math.Cos(angle) * k * 10, 3)); break;
                        case 0x02040100: answer.AddRange(Bcd(u * i * Math.Sin(angle) * k * 10, 3)); break;
                        default: return null;
                    }
                    break;
                case 0x14:
                    // The eight bytes after the first four, where a DL/T 645 write carries its
                    // password and operator code, are never checked, so any password is accepted;
                    // a DL/T 645 meter refuses a write whose password doesn't match.
                    KeepOperation(data[12], data.Skip(13).ToArray());
                    break;
                case 0x93:
                    meterAddress = data.Take(6).ToArray();
                    Console.WriteLine("节点地址: " + Hex(meterAddress.Reverse()));
                    break;
                case 0x1a:
                    // This only logs and replies, while a DL/T 645 meter clears its energy data on
                    // a 1A command.
                    Console.WriteLine("清零");
                    break;
                case 0x04:
                    answer.AddRange(data.Take(2));
                    if (data[0] == 0xf0 && data[1] == 0xff)
                    {
                        answer.AddRange(ParameterBlock());
                    }
                    break;
                default:
                    return null;
            }
            // The reply always carries the address last stored by 0x93 (six 0xAA at start) and the
            // request's address is never compared, whereas a DL/T 645 meter answers only frames
            // sent to its own or a wildcard address.
            List<byte> reply = new List<byte> { 0x68 };
            reply.AddRange(meterAddress);
            reply.Add(0x68);
            reply.Add((byte)(control | 0x80));
            reply.Add((byte)answer.Count);
            reply.AddRange(answer.Select(b => (byte)(b + 0x33)));
            reply.Add((byte)reply.Aggregate(0, (a, b) => a + b));
            reply.Add(0x16);
            Console.WriteLine("表回复: " + Hex(reply));
            return reply.ToArray();
        }

        /// <summary>
        /// 0x14 命令: 58 4C 4A 42、8 字节密码、操作字节，之后是 4 字节的值(低字节在前)
        /// </summary>
        static void KeepOperation(byte operation, byte[] values)
        {
            uint[] v = Enumerable.Range(0, values.Length / 4).Select(n => BitConverter.ToUInt32(values, n * 4)).ToArray();
            Console.WriteLine("操作 {0:X2}: {1}", operation, string.Join(" ", v));
            switch (operation)
            {
                case 0x00: calibrating = true; break;
                case 0x09: calibrating = false; break;
                case 0x01:
                case 0xff: ratedCurrent = v[0]; meterConst = v[1]; break;  // 基本电流×10^4、脉冲常数
                case 0x02: gainVoltage = v[0]; gainCurrent = v[1]; break;    // 增益校正: 电压、电流×10^4
                case 0x03:
                case 0x04: activePower = v[0]; break;                        // 有功功率×10^4
                case 0x05:
                case 0x06: reactivePower = v[0]; break;                      // 无功功率×10^4
            }
            Console.WriteLine("校准状态: " + (calibrating ? "开启" : "关闭"));
        }

        /// <summary>
        /// FFF0 参数块，114 字节，字段次序和宽度同 AnalysisFFF0
        /// </summary>
        static byte[] ParameterBlock()
        {
            List<byte> block = new List<byte>();
            block.AddRange(new byte[10]);                                  // 设备类型、接线模式、校准精度、小数位数、额定电压
            block.AddRange(BitConverter.GetBytes((short)(ratedCurrent / 100))); // 额定电流，单位 0.01A
            block.AddRange(BitConverter.GetBytes(meterConst));
            block.AddRange(BitConverter.GetBytes(gainVoltage));
            block.AddRange(new byte[8]);
            block.AddRange(BitConverter.GetBytes(gainCurrent));
            block.AddRange(new byte[8]);
            block.AddRange(BitConverter.GetBytes(activePower));
            block.AddRange(new byte[8]);
            block.AddRange(BitConverter.GetBytes(reactivePower));
            block.AddRange(new byte[114 - block.Count]);
            return block.ToArray();
        }
        #endregion
    }
}
