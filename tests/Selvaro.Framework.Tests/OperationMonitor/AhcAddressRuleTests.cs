using System.Collections.Generic;
using System.Runtime.Serialization;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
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

        [Fact]
        public void RemoteIoItem_TakesEachListedIoNo_AndOnlyTheAddressesItOffers()
        {
            var contents = new AHCRemoteIOSettingTable.ContentsModel(AHCRemoteIOSettingTable.PropertyKind.None, 0, "");
            var io = new AHCRemoteIOSettingTable.RemoteIOTableModel { SettingIONoRange = "101|105|110", SettingAddressRange = "1-50", AddressList = new List<int> { 1, 2 }, Contents = contents };

            // I/O numbers listed one by one are each accepted; others are not
            Assert.True(io.IsUseAvailableIONo(105));
            Assert.True(io.IsUseAvailableIONo(110));
            Assert.False(io.IsUseAvailableIONo(103));

            // a range typed past the last address offered ends at that address
            Assert.Equal(new List<int> { 48, 49, 50 }, io.GetAddressListFromString("48-60"));

            // the same item with one more address is a changed item
            var more = new AHCRemoteIOSettingTable.RemoteIOTableModel { SettingIONoRange = "101|105|110", SettingAddressRange = "1-50", AddressList = new List<int> { 1, 2, 3 }, Contents = contents };
            Assert.False(io.Equals(more));
            Assert.True(io.Equals(new AHCRemoteIOSettingTable.RemoteIOTableModel { SettingIONoRange = "101|105|110", SettingAddressRange = "1-50", AddressList = new List<int> { 2, 1 }, Contents = contents }));
        }

        [Fact]
        public void AhcUnit_AllowsChangingItsConnectInfo()
        {
            // UnitAttribute's constructor reads hidden strings (tv), so the unit is left uninitialized
            var unit = (UnitAttribute)FormatterServices.GetUninitializedObject(typeof(UnitAttributeAHC));
            IUnitEnables enables = new IUnitEnablesAHC(unit);
            Assert.True(enables.CanChangeConnectInfo());
        }
    }
}
