/*
 * Reads and writes version "2" of a favorites file by overriding section readers and writers from
 * FavoriteManager. Each reader splits one line with FileManager.Split and returns quietly when
 * that gives null. Parsed rows go into the inherited ChartSettingList and UnitItemList. The
 * writers emit a title line, then data rows whose field order matches what the readers index.
 */
using System;
using System.Drawing;
using System.Reflection;
using DataAnalysisSupport.Controls.FlexGrids;
using DataAnalysisSupport.Databases;
using static DataAnalysisSupport.Databases.ReadTables.MonitorUnitInfo;
using DataAnalysisSupport.Exceptions;
using DataAnalysisSupport.Forms;

namespace DataAnalysisSupport.Managers
{
    internal class FavoriteFileVersion2 : FavoriteManager
    {
        /// <summary>
        /// The enum names are written as the column header, so their order must match the six
        /// fields written per row and the indices ReadChartSetting reads.
        /// </summary>
        private enum ChartSettingTitle
        {
            GraphNo,
            Auto,
            Upper1,
            Lower1,
            Upper2,
            Lower2
        }

        /// <summary>
        /// ReadVersion compares the first field of the version line exactly against this, so "2.0"
        /// would be rejected.
        /// </summary>
        private const string Version = "2";

        protected override void ReadChartSetting(string line)
        {
            var strDatas = FileManager.Split(line);

            if (strDatas == null) return;

            var number = int.Parse(strDatas[0]);
            // This Enum.Parse overload is case-sensitive, so "on" throws instead of matching ON.
            var auto = (ChartFlexGrid.Auto)Enum.Parse(typeof(ChartFlexGrid.Auto), strDatas[1]);

            // Only ON and OFF rows are kept; any other Auto value is read and then dropped.
            // ON rows carry no limits, so they are stored as zeros and any further fields
            // are ignored.
            if (auto == ChartFlexGrid.Auto.ON)
                ChartSettingList.Add(new ChartFlexGrid.Record(number, auto, 0, 0, 0, 0));
            else if (auto == ChartFlexGrid.Auto.OFF)
                ChartSettingList.Add(new ChartFlexGrid.Record(number, auto, double.Parse(strDatas[2]), double.Parse(strDatas[3]),
                    double.Parse(strDatas[4]), double.Parse(strDatas[5])));
        }

        protected override void ReadSelectedData(string line)
        {
            var strData = FileManager.Split(line);

            if (strData == null) return;

            // A row whose attribute and item pair has no match in the database unit list is
            // skipped rather than raising an error.
            var monitorUnitInfo = DatabaseManager.GetInstance().UnitInfoList.Find(
                info => info.Attribute == strData[0] && info.Item == strData[1]);

            if (monitorUnitInfo == null) return;

            UnitItemList.Add(new UnitFlexGrid.Record
            {
                UnitInfo = monitorUnitInfo,
                LineColor = ColorTranslator.FromHtml(strData[2]),
                Axis = int.Parse(strData[3])
            });
        }

        protected override void ReadVersion(string line)
        {
            var strDatas = FileManager.Split(line);

            if (strDatas == null) return;

            LogManager.Info(string.Format(cs.Checking_of_the_format, SectionType.Version, strDatas[0], strDatas[1]));

            if (strDatas[0] != Version)
                throw new UnexpectedFormatException();
        }

        protected override void WriteChartSetting(FileManager writer)
        {
            writer.WriteLine(string.Format(cs.A_line_of_title, SectionType.GraphSetting));
            writer.WriteEnumNames(typeof(ChartSettingTitle));

            // The limits are formatted with ToString and read back with double.Parse, both using
            // the current culture.
            ChartSettingList.ForEach(chartSetting =>
                writer.WriteArray(chartSetting.No.ToString(),
                    chartSetting.Auto.ToString(),
                    chartSetting.Upper1.ToString(),
                    chartSetting.Lower1.ToString(),
                    chartSetting.Upper2.ToString(),
                    chartSetting.Lower2.ToString()));
        }

        protected override void WriteVersion(FileManager writer)
        {
            writer.WriteLine(string.Format(cs.A_line_of_title, SectionType.Version));
            // The assembly version goes in the second field, which ReadVersion only logs.
            writer.WriteArray(Version, Assembly.GetExecutingAssembly().GetName().Version.ToString());
        }
    }
}
