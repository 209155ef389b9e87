using System.Collections.Generic;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHC;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHCFX;
using Xunit;

namespace Selvaro.Framework.Tests.OperationMonitor
{
    // The begin-end address rule the AHC and AHC-FX settings (and the AHC remote-I/O items) are written in.
    public class AhcAddressRuleTests
    {
        [Fact]
        public void AddressListAndRangeStringConvertBothWays()
        {
            var list = FXCommon.GetAddressListFromString("1-3,5,x,3");
            Assert.Equal(new List<int> { 1, 2, 3, 5 }, list);
            Assert.Equal("1-3,5", FXCommon.GetAddressFromList(new List<int> { 5, 3, 1, 2 }));

            Assert.True(FXCommon.IsMatchBeginEndHex("A-F", out int begin, out int end));
            Assert.Equal(10, begin);
            Assert.Equal(15, end);

            Assert.True(AHCCommon.IsMatchBeginEnd(51, "51-100", out begin, out end));
            Assert.False(AHCCommon.IsMatchBeginEnd(101, "51-100", out begin, out end));
            // an address that need not be set matches any well-formed range
            Assert.True(AHCCommon.IsMatchBeginEnd(AHCCommon.NOT_REQUIRED_ADDRESS, "51-100", out begin, out end));
            Assert.False(AHCCommon.IsMatchBeginEnd(1, "", out begin, out end));

            // an AHC remote-I/O item writes its addresses in the same rule and reads them back
            var io = new AHCRemoteIOSettingTable.RemoteIOTableModel { SettingAddressRange = "1-50", AddressList = new List<int> { 7, 1, 4, 3, 5 } };
            Assert.Equal("1,3-5,7", io.GetAddressSettingFromList());
            Assert.Equal(new List<int> { 1, 3, 4, 5, 7 }, io.GetAddressListFromString(io.GetAddressSettingFromList()));
        }
    }
}
