using System;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.UnitController;
using Xunit;

namespace Selvaro.Framework.Tests.Command
{
    /// <summary>
    /// 022 UnitController: a value the unit-control plug-in describes (stValueInfo) shown with its
    /// magnification. The plug-in itself is a native library loaded by path whose export names are
    /// hidden strings (tv), so the values are built here as it would hand them over.
    /// </summary>
    public class UnitControlValueTests
    {
        [Theory]
        [InlineData(eCtrMagnification.VMAGNI_x1, "1234")]
        [InlineData(eCtrMagnification.VMAGNI_x100, "12.34")]
        [InlineData(eCtrMagnification.VMAGNI_d10, "12340")]
        [InlineData(eCtrMagnification.VMAGNI_x8bit, "4")]
        public void UnsignedValue_IsShownWithItsMagnification(eCtrMagnification magnification, string shown)
        {
            var value = new UnitCtrDspMasterModel(new stValueInfo { size = 2, sig = eCtrValueSigniture.VSIGN_UNSIGNED, magnification = magnification });
            value.OriginalData = BitConverter.GetBytes((ushort)1234);

            Assert.Equal(shown, value.DispData);
        }

        [Fact]
        public void DataOfAnotherSize_ShowsNothing()
        {
            var value = new UnitCtrDspMasterModel(new stValueInfo { size = 2, sig = eCtrValueSigniture.VSIGN_UNSIGNED, magnification = eCtrMagnification.VMAGNI_x10 });
            value.OriginalData = new byte[] { 1, 2, 3, 4 };

            Assert.Equal("", value.DispData);
        }
    }
}
