using System;
using System.Runtime.InteropServices;
using Xunit;

namespace SMS_Utility.Tests
{
    public class ConfigInfoTests
    {
        [Fact]
        public void TestHasANativeLayout()
        {
            // The id, then the BSTR's pointer, with no padding.
            Assert.Equal(4 + IntPtr.Size, Marshal.SizeOf(typeof(ConfigInfo.Test)));
        }
    }
}
