using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties;
using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// FU機能モニタの表示内容管理クラス
    /// </summary> 
    public class FuFunctionModel
    {
        /// <summary>
        ///  機能名情報保持リスト
        /// </summary> 
        public List<FuFunctionSetting> FuFunctionSettingList = new List<FuFunctionSetting>();
    }
}
