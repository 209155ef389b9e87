// Declared nowhere in the checkout. UnitAttribute.MonitorUnitIdentificationInfo creates it to read
// a unit's type name and serial number; the requests (MnetCommandsGenerator.UnitTypeNameMonReq,
// SerialNumberMonReq) and the multi-frame reply analysers (MnetCommandsAnalyzer.UnitTypeInfMonRes,
// SerialNumberInfMonRes) are there and had no other caller. Frames are asked for from number 1,
// as UnitAttribute asks for the type-name frames on a G50.
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>ユニット識別情報（機種名・製造番号）の監視</summary>
    public class UnitInformationManagement
    {
        /// <summary>監視結果</summary>
        public class MonitorInfo
        {
            public string TypeName { get; set; } = "";
            public UnitIdFunc_WriteSts WriteSts_TypeName { get; set; } = UnitIdFunc_WriteSts.No;
            public string SerialNumber { get; set; } = "";
            public UnitIdFunc_WriteSts WriteSts_SerialNumber { get; set; } = UnitIdFunc_WriteSts.No;
        }

        private readonly MainteToolNetLibrary _mtNetPackage;

        public UnitInformationManagement(MainteToolNetLibrary mtNetPackage)
        {
            _mtNetPackage = mtNetPackage;
        }

        /// <summary>機種名と製造番号を監視する。応答のない項目は空のまま。</summary>
        public MonitorInfo MonitorUnitIdentificationInfo(int adr)
        {
            var info = new MonitorInfo();
            var typeNameReq = MnetCommandsGenerator.UnitTypeNameMonReq(adr, 1);
            if (_mtNetPackage.MonManager.Polling(typeNameReq) && typeNameReq.HasResponse()
                && MnetCommandsAnalyzer.UnitTypeInfMonRes(typeNameReq.ResponseCommands, out var typeName, out var typeNameSts))
            {
                info.TypeName = typeName;
                info.WriteSts_TypeName = typeNameSts;
            }
            var serialReq = MnetCommandsGenerator.SerialNumberMonReq(adr, 1);
            if (_mtNetPackage.MonManager.Polling(serialReq) && serialReq.HasResponse()
                && MnetCommandsAnalyzer.SerialNumberInfMonRes(serialReq.ResponseCommands, out var serialNumber, out var serialSts))
            {
                info.SerialNumber = serialNumber;
                info.WriteSts_SerialNumber = serialSts;
            }
            return info;
        }
    }
}
