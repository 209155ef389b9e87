using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// システム設定DBに使用する項目
    /// </summary>
    public class SystemSettingModel
    {
        /// <summary>システムNo</summary>
        public int SystemNo;
        /// <summary>システム名</summary>
        public string SystemName;
        /// <summary>顧客No</summary>
        public int CustomerNo;
        /// <summary>通信情報</summary>
        public OperateMode OpeMode;
        /// <summary>コメント</summary>
        public string Comment;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SystemSettingModel()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="systemNo">システムNo</param>
        /// <param name="systemName">システム名</param>
        /// <param name="customerNo">顧客No</param>
        /// <param name="opeMode">通信情報</param>
        /// <param name="comment">コメント</param>
        public SystemSettingModel(int systemNo,string systemName,int customerNo,OperateMode opeMode,string comment)
        {
            SystemNo = systemNo;
            SystemName = systemName;
            CustomerNo = customerNo;
            OpeMode = opeMode;
            Comment = comment;
        }
    }

    /// <summary>
    /// 顧客設定DBに使用する項目
    /// </summary>
    public class CustomerSettingModel
    {
        /// <summary>顧客No</summary>
        public int CustomerNo;
        /// <summary>顧客名</summary>
        public string CustomerName;
        /// <summary>エリアNo</summary>
        public int AreaNo;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CustomerSettingModel()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="customerNo">顧客No</param>
        /// <param name="customerName">顧客名</param>
        /// <param name="areaNo">エリアNo</param>
        public CustomerSettingModel(int customerNo, string customerName,int areaNo)
        {
            CustomerNo = customerNo;
            CustomerName = customerName;
            AreaNo = areaNo;
        }
    }

    /// <summary>
    /// エリア設定DBに使用する項目
    /// </summary>
    public class AreaSettingModel
    {
        /// <summary>エリアNo</summary>
        public int AreaNo;
        /// <summary>エリア名</summary>
        public string AreaName;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AreaSettingModel()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="areaNo">エリアNo</param>
        /// <param name="areaName">エリア名</param>
        public AreaSettingModel(int areaNo, string areaName)
        {
            AreaNo = areaNo;
            AreaName = areaName;
        }
    }

    /// <summary>
    /// 顧客設定情報に使用する項目
    /// </summary>
    public class CustomerSettingInfoModel
    {
        /// <summary>
        /// エリア名
        /// </summary>
        public string AreaName { get; set; }

        /// <summary>
        /// 顧客名
        /// </summary>
        public string CustomerName { get; set; }

        /// <summary>
        /// システム名
        /// </summary>
        public string SystemName { get; set; }
    }

}
