/*
 * Builds the display list for refrigerant circuit diagrams: one RcDispModel per representative
 * outdoor unit that has a system content file. Each model holds the per-unit content files, in
 * drawing order. GetRcDispModel selects outdoor units and calls GetRcDispUnitInfoModel, which
 * handles CH, IsRAC_MSeries, refrigerator and normal systems separately. It then calls
 * canDisplayRcDiagram, which checks that the required units have content files on disk.
 * rcDispUnitInfoModel filters units by the monitored address list and orders them with
 * rcOrderComparer.
 */
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor
{
    /// <summary>
    /// 冷媒回路ダイアグラム描画に必要なAPIを提供するクラス
    /// </summary>
    public class RcDiagramLibrary
    {
        /// <summary>
        /// 冷媒回路ダイアグラム要求リストを元に冷媒回路描画の順序を決定するためのComparer
        /// </summary>
        private class rcOrderComparer : IComparer<UnitAttribute>
        {
            /// <summary>
            /// The comparer holds the full set of units being sorted, so it can find the branch
            /// unit each IC is connected to.
            /// </summary>
            IEnumerable<UnitAttribute> m_systemUnits;

            public rcOrderComparer(IEnumerable<UnitAttribute> systemUnits)
            {
                this.m_systemUnits = systemUnits;
            }

            public int Compare(UnitAttribute x, UnitAttribute y)
            {
                // When either side is not an IC, units are ordered by address difference, so an OC
                // at 51 sorts before an IC at 60.
                UnitAttributeIC icX = x as UnitAttributeIC;
                UnitAttributeIC icY = y as UnitAttributeIC;
                if (icX == null || icY == null)
                {
                    return x.Address - y.Address;
                }

                // 分岐ユニットに接続されている場合、分岐ユニットアドレス・分岐番号の順序で描画する。
                int xBcBsAddress = IBranchControllerExMethods.GetConnectedBcBsAddress(icX.Address, this.m_systemUnits).GetValueOrDefault();
                // GetValueOrDefault yields 0 for an IC with no branch unit, so branch ordering is
                // used only when at least one side has one.
                int yBcBsAddress = IBranchControllerExMethods.GetConnectedBcBsAddress(icY.Address, this.m_systemUnits).GetValueOrDefault();
                if (0 != xBcBsAddress || 0 != yBcBsAddress)
                {
                    // Branch ordering applies only when x's branch address is not a BS unit in the
                    // set. Otherwise the comparison falls through to address order.
                    if (!this.m_systemUnits.Any(a => (a.Address == xBcBsAddress) && (a.AttributeCode == (int)AttributeCodes.BS)))
                    {
                        {
                            // ICs are ordered first by branch unit address, then by branch number.
                            int retCompare = xBcBsAddress.CompareTo(yBcBsAddress);
                            if (retCompare != 0) return retCompare;
                        }

                        {
                            // Branch number 0 counts as 16, so it sorts after branches 1 to 15.
                            // For example, BranchNo 0 against 3 compares 16 with 3, and the
                            // branch-3 unit comes first.
                            int xBrunchNo = icX.BranchNo == 0 ? 16 : icX.BranchNo;
                            int yBrunchNo = icY.BranchNo == 0 ? 16 : icY.BranchNo;
                            int retCompare = xBrunchNo.CompareTo(yBrunchNo);
                            if (retCompare != 0) return retCompare;
                        }
                    }
                }

                // それでも順序が決まらない場合はアドレス順序。
                int _compare = icX.Address.CompareTo(icY.Address);
                return _compare;
            }
        }

        /// <summary>
        /// The monitored address list is taken once at construction. Units outside it are never
        /// drawn, and it also decides the IsRAC_MSeries fallback file.
        /// </summary>
        private int[] _adrs;
        MainteToolNetLibrary m_mtLib;
        OperationMonitorLibrary _monitorLib;

        /// <summary>
        /// MainteToolNetLibraryを使用してRcDiagramLibraryの新しいインスタンスを初期化する。
        /// </summary>
        /// <param name="mtLib">MainteToolNetLibrary</param>
        /// <param name="monitorLibrary">OperationMonitorLibrary</param>
        public RcDiagramLibrary(MainteToolNetLibrary mtLib, OperationMonitorLibrary monitorLibrary)
        {
            this.m_mtLib = mtLib;

            this._monitorLib = monitorLibrary;
            this._adrs = this._monitorLib.UnitAddress;
        }

        /// <summary>
        /// 冷媒回路ダイアグラムの描画に必要な情報(XAMLファイル情報)
        /// </summary>
        /// <param name="isJp">日本語か</param>
        /// <returns>指定メニューの要求ユニット数分の冷媒回路ダイアグラム情報</returns>
        public System.Collections.Generic.List<RcDispModel> GetRcDispModel(bool isJp)
        {
            // This sets a static setting, so the language choice also applies to any other diagram
            // drawn afterward.
            RefrigerantCircuitDiagramLibrary.Settings.IsJp = isJp;
            var retList = new List<RcDispModel>();

            // Outdoor units are skipped when they are not a diagram target, have no system content
            // file, or fail canDisplayRcDiagram.
            var monitorUnitList = this._monitorLib.GetRcRepresentativeAdrs();
            foreach (var adr in monitorUnitList)
            {
                UnitAttribute refOc = this.m_mtLib.UnitAttributeInfo[adr];

                // 対象ユニットか確認
                if (!RefrigerantCircuitLibrary.IsTargetOutdoor(refOc)) continue;

                // 対象室外ユニットを起点とした、ユニット構成ファイルを取得する
                string rcContentsPath = "";
                if (!RefrigerantCircuitLibrary.GetRcSystemContentFilePath(refOc, out rcContentsPath)) continue;

                {
                    var rcDisp = new RcDispModel() { ContentFilePath = rcContentsPath, Title = "" };
                    {
                        // Unit info is filled before the check because canDisplayRcDiagram looks
                        // up each unit's content file in model.UnitInfo.
                        rcDisp.UnitInfo.AddRange(this.GetRcDispUnitInfoModel(refOc));
                    }

                    if (!this.canDisplayRcDiagram(refOc, rcDisp))
                    {
                        continue;
                    }

                    retList.Add(rcDisp);
                }
            }
            return retList;
        }

        /// <summary>
        /// 識別機種リストを取得する。
        /// </summary>
        /// <param name="refAttr">ユニット属性</param>
        /// <param name="modelList">識別機種リスト</param>
        /// <returns>取得成否</returns>
        public bool GetIdentificationModelList(UnitAttribute refAttr, out List<string> modelList)
        {
            return RefrigerantCircuitLibrary.GetIdentificationModelList(refAttr, out modelList);
        }

        /// <summary>
        /// 指定した室外をもとに、冷媒回路ダイアグラム描画に必要な情報(XAMLファイル情報)が取得可能か判定する。
        /// </summary>
        /// <param name="refOc">ダイアグラム描画起点室外</param>
        /// <param name="model">ダイアグラム情報</param>
        /// <returns>判定結果</returns>
        public bool canDisplayRcDiagram(UnitAttribute refOc, RcDispModel model)
        {
            // A unit counts as present only if its address is monitored, it appears in
            // model.UnitInfo, and its content file exists on disk.
            Func<int, bool> exists = a =>
            {
                if (!this._adrs.Contains(a))
                {
                    return false;
                }

                RcDispUnitInfoModel modelsopt = model.UnitInfo.FirstOrDefault(b => b.Address == a);

                if (modelsopt == null)
                {
                    return false;
                }

                if (!File.Exists(modelsopt.ContentFilePath))
                {
                    return false;
                }
                return true;
            };

            // CHの場合
            if (refOc.AttributeCode == (int)AttributeCodes.CH)
            {
                // A CH diagram is possible only in MtNetMode G, and only if the CH itself has a
                // content file.
                return (this.m_mtLib.MtNetMode == MtNetModeKind.G) && exists(refOc.Address);
            }

            // The check covers the connected units plus the origin unit itself.
            var adrs = refOc.ConnectInfo.UnitList.ToList();
            adrs.Add(new Units(refOc.Address, refOc.AttributeCode));

            {
                AttributeCodes[] ocAttributes = new[] { AttributeCodes.OC, AttributeCodes.OS };
                // Every OC and OS must be present. When there are none, All returns true and this
                // check passes.
                if (!adrs.Where(a => ocAttributes.Contains((AttributeCodes)a.AttributeCode)).All(a => exists(a.Address)))
                {
                    return false;
                }
            }

            {
                AttributeCodes[] bcAttributes = new[] { AttributeCodes.BC, AttributeCodes.BS, AttributeCodes.HB, AttributeCodes.HS, AttributeCodes.HU };
                // Every BC-type unit (BC, BS, HB, HS, HU) must be present, with the same empty-set
                // rule.
                if (!adrs.Where(a => bcAttributes.Contains((AttributeCodes)a.AttributeCode)).All(a => exists(a.Address)))
                {
                    return false;
                }
            }

            // SIC以外では最低一以上のICの存在を確認する。
            if (!refOc.IsRefrigerantCircuitRefrigeratorUnit())
            {
                // Unlike the checks above, one present IC is enough here.
                if (!adrs.Where(a => a.AttributeCode == (int)AttributeCodes.IC).Any(a => exists(a.Address)))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// CH/FUEと一緒に表示されているか。
        /// </summary>
        /// <param name="refAttr">室外情報</param>
        /// <param name="lib">MtNetPack</param>
        /// <returns>表示有無</returns>
        public static bool IsRcDiagramCH(UnitAttribute refAttr, MainteToolNetLibrary lib)
        {
            if (refAttr.AttributeCode != (int)AttributeCodes.CH)
            {
                return false;
            }
            // A CH counts as paired when its PairedCLAddress is below the length of
            // UnitAttributeInfo.
            return ((UnitAttributeCH)refAttr).PairedCLAddress < lib.UnitAttributeInfo.Length;
        }

        /// <summary>
        /// 描画に必要なユニット情報を取得する
        /// </summary>
        /// <param name="refAttr">室外ユニット属性</param>
        /// <returns>ユニット表示に必要な情報一覧</returns>
        public List<RcDispUnitInfoModel> GetRcDispUnitInfoModel(UnitAttribute refAttr)
        {
            // 表示対象判定された室外ユニットに対して、ダイアグラムへの描画を行う。

            // CHの場合
            if (IsRcDiagramCH(refAttr, this.m_mtLib))
            {
                UnitAttributeCH ch = refAttr as UnitAttributeCH;
                // A paired CH is drawn with only two units: itself and its paired CL.
                return this.rcDispUnitInfoModel(refAttr, new int[] { ch.Address, ch.PairedCLAddress });
            }

            // ATWの場合
            if (refAttr.IsRAC_MSeries())
            {
                // Only the origin is requested, so when present it is entry 0. Its attribute is
                // then forced to OC for drawing.
                List<RcDispUnitInfoModel> retOcList = this.rcDispUnitInfoModel(refAttr, new int[] { refAttr.Address });
                if (!retOcList.Any())
                {
                    return new List<RcDispUnitInfoModel>();
                }

                retOcList[0].AttributeCode = (int)AttributeCodes.OC;

                string path;
                if (!RefrigerantCircuitLibrary.TryGetIcXamlNameFromOcInfo(refAttr, out path))
                {
                    // When no IC file name comes from the outdoor info, RC_IC_CANCEL is used if
                    // two or more addresses are monitored, and RC_IC_FIRST otherwise.
                    path = _adrs.Length >= 2 ? DA.RC_IC_CANCEL : DA.RC_IC_FIRST;
                }

                path = RefrigerantCircuitLibrary.getRcContentPath(path);
                if (File.Exists(path))
                {
                    // Every monitored address, including the origin's own, gets an entry with the
                    // same IC file. This happens only if that file exists.
                    retOcList.AddRange(this._adrs.Select(a => new RcDispUnitInfoModel(this.m_mtLib.UnitAttributeInfo[a], refAttr.Address, path)));
                }

                return retOcList;
            }

            // P系-Simultaneous Cooling and Heatは別処理
            if (refAttr.IsRefrigerantCircuitRefrigeratorUnit())
            {
                return this.GetRcDispRefrigeratorUnitInfoModel(refAttr);
            }

            // The normal case draws the origin plus its directly connected ICs. BC-type units are
            // not requested here.
            var targetAdrs = new List<int>() { refAttr.Address };
            targetAdrs.AddRange(refAttr.ConnectInfo.UnitList.Where(a => a.AttributeCode == (int)AttributeCodes.IC).Select(a => a.Address));
            return this.rcDispUnitInfoModel(refAttr, targetAdrs);
        }

        /// <summary>
        /// 描画に必要なユニット情報を取得する(SIC向け)
        /// </summary>
        /// <param name="refAttr">室外ユニット属性</param>
        /// <returns>ユニット表示に必要な情報一覧</returns>
        public List<RcDispUnitInfoModel> GetRcDispRefrigeratorUnitInfoModel(UnitAttribute refAttr)
        {
            // 描画物：上から、OC接頭表示、冷却ICアイコン

            // 室外接頭表示
            List<RcDispUnitInfoModel> retOcList = this.rcDispUnitInfoModel(refAttr, new int[] { refAttr.Address });
            // The list is empty when the origin itself is filtered out, so no fan icon is added
            // without an outdoor entry.
            if (!retOcList.Any())
            {
                return new List<RcDispUnitInfoModel>();
            }

            // アイコン
            string refrigeratorFanPath = RefrigerantCircuitLibrary.getRcContentPath(DA.RC_IC_SIC);
            if (File.Exists(refrigeratorFanPath))
            {
                // The fan icon uses RC_ADDRESS and the IC attribute, with the origin's address as
                // its origin.
                RcDispUnitInfoModel ofan = new RcDispUnitInfoModel(MainteToolNetLibrary.RC_ADDRESS,
                    (int)AttributeCodes.IC, DA.RC_OUTDOOR_FAN_PAIRING_NAME, refAttr.Address, refrigeratorFanPath);
                retOcList.Add(ofan);
            }

            return retOcList;
        }

        /// <summary>
        /// 描画に必要なユニット情報を取得する(内部処理)
        /// </summary>
        /// <param name="originUnit">起点室外ユニット属性</param>
        /// <param name="targetAdrs">アドレス</param>
        /// <returns>ユニット表示に必要な情報一覧</returns>
        private List<RcDispUnitInfoModel> rcDispUnitInfoModel(UnitAttribute originUnit, IEnumerable<int> targetAdrs)
        {
            List<RcDispUnitInfoModel> retList = new List<RcDispUnitInfoModel>();

            // The ordered units are also passed to GetRcUnitContentFilePath, so each unit's file
            // can depend on the other units in the same drawing.
            UnitAttribute[] targetUnits = this.getOrderedUnitAttrs(targetAdrs).ToArray();
            foreach (UnitAttribute x in targetUnits)
            {
                // Null attributes and addresses not in the monitored list are dropped.
                if ((x != null) && this._adrs.Contains(x.Address))
                {
                    // A unit is drawn if it is a Pumy unit or if trend display is enabled for it.
                    if (x.IsPumyUnit() || this._monitorLib.JudgeTrendDispEnabled(x))
                    {
                        // 型名の無いPumyは識別機種が取得できる場合のみ対象
                        if (x.IsTypeNameLessPumyUnit())
                        {
                            List<string> list;
                            // Pumy units without a type name are skipped when no identification
                            // model list is returned or the list is empty.
                            if (!this.GetIdentificationModelList(x, out list) || list.Count == 0)
                                continue;
                        }

                        string contentFilePath;
                        // An entry is added only when a file path is returned and that file
                        // exists.
                        if (RefrigerantCircuitLibrary.GetRcUnitContentFilePath(x, originUnit, targetUnits, out contentFilePath) && File.Exists(contentFilePath))
                        {
                            var model = new RcDispUnitInfoModel(x, originUnit.Address, contentFilePath);
                            retList.Add(model);
                        }
                    }
                }
            }

            return retList;
        }

        /// <summary>
        /// ユニット属性リストを描画順に並び替える。
        /// </summary>
        /// <param name="targetAdrs">指定ユニットアドレスリスト</param>
        /// <returns>並び替え後ユニット属性リスト</returns>
        public IEnumerable<UnitAttribute> getOrderedUnitAttrs(IEnumerable<int> targetAdrs)
        {
            // Select is deferred, so UnitAttributeInfo is read again each time systemUnits is
            // enumerated, including inside the comparer during sorting.
            var systemUnits = targetAdrs.Select(a => this.unitAttribute(a));
            var comparer = new rcOrderComparer(systemUnits);
            return systemUnits.OrderBy(a => a, comparer);
        }
        private UnitAttribute unitAttribute(int address)
        {
            return this.m_mtLib.UnitAttributeInfo[address];
        }
    }
}
