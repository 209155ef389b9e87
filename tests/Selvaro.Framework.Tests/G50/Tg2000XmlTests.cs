using System.Xml;
using Selvaro.Framework.TG_2000.Xml;
using Xunit;
using G50Family = Selvaro.Framework.CommunicationEngine.Kernel.Mnet.G50Family;

namespace Selvaro.Framework.Tests.G50
{
    /// <summary>
    /// TG-2000 XML request building and reply parsing, through XmlFactory as 034's G50 classes use it.
    /// Messages whose element names are in hidden-string tables stop there; SystemData and the
    /// incident-code list name theirs in plain text.
    /// </summary>
    public class Tg2000XmlTests
    {
        private static XmlDocument Load(string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc;
        }

        [Fact]
        public void SystemDataGetRequestCarriesTheModeAttributesInTheMelsecEnvelope()
        {
            var xml = (XmlSystemData)XmlFactory.CreateXml(typeof(XmlSystemData), null, null);
            xml.SetMode(XmlSystemData.SystemDataMode.SystemInfo);

            XmlDocument doc = Load(xml.GetRequestXml());

            Assert.Equal("GET", doc.SelectSingleNode("/MELSEC/use").InnerText);
            XmlElement systemData = (XmlElement)doc.SelectSingleNode("/MELSEC/data/SystemData");
            Assert.NotNull(systemData);
            Assert.True(systemData.HasAttribute("Name"));
            Assert.True(systemData.HasAttribute("MnetAdrs"));
            Assert.False(systemData.HasAttribute("TempUnit"));
        }

        [Fact]
        public void SystemDataSetRequestWritesTheValuesGiven()
        {
            var xml = (XmlSystemData)XmlFactory.CreateXml(typeof(XmlSystemData), null, null);
            xml.SetMode(XmlSystemData.SystemDataMode.TempUnit);
            var value = new XmlSystemData.SystemDataValue { TempUnit = XmlSystemData.TempUnit.Fahrenheit };
            xml.SetAllValues(ref value);

            XmlDocument doc = Load(xml.SetRequestXml());

            Assert.Equal("SET", doc.SelectSingleNode("/MELSEC/use").InnerText);
            Assert.Equal("F", doc.SelectSingleNode("/MELSEC/data/SystemData/@TempUnit").Value);
        }

        [Fact]
        public void SystemDataReplyIsParsedIntoValues()
        {
            const string reply = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><MELSEC><use>GET</use><data>" +
                "<SystemData Name=\"Building A\" MnetAdrs=\"0\" TempUnit=\"F\" /></data></MELSEC>";

            var xml = (XmlSystemData)XmlFactory.CreateXml(typeof(XmlSystemData), reply, null, null);
            XmlSystemData.SystemDataValue value = xml.GetAllValues();

            Assert.Equal("Building A", value.Name);
            Assert.Equal(0, value.MnetAdrs);
            Assert.Equal(XmlSystemData.TempUnit.Fahrenheit, value.TempUnit);
        }

        [Fact]
        public void AttributesTheCallerDisablesAreNotReadFromTheReply()
        {
            const string reply = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><MELSEC><use>GET</use><data>" +
                "<SystemData Name=\"Building A\" VersionDb=\"5.00\" /></data></MELSEC>";

            var xml = (XmlSystemData)XmlFactory.CreateXml(typeof(XmlSystemData), reply,
                attr => !SystemDataAttr.VersionDb.Equals(attr), null);
            XmlSystemData.SystemDataValue value = xml.GetAllValues();

            Assert.Equal("Building A", value.Name);
            Assert.Null(value.VersionDb);
        }

        [Fact]
        public void SetModeKeepsTheFilterOfItsOwnMessageWhenAnotherWasBuiltSince()
        {
            var all = (XmlSystemData)XmlFactory.CreateXml(typeof(XmlSystemData), null, null);
            XmlFactory.CreateXml(typeof(XmlSystemData), attr => !SystemDataAttr.TrendInterval.Equals(attr), null);
            all.SetMode(XmlSystemData.SystemDataMode.MctMeasureTrend);

            XmlDocument doc = Load(all.GetRequestXml());

            Assert.True(((XmlElement)doc.SelectSingleNode("/MELSEC/data/SystemData")).HasAttribute("TrendInterval"));
        }

        [Fact]
        public void G50FamilySetModeKeepsTheFilterOfItsOwnMessageWhenAnotherWasBuiltSince()
        {
            var own = (G50Family.XmlSystemData)G50Family.XmlFactory.CreateXml(G50Family.XmlType.SystemData,
                attr => !G50Family.SystemDataAttr.TempUnit.Equals(attr), null);
            G50Family.XmlFactory.CreateXml(G50Family.XmlType.SystemData, null, null);
            own.SetMode(G50Family.XmlSystemData.SystemDataMode.TempUnit);

            Assert.DoesNotContain("TempUnit", own.GetRequestXml());
        }

        [Fact]
        public void SetModeLeavesOutAModeAttributeTheCallerDisables()
        {
            var xml = (XmlSystemData)XmlFactory.CreateXml(typeof(XmlSystemData), attr => !SystemDataAttr.TrendInterval.Equals(attr), null);
            xml.SetMode(XmlSystemData.SystemDataMode.MctMeasureTrend);

            var systemData = (XmlElement)Load(xml.GetRequestXml()).SelectSingleNode("/MELSEC/data/SystemData");

            Assert.True(systemData.HasAttribute("DecimalPoint"));
            Assert.False(systemData.HasAttribute("TrendInterval"));
        }

        [Fact]
        public void SystemInfoValuesCanBeReadBeforeAReplyFillsThem()
        {
            var xml = (XmlSystemData)XmlFactory.CreateXml(typeof(XmlSystemData), null, null);
            xml.SetMode(XmlSystemData.SystemDataMode.SystemInfo);

            XmlSystemData.SystemDataValue value = xml.GetAllValues();

            Assert.Null(value.Name);
        }

        [Fact]
        public void ASystemDataReplyThatDoesNotParseIsReportedAsAnError()
        {
            const string reply = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><MELSEC><use>GET</use><data>" +
                "<SystemData Name=\"Building A\" MnetAdrs=\"none\" /></data></MELSEC>";

            Assert.Throws<G50XmlException>(() => XmlFactory.CreateXml(typeof(XmlSystemData), reply, null, null));
        }

        [Fact]
        public void IncidentCodeListSetRequestListsEachCode()
        {
            var xml = (XmlIncidentCodeList)XmlFactory.CreateXml(typeof(XmlIncidentCodeList), null, null);
            var value = new XmlIncidentCodeList.IncidentCodeRecordValue { IncidentCode = "E0101" };
            xml.SetRecordAllValues("E0101", ref value);

            XmlDocument doc = Load(xml.SetRequestXml());

            XmlNodeList codes = doc.SelectNodes("/MELSEC/data/IncidentCodeList_DownLoadChg/C00101ReqChg/Incident");
            Assert.Equal(1, codes.Count);
            Assert.Equal("E0101", ((XmlElement)codes[0]).GetAttribute("IncidentCode"));
        }
    }
}
