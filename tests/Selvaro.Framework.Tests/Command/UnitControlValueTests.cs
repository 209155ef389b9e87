using System;
using System.Globalization;
using System.Threading;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.UnitController;
using R = Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties.Resources;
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

        // A float is shown with '.' and taken back the same way whatever the culture (the unit
        // thread copies each config value's text into the input set).
        [Fact]
        public void FloatValue_CopiedAsText_KeepsItsValueUnderACommaDecimalCulture()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var config = new UnitCtrDspMasterModel(new stValueInfo { size = 4, sig = eCtrValueSigniture.VSIGN_FLOAT, magnification = eCtrMagnification.VMAGNI_x1 });
                config.OriginalData = BitConverter.GetBytes(1.5f);
                var input = new UnitCtrDspMasterModel(new stValueInfo { size = 4, sig = eCtrValueSigniture.VSIGN_FLOAT, magnification = eCtrMagnification.VMAGNI_x1 });

                input.Data = config.Data;

                Assert.Equal("1.5", config.Data);
                Assert.Equal(1.5f, BitConverter.ToSingle(input.OriginalData, 0));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        // A unit's mode code is shown with its own label on the main screen.
        [Fact]
        public void ModeCode_IsShownWithItsOwnLabel()
        {
            Assert.Equal(R.MainteAppliCommon_ModeName_0x2D, MainDisplayString.ToString(0x2D));
            Assert.Equal(R.MainteAppliCommon_ModeName_0x60, MainDisplayString.ToString(0x60));
        }

        // Text entered for a value that is not a number or out of its range is refused, and the
        // value keeps what it held instead of turning into zeros.
        [Fact]
        public void TextThatDoesNotFit_IsRefused_AndTheValueKept()
        {
            var value = new UnitCtrDspMasterModel(new stValueInfo { size = 2, sig = eCtrValueSigniture.VSIGN_UNSIGNED, magnification = eCtrMagnification.VMAGNI_x1 });
            value.Data = "1234";

            Assert.ThrowsAny<Exception>(() => value.Data = "abc");
            Assert.Equal("1234", value.Data);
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
