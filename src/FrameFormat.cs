/*
 * Field-only classes with no logic: the fixed-size arrays are allocated at construction so callers
 * fill them in place, while DATA_ID and FrameFormats.Data start null and must be assigned before
 * use.
 */
namespace CalibrationTools
{
    /// <summary>
    /// 645帧格式(被校表，串口)
    /// </summary>
    public class FrameFormat
    {
        public byte[] addr = new byte[6];
        public byte ctr_Code;
        public byte DataLen;
        /// <summary>
        /// Analysis/AnalysisCIPHER 直接写入，按数据域最大长度分配
        /// </summary>
        public byte[] Data = new byte[255];
        public byte[] DATA_ID;
        public byte CheckSum;
        public byte[] CIPHER = new byte[4];
        public byte[] operator_Code = new byte[4];
    }

    /// <summary>
    /// 功率源帧格式(TCP，0x81帧头)
    /// </summary>
    public class FrameFormats
    {
        public byte ID;
        public byte SD;
        public byte Length;
        public byte CommandCode;
        public byte[] IdentifyCode = new byte[3];
        public byte[] Data;
    }
}
