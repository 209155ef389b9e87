/*
 * Builds a list of M-NET addresses within a range from data read through the package's XML
 * manager. GetAddressList starts from every address in the range and takes out those whose
 * detailed data match certain model or alarm values. The other two overloads only choose the
 * range.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.CommunicationEngine.G50Xml;
using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// G50 Mnetユニット情報の管理と、参照クラス。
    /// ※Mnetユニット情報とは、要求情報-11で参照できる情報です。
    /// </summary>
    public class G50UnitInfoList
    {
        #region 【共通】変数
        MainteToolNetLibrary _mtNetPack;
        #endregion 【共通】変数

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mtNetPack">メンテナンスツールpack</param>
        public G50UnitInfoList(MainteToolNetLibrary mtNetPack)
        {
            this._mtNetPack = mtNetPack;
        }

        #endregion コンストラクタ

        /// <summary>
        /// Mnetユニット情報による探索済みアドレス番号を取得します。
        /// </summary>
        /// <param name="startAddress">検索開始局(1～250)</param>
        /// <param name="endAddress">検索終了局(1～250)</param>
        /// <returns>戻り値：探索済みアドレスのリスト</returns>
        public List<int> GetAddressList(int startAddress, int endAddress)
        {
            // Minimal data for the range. Only addresses whose model differs from one fixed value
            // are queried in detail below.
            List<G50MnetDataModel> dataArray = _mtNetPack.GetXmlManager().GetG50MnetMinimumData(startAddress, endAddress);

            List<int> existsAddress = new List<int>(0);
            foreach (G50MnetDataModel dataObj in dataArray)
            {
                if (dataObj.Model != (string)tv.gya())
                {
                    existsAddress.Add(dataObj.Address);
                }

            }

            // Starts as every address from startAddress to endAddress inclusive. A start above the
            // end leaves it empty.
            List<int> noExistAddress = new List<int>(0);
            for (int i = startAddress; i <= endAddress; i++)
            {
                noExistAddress.Add(i);
            }

            if (existsAddress.Count > 0)
            {
                // Detailed data may come back null or empty, and then the whole range is returned.
                List<G50MnetDataModel> unitData = _mtNetPack.GetXmlManager().GetG50MnetData(existsAddress.ToArray());

                if (unitData != null && unitData.Count > 0)
                {
                    foreach (G50MnetDataModel dataModel in unitData)
                    {
                        // An address is removed when its model equals one value or its alarm code
                        // equals either of two others. Example: range 1 to 5 with only address 3
                        // matching returns 1, 2, 4, 5.
                        if (dataModel.Model == (string)tv.gbl() || dataModel.AlarmCode == (string)tv.gyb() || dataModel.AlarmCode == (string)tv.gyc())
                        {
                            noExistAddress.Remove(dataModel.Address);
                            continue;
                        }

                    }
                }

            }

            return noExistAddress;
        }


        /// <summary>
        /// Mnetユニット情報による探索済みアドレス番号を取得します。
        /// </summary>
        /// <returns>戻り値：探索済みアドレスのリスト</returns>
        public List<int> GetAddressList()
        {
            // Uses the full range 1 to 250.
            return GetAddressList(1, 250);
        }

        /// <summary>
        /// 局番の上下限度を指定して、Mnetユニット情報による探索済みアドレス番号を取得します。
        /// </summary>
        /// <param name="unitAdrsType">局番検索タイプ</param>
        /// <returns>戻り値：探索済みアドレスのリスト</returns>
        public List<int> GetAddressList(UnitAddressType unitAdrsType)
        {

            // Any type other than the two handled keeps both bounds at 0, so the range list holds
            // only address 0.
            int startAddr = 0;
            int endAddr = 0;
            if (unitAdrsType == UnitAddressType.UnitIC)
            {
                startAddr = 1;
                endAddr = 50;
            }
            else if (unitAdrsType == UnitAddressType.UnitOcOs)
            {
                startAddr = 51;
                endAddr = 100;
            }

            return GetAddressList(startAddr, endAddr);
        }
    }
}
