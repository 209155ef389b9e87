using System;
using System.Collections.Generic;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHC;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.DriveOperation;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Xunit;

namespace Selvaro.Framework.Tests.Command
{
    /// <summary>
    /// 022 Command: for each command family whose analysis reads no hidden string (tv), the request
    /// MnetCommandsGenerator builds, answered by the stand-in converter, read by MnetCommandsAnalyzer.
    /// </summary>
    public class MnetCommandFamilyTests
    {
        private const int Unit = 0x21;

        private static string Answer(string request, string unitReply)
        {
            var frame = new MnetCommandFrame(CommDirection.Tx, 0x00, Unit, request);
            string line = MnetCommandFrameTests.Exchange(string.Format("{0:X2} {1} {2}", Unit, request, unitReply), frame.ToString());
            return new MnetCommandFrame(line).Command.ToCommand();
        }

        [Fact]
        public void HumidifierMode()
        {
            var req = MnetCommandsGenerator.HumidOpeMonReq(Unit);
            string reply = Answer(req.RequestCommand, MnetRecieveCommands.HumidifierMonRes + "02");
            eHumidifierMode mode;
            Assert.Equal(MnetCommandAnalyzerResult.OK, MnetCommandsAnalyzer.HumidOpeMonRes(reply, out mode));
            Assert.Equal(eHumidifierMode.WaterShortage, mode);
        }

        [Fact]
        public void Damper()
        {
            var req = MnetCommandsGenerator.DumperOpeMonReq(Unit);
            string reply = Answer(req.RequestCommand, MnetRecieveCommands.DamperMonRes + "00");
            eDamper damper;
            Assert.Equal(MnetCommandAnalyzerResult.OK, MnetCommandsAnalyzer.DumperOpeMonRes(reply, out damper));
            Assert.Equal(eDamper.Lossnay, damper);
        }

        [Fact]
        public void FanSpeed()
        {
            var req = MnetCommandsGenerator.WindValueMonReq(Unit);
            string reply = Answer(req.RequestCommand, MnetRecieveCommands.WindValueMon + "03");
            int value;
            Assert.Equal(MnetCommandAnalyzerResult.OK, MnetCommandsAnalyzer.WindValueMonRes(reply, out value));
            Assert.Equal(3, value);
        }

        [Fact]
        public void ValveOpening()
        {
            var req = MnetCommandsGenerator.ValvOpenMonReq(Unit);
            string reply = Answer(req.RequestCommand, MnetRecieveCommands.ValveOpenMon + "0123000001");
            int level;
            eValveFixRelease fix;
            Assert.Equal(MnetCommandAnalyzerResult.OK, MnetCommandsAnalyzer.ValveOpenMonRes(reply, out level, out fix));
            Assert.Equal(123, level);
            Assert.Equal(eValveFixRelease.Fix, fix);
        }

        [Fact]
        public void NewMemoryDipSwitch()
        {
            var req = MnetCommandsGenerator.NewMemoryDipSWMonReq(Unit);
            string reply = Answer(req.RequestCommand, MnetRecieveCommands.NewMemoryMon + "00000000000A03");
            int op6, op7;
            Assert.Equal(MnetCommandAnalyzerResult.OK, MnetCommandsAnalyzer.NewMemoryDipSWMonRes(reply, out op6, out op7));
            Assert.Equal(0x0A, op6);
            Assert.Equal(0x03, op7);
        }

        [Fact]
        public void UnitTypeName()
        {
            var req = MnetCommandsGenerator.UnitTypeMonReq(Unit);
            string reply = Answer(req.RequestCommand, MnetRecieveCommands.UnitTypeMonRes + "010203" + "5459504541" + "00");
            string name;
            MnetCommandsAnalyzer.UnitTypeMonRes(reply, out name);
            Assert.Equal("TYPEA", name);
        }

        [Fact]
        public void VentilationUnitFunctions()
        {
            var req = MnetCommandsGenerator.VentilationUnitFunctionMonReq(Unit);
            // OP1: humidifier function selected, no automatic humidifying; OP2: fan function, three steps
            string reply = Answer(req.RequestCommand, MnetRecieveCommands.VentilationUnitFunctionMonRes + "08" + "82");
            VentilationUnitFunctionModel functions;
            Assert.Equal(MnetCommandAnalyzerResult.OK, MnetCommandsAnalyzer.VentilationUnitFunctionMonRes(reply, out functions));
            Assert.True(functions.HasHumidifierFunction);
            Assert.False(functions.HasAutoHumidifier);
            Assert.True(functions.HasFanFunction);
        }

