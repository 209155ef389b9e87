using System.Collections.Generic;

namespace TendencyAnalysis
{
    /// <summary>
    /// Per-series settings the main screen hands to the Controller: what to extract and how to
    /// group it.
    /// </summary>
    public static class ControllerSettings
    {
        //抽出条件
        public class ExtractCondition
        {
            public string unitType = string.Empty;                                      //ユニット種類(属性名)
            public List<int> structureList = new List<int>();                           //対象SCファイルのインデックス
            public Constants.UnitAdditionalParam unitAdditionalParam = Constants.UnitAdditionalParam.None;
            public List<uint> unitAdditionalParamList = new List<uint>();               //付加項目候補のインデックス
            public bool termSetting;                                                    //期間指定の有無
            public string startDate = string.Empty;
            public string endDate = string.Empty;
            public int month;                                                           //Constants.Month のビット和
            public int dayOfWeek;                                                       //Constants.DayOfWeek のビット和
        }

        //グルーピング条件
        public class GroupingCondition
        {
            public Constants.GroupingType type = Constants.GroupingType.Unit;
            public bool termSetting;                                                    //期間の内訳指定の有無
            public List<GroupingConditionDetail> detail = new List<GroupingConditionDetail>();
        }

        //グルーピング条件の内訳(名前と対象のリスト)
        public class GroupingConditionDetail
        {
            public string name = string.Empty;
            public List<int> data = new List<int>();
        }
    }

    //グルーピング画面へのパラメータ
    public class FormGroupingParam
    {
        public ControllerSettings.GroupingCondition groupingCondition;
        public ControllerSettings.ExtractCondition extractCondition;
        public List<DataManager.ScInfo> scInfoList;
        public List<int> addressList;

        /// <summary>
        /// Stores the caller's objects, not copies, so changes the grouping screen makes to these
        /// conditions and lists are seen by the caller.
        /// </summary>
        public FormGroupingParam(ControllerSettings.GroupingCondition groupingCondition, ControllerSettings.ExtractCondition extractCondition, List<DataManager.ScInfo> scInfoList, List<int> addressList)
        {
            this.groupingCondition = groupingCondition;
            this.extractCondition = extractCondition;
            this.scInfoList = scInfoList;
            this.addressList = addressList;
        }
    }

    //グラフデータ取得スレッドへのパラメータ
    public class DrawingThreadParameter
    {
        public bool series1Enable;
        public bool series2Enable;
        public bool sortEnable;
        /// <summary>
        /// Copied from the UI thread, because the work runs on a worker thread that does not share
        /// the UI thread's current culture.
        /// </summary>
        public System.Globalization.CultureInfo culture;
    }

    //演算子の表示位置
    public enum FUNC_POS { CENTER, PREPOSITION }

    //言語名
    public static class EnumLanguage
    {
        public const string Japanese = "ja-JP";
        public const string English = "en-US";
    }
}
