/*
 * Builds the drawing data for a system diagram from the unit table held by the package object.
 * Each unit that can head a diagram becomes one series. For each series the head unit is resolved
 * from the starting unit's connections, then a breadth-first walk over connection lists collects
 * the units that belong to it, and checks on searched and displayable flags pick a draw status.
 * When drawing is possible, the collected units are sorted by attribute code into four groups and
 * turned into lines. Each indoor-class unit also gets a parent and branch numbers whose count
 * depends on its capacity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;


namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// システム系統図のロジック
    /// </summary>
    public class SystemDiagram
    {
        private MainteToolNetLibrary _mtNetPackage;
        /// <summary>
        /// Converts a capacity value into a table code for units of code 192 or 193 in GetBranchNo;
        /// its rows are fixed when SystemDiagram is constructed.
        /// </summary>
        private CapacityConvertTable _capaCodeTable;

        public SystemDiagram(MainteToolNetLibrary mtNetPackage)
        {
            _mtNetPackage = mtNetPackage;
            // M-NETパッケージ管理者 のユニットに保持している能力値から能力コードに変換できるように必要
            _capaCodeTable = new CapacityConvertTable();
        }

        #region Public Method

        /// <summary>
        /// 全画面表示モードの描画用情報の取得
        /// </summary>
        /// <returns>描画用情報</returns>
        public SystemDiagramDispModel GetAllModel()
        {
            SystemDiagramDispModel allModel = new SystemDiagramDispModel();
            
            // 先頭のユニットを探す
            List<Units> topUnit = new List<Units>();
            // Series are added in the order UnitAttributeInfo enumerates units that pass
            // CanSystemDiagramTop; when several units have code 17, the last one seen stays as TR.
            foreach (UnitAttribute unitAttribute in _mtNetPackage.UnitAttributeInfo)
            {
                if (unitAttribute.IUnitEnables.CanSystemDiagramTop())
                {
                    topUnit.Add(new Units(unitAttribute.Address, unitAttribute.AttributeCode));
                }

                if (unitAttribute.AttributeCode == 17)
                {
                    allModel.SetTR(new Units(unitAttribute.Address, unitAttribute.AttributeCode));
                }
            }

            // Each head is resolved and walked independently, so a unit reachable from two heads
            // can appear in both series.
            foreach (Units unit in topUnit)
            {
                SystemDiagramSeries series = GetTopUnitLines(unit);
                allModel.SeriesList.Add(series);
            }

            return allModel;
        }

        /// <summary>
        /// 選択中シリーズ表示モードの描画用情報の取得
        /// </summary>
        /// <param name="currentUnit">シリーズ番号を探るユニット</param>
        /// <returns>描画用情報</returns>
        public SystemDiagramDispModel GetSeriesModel(Units currentUnit)
        {
            // The same unit is stored by the constructor and again by SetCurrentAddress; the model
            // holds exactly one series, whose status may say it could not be drawn.
            SystemDiagramDispModel seriesModel = new SystemDiagramDispModel(currentUnit);
            // データをセットする
            seriesModel.SetCurrentAddress(currentUnit);

            // 描画すべき情報を取得する
            SystemDiagramSeries series = GetTopUnitLines(currentUnit);
            seriesModel.SeriesList.Add(series);

            return seriesModel;
        }

        #endregion Public Method

        /// <summary>
        /// 先頭のユニットの情報から描画対象の配管と室内情報を返す
        /// </summary>
        /// <param name="topUnit">先頭のユニット</param>
        /// <returns>描画情報</returns>
        private SystemDiagramSeries GetTopUnitLines(Units topUnit)
        {
            // The status is chosen in this order: no resolvable head (a null mapping) or no
            // searched head-capable unit in the mapping gives Unretrieval. A mapped unit that
            // fails the display check gives Uncorrespondence. Only otherwise are lines built.
            // Every path returns a new series, never null.
            SystemDiagramSeries topUnitLines = null;

            // 接続情報から描画対象情報取得
            List<Units> mapping = new List<Units>();
            mapping = GetMapping(topUnit);


            int topAdr;
            if (mapping != null)
            {
                // 対応リストに探索済みのユニットが無い場合は、描画しない
                if (GetTopUnitAddress(mapping, out topAdr))
                {
                    // 対応リストに探索済みでない室内機が含まれている場合
                    if (GetUnitInfoIsSearched(mapping))
                    {
                        // 配管と室内情報を作成する
                        topUnitLines = CreatePipingLines(mapping);
                    }
                    else
                    {
                        // 対応外
                        topUnitLines = new SystemDiagramSeries();
                        topUnitLines.DrawStatus = SystemDiagramDrawStatus.Uncorrespondence;
                    }
                }
                else
                {
                    // 未取得
                    topUnitLines = new SystemDiagramSeries();
                    topUnitLines.DrawStatus = SystemDiagramDrawStatus.Unretrieval;
                }
            }
            else
            {
                // 未取得
                topUnitLines = new SystemDiagramSeries();
                topUnitLines.DrawStatus = SystemDiagramDrawStatus.Unretrieval;
            }
            return topUnitLines;
        }

        /// <summary>
        /// 接続情報から描画対象情報取得
        /// </summary>
        /// <param name="top">先頭のユニット</param>
        /// <returns>描画対象ユニット情報</returns>
        private List<Units> GetMapping(Units top)
        {
            //先頭ユニットの実体を取得
            Units topUnit = GetTopUnit(top);
            // A starting code that GetTopUnit does not handle, or a head that cannot be found
            // through connections, ends here, and GetTopUnitLines then reports the series as not
            // retrieved.
            if (topUnit == null)
            {
                return null;
            }

            List<Units> mapping = new List<Units>();

            //接続情報をたどるようの配列
            Queue<Units> tmpUnits = new Queue<Units>();
            tmpUnits.Enqueue(topUnit);
            List<Units> walked = new List<Units>();

            // Breadth-first walk from the resolved top unit. Units already walked are skipped,
            // so every unit is expanded at most once and the loop ends.
            do
            {
                Units item = tmpUnits.Dequeue();
                if (walked.Contains(item))
                {
                    continue;
                }
                walked.Add(item);
                // Units are looked up by address in _unitInfoManager's table here, while
                // CreatePipingLines and the checks use the package's UnitAttributeInfo.
                UnitAttribute unitInfo = _mtNetPackage._unitInfoManager.UnitAttributeInfo[item.Address];

                // 子機データなし
                if (unitInfo is UnitAttributeNONE)
                {
                    mapping.Add(item);
                }

                // Each code group has its own rule for joining the mapping and queuing neighbours.
                // Code 131 queues only when it is the head, the BC/OC group queues every new
                // neighbour, 129 queues one code-18 neighbour, and code 18 and the default case
                // queue nothing.
                switch (item.AttributeCode)
                {
                    case 131:
                        GetMappingTR(topUnit, item, unitInfo, ref mapping, ref tmpUnits);
                        break;

                    case 128:
                    case 132:
                    case 137:
                    case 155:
                    case 166:
                    case 167:
                    case 168:
                    case 169:
                    case 192:
                    case 193:
                        GetMappingBC(topUnit, item, unitInfo, ref mapping, ref tmpUnits);
                        break;

                    case 129:
                        GetMappingIC(topUnit, item, unitInfo, ref mapping, ref tmpUnits);
                        break;

                    case 18:
                        GetMappingLC(topUnit, item, unitInfo, ref mapping);
                        break;

                    default:
                        if (!mapping.Contains(item))
                        {
                            mapping.Add(item);
                        }
                        break;
                }
            } while (tmpUnits.Count > 0);
            return mapping;
        }

        /// <summary>
        /// TRユニット特例マッピング処理
        /// </summary>
        /// <param name="topUnit"></param>
        /// <param name="item"></param>
        /// <param name="unitInfo"></param>
        /// <param name="mapping"></param>
        /// <param name="tmpUnits"></param>
        private static void GetMappingTR(Units topUnit, Units item, UnitAttribute unitInfo, ref List<Units> mapping, ref Queue<Units> tmpUnits)
        {
            // Only the resolved head is expanded. Another code-131 unit reached through
            // connections is not mapped by this method, and its neighbours are not queued, so the
            // walk stops at other heads.
            if (item.Equals(topUnit))
            {
                if (!mapping.Contains(item))
                {
                    mapping.Add(item);
                }

                if (unitInfo.ConnectInfo.Count > 0)
                {
                    foreach (Units unit in unitInfo.ConnectInfo)
                    {
                        // Neighbours already mapped or already waiting are not queued again; the
                        // caller's walked list catches units that were dequeued but never mapped.
                        if (!mapping.Contains(unit) && !tmpUnits.Contains(unit))
                        {
                            tmpUnits.Enqueue(unit);
                        }
                    }
                }
            }

            return;
        }


        /// <summary>
        /// 室内機のマッピング処理
        /// </summary>
        /// <param name="topUnit"></param>
        /// <param name="item"></param>
        /// <param name="unitInfo"></param>
        /// <param name="mapping"></param>
        /// <param name="tmpUnits"></param>
        private void GetMappingIC(Units topUnit, Units item, UnitAttribute unitInfo, ref List<Units> mapping, ref Queue<Units> tmpUnits)
        {
            // A code-129 unit is mapped unconditionally. The four-argument GetMappingBC then also
            // maps any connected unit of code 128, 192 or 193 whose own connections include the
            // head.
            if (!mapping.Contains(item))
            {
                mapping.Add(item);
            }
            GetMappingBC(topUnit, item, unitInfo, ref mapping);
            // Only the first connected code-18 unit is followed, and it is queued rather than
            // handled here, so it passes through GetMappingLC in its own turn.
            var lc = unitInfo.ConnectInfo.UnitList.Find(u => u.AttributeCode == 18);
            if (lc == null)
            {
                return;
            }

            // 走査済でなければ探索対象に入れる
            if (!mapping.Contains(lc) && !tmpUnits.Contains(lc))
            {
                tmpUnits.Enqueue(lc);
            }
        }


        /// <summary>
        /// 液管のマッピング処理
        /// </summary>
        /// <param name="topUnit"></param>
        /// <param name="item"></param>
        /// <param name="unitInfo"></param>
        /// <param name="mapping"></param>
        private void GetMappingLC(Units topUnit, Units item, UnitAttribute unitInfo, ref List<Units> mapping)
        {
            // 未追加なら追加する
            if (!mapping.Contains(item))
            {
               mapping.Add(item);
            }

            // The one-hop-further check runs for the code-18 unit itself and for each connected
            // code-129 unit. Their 128/192/193 neighbours tied to the head are mapped, along with
            // those 129 units, but nothing is queued from here.
            GetMappingBC(topUnit, item, unitInfo, ref mapping);


            var unitList = unitInfo.ConnectInfo.UnitList.FindAll(u => u.AttributeCode == 129);
            if (unitList.Count <= 0)
            {
                return;
            }

            foreach(var unit in unitList)
            {
                UnitAttribute ua = _mtNetPackage._unitInfoManager.UnitAttributeInfo[unit.Address];

                GetMappingBC(topUnit, unit, ua, ref mapping);
            }


            return;
        }
        /// <summary>
        /// BC、OCのマッピング処理
        /// </summary>
        /// <param name="topUnit"></param>
        /// <param name="item"></param>
        /// <param name="unitInfo"></param>
        /// <param name="mapping"></param>
        /// <param name="tmpUnits"></param>
        private static void GetMappingBC(Units topUnit, Units item, UnitAttribute unitInfo, ref List<Units> mapping, ref Queue<Units> tmpUnits)
        {
            // The unit joins the mapping only if its own connection list holds the head; a unit
            // two hops away is passed through without being mapped.
            foreach (Units chkItem in unitInfo.ConnectInfo)
            {
                if (chkItem.Equals(topUnit))
                {
                    //リストに格納済みのユニットでなければ追加する
                    if (mapping.Contains(item))
                        break;
                    mapping.Add(item);
                    break;
                }
            }

            // マッピング対象に無ければ接続線探索対象に入れる
            foreach (Units connectUnit in unitInfo.ConnectInfo)
            {
                if (!mapping.Contains(connectUnit) && !tmpUnits.Contains(connectUnit))
                {
                    tmpUnits.Enqueue(connectUnit);
                }
            }
        }

        /// <summary>
        /// BC、OCのマッピング処理
        /// </summary>
        /// <param name="topUnit"></param>
        /// <param name="item"></param>
        /// <param name="unitInfo"></param>
        /// <param name="mapping"></param>
        private void GetMappingBC(Units topUnit, Units item, UnitAttribute unitInfo, ref List<Units> mapping)
        {
            // Looks one hop further than the five-argument overload. A neighbour of code 128, 192
            // or 193 counts when its own connections include the head, and then both that
            // neighbour and the unit are mapped; nothing is queued.
            foreach (Units connectUnit in unitInfo.ConnectInfo)
            {
                int attCode = connectUnit.AttributeCode;

                if (attCode == 128 || attCode == 192 || attCode == 193)
                {

                    ConnectInfo connectInfo = _mtNetPackage._unitInfoManager.UnitAttributeInfo[connectUnit.Address].ConnectInfo;

                    // 接続先の親がトップか
                    foreach (Units connectChild in connectInfo)
                    {
                        if (connectChild.Equals(topUnit))
                        {
                            if (!mapping.Contains(item))
                            {
                                mapping.Add(item);
                            }

                            if (!mapping.Contains(connectUnit))
                            {
                                mapping.Add(connectUnit);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 先頭ユニットの実態情報を取得
        /// </summary>
        /// <param name="top">先頭ユニット情報</param>
        /// <returns>先頭ユニットの実態情報</returns>
        private Units GetTopUnit(Units top)
        {
            // Resolves the head from the starting unit. Code 131 is already the head, and the
            // BC/OC group looks one hop for a 131. Code 129 goes through its lowest-addressed
            // 128/192/193 neighbour, and code 18 first tries its first connected 129 unit. Any
            // other code gives null.
            switch (top.AttributeCode)
            {
                case 131:
                    return top;
                case 128:
                case 132:
                case 137:
                case 155:
                case 166:
                case 167:
                case 168:
                case 169:
                case 192:
                case 193:
                    {
                        return GetTopBcOc(top);
                    }
                case 129:
                    {
                        return GetTopLc(top);
                    }
                case 18:
                    {
                        var lc = _mtNetPackage._unitInfoManager.UnitAttributeInfo[top.Address].ConnectInfo.UnitList.Find(u => u.AttributeCode == 129);
                        if (lc != null)
                        {
                            return GetTopLc(lc);
                        }

                        // Without a connected 129 unit, the code-18 unit's own 128/192/193
                        // neighbours are searched instead.
                        return GetTopLc(top);
                    }
                default:
                    return null;
            }
        }

        private Units GetTopBcOc(Units top)
        {
            UnitAttribute unitInfo = _mtNetPackage._unitInfoManager.UnitAttributeInfo[top.Address];
            if (unitInfo.ConnectInfo.Count <= 0)
            {
                return null;
            }
            // Returns the first directly connected code-131 unit in connection order, or null when
            // there is none or the list is empty.
            foreach (Units connectInfo in unitInfo.ConnectInfo)
            {
                if (connectInfo.AttributeCode == 131)
                {
                    return connectInfo;
                }
            }
            return null;
        }

        private Units GetTopLc(Units top)
        {
            Units lookTarget = null;
            UnitAttribute unitInfo = _mtNetPackage._unitInfoManager.UnitAttributeInfo[top.Address];
            if (unitInfo.ConnectInfo.Count <= 0)
            {
                return null;
            }

            // Keeps the lowest address among neighbours of code 128, 192 or 193; for example,
            // neighbours at 52 then 51 give 51. Because the comparison is strict, the first one
            // stays on equal addresses.
            foreach (Units connectInfo in unitInfo.ConnectInfo)
            {
                if (connectInfo.AttributeCode == 128
                    || connectInfo.AttributeCode == 193
                    || connectInfo.AttributeCode == 192)
                {
                    if (lookTarget != null)
                    {
                        if (connectInfo.Address < lookTarget.Address)
                        {
                            lookTarget = connectInfo;
                        }
                    }
                    else
                    {
                        lookTarget = connectInfo;
                    }
                }
            }
            if (lookTarget == null)
            {
                return null;
            }

            unitInfo = _mtNetPackage._unitInfoManager.UnitAttributeInfo[lookTarget.Address];
            if (unitInfo.ConnectInfo.Count <= 0)
            {
                return null;
            }

            // もう一度一次探索
            foreach (Units connectInfo in unitInfo.ConnectInfo)
            {
                if (connectInfo.AttributeCode == 131)
                {
                    return connectInfo;
                }
            }
            return null;
        }

        /// <summary>
        /// 対応リストに探索済みのユニットが含まれているかのチェック
        /// </summary>
        /// <param name="mapping">対応リスト</param>
        /// <param name="topAdr">TOPユニット</param>
        /// <returns>チェック結果</returns>
        private bool GetTopUnitAddress(List<Units> mapping, out int topAdr)
        {
            bool checkFlag = false;
            topAdr = 0;

            // Stops at the first mapped unit, in mapping order, that is both searched and able to
            // head a diagram. topAdr stays 0 and the result is false when none qualifies,
            // including for an empty mapping.
            foreach (Units units in mapping)
            {
                UnitAttribute unit = _mtNetPackage.UnitAttributeInfo[units.Address];
                if (unit.IsSearched)
                {
                    if (unit.IUnitEnables.CanSystemDiagramTop())
                    {
                        checkFlag = true;
                        topAdr = units.Address;
                        break;
                    }
                }
            }

            return checkFlag;
        }

        /// <summary>
        /// 対応リストに探索済みでない室内機が含まれているかのチェック
        /// </summary>
        /// <param name="mapping">対応リスト</param>
        /// <returns>チェック結果</returns>
        private bool GetUnitInfoIsSearched(List<Units> mapping)
        {
            bool checkFlag = true;

            // The result turns false as soon as one mapped unit has attribute data, a code other
            // than 3, 17, 33 or 127, and fails CanDispSystemDiagram; an empty mapping gives true.
            foreach (Units units in mapping)
            {
                UnitAttribute unit = _mtNetPackage.UnitAttributeInfo[units.Address];

                if (unit is UnitAttributeNONE)
                {
                    continue;
                }

                if (unit.AttributeCode == 3
                    || unit.AttributeCode == 17
                    || unit.AttributeCode == 33
                    || unit.AttributeCode == 127)
                {
                    continue;
                }

                if (unit.IUnitEnables.CanDispSystemDiagram())
                {
                    continue;
                }

                checkFlag = false;
                break;
            }

            return checkFlag;
        }

        /// <summary>
        /// 配管と室内情報を作成する
        /// </summary>
        /// <param name="mapping"></param>
        /// <returns></returns>
        private SystemDiagramSeries CreatePipingLines(List<Units> mapping)
        {
            List<Units> ocs = new List<Units>();
            List<Units> bcs = new List<Units>();
            List<Units> ics = new List<Units>();

            List<Units> rcs = new List<Units>();

            // Each unit lands in the first group whose check accepts it, tried in the order OC,
            // BC, IC, RC. A unit whose code none of the four checks accept is left out of the
            // drawing.
            foreach(var unit in mapping)
            {
                UnitAttribute unitInfo = _mtNetPackage.UnitAttributeInfo[unit.Address];

                if (CheckOCLine(unit))
                {
                    ocs.Add(unit);
                }
                else if (CheckBCLine(unit))
                {
                    bcs.Add(unit);
                }
                else if (CheckICLine(unit))
                {
                    ics.Add(unit);
                }
                else if (CheckRCLine(unit))
                {
                    rcs.Add(unit);
                }
            }

            // The status starts as drawable and can only be downgraded below, after the indoor
            // lines are built.
            SystemDiagramSeries topUnitLines = new SystemDiagramSeries();
            topUnitLines.DrawStatus = SystemDiagramDrawStatus.CanDrawing;

            // Groups are emitted in a fixed order: IC lines need bcs and ocs to pick parents, and
            // RC lines need the IC list as candidate parents.
            foreach (Units unit in ocs)
            {
                UnitAttribute unitInfo = _mtNetPackage.UnitAttributeInfo[unit.Address];

                topUnitLines.AddOcLine(unit, unitInfo.IsSearched);
            }

            foreach (Units unit in bcs)
            {
                UnitAttribute unitInfo = _mtNetPackage.UnitAttributeInfo[unit.Address];

                topUnitLines.AddBcLine(unit, unitInfo.IsSearched);
            }

            foreach (Units unit in ics)
            {
                UnitAttribute unitInfo = _mtNetPackage.UnitAttributeInfo[unit.Address];

                // 対象室内機の親機取得
                Units parentUnit = GetParent(unit, bcs, ocs[0]);

                // 接続しているユニットを取得
                List<Units> interlock = new List<Units>();
                interlock = GetIc(unit);

                //分岐No.の取得
                List<int> bunkiNo = new List<int>();
                // GetBranchNo may record this unit as NG on topUnitLines, which is why the series
                // is passed in.
                bunkiNo = GetBranchNo(unit.Address, parentUnit, ref topUnitLines);

                topUnitLines.AddIcLine(unit, parentUnit, interlock, bunkiNo, unitInfo.IsSearched);
            }
            // NG indoor units only downgrade the status when BC-class units exist; with only
            // OC-class parents the series stays drawable and keeps the NG list.
            if (bcs.Count > 0 && topUnitLines.NGICUnitAdrList.Length > 0)
            {
                topUnitLines.DrawStatus = SystemDiagramDrawStatus.Uncorrespondence;
            }

            foreach (Units unit in rcs)
            {
                UnitAttribute unitInfo = _mtNetPackage.UnitAttributeInfo[unit.Address];

                List<Units> parentAdr = new List<Units>();
                // RC parents come from the IC-class group only, so OC- and BC-class units are
                // never listed as parents here.
                parentAdr = GetParentAdr(unit, ics);

                topUnitLines.AddRcLine(unit, parentAdr, unitInfo.IsSearched);
            }

            return topUnitLines;
        }

        /// <summary>
        /// ユニットが外調系かどうかの判定
        /// </summary>
        /// <param name="check">判定対象ユニット</param>
        private bool CheckOCLine(Units check)
        {
            bool result = false;

            int check_AttributeCode = check.AttributeCode;
            // Codes 131 and 155 form the OC group; 155 is also handled by GetMappingBC and
            // GetTopBcOc during the walk.
            switch (check_AttributeCode)
            {
                case 131:
                case 155:
                    result = true;
                    break;
            }

            return result;
        }

        /// <summary>
        /// ユニットが配管系かどうかの判定　
        /// </summary>
        /// <param name="check">判定対象ユニット</param>
        private bool CheckBCLine(Units check)
        {
            bool result = false;

            int check_AttributeCode = check.AttributeCode;
            // These five codes form the BC group used for parent selection in GetParent and for
            // the NG status rule.
            switch (check_AttributeCode)
            {
                case 132:
                case 166:
                case 167:
                case 168:
                case 169:
                    result = true;
                    break;
            }

            return result;
        }

        /// <summary>
        /// ユニットが室内機かどうかの判定 
        /// </summary>
        /// <param name="check">判定対象ユニット</param>
        private bool CheckICLine(Units check)
        {
            bool result = false;



            int check_AttributeCode = check.AttributeCode;
            // Codes 128, 192 and 193 here are the same ones GetIc, GetTopLc and the
            // one-hop-further GetMappingBC look for among neighbours.
            switch (check_AttributeCode)
            {
                case 128:
                case 129:
                case 137:
                case 192:
                case 193:
                    result = true;
                    break;
            }

            return result;
        }

        /// <summary>
        /// ユニットが冷媒系統図用室外機かどうかの判定　
        /// </summary>
        /// <param name="check">判定対象ユニット</param>
        private bool CheckRCLine(Units check)
        {
            bool result = false;


            int check_AttributeCode = check.AttributeCode;
            // Only code 18 counts as RC, matching the unit type that GetMappingIC queues and
            // GetMappingLC handles.
            switch (check_AttributeCode)
            {
                case 18:
                    result = true;
                    break;
            }

            return result;
        }

        /// <summary>
        /// 接続先のユニットのうち配管ユニットを取得する
        /// </summary>
        /// <param name="unit">対象ユニット</param>
        /// <returns>配管ユニット</returns>
        private List<Units> GetIc(Units unit)
        {
            // Keeps connection order; the result becomes the IC line's Interlock list.
            List<Units> units = new List<Units>();

            ConnectInfo connectInfo = _mtNetPackage.UnitAttributeInfo[unit.Address].ConnectInfo;
            for (int i = 0; i < connectInfo.Count; i++)
            {
                Units connectUnit = connectInfo[i];

                if (connectUnit.AttributeCode == 128
                    || connectUnit.AttributeCode == 193
                    || connectUnit.AttributeCode == 192)
                {
                    units.Add(connectUnit);
                }
            }

            return units;
        }

        /// <summary>
        /// 指定室内機情報から分岐番号を取得
        /// </summary>
        /// <param name="address">対象室内のアドレス</param>
        /// <param name="parent">親機ユニット</param>
        /// <param name="topUnitLines">判定条件から外れた室内機の登録先</param>
        /// <returns>分岐番号</returns>
        private List<int> GetBranchNo(int address, Units parent, ref SystemDiagramSeries topUnitLines)
        {
            // A unit that is not an IIndoorSeries gets an empty list, and one where HasBunkiNo is
            // false also ends with an empty list.
            IIndoorSeries unitInfo = _mtNetPackage.UnitAttributeInfo[address] as IIndoorSeries;
            if (unitInfo == null)
            {
                return new List<int>();
            }

            List<int> bunkiNo = new List<int>();

            // 基板番号の有無確認
            if (unitInfo.HasBunkiNo())
            {
                // The unit's own BranchNo is always first; later steps may append the following
                // numbers or, for a code-169 parent, replace the list.
                bunkiNo.Add(unitInfo.BranchNo);

                IOperationStatus operationStatus = unitInfo as IOperationStatus;
                int cap = operationStatus.Capacity;

                int attCode = unitInfo.AttributeCode;
                switch (attCode)
                {
                    case 192:
                    case 193:
                        {
                            // 能力コードの取得
                            cap = _capaCodeTable.getCapacityCodeFromCapacityValue(operationStatus.Capacity);
                            if (cap < 0)
                            {
                                topUnitLines.AddNGIcUnitAdr(address);
                                return bunkiNo;
                            }
                        }
                        break;

                    default:
                        {
                            break;
                        }
                }

                // 親機の種類から分岐を選択する
                int attCode2 = parent.AttributeCode;
                // Parents of code 167 or 168 use the single threshold above 16, and 169 gives the
                // lone value -1. Every other parent, including an OC-class unit used as fallback,
                // uses the 29 and 57 thresholds.
                switch (attCode2)
                {
                    case 167:
                    case 168:
                        {
                            // 能力に応じて、枝番ずらす
                            GetBranchNoFromBC(unitInfo, cap, ref bunkiNo);
                            break;
                        }

                    case 169:
                        {
                            // 枝番は使用しない
                            bunkiNo = new List<int>() { -1 };
                            break;
                        }
                    default:
                        {
                            GetBranchNoFromHBC(unitInfo, cap, ref bunkiNo);
                            break;
                        }
                }
            }

            return bunkiNo;
        }

        /// <summary>
        /// 能力に応じて複数の枝番を消費する
        /// </summary>
        /// <param name="unit"></param>
        /// <param name="cap"></param>
        /// <param name="bunkiIdxList"></param>
        private static void GetBranchNoFromHBC(IIndoorSeries unit, int cap, ref List<int> bunkiIdxList)
        {
            // Example: with BranchNo 3, a cap of 60 gives [3, 4, 5], a cap of 30 gives [3, 4], and
            // a cap of 20 leaves [3].
            int disp_bunki = unit.BranchNo;

            if (cap >= 29)
            {
                bunkiIdxList.Add(++disp_bunki);
            }

            if (cap >= 57)
            {
                bunkiIdxList.Add(++disp_bunki);
            }
        }


        /// <summary>
        /// 能力が16を超える場合に次の枝番を追加する
        /// </summary>
        /// <param name="unit"></param>
        /// <param name="cap"></param>
        /// <param name="bunkiIdxList"></param>
        private static void GetBranchNoFromBC(IIndoorSeries unit, int cap, ref List<int> bunkiIdxList)
        {
            // Example: with BranchNo 3, a cap of 17 gives [3, 4], while a cap of 16 leaves [3].
            int disp_bunki = unit.BranchNo;
            if (cap > 16)
            {
                bunkiIdxList.Add(++disp_bunki);
            }
        }

        /// <summary>
        /// 親機OC/BCの探索 
        /// </summary>
        /// <param name="ic">室内機</param>
        /// <param name="bcs">BCの配列</param>
        /// <param name="oc">OC</param>
        private Units GetParent(Units ic, List<Units> bcs, Units oc)
        {
            Units units = new Units(999, 999);
            if (bcs.Count > 0)
            { // BC・OCがある
                if (bcs.Count > 1)
                {
                    List<Units> sortedBc = bcs.ToList();
                    // BC-class units for which CheckBC returns true are dropped from the
                    // candidates. If that removes them all, the first BC-class unit in mapping
                    // order is returned.
                    sortedBc.RemoveAll(CheckBC);

                    // アドレスの大きいものから探索する
                    sortedBc.Sort((a, b) => b.Address.CompareTo(a.Address));

                    bool ret = false;
                    foreach (Units bc in sortedBc)
                    {
                        // Example with candidates at 101 and 51: an indoor unit at 60 passes 60 >=
                        // 51 and gets 101. One at 40 fails that test but passes 40 >= 1 and gets
                        // 51. One below every limit falls through to the lowest address.
                        if (ic.Address >= bc.Address - 50)
                        {
                            units = bc;
                            ret = true;
                            break;
                        }
                    }
                    // 条件に合わなかったらアドレス最小のものを返す
                    if (!ret)
                    {
                        if(!sortedBc.Any())
                        {
                            return bcs[0];
                        }
                        sortedBc.Sort((a, b) => a.Address.CompareTo(b.Address));
                        units = sortedBc[0];
                    }
                }
                else
                {
                    // 単数
                    units = bcs[0];
                }
            }
            else
            {
                // With no BC-class unit, every indoor unit hangs off the given OC-class unit.
                units = oc;
            }
            return units;
        }

        /// <summary>
        /// 親機ユニットの取得
        /// </summary>
        /// <param name="unit">対象ユニット</param>
        /// <param name="pipeUnits">探索対象ユニットリスト</param>
        /// <returns>親機ユニット</returns>
        private List<Units> GetParentAdr(Units unit, List<Units> pipeUnits)
        {
            List<Units> parentAdr = new List<Units>();

            // A searched RC unit uses its own connection list as its parents. Otherwise parents
            // are found in reverse, as every IC-class unit whose connection list contains it.
            if (_mtNetPackage.UnitAttributeInfo[unit.Address].IsSearched)
            {
                parentAdr = _mtNetPackage.UnitAttributeInfo[unit.Address].ConnectInfo.UnitList;
            }
            else
            {
                foreach (Units units in pipeUnits)
                {
                    ConnectInfo connectInfo = _mtNetPackage.UnitAttributeInfo[units.Address].ConnectInfo;


                    foreach (Units connectUnit in connectInfo.UnitList)
                    {
                        if (connectUnit.Equals(unit))
                        {
                            // Duplicates are judged by address alone through IsExistUnit, not by
                            // Equals.
                            if (!IsExistUnit(parentAdr.ToArray(), units))
                            {
                                parentAdr.Add(units);
                            }
                        }

                    }
                }
            }

            return parentAdr;
        }

        /// <summary>
        /// Compares Address only, so two entries with the same address but different attribute
        /// codes count as the same unit.
        /// </summary>
        private bool IsExistUnit(Units[] units, Units unit)
        {
            bool result = false;
            foreach (Units item in units)
            {
                if (unit.Address == item.Address)
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// CAP取得
        /// </summary>
        /// <param name="roomCap"></param>
        /// <returns></returns>
        private int GetUnitCap(int roomCap)
        {

            int ret_cap = 0;

            return ret_cap;
        }


        /// <summary>
        /// BCを探す
        /// </summary>
        /// <param name="unit"></param>
        /// <returns></returns>
        private bool CheckBC(Units unit)
        {
            // Used as the RemoveAll predicate in GetParent, so a true result removes the unit from
            // parent candidates.
            UnitAttribute unitAttribute = _mtNetPackage.UnitAttributeInfo[unit.Address];

            return unitAttribute.IsHbcVerticalSeparate();
        }

        /// <summary>
        /// One table row: a code plus the capacity value that maps to it in each of three columns;
        /// it is read-only after construction.
        /// </summary>
        private class CapacityConvertTableElement
        {
            private int _code;
            private int _usCapaValue;
            private int _euCapaValue;
            private int _jpCapaValue;

            public int Code
            {
                get { return _code; }
            }

            public int USCapaValue
            {
                get { return _usCapaValue; }
            }

            public int EUCapaValue
            {
                get { return _euCapaValue; }
            }

            public int JPCapaValue
            {
                get { return _jpCapaValue; }
            }

            public CapacityConvertTableElement(int code, int usCapaValue, int euCapaValue, int jpCapaValue)
            {
                _code = code;
                _usCapaValue = usCapaValue;
                _euCapaValue = euCapaValue;
                _jpCapaValue = jpCapaValue;
            }
        }

        private class CapacityConvertTable
        {
            private List<CapacityConvertTableElement> _capacityConvertTable;

            public CapacityConvertTable()
            {
                _capacityConvertTable = new List<CapacityConvertTableElement>();
                // Row order matters because lookup returns the first matching row; for example,
                // the first two rows share a US value, so that value always yields the first row's
                // code.
                _capacityConvertTable.Add(new CapacityConvertTableElement(0x03, 0x06, 0x0f, -1));
                _capacityConvertTable.Add(new CapacityConvertTableElement(0x04, 0x06, 0x14, 0x16));
                _capacityConvertTable.Add(new CapacityConvertTableElement(0x05, 0x08, 0x19, 0x1c));
                _capacityConvertTable.Add(new CapacityConvertTableElement(0x06, 0x0c, 0x1e, 0x24));
                _capacityConvertTable.Add(new CapacityConvertTableElement(0x08, 0x0f, 0x28, 0x2d));
                _capacityConvertTable.Add(new CapacityConvertTableElement(0x0a, 0x12, 0x32, 0x38));
                _capacityConvertTable.Add(new CapacityConvertTableElement(0x0d, 0x18, 0x41, 0x47));
                _capacityConvertTable.Add(new CapacityConvertTableElement(0x0e, 0x1b, 0x46, 0x50));
                _capacityConvertTable.Add(new CapacityConvertTableElement(0x10, 0x1e, 0x50, 0x5a));
                _capacityConvertTable.Add(new CapacityConvertTableElement(0x14, 0x24, 0x64, 0x70));
                _capacityConvertTable.Add(new CapacityConvertTableElement(0x19, 0x30, 0x7d, 0x8c));
                _capacityConvertTable.Add(new CapacityConvertTableElement(0x1c, 0x36, 0x8c, 0xa0));
                _capacityConvertTable.Add(new CapacityConvertTableElement(0x28, 0x48, 0xc8, 0xe0));
                _capacityConvertTable.Add(new CapacityConvertTableElement(0x32, 0x60, 0xfa, 0x118));
            }

            public int getCapacityCodeFromCapacityValue(int capacity)
            {
                int ret = -1;
                // When English.IsEnglish is set, a value in either the US or the EU column
                // matches; otherwise only the JP column is searched. No match returns -1, which
                // GetBranchNo treats as NG.
                if (English.IsEnglish)
                {
                    foreach (CapacityConvertTableElement element in _capacityConvertTable)
                    {
                        if (capacity == element.USCapaValue || capacity == element.EUCapaValue)
                        {
                            ret = element.Code;
                            break;
                        }
                    }
                }
                else
                {
                    foreach (CapacityConvertTableElement element in _capacityConvertTable)
                    {
                        if (capacity == element.JPCapaValue)
                        {
                            ret = element.Code;
                            break;
                        }
                    }
                }

                return ret;
            }
        }
    }
}
