/*
 * Tests two SdkCommon helpers: the sum check's length rule and the two results it returns, and the
 * MAC conversion, which must reverse the bytes and leave the caller's array as it was.
 */
using Xunit;

namespace CalibrationTools.Tests
{
    /// <summary>
    /// SdkCommon: 和校验与 MAC 地址转换
    /// </summary>
    public class HelperTests
    {
        [Fact]
        public void SumCheckFailsOnABufferShorterThanHeaderAndPayload()
        {
            byte sum = 0;
            // The buffer must hold 14 bytes before the sum check passes with 4: 14 bytes pass and
            // 12 fail.
            Assert.True(SdkCommon.SumCheck(new byte[14], 4, ref sum));
            Assert.False(SdkCommon.SumCheck(new byte[12], 4, ref sum));
            // The overload that returns a byte returns 0xff here, with 0 and 2 given for a
            // two-byte buffer.
            Assert.Equal(0xff, SdkCommon.SumCheck(new byte[] { 1, 2 }, 0, 2));
        }

        [Fact]
        public void ParseMACAddressLeavesTheCallersBytesAsTheyAre()
        {
            byte[] bytes = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06 };
            string first, second;
            Assert.True(SdkCommon.ParseMACAddress(bytes, out first));
            Assert.True(SdkCommon.ParseMACAddress(bytes, out second));
            // The MAC text is the bytes in reverse order, two hex digits each.
            Assert.Equal("060504030201", first);
            Assert.Equal(first, second);
            // Two calls give the same text only if the first call did not reverse the array in
            // place, and this line checks that directly.
            Assert.Equal(new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06 }, bytes);
        }
    }
}
