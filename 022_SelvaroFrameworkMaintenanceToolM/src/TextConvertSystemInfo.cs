/*
 * Exports a stored monitoring session to a text file. The constructor builds an offline library
 * for the request ID. Run clears that library's unit manager, loads the session's unit rows
 * through SystemInfo.Load, and writes a title line followed by one line per loaded unit. Each line
 * picks the columns listed in _convertTable from MainFormLib's title or value arrays and joins
 * them with the separator string from tv.cub(). The unit manager is cleared again in finally, so
 * the offline state is reset even when loading or writing throws.
 */
using Selvaro.Framework.MaintenanceTool.Database;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Selvaro.Framework.CommunicationEngine.Mnet;
using System.IO;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    public class TextConvertSystemInfo
    {
        private MainteToolNetLibrary _mtNetPack;
        /// <summary>
        /// Run reads units only from this offline library, never from the live one.
        /// </summary>
        private MainteToolNetLibrary _offlineMtNetPack;
        /// <summary>
        /// Titles and cell text come from this helper, which is built on the live library.
        /// </summary>
        private MainFormLib _mainLib;

        /// <summary>
        /// Fixed at construction, this is the one session every Run exports.
        /// </summary>
        public string RequestID { get; private set; }

        /// <summary>
        /// " Address",
        /// " Kisyu",
        /// " Attribute",
        /// " Location",
        /// " Operating Rate(%) now",
        /// " Operating Rate(%) past",
        /// " Power Consumption Rate(W) now",
        /// " Power Consumption Rate(W) past"
        /// </summary>
        private List<int> _convertTable = new List<int>() {0, 1, 2, 3, 4, 5, 6, 7};

        /// <summary>
        /// TextConvertSystemInfoのインスタンスを生成する。
        /// </summary>
        /// <param name="mtNetPack"></param>
        /// <param name="requestID"></param>
        public TextConvertSystemInfo(MainteToolNetLibrary mtNetPack, string requestID)
        {
            this.RequestID = requestID;
            _mtNetPack = mtNetPack;
            _offlineMtNetPack = OperationMonitorLibrary.CreateMtNetLibraryOffline(_mtNetPack, requestID);
            _mainLib = new MainFormLib(_mtNetPack);
        }

        /// <summary>
        /// テキストファイルにモニタ情報を出力する。
        /// </summary>
        /// <param name="filePath">出力するファイルのパス</param>
        public void Run(string filePath)
        {
            var systemInfo = new SystemInfo(_offlineMtNetPack);

            //システムINFOにリクエストIDをセット
            try
            {
                // Clearing first means only the units of this request are present when rows are
                // mapped back to addresses.
                _offlineMtNetPack.InitializeUnitInfoManager();
                var unitInfoList = new List<UnitInfoModel>();
                systemInfo.Load(this.RequestID, out unitInfoList);

                // FileMode.Create truncates an existing file. Encoding.GetEncoding throws if the
                // name from tv.dbi() is unknown, and in that case the file has already been
                // opened.
                using (StreamWriter stream = new StreamWriter(File.Open(filePath, FileMode.Create), Encoding.GetEncoding((string)tv.dbi())))
                {

                    stream.WriteLine(this.CreateTitles(_convertTable));
                    // Select is lazy, so each row is mapped to its unit entry just before its line
                    // is written, in the order the rows were loaded.
                    foreach (var unitInfoLine in unitInfoList.Select(this.CalculateUnitData))
                    {
                        stream.WriteLine(this.CreateLine(unitInfoLine, _convertTable));
                    }
                }

            }
            finally
            {
                _offlineMtNetPack.InitializeUnitInfoManager();
            }
        }
        /// <summary>
        /// タイトルから、テキストファイルに出力されるタイトルラインを生成する。
        /// </summary>
        /// <param name="columnsToOutput">テキストファイルに出力されるタイトルのインデックス</param>
        /// <returns></returns>
        private string CreateTitles(IEnumerable<int> columnsToOutput)
        {
            var infos = this._mainLib.GetIndividualInfoTitle();
            // Every index in columnsToOutput must exist in the title array. With the table 0 to 7,
            // at least eight titles are needed, or indexing throws.
            return string.Join((string)tv.cub(), columnsToOutput.Select(a => infos[a]));
        }
        /// <summary>
        /// DBから取れた値に基づき、テキストファイルに書かれる行を生成する
        /// </summary>
        /// <param name="unit">DBから取れた値</param>
        /// <param name="columnsToOutput">出力されるインデックス</param>
        /// <returns></returns>
        private string CreateLine(UnitAttribute unit, IEnumerable<int> columnsToOutput)
        {
            string[] infos = this._mainLib.GetIndividualInfo(unit);
            // The same index rule applies to the value array of each unit.
            return string.Join((string)tv.cub(), columnsToOutput.Select(a => infos[a]));
        }
        /// <summary>
        /// GetIndividualInfo関数でタイトルとそれぞれのカラム値を取得する為にDBから取った値をUnitAttributeMonitorInfoクラスの値として計算する。
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        private UnitAttribute CalculateUnitData(UnitInfoModel a)
        {
            // Only UnitAdrs is used. The returned entry is the one Load filled through FromDB, not
            // the raw row.
            return _offlineMtNetPack.UnitAttributeInfo[a.UnitAdrs];
        }
    }
}
