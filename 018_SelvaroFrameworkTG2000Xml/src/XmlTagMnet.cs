/*
 * Works out which message type an XML string belongs to. XmlTagMnet holds three candidate XmlBase
 * entries. It scans the input for an element named tagName, and if one is seen it passes the whole
 * string to each candidate in turn. It returns the first type a candidate reports, or null.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;

namespace Selvaro.Framework.TG_2000.Xml
{
    public enum MnetAttr
    {
        Group,
        Drive,
        Mode,
        ModeStatus,
        SetTemp,
        InletTemp,
        AirDirection,
        FanSpeed,
        RemoCon,
        DriveItem,
        ModeItem,
        SetTempItem,
        FilterItem,
        CheckWaterItem,
        FilterSign,
        SetbackControl,
        Ventilation,
        VentiDrive,
        VentiFan,
        ErrorSign,
        CheckWater,
        TempLimitCool,
        TempLimitHeat,
        TempLimit,
        CoolMin,
        CoolMax,
        HeatMin,
        HeatMax,
        AutoMin,
        AutoMax,
        Address,
        Model,
        AlarmCode,
        IcKind,
        AutoModeSW,
        DryModeSW,
        FanModeSW,
        FanSpeedSW,
        FanAutoSW,
        FanExLowSW,
        AirDirectionSW,
        AirStageSW,
        AirAutoSW,
        SwingSW,
        VentilationSW,
        BypassSW,
        LcAutoSW,
        HeatRecoverySW,
        MidTempSW,
        HeatingSW,
        HeatingEcoSW,
        HotWaterSW,
        AntiFreezeSW,
        CoolingSW,
        TempDetail,
        AttributeCode,
        ModelCode,
        LocationCode,
        CapacityCode,
        // Names 034 uses (it was written for another version of these messages); nothing here reads them.
        Abnormality,
        Addr,
        Error,
        EmergencyStop,
        Interlock,
        Late,
        Missing,
        Off,
        OnOff,
        Operating,
        Reserve,
        Result,
        Start,
        Stop,
        Trial,
        Trouble
    }

    public enum AlarmStatusListAttr
    {
        Address,
        Model,
        Group,
        GroupNameWeb,
        AlarmCode,
        CENo,
        CEName
    }

    public enum DdcAlarmStatusListAttr
    {
        Address,
        Contact,
        Group,
        GroupNameWeb,
        AlarmCode
    }



    public sealed class XmlTagMnet : List<XmlBase>, IXmlType
    {
        /// <summary>
        /// This is compared with the name of each element the reader meets while scanning.
        /// </summary>
        static readonly string tagName = string.Empty;

        /// <summary>
        /// The order of Add sets precedence, because Find stops at the first entry that returns a
        /// type.
        /// </summary>
        internal XmlTagMnet()
        {
            Add(new XmlDdcAlarmStatusList());
            Add(new XmlAlarmStatusList());
            Add(new XmlMnet());
        }

        public Type GetXmlType(string xmlString)
        {
            var found = false;
            var remainString = string.Empty;
            XmlTextReader reader = null;
            Type xmlType = null;
            try
            {
                reader = new XmlTextReader(new StringReader(xmlString));
                // With XmlResolver set to null, the reader does not fetch external DTDs or
                // entities named in the input.
                reader.XmlResolver = null;
                // The loop keeps reading after a match. If a later read throws, the exception is
                // swallowed below, but a match already recorded still counts.
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element && tagName == reader.Name)
                    {
                        found = true;
                        // The candidates receive the whole input string, not just the matching
                        // element.
                        remainString = xmlString;
                    }
                }
            }
            catch (Exception)
            {
            }
            if (found)
            {
                // The lambda stores its result in xmlType, and Find's own return value is ignored.
                // If no candidate matches, xmlType keeps the null from the last call.
                Find(
                    (XmlBase xmlBase) =>
                    {
                        xmlType = xmlBase.GetXmlType(remainString);
                        if (xmlType != null)
                        {
                            return true;
                        }
                        return false;
                    }
                );
                return xmlType;
            }
            return null;
        }
    }
}
