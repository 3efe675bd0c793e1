/*
 * Static helpers that turn bytes into hex, decimal, BCD, bit and ASCII text and back, compute byte
 * sums, format date-like strings and label node codes. Gatekeeper methods run a callback only when
 * a byte buffer has the expected length. Many methods catch their own exceptions, pass them to
 * LogManage.WriteToErrorLogAsLog4Net and return a fallback value, but several parsers have no try
 * block and throw to the caller. The class holds no state, and several conversions reuse
 * ByteArrayToString, HexStringToBytes or HexStringToBinary.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace CalibrationTools
{
    public class SdkCommon
    {
        #region 异常
        public enum EnumProgrammerError
        {
            EmptyArray,
            InvalidLength,
        };
        #endregion

        /// <summary>
        /// 16进制字符串转字节数组
        /// </summary>
        /// <param name="packet"></param>
        /// <param name="pBase"></param>
        /// <returns></returns>
        public static byte[] HexStringToBuffer(string packet, int pBase = 16)
        {
            byte[] hexBuffer = null;
            try
            {
                // Spaces are removed first, so "0A 1B" and "0A1B" both give 0x0A, 0x1B; an odd
                // leftover character is ignored, so "ABC" gives only 0xAB.
                packet = packet.Replace(" ", string.Empty);
                hexBuffer = new byte[packet.Length / 2];
                int packPos = 0;
                for (int i = 0; i < packet.Length / 2; i++)
                {
                    // A parse failure after allocation returns the array with the unparsed tail
                    // left as zero; only a null packet returns null. pBase must be 2, 8, 10 or 16
                    // for Convert.ToByte.
                    hexBuffer[i] = Convert.ToByte(packet.Substring(packPos, 2), pBase);
                    packPos += 2;
                }
            }
            catch (Exception ex)
            { LogManage.WriteToErrorLogAsLog4Net(ex); }
            finally
            {
            }
            return hexBuffer;
        }
        /// <summary>
        /// Runs call_back only when tempData holds exactly nFormNumber bytes, and does nothing
        /// otherwise. Exceptions from the callback are logged and not rethrown, so the caller gets
        /// no sign of them.
        /// </summary>
        public static void Basic_check_enough_space(ref byte[] tempData, 
            int nFormNumber, 
            string debugFileName,
            int debugLineNumber,
            Form_basic_delegate call_back)
        {
            try
            {
                if (tempData != null && tempData.Length == nFormNumber)
                {
                    call_back();
                }
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex);
            }
        }
        /// <summary>
        /// 获得当前文件名
        /// </summary>
        /// <returns></returns>
        public static string GetFileName()
        {
            // Skipping one frame makes frame 0 the caller of this method; the file name comes from
            // debug symbols and is null without them.
            StackTrace st = new StackTrace(1, true);
            return st.GetFrame(0).GetFileName();
        }
        /// <summary>
        /// 获得当前行数
        /// </summary>
        /// <returns></returns>
        public static int GetLineNumber()
        {
            StackTrace st = new StackTrace(1, true);
            // As in GetFileName, frame 0 is the caller; the line number is 0 when symbol
            // information is missing.
            return st.GetFrame(0).GetFileLineNumber();
        }
        /// <summary>
        /// 求和校验
        /// </summary>
        /// <param name="pBuffer"></param>
        /// <param name="pFromIndex"></param>
        /// <param name="pEndIndex"></param>
        /// <returns></returns>
        public static byte SumCheck(byte[] pBuffer, int pFromIndex, int pEndIndex)
        {
            // Adds pBuffer[pFromIndex] through pBuffer[pEndIndex], both ends included. A null
            // buffer or a negative index returns 0xFF, and a start after the end returns 0 because
            // the loop never runs.
            byte iSum = 0;
            try
            {
                if (pBuffer != null && pFromIndex >= 0 && pEndIndex >= 0)
                {
                    for (int i = pFromIndex; i <= pEndIndex; i++)
                    {
                        // The byte addition wraps modulo 256. For example, 0xF0 + 0x20 gives 0x10.
                        // An end index past the buffer throws; that exception is logged and
                        // 0xFF is returned, as for the other bad arguments.
                        iSum += pBuffer[i];
                    }
                }
                else
                {
                    return 0xff;
                }
            }
            catch(Exception ex)
            { LogManage.WriteToErrorLogAsLog4Net(ex); iSum = 0xff; }
            finally
            {
            }
            return iSum;
        }

        /// <summary>
        /// Sums the frame into byteTotalSum and returns whether the sum completed. Null or one-byte
        /// input returns false and leaves byteTotalSum untouched; otherwise byteTotalSum is reset
        /// to 0 first, and after a failed read it holds the sum of the bytes read so far.
        /// </summary>
        public static bool SumCheck(byte[] byteInput, int nInputLen, ref byte byteTotalSum)
        {
            bool bIsSumSuccess = false;
            try { 
            if (byteInput == null || byteInput.Length < 2)
            {
                return false;
            }
            byteTotalSum = 0;
            if (byteInput != null && byteInput.Length != 0)
            {
                // Sums the first 10 + nInputLen bytes, which are the fixed frame header plus the
                // payload length. With nInputLen = 4, bytes 0 through 13 are added. A short buffer
                // throws, the exception is logged, and false is returned.
                for (int nLocalLen = 0; nLocalLen < 10 + nInputLen; nLocalLen++)
                {
                    byteTotalSum += byteInput[nLocalLen];
                }
                bIsSumSuccess = true;
            }
            }
            catch(Exception ex)
            { LogManage.WriteToErrorLogAsLog4Net(ex); }
            finally
            {
            }
            return bIsSumSuccess;
        }
        /// <summary>
        /// Runs call_back only when tempData is non-null and non-empty; exceptions from the
        /// callback are logged and not rethrown.
        /// </summary>
        public static void Basic_form_empty(ref byte[] tempData, 
            string debugFileName,
            int debugLineNumber,
            Form_basic_delegate call_back)
        {
            try
            {
                if (tempData != null && tempData.Length != 0)
                {
                    call_back();
                }
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex);
            }
        }
        /// <summary>
        /// Cuts the next nTakeNumber bytes off the front of tempDataRemain into tempData. With five
        /// bytes remaining and nTakeNumber 3, the first three go into tempData, call_back runs, and
        /// two bytes remain.
        /// </summary>
        public static void Basic_analysis(ref byte[] tempDataRemain, ref byte[] tempData, int nTakeNumber, Form1.Analysis_basic_delegate call_back)
        {
            try
            {
                tempData = null;
                // With fewer bytes left than requested, tempData holds the short tail and
                // tempDataRemain is unchanged; a null remainder gives a null tempData.
                tempData = tempDataRemain == null ? null : tempDataRemain.Skip(0).Take(nTakeNumber).ToArray();
                if (tempData != null && tempData.Length == nTakeNumber)
                {
                    // The callback runs before the remainder is trimmed, and if it throws the
                    // bytes stay in tempDataRemain. An nTakeNumber of 0 also matches, since
                    // Take(0) gives an empty array, so call_back runs and nothing is consumed.
                    call_back();
                    tempDataRemain = tempDataRemain.Skip(nTakeNumber).ToArray();
                }
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex);
            }
        }
        /// <summary>
        /// 转换字节到16进制字符串
        /// </summary>
        /// <param name="byteArray"></param>
        /// <returns></returns>
        public static string ByteArrayToHexString(byte[] byteArray, string sep = " ")
        {
            StringBuilder sb = new StringBuilder();
            if (byteArray == null)
            {
                return string.Empty;
            }
            foreach (byte b in byteArray)
            {
                // Each byte becomes two uppercase digits followed by sep, including after the last
                // byte: {0x0A, 0xFF} gives "0A FF ".
                sb.Append(string.Format("{0:x2}", b).ToUpper());
                sb.Append(sep);
            }
            return sb.ToString();
        }
        /// <summary>
        /// 转换字节到16进制字符串
        /// </summary>
        /// <param name="byteArray"></param>
        /// <param name="pBase"></param>
        /// <param name="pSeperator"></param>
        /// <returns></returns>
        public static string ByteArrayToString(byte[] byteArray,int pBase = 16, string pSeperator =" ")
        {
            if (byteArray == null)
            {
                return string.Empty;
            }
            return ByteArrayToString(byteArray,0, byteArray.Length - 1, pBase, pSeperator);
        }
        public static string ByteArrayToString(byte[] byteArray,int pFromIndex, int pEndIndex, int pBase, string pSeperator)
        {
            StringBuilder sb = new StringBuilder();
            string strReturn = string.Empty;
            try
            {
                if (byteArray == null || byteArray.Length < 1)
                {
                    return string.Empty;
                }
                // Sizes the builder for two characters and one separator per byte. An end index
                // before the start, or a null separator, throws here; the exception is logged and
                // the result is an empty string.
                sb = new StringBuilder((pEndIndex - pFromIndex) * 2 + (pEndIndex - pFromIndex + 1) * pSeperator.Length);
                string strFormat = "X2";
                // Base 10 prints at least two decimal digits, so 5 gives "05" but 200 gives "200";
                // every other base value falls back to uppercase hex.
                if (pBase == 10)
                {
                    strFormat = "D2";
                }
                for (int i = pFromIndex; i <= pEndIndex; i++)
                {
                    // An index past the array throws partway through the loop, and the bytes
                    // appended before it are still returned.
                    sb.Append(byteArray[i].ToString(strFormat) + pSeperator);
                }
            }
            catch(Exception ex)
            { LogManage.WriteToErrorLogAsLog4Net(ex); }
            finally
            {
            }
            strReturn = sb.ToString();
            sb.Clear();
            sb = null;
            return strReturn;
        }
        /// <summary>
        /// 转化字节到整形
        /// </summary>
        /// <param name="byteArray"></param>
        /// <param name="bReverse"></param>
        /// <returns></returns>
        public static int ParseBytesToInt(byte[] byteArray, bool bReverse = false)
        {
            int nRet = 0;
            byte[] tempArr = null;
            // Accepts one to four bytes; any other length, and null, return 0. By default the
            // bytes are little-endian: {0x34, 0x12} is reversed to "1234" and parsed as 0x1234,
            // which is 4660. Passing bReverse true keeps the given order.
            if (byteArray != null && byteArray.Length < 5 && byteArray.Length != 0)
            {
                tempArr = byteArray.ToArray();
                if (!bReverse)
                {
                    Array.Reverse(tempArr);
                }
                // Convert.ToInt32 with base 16 reads eight digits as two's complement, so {0xFF,
                // 0xFF, 0xFF, 0xFF} gives -1.
                nRet = Convert.ToInt32(ByteArrayToString(tempArr, 16, string.Empty), 16);
            }
            return nRet;
        }
        /// <summary>
        /// 字节转换成BCD字符串
        /// </summary>
        /// <param name="byteArray"></param>
        /// <param name="pIndex"></param>
        /// <param name="pLen"></param>
        /// <param name="pSeparator"></param>
        /// <returns></returns>
        public static string GetBcdStringFromBuffer_New(byte[] byteArray,int pIndex, int pLen, string pSeparator)
        {
            // pLen must not be negative: the builder is created before the try, so a negative
            // capacity throws to the caller.
            StringBuilder sb = new StringBuilder(pLen * 2);
            string strReturn = string.Empty;
            try
            { 
                if (byteArray == null || byteArray.Length == 0)
                {
                    return string.Empty;
                }
                //倒着插入，是为了和数据的顺序一致
                for (int nLocalLen = 0; nLocalLen < pLen; nLocalLen++)
                {
                    if (nLocalLen + pIndex < byteArray.Length)
                    {
                        // Inserting at the front reverses the byte order, and each separator
                        // follows its byte: {0x12, 0x34, 0x56} with pLen 3 and separator " " gives
                        // "56 34 12 ". Positions past the array end are skipped, so a short buffer
                        // gives fewer digits.
                        sb.Insert(0, byteArray[nLocalLen + pIndex].ToString("X2") + pSeparator);
                    }
                }
            }
            catch (Exception ex)
            { LogManage.WriteToErrorLogAsLog4Net(ex); }
            finally
            {
            }
            return sb.ToString();
        }
        /// <summary>
        /// 字节转换成Ascii字符串
        /// </summary>
        /// <param name="byteArray"></param>
        /// <returns></returns>
        public static string GetAsciiStringByBuffer(byte[] byteArray)
        {
            string strReturn = string.Empty;
            System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
            byte[] byteTemp = null;
            try
            { 
                if (byteArray == null || byteArray.Length == 0)
                {
                    return string.Empty;
                }
                for (int nLocalLen = 0; nLocalLen < byteArray.Length; nLocalLen++)
                {
                    // Bytes 0 to 7 and 0xFF are dropped, and every other byte is decoded on its
                    // own as ASCII, so {0x41, 0x00, 0x42, 0xFF} gives "AB". Bytes 0x80 to 0xFE
                    // come out as '?' from the ASCII decoder's replacement fallback, while control
                    // bytes 8 to 31 are kept.
                    switch (byteArray[nLocalLen])
                    {
                        case 0:
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                            strReturn += string.Empty;
                            break;
                        case 0xFF:
                            strReturn += string.Empty;
                            break;
                        default:
                            byteTemp = byteArray.Skip(nLocalLen).Take(1).ToArray();
                            if (byteTemp != null && byteTemp.Length == 1)
                            {
                                strReturn += string.Join(string.Empty, Encoding.ASCII.GetChars(byteTemp));
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            { LogManage.WriteToErrorLogAsLog4Net(ex); }
            finally
            {
            }
            return strReturn;
        }
        /// <summary>
        /// 字节转换成BCD字符串
        /// </summary>
        /// <param name="byteArray"></param>
        /// <param name="pIndex"></param>
        /// <param name="pLen"></param>
        /// <param name="pSeparator"></param>
        /// <returns></returns>
        public static string GetBcdStringFromBuffer(byte[] byteArray, ref int pIndex, int pLen, string pSeparator)
        {
            // Works like GetBcdStringFromBuffer_New, except that pIndex acts as a read cursor for
            // parsing consecutive fields.
            StringBuilder sb = new StringBuilder(pLen * 2);
            string strReturn = string.Empty;
            try
            {
                if (byteArray == null || byteArray.Length == 0)
                {
                    return string.Empty;
                }
                //倒着插入，是为了和数据的顺序一致
                for (int nLocalLen = 0; nLocalLen < pLen; nLocalLen++)
                {
                    if (nLocalLen + pIndex < byteArray.Length)
                    {
                        sb.Insert(0, byteArray[nLocalLen + pIndex].ToString("X2") + pSeparator);
                    }
                }
                // The cursor moves by pLen even when some positions lie past the array end. It
                // does not move on null or empty input, which returns early, or when an exception
                // is logged.
                pIndex = pIndex + pLen;
            }
            catch (Exception ex)
            { LogManage.WriteToErrorLogAsLog4Net(ex); }
            finally
            {
            }
            return sb.ToString();
        }
        /// <summary>
        /// 格式化字符串
        /// </summary>
        /// <param name="arrayStr"></param>
        /// <param name="restrA"></param>
        /// <returns></returns>
        public static string GetFormatStr(string arrayStr, string restrA)
        {
            try
            {
                // A dot in the pattern is copied to the same index in the value: pattern "XX.XX"
                // with value "1234" gives "12.34".
                if (arrayStr.Contains("."))
                {
                    int intPsotion = arrayStr.IndexOf(".");
                    restrA = restrA.Insert(intPsotion, ".");
                }
                else if (arrayStr == "YYMMDDHHMM")
                {
                    // Needs at least ten characters: "0102030405" gives "01-02-03 04:05", and any
                    // characters after the tenth are dropped.
                    restrA = restrA.Substring(0, 2) + "-" + restrA.Substring(2, 2) + "-" + restrA.Substring(4, 2) + " " + restrA.Substring(6, 2) + ":" + restrA.Substring(8, 2);
                }
            }
            catch (Exception ex)
            { LogManage.WriteToErrorLogAsLog4Net(ex); }
            finally
            {
            }
            // When Insert or Substring throws, the assignment never happens, so the value comes
            // back unchanged.
            return restrA;
        }
        /// <summary>
        /// 格式化时间
        /// </summary>
        /// <param name="packet"></param>
        /// <returns></returns>
        public static string GetTimeStringOfThis(string packet)
        {
            // There is no try block, so the input needs at least ten characters or an
            // ArgumentOutOfRangeException reaches the caller. Each index counts the separators
            // already inserted: "010203040506" becomes "01-02-03 04:05:06".
            packet = packet.Insert(2, "-");
            packet = packet.Insert(5, "-");
            packet = packet.Insert(8, " ");
            packet = packet.Insert(11, ":");
            packet = packet.Insert(14, ":");
            return packet;
        }

        /// <summary>
        /// Joins two uppercase hex digits per byte with no separator, so {0x0A, 0xFF} gives "0AFF";
        /// null gives an empty string.
        /// </summary>
        public static string byteToHexStr(byte[] bytes)
        {
            string returnStr = "";
            if (bytes != null)
            {
                for (int i = 0; i < bytes.Length; i++)
                {
                    returnStr += bytes[i].ToString("X2");
                }
            }
            return returnStr;
        }

        /// <summary>
        /// Like byteToHexStr but with spaces between bytes and the trailing space trimmed, so
        /// {0x0A, 0xFF} gives "0A FF". There is no null check, so null throws.
        /// </summary>
        public static string ToHexStrFromByte(byte[] byteDatas)
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < byteDatas.Length; i++)
            {
                builder.Append(string.Format("{0:X2} ", byteDatas[i]));
            }
            return builder.ToString().Trim();
        }

        /// <summary>
        /// 根据字节获取Bit字符串
        /// </summary>
        /// <param name="byteVal"></param>
        /// <returns></returns>
        public static string GetBitStringFormByte(byte byteVal)
        {
            // Pads to eight digits with the most significant bit first: 5 gives "00000101".
            return Convert.ToString(byteVal, 2).PadLeft(8, '0');
        }
        /// <summary>
        /// 根据字节获取Bit字符串
        /// </summary>
        /// <param name="byteArray"></param>
        /// <returns></returns>
        public static List<string> GetBitStringFromByteArray(byte[] byteArray)
        {
            List<string> listString = new List<string>();
            try
            { 
                // Adds one entry per byte in array order; a null array throws here, and the logged
                // exception leaves the list empty.
                foreach (byte b in byteArray)
                {
                    listString.Add(Convert.ToString(b, 2).PadLeft(8, '0'));
                }
            }
            catch (Exception ex)
            { LogManage.WriteToErrorLogAsLog4Net(ex); }
            finally
            {
            }
            return listString;
        }
        /// <summary>
        /// 转化MAC地址字符串
        /// </summary>
        /// <param name="byteArray"></param>
        /// <param name="strAddress"></param>
        /// <returns></returns>
        public static bool ParseMACAddress(byte[] byteArray, out string strAddress)
        {
            byte[] addr = null;
            bool bRet = false;
            string strReturn = string.Empty;
            try
            {
                if (byteArray != null && byteArray.Length == 6)
                {
                    addr = byteArray.ToArray();
                    // addr is a copy, so the caller's buffer is left as it is. Reversing makes the
                    // last byte print first. x12 pads to 12 lowercase hex digits with no
                    // separators.
                    Array.Reverse(addr);
                    strReturn = Convert.ToInt64(ByteArrayToString(addr, 16, string.Empty), 16).ToString("x12");
                    bRet = true;
                }
            }
            catch (Exception ex)
            { LogManage.WriteToErrorLogAsLog4Net(ex); }
            finally
            {
                // Assigned in finally so the out parameter is set on every path: {0x01, 0x02,
                // 0x03, 0x04, 0x05, 0x06} gives "060504030201", and input that is not exactly six
                // bytes gives an empty string.
                strAddress = strReturn;
            }
            return bRet;
        }
        /// <summary>
        /// 转换字符串到16进制字节字符串
        /// </summary>
        /// <param name="packet"></param>
        /// <param name="byteArrayOut"></param>
        public static void ConvertStringToHexArray(string packet, ref byte[] byteArrayOut)
        {
            string res = string.Empty;
            try
            {
                if (packet != null && packet.Length > 0)
                {
                    // Writes into the caller's array, which must already hold at least
                    // packet.Length / 2 bytes; a trailing odd character is ignored. A bad digit
                    // pair or a short array stops the loop, leaving the earlier bytes written.
                    for (int i = 0; i < packet.Length / 2; i++)
                    {
                        res = packet.Substring(i * 2, 2);
                        byteArrayOut[i] = (byte)Convert.ToInt32(res, 16);
                    }
                }
            }
            catch (Exception ex)
            { LogManage.WriteToErrorLogAsLog4Net(ex); }
            finally
            {
            }
        }

        /// <summary>
        /// 转换16进制字符串到16进制字节数组
        /// </summary>
        /// <param name="hexString"></param>
        /// <returns></returns>
        public static byte[] strToHexByte(string hexString)
        {
            // An odd length gets a leading zero, so "ABC" gives 0x0A, 0xBC. There is no try block,
            // so non-hex characters or null throw to the caller.
            if ((hexString.Length % 2) != 0)
                hexString = hexString.Insert(0, (0).ToString());
            byte[] returnBytes = new byte[hexString.Length / 2];
            for (int i = 0; i < returnBytes.Length; i++)
            {
                string str1 = hexString.Substring(i * 2, 2);
                returnBytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);
            }
            return returnBytes;
        }
        /// <summary>
        /// 将16进制格式的字符串转化为16进制格式的字节数组
        /// </summary>
        /// <param name="hs"></param>
        /// <returns></returns>
        public static byte HexStringToBytes2(string hs)
        {
            // Parses one hex value into one byte: "1F" gives 31, and values above FF throw
            // OverflowException.
            byte by = Convert.ToByte(hs, 16);
            return by;
        }
        /// <summary>
        /// ascii转换
        /// </summary>
        /// <param name="packet"></param>
        /// <returns></returns>
        public static List<byte> ConvertAsciiToByte(string packet)
        {
            List<byte> listByteOut = new List<byte>();
            // Input made only of repeated "FF" pairs is read as hex, so "FFFF" gives two 0xFF
            // bytes. Anything else, including "FFF" (which leaves "F" after removal) and the empty
            // string, is encoded as text with Encoding.Default.
            if (packet.Contains("FF") && packet.Replace("FF",string.Empty)==string.Empty)
            {
                byte[] bufferFF = HexStringToBuffer(packet);
                if(bufferFF != null && bufferFF.Length != 0)
                {
                    listByteOut.AddRange(bufferFF);
                }
            }
            else
            {
                byte[] EncodingDefault = Encoding.Default.GetBytes(packet);
                if (EncodingDefault != null && EncodingDefault.Length != 0)
                {
                    listByteOut.AddRange(EncodingDefault);
                }
            }
            return listByteOut;
        }
        /// <summary>
        /// 把十六进制表示的字符串转化成字节数组,两个字符间有空格
        /// </summary>
        /// <param name="hexstring"></param>
        /// <returns></returns>
        public static byte[] HexStringToBinary(string hexstring)
        {
            // Expects single spaces between tokens: "41 42" gives 0x41, 0x42. A double space gives
            // an empty token, and an empty or non-hex token throws to the caller.
            string[] tmpary = hexstring.Trim().Split(' ');
            byte[] buff = new byte[tmpary.Length];
            for (int i = 0; i < buff.Length; i++)
            {
                buff[i] = Convert.ToByte(tmpary[i], 16);
            }
            return (buff);
        }
        /// <summary>
        /// ascii转换16进制空格分开
        /// </summary>
        /// <param name="ascii"></param>
        /// <returns></returns>
        public static string AsciiToHEX(string ascii)
        {
            byte[] data = System.Text.Encoding.Default.GetBytes(ascii);
            StringBuilder hex = new StringBuilder();
            foreach (byte b in data)
            {
                // Format "x" gives lowercase digits without padding, so a byte below 0x10 prints
                // as one digit; "AB" gives "41 42 ".
                hex.Append(b.ToString("x") + " ");
            }
            return hex.ToString();
        }

        /// <summary>
        ///   把十六进制表示的字符串转化成字节数组(带空格),然后再把(带空格)转换成字符串
        /// </summary>
        /// <param name="hexstring"></param>
        /// <returns></returns>
        public static string HexStringToASCII(string hexstring)
        {
            // Parses the hex tokens to bytes, then goes through decimal text back to characters
            // with the same codes, so "41 42" gives "AB". Each character code equals the byte
            // value from 0 to 255, with no text encoding applied.
            byte[] buff = HexStringToBinary(hexstring);
            string tmp = "";
            for (int i = 0; i < buff.Length; i++)
            {
                tmp = tmp + buff[i].ToString() + " ";
            }
            var strArr = tmp.Trim().Split(' ');
            var compareStrArr = new char[strArr.Length];
            for (int i = 0; i < compareStrArr.Length; i++)
            {
                var numId = Convert.ToInt32(strArr[i]);
                compareStrArr[i] = Convert.ToChar(numId);
            }
            string outStr = new String(compareStrArr);
            return outStr;
        }
        public static ushort ParseBytesToUshortNew(byte[] byteArray, bool bReverse = false)
        {
            ushort nRet = 0;
            byte[] tempArr = null;
            // Takes one or two bytes, little-endian unless bReverse is true: {0x34, 0x12} gives
            // 0x1234, which is 4660. Any other length, and null, return 0.
            if (byteArray != null && byteArray.Length <3 && byteArray.Length != 0)
            {
                tempArr = byteArray.ToArray();
                if (!bReverse)
                {
                    Array.Reverse(tempArr);
                }
               nRet= ushort.Parse(ByteArrayToString(tempArr, 16, string.Empty),System.Globalization.NumberStyles.AllowHexSpecifier);
            }
            return nRet;
        }
        public static string GetExplain_NodeRole(int nInput)
        {
            string strNodeRole;
            // Maps codes 1 to 4 to role labels, with 2, 3 and 4 naming STA, PCO and CCO; any other
            // value, including 0, gets the fallback label.
            switch(nInput)
            {
                case 1:strNodeRole = "无效";
                    break;
                case 2: strNodeRole = "末梢节点(STA)";
                    break;
                case 3: strNodeRole = "代理节点(PCO)";
                    break;
                case 4: strNodeRole = "主节点(CCO)";
                    break;
                default: strNodeRole = "未定义";
                    break;
            }
            return strNodeRole;
        }

        public static string GetExplain_NodeChannel(int nInput)
        {
            string strNodeChannel;
            // Only 0 and 1 have channel labels; every other value gets the fallback label.
            switch (nInput)
            {
                case 0:
                    strNodeChannel = "载波";
                    break;
                case 1:
                    strNodeChannel = "无线";
                    break;
                default:
                    strNodeChannel = "未定义";
                    break;
            }
            return strNodeChannel;
        }
        public static string GetExplain_ModuleType(int nInput)
        {
            string strNodeChannel;
            // Codes 0 to 2 name module types; anything else gets the fallback label.
            switch (nInput)
            {
                case 0:
                    strNodeChannel = "高速载波单相模块";
                    break;
                case 1:
                    strNodeChannel = "高速载波和无线双模模块";
                    break;
                case 2:
                    strNodeChannel = "无线单模模块";
                    break;
                default:
                    strNodeChannel = "未定义";
                    break;
            }
            return strNodeChannel;
        }

        /// <summary>
        /// 文本插入空格
        /// </summary>
        /// <param name="text"></param>
        /// <param name="spacingIndex"></param>
        /// <returns></returns>
        public static string AddSpace(string text, int spacingIndex)
        {
            StringBuilder textBuilder = new StringBuilder(text);//用StringBuilder是为了方便插入和删除操作
            // The step is spacingIndex + 1 so it skips the space just inserted. Because i may
            // equal the length, "ABCDEF" with 2 gives "AB CD EF " and "ABCDE" gives "AB CD E".
            // spacingIndex must be at least 1: with 0, the index and the length grow together and
            // the loop does not end.
            for (int i = spacingIndex; i <= textBuilder.Length; i += spacingIndex + 1) //这里的循环是从前往后的
            {
                textBuilder.Insert(i, " "); //这里是插入字符
            }
            return textBuilder.ToString();  //重新输出

        }
        public static short Fill(byte[] memorySpage)
        {
            // Sums all bytes modulo 256 and returns the result as a short from 0 to 255: {0xF0,
            // 0x20} gives 16. The BitConverter round trip below returns the same value, and
            // reassigning memorySpage changes only the local reference, not the caller's array.
            byte sum = 0;
            for (int i = 0; i < memorySpage.Length; i++)
            {
                sum = (byte)((short)sum + (short)memorySpage[i]);
            }
            memorySpage = BitConverter.GetBytes((short)sum);
            short num2  = BitConverter.ToInt16(new byte[] { memorySpage[0], memorySpage[1] }, 0);
            return num2;
        }
        public static string AddZero(string a)
        {
            // Pads a one-character string to two: "5" gives "05" and "" gives "0". Longer strings
            // pass through unchanged, and null throws.
            if (a.Length < 2)
            {
                a = ("0" + a);
            }
            return a;
        }
        public static byte[] HexStringToBytes(string hs)
        {
            string[] tmpary = hs.Trim().Split(' ');
            byte[] buff = new byte[tmpary.Length];
            // A lone token is read as decimal, not hex: "12" gives 12, while "12 34" gives 0x12,
            // 0x34. An empty string returns one zero byte.
            if (tmpary.Length == 0 | tmpary.Length == 1)
            {
                if (tmpary.Length == 1 && hs != "")
                {
                    buff[0] = Convert.ToByte(hs);
                }
                return (buff);
            }

            for (int i = 0; i < tmpary.Length; i++)
            {
                buff[i] = Convert.ToByte(tmpary[i], 16);
            }
            return (buff);
        }
        /// <summary>
        ///  转换成16进制字节
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public static byte[] Numout(int i)
        {
            byte[] numarr;
            // Format "x4" gives at least four lowercase hex digits, and the regex splits after
            // every two characters except at the end, so 4660 becomes "12 34".
            string numstr = i.ToString("x4");

            numstr = string.Join(" ", Regex.Split(numstr, "(?<=\\G.{2})(?!$)"));

            numarr = HexStringToBytes(numstr);

            // Reversal puts the low byte first, so 4660 yields 0x34, 0x12. Values over 0xFFFF give
            // more digits: 0x12345 becomes "12 34 5", which gives three bytes, 0x05, 0x34, 0x12.
            Array.Reverse(numarr);

            return numarr;
        }
        /// <summary>
        /// 类型转换
        /// </summary>
        /// <param name="strTemp"></param>
        /// <returns></returns>
        public static byte[] string_to_BCD(string strTemp)
        {
            try
            {
                // An odd length gets a leading zero, then each digit pair fills one byte as its
                // high and low nibble: "1234" gives 0x12, 0x34 and "123" gives 0x01, 0x23.
                if (Convert.ToBoolean(strTemp.Length & 1))

                    strTemp = "0" + strTemp;

                byte[] TransByte = new byte[strTemp.Length / 2];
                for (int i = 0; i < strTemp.Length / 2; i++)
                {
                    TransByte[i] = (byte)(((byte)(strTemp[i * 2] - '0') << 4) | (byte)(strTemp[i * 2 + 1] - '0'));
                }

                return TransByte;

            }
            catch
            {
                // Any exception, such as one from null input, shows a message box and returns null
                // instead of being logged.
                System.Windows.Forms.MessageBox.Show("set failed!");
                return null;
            }
        }
        /// <summary>
        /// Parameterless callback taken by Basic_check_enough_space and Basic_form_empty.
        /// </summary>
        public delegate void Form_basic_delegate();
        public struct ReadDataName_ColumnName
        {
            public string Name;
            public string ColumnName;
        }
    }
}
