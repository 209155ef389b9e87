/*
 * Builds the data for the error report test screen from the stored unit attributes and sends a
 * test error report to a chosen unit. GetModel only reads stored data, while Send issues one
 * polling request.
 */
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using System;
using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// LonWorks異常通報試験の通信処理クラス
    /// </summary>
    public class G50ErrorReportTest
    {
        /// <summary>
        /// MainteToolNetLib参照オブジェクト
        /// </summary>
        private MainteToolNetLibrary _mtNetPack;

        #region Public Method
        /// <summary>
        /// constructor
        /// </summary>
        public G50ErrorReportTest(MainteToolNetLibrary mtNetPack)
        {
            _mtNetPack = mtNetPack;
        }

        /// <summary>
        /// 通信を行いG50ErrorReportTestModelのインスタンスを返す関数
        /// </summary>
        /// <returns>G50異常試験画面で表示するデータモデルのインスタンス</returns>
        public G50ErrorReportTestModel GetModel()
        {
            G50ErrorReportTestModel model = new G50ErrorReportTestModel();
            foreach(UnitAttribute unitA in _mtNetPack.UnitAttributeInfo)
            {
                // Units with code NONE_UNIT are skipped. A TR unit sets G50Address and is not
                // listed, so the last TR found wins, and G50Address stays null when there is none.
                // Every other unit is added with its address and code.
                switch((AttributeCodes)unitA.AttributeCode)
                {
                    case AttributeCodes.NONE_UNIT:
                        continue;
                    case AttributeCodes.TR:
                        model.G50Address = unitA.Address;
                        continue;
                    default:
                        break;
                }
                var addrAndAttr = new KeyValuePair<int, AttributeCodes>(unitA.Address, (AttributeCodes)unitA.AttributeCode);
                model.SrcAddrAndAttrList.Add(addrAndAttr);
            }
            return model;
        }

        /// <summary>
        /// LonWorks異常通報を発報する
        /// </summary>
        /// <param name="dstAddr">異常通報する先のアドレス(異常発報処理を行わせる盤のアドレス)</param>
        /// <param name="srcAddr">異常可装置のアドレス</param>
        /// <param name="srcAttr">異常可装置の装置種類</param>
        /// <param name="errCode">異常コード</param>
        /// <returns></returns>
        public bool Send(int dstAddr, int srcAddr, AttributeCodes srcAttr, int errCode)
        {
            string msg = MnetCommandsGenerator.G50ErrorReportTest(dstAddr, srcAddr, srcAttr, errCode).RequestCommand;
            string rtnMsg = _mtNetPack.MonManager.Polling(msg, dstAddr).ToUpper();
            // Success means only that some non-empty reply came back; its content is not checked,
            // and the upper-casing does not affect the result.
            if (string.IsNullOrEmpty(rtnMsg))
            {
                return false;
            }
            return true;
        }
        #endregion
    }
}