        [Fact]
        public void IndoorUnitFunctions()
        {
            var req = MnetCommandsGenerator.ICFunctionMonReq(Unit);
            // OP1 0x21: heat pump with louver; OP2 0x01: ventilation interlock, sensor on the body
            string reply = Answer(req.RequestCommand, MnetRecieveCommands.ICFunctionMon + "21" + "01");
            ICFunctionMonitorModel functions;
            Assert.Equal(MnetCommandAnalyzerResult.OK, MnetCommandsAnalyzer.ICFunctionMonRes(reply, out functions));
            Assert.Equal(ICFunctionMonitorModel.ICFunctionHeatType.HeatPump, functions.HeatType);
            Assert.True(functions.HasLouver);
            Assert.True(functions.HasVentilationConnect);
            Assert.Equal(ICFunctionMonitorModel.ICFunctionSensorPosition.OnBody, functions.SensorPosition);
        }

        [Fact]
        public void EcConnectionInfo_EachAnalyzerReadsOnlyItsOwnReply()
        {
            var info = new ConnectionInfoEcModel();
            // higher controller 1 answers with its own reply: OP3-OP6 are its address
            string joui = Answer(MnetCommandsGenerator.JouiMonReq(Unit, 0).RequestCommand, MnetRecieveCommands.Joui1Mon + "0000C0A8000A000000010001");
            Assert.Equal(MnetCommandsAnalyzer.MonitorCommandResponseCheckKind.OK, MnetCommandsAnalyzer.JouiMonRes(joui, 0, ref info));
            Assert.Equal("192.168.0.10", info.EcConnectInfo[0].IPAddress);

            // that reply given to the info-2 analyzer is no version or DB number; the info-2 reply is
            Assert.Equal(MnetCommandsAnalyzer.MonitorCommandResponseCheckKind.NoResponse, MnetCommandsAnalyzer.EcConnectInfo2MonRes(joui, ref info));
            Assert.Null(info.DBNo);
            string info2 = Answer(MnetCommandsGenerator.EcConnectInfo2MonReq(Unit).RequestCommand, MnetRecieveCommands.EcConnectInfo2Mon + "00000102030A");
            Assert.Equal(MnetCommandsAnalyzer.MonitorCommandResponseCheckKind.OK, MnetCommandsAnalyzer.EcConnectInfo2MonRes(info2, ref info));
            Assert.NotNull(info.DBNo);
        }

        [Fact]
        public void SettingFrames_CarryFlagsInHex_AndHundredthsAsEntered()
        {
            // AI on ports 1, 3, 7 and 8 is the byte C5, which the model-setting monitor reads back as the same ports
            var ai = new List<bool> { true, false, true, false, false, false, true, true };
            Assert.Equal(MnetSendCommands.AHCKishuSetting + "%140009c5000000",
                MnetCommandsGenerator.AHCKishuSettingReq(Unit, AHCMonitor.UseExpandModule.None, ai).RequestCommand);
            string reply = Answer(MnetCommandsGenerator.AHCKishiSettingMonReq(Unit).RequestCommand, MnetRecieveCommands.AHCKishiSettingMon + "00" + "02" + "C5");
            AHCMonitor.UseExpandModule module;
            AHCMonitor.AHCKisyu kisyu;
            List<bool> read;
            bool flexible;
            Assert.True(MnetCommandsAnalyzer.AHCKishiSettingMonRes(reply, out module, out kisyu, out read, out flexible));
            Assert.Equal(ai, read);

            // LEV 1 at level 100, not fixed: the release flag 0x8000 with the level, four hex digits
            Assert.Equal(MnetSendCommands.IcLevSet + "01098064", MnetCommandsGenerator.SetICLev(Unit, 1, 100, false).RequestCommand);

            // 1.15 kWh from 1 April: integer part 0001, hundredths 15
            Assert.Equal(MnetSendCommands.OldMeasMcPhotocalorieSet + "S01" + "09" + "0401" + "01" + "0001" + "15" + "22",
                MnetCommandsGenerator.SetOldMeasMcPhotocalorie(Unit, 1, new DateTime(2024, 4, 1), PowerTimeClassification.Old7MorningTimeAmount, 1.15, ConnectDeviceModel.PulseUnit.kWhAll).RequestCommand);
        }
    }
}
