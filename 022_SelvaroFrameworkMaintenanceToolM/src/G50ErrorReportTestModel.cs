using System.Collections.Generic;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// G50異常試験画面で表示するデータモデル
    /// </summary>
    public class G50ErrorReportTestModel
    {
        /// <summary>GメイントランスのMNETアドレス or null</summary>
        public int? G50Address;
        /// <summary>異常通報を出せる装置のアドレスと装置種類のリスト</summary>
        public List<KeyValuePair<int, AttributeCodes>> SrcAddrAndAttrList = new List<KeyValuePair<int, AttributeCodes>>();
    }
}
