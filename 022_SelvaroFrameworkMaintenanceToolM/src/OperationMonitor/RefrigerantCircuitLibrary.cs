/*
 * Maps a unit's attributes to refrigerant circuit diagram XAML files under a data folder next to
 * the executable. A nested CSV loader reads a model list where each row pairs a XAML name with a
 * model-name regex, a unit-key regex and optional identification, OC factory-code and IC XAML
 * columns. The public lookups share one cached static row sequence and pick the first matching
 * row, or all matching rows. For indoor units (IC), the base XAML name gets suffixes based on the
 * branch controller the IC is attached to and the IC's position on that branch. Finally
 * `getRcContentPath` builds the full path, and callers check the file exists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;
using static Selvaro.Framework.CommunicationEngine.Mnet.tv;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor
{
    /// <summary>
    /// 機器タイプ毎のXAML名管理
    /// </summary>
    public class RefrigerantCircuitLibrary
    {
        /// <summary>
        /// Runs once before any static member is used, so `RcDataDirectory` is set before the first
        /// CSV load or path build. It resolves the folder from `fez()` against the executable's
        /// directory.
        /// </summary>
        static RefrigerantCircuitLibrary()
        {
            RcDataDirectory = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), (string)fez());
        }

        /// <summary> 冷媒回路図XAMLリソースへの相対パス(実行パス直下に所属) </summary>
        public static string RcDataDirectory;

        #region private

        /// <summary>
        /// Reads the XAML model list CSV through the `CSVLoader` base and turns each usable row
        /// into an `Item`.
        /// </summary>
        private class RcXamlModelListLoader : CSVLoader
        {
            /// <summary>
            /// XAMLリスト読み込み
            /// </summary>
            public IEnumerable<Item> Load()
            {
                // The list file's name comes from `ddu()` and is resolved under `RcDataDirectory`,
                // so it moves with that folder.
                var filePath = Path.Combine(RcDataDirectory, (string)ddu());
                Load(filePath);
                // Only the rows returned by `GetCommentTrimedRows_StartToEnd` are parsed. Any
                // other rows in `FileRows` are never turned into items.
                foreach (var row in GetCommentTrimedRows_StartToEnd(FileRows))
                {
                    var cols = SplitByComma(row);
                    // A row needs at least the XAML name, the model-name pattern and the unit-key
                    // pattern. Shorter rows are skipped silently rather than raising an error.
                    if (cols.Length < 3)
                        continue;
                    // Column layout: 0 XAML, 1 model regex, 2 unit-key regex, 3 identification
                    // name (empty if missing).
                    var item = new Item
                    {
                        XamlName = TrimDoubleQuote(cols[0]), ModelName = TrimDoubleQuote(cols[1]),
                        UnitKey = TrimDoubleQuote(cols[2]),
                        IdentificationModelName = cols.Length < 4 ? "" : TrimDoubleQuote(cols[3])
                    };
                    int factoryCode;
                    // Column 4 is parsed as hexadecimal, so "1A" gives 26. A value such as "0x1A"
                    // or one that is not hex leaves `OcFactoryCode` null, and null matches any OC.
                    if (cols.Length > 4 && int.TryParse(TrimDoubleQuote(cols[4]), System.Globalization.NumberStyles.AllowHexSpecifier, null, out factoryCode))
                    {
                        item.OcFactoryCode = factoryCode;
                    }
                    // Column 6 (index 5) holds the IC XAML name that `TryGetIcXamlNameFromOcInfo`
                    // returns.
                    if (cols.Length > 5)
                    {
                        item.IcXamlName = TrimDoubleQuote(cols[5]);
                    }
                    // Because this is an iterator, nothing is read until the sequence is
                    // enumerated. Each new enumeration runs the whole body again, including
                    // `Load(filePath)`, and creates fresh `Item` objects.
                    yield return item;
                }
            }

            /// <summary>
            /// 一要素
            /// </summary>
            public class Item
            {
                /// <summary>
                /// These cache the pattern strings built from `ModelName` and `UnitKey` on first
                /// use. The cache lasts only as long as this `Item` instance.
                /// </summary>
                private string m_regexModelName;
                private string m_regexUnitKey;

                /// <summary>
                /// XAML名称
                /// </summary>
                public string XamlName { get; set; }

                /// <summary>
                /// 機種名(正規表現)
                /// </summary>
                public string ModelName { get; set; }

                /// <summary>
                /// ユニットコード(正規表現)
                /// </summary>
                public string UnitKey { get; set; }

                /// <summary>
                /// standby ユニット名称がこれと一致
                /// </summary>
                public string IdentificationModelName { get; set; }

                /// <summary>
                /// CMはOCでのみ判定する。
                /// standbyOCの一部メーカーが判別できないとき。
                /// </summary>
                public int? OcFactoryCode { get; set; }

                /// <summary>
                /// XAMLから呼び出される、IntegratedControlのXaml名称
                /// </summary>
                public string IcXamlName { get; set; }

                /// <summary>
                /// 機種名のマッチング
                /// </summary>
                public bool IsMatchModelName(string chkTarget)
                {
                    // A blank target or blank pattern never matches. This keeps an empty
                    // model-name column from matching every unit.
                    if ( string.IsNullOrWhiteSpace(chkTarget) || string.IsNullOrWhiteSpace(ModelName) )
                        return false;
                    // The pattern is built once per item by `CreateRegexModelName`. Later calls
                    // reuse the cached string.
                    if ( m_regexModelName == null )
                        m_regexModelName = CreateRegexModelName(ModelName);

                    return Regex.IsMatch(chkTarget, m_regexModelName);
                }

                /// <summary>
                /// ユニットコードのマッチング
                /// </summary>
                public bool IsMatchUnitKey(string chkTarget)
                {
                    // Unlike the model-name match, this has no blank check. `CreateRegexUnitKey`
                    // alone decides what an empty `UnitKey` matches.
                    if (m_regexUnitKey == null)
                        m_regexUnitKey = CreateRegexUnitKey(UnitKey);

                    return Regex.IsMatch(chkTarget, m_regexUnitKey);
                }

                /// <summary>
                /// ユニットのマッチング
                /// </summary>
                public bool IsMatch(UnitAttribute unitAttr, UnitAttribute repOcUnit)
                {
                    var unitKey = GetUnitKey(unitAttr);
                    // A row matches when the unit key matches and the representative OC's factory
                    // code is allowed. A row also matches when the unit's type name matches the
                    // model pattern, even if the factory code differs.
                    return (IsMatchUnitKey(unitKey) && IsOcMatch(repOcUnit.FactoryPlaceCode)) || IsMatchUnitModelName(unitAttr);
                }

                private bool IsOcMatch(int ocFactoryPlaceCode)
                {
                    // A null code means the row applies to any OC. Otherwise the codes must be
                    // equal.
                    return OcFactoryCode == null || OcFactoryCode == ocFactoryPlaceCode;
                }

                private bool IsMatchUnitModelName(UnitAttribute unitAttr)
                {
                    return IsMatchModelName(unitAttr.UnitTypeName);
                }
            }
        }

        /// <summary>
        /// Shared cache for all lookups. It stores the loader's deferred sequence, not a
        /// materialized list.
        /// </summary>
        private static IEnumerable<RcXamlModelListLoader.Item> m_modelListCsvInfo;

        private static IEnumerable<RcXamlModelListLoader.Item> ModelListCsvInfo
        {
            get
            {
                // Fills the cache on first access. The lookups that check `m_modelListCsvInfo ==
                // null` themselves get the same result.
                return m_modelListCsvInfo ?? (m_modelListCsvInfo = new RcXamlModelListLoader().Load());
            }
        }

        #endregion

        /// <summary>
        /// 対象ユニットが屋外機かどうかを判定する
        /// </summary>
        /// <param name="unit">屋外機判定するユニット情報</param>
        /// <returns>屋外機判定結果</returns>
        public static bool IsTargetOutdoor(UnitAttribute unit)
        {
            // The checks run in order, and the first one that succeeds returns true. The PAC
            // attribute code is accepted without any model check.
            if (unit.AttributeCode == (int)AttributeCodes.PAC)
            {
                return true;
            }

            //PUMYか？
            if (unit.IsPumyUnit())
            {
                return true;
            }

            //ラックか？
            if (unit.IsRAC_MSeries())
            {
                return true;
            }

            // 中型冷蔵庫専用室外機かどうか
            if (unit.IsRefrigerantCircuitRefrigeratorUnit())
            {
                return true;
            }

            // R410A対応シリーズの室外機かどうか
            eKisyuCodes[] kisyuCodes = {
                eKisyuCodes.OC_R410_R2,
                eKisyuCodes.OC_R410_WR2,
                eKisyuCodes.OC_R410_Y,
                eKisyuCodes.OC_R410_WY,
                eKisyuCodes.OC_R32_R2,
                eKisyuCodes.OC_R32_Y, };

            // All other units count as outdoor only when they are OC units whose model code is one
            // of the six R410A/R32 series above.
            return unit.AttributeCode == (int)AttributeCodes.OC
                   && kisyuCodes.Contains((eKisyuCodes)unit.KisyuCode);
        }

        /// <summary>
        /// ユニット情報から対応する回路図ファイルパスを取得する
        /// </summary>
        /// <param name="refAttr"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static bool GetRcSystemContentFilePath(UnitAttribute refAttr, out string filePath)
        {
            // `filePath` is set to empty first, so callers get "" whenever the method returns
            // false early.
            filePath = "";

            if (refAttr == null)
            {
                return false;
            }

            try
            {
                // The system diagram path uses a fixed name from `ffl()`. `refAttr` only has to be
                // non-null, and any exception while building or checking the path gives false.
                filePath = Path.Combine(RcDataDirectory, (string)ffl());

                return System.IO.File.Exists(filePath);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 機番/モデル/リンクアドレス/グループでユニット情報から対応するユニットの機種名一覧を取得する
        /// </summary>
        public static bool GetIdentificationModelList(UnitAttribute refAttr, out List<string> modelList)
        {
            modelList = new List<string>();

            try
            {
                if (m_modelListCsvInfo == null)
                {
                    m_modelListCsvInfo = new RcXamlModelListLoader().Load();
                }

                // `refAttr` is passed as both the unit and its own OC. So the factory-code check
                // compares the unit's own `FactoryPlaceCode`. Rows without an identification name
                // are left out.
                modelList = m_modelListCsvInfo.Where(a => !string.IsNullOrEmpty(a.IdentificationModelName) && a.IsMatch(refAttr, refAttr)).Select(a => a.IdentificationModelName).ToList();
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// ユニット情報から対応する回路図ファイルパスを取得する
        /// </summary>
        /// <param name="targetUnit"></param>
        /// <param name="repOcUnit"></param>
        /// <param name="systemUnits"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static bool GetRcUnitContentFilePath(UnitAttribute targetUnit, UnitAttribute repOcUnit, IEnumerable<UnitAttribute> systemUnits, out string filePath)
        {
            filePath = "";

            if (m_modelListCsvInfo == null)
            {
                m_modelListCsvInfo = new RcXamlModelListLoader().Load();
            }

            string icXamlName = null;
            // RAC M-series units are excluded. For a plain IC, the IC XAML named by the
            // representative OC's row wins when that row has one.
            if (!targetUnit.IsRAC_MSeries()
                && targetUnit.AttributeCode == (int)AttributeCodes.IC)
            {
                // IC単品の時は、OC内包ICの名称を取得する。
                // TryGetIcXamlNameFromOcInfoはOC以外には利用しないこと。
                TryGetIcXamlNameFromOcInfo(repOcUnit, out icXamlName);
            }

            if (string.IsNullOrEmpty(icXamlName))
            {
                // If `IsOverrideTypeName` is set, the matching row must also have an
                // identification name equal to the unit's `UnitTypeName`. Otherwise the first row
                // that matches is used.
                var info = m_modelListCsvInfo.FirstOrDefault(a =>
                    targetUnit.IsOverrideTypeName
                    ? (a.IsMatch(targetUnit, repOcUnit) && a.IdentificationModelName == targetUnit.UnitTypeName)
                    : a.IsMatch(targetUnit, repOcUnit));
                if (info == null)
                    return false;
                icXamlName = info.XamlName;
                if (!targetUnit.IsRAC_MSeries()
                    && targetUnit.AttributeCode == (int)AttributeCodes.IC)
                {
                    // Only a XAML name taken from a model-list row is extended with branch
                    // suffixes. A name supplied by the OC row is used as it is.
                    icXamlName = CreateIcXamlName(targetUnit, systemUnits, icXamlName);
                }
            }

            try
            {
                // Returns false when the diagram file is missing, not just when no row matches.
                filePath = getRcContentPath(icXamlName);
                return File.Exists(filePath);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// ユニットコードを与えて、必要なXamlを一覧する
        /// </summary>
        public static IEnumerable<string> GetXamlNameByUnitKey(UnitAttribute unitAttr)
        {
            var unitKey = CSVLoader.GetUnitKey(unitAttr);
            // `ToArray` runs the query at once. Each call re-enumerates the cached sequence.
            return ModelListCsvInfo.Where(a => a.IsMatchUnitKey(unitKey)).Select(a => a.XamlName).ToArray();
        }

        /// <summary>
        /// ユニットモデルを与えて、必要なXamlを一覧する
        /// </summary>
        public static IEnumerable<string> GetXamlNameByModelName(UnitAttribute unitAttr)
        {
            return ModelListCsvInfo.Where(a => a.IsMatchModelName(unitAttr.UnitTypeName)).Select(a => a.XamlName).ToArray();
        }

        /// <summary>
        /// IC OC情報から IC XamlName を取得する
        /// </summary>
        public static bool TryGetIcXamlNameFromOcInfo(UnitAttribute repOcUnit, out string xamlName)
        {
            xamlName = null;

            if (m_modelListCsvInfo == null)
            {
                m_modelListCsvInfo = new RcXamlModelListLoader().Load();
            }

            // The OC is passed as both arguments, so the row is chosen by the OC's own key,
            // factory code or model name.
            var info = m_modelListCsvInfo.FirstOrDefault(
                a => a.IsMatch(repOcUnit, repOcUnit));
            if (info != null && !string.IsNullOrEmpty(info.IcXamlName))
            {
                xamlName = info.IcXamlName;
            }
            // True only when the first matching row has a non-empty IC XAML column. Later rows are
            // not consulted.
            return xamlName != null;
        }

        /// <summary>
        /// IC端末アドレスに対応するIC回路のXAMLを特定する
        /// </summary>
        /// <param name="targetUnit">回路図を切り替えるUnitAttribute</param>
        /// <param name="systemUnits">システム全てのUnitAttribute</param>
        /// <param name="baseXamlName">IC回路共通のXAMLファイル名</param>
        private static string CreateIcXamlName(UnitAttribute targetUnit, IEnumerable<UnitAttribute> systemUnits, string baseXamlName)
        {
            // Only `UnitAttributeIC` instances carry the branch data needed below. Any other unit
            // gets the base name unchanged.
            var targetUnitAttrAsIC = targetUnit as UnitAttributeIC;
            if (targetUnitAttrAsIC == null)
            {
                return baseXamlName;
            }
            // A null address means the IC is not connected through a BC/BS, and the `ffc()` suffix
            // is used.
            var connectBcBsAddress = IBranchControllerExMethods.GetConnectedBcBsAddress(targetUnitAttrAsIC.Address, systemUnits);
            if (connectBcBsAddress == null)
            {
                return baseXamlName + (string)ffc();
            }
            // Finds the controller unit by address so its attribute code can choose the name
            // segment.
            var bcBs = systemUnits.FirstOrDefault(_ => _.Address == connectBcBsAddress.Value);

            string name;
            // BC and BCS share one segment from `ffe()`, and every other controller type except HU
            // uses `fff()`.
            switch ( (AttributeCodes)bcBs.AttributeCode )
            {
            case AttributeCodes.BC:
            case AttributeCodes.BCS:
                name = (string)ffe();
                break;
            case AttributeCodes.HU:
                // HU connections return straight away with their own suffix and skip the
                // branch-position logic below.
                return baseXamlName + (string)ffd();
            default:
                name = (string)fff();
                break;
            }
            // Gathers the ICs on the same controller and branch number. This query runs again for
            // each of `Count`, `First` and `Last`.
            var icCnt = systemUnits.OfType<UnitAttributeIC>().Where(_ => IBranchControllerExMethods.GetConnectedBcBsAddress(_.Address, systemUnits) == connectBcBsAddress && _.BranchNo == targetUnitAttrAsIC.BranchNo);
            // With two or more ICs on one branch, the suffix comes from order in `systemUnits` by
            // reference: the first IC, the last IC, or any IC in between. For example, with three
            // ICs the middle one gets the `ffi()` suffix.
            if ( icCnt.Count() >= 2 )
            {
                if ( icCnt.First() == targetUnit )
                {
                    return baseXamlName + name + (string)ffg();
                }
                else if ( icCnt.Last() == targetUnit )
                {
                    return baseXamlName + name + (string)ffh();
                }
                else
                {
                    return baseXamlName + name + (string)ffi();
                }
            }
            // A lone IC on a branch is named by its controller port. Port 2 gets `ffj()`, and
            // every other port number gets `ffk()`.
            var icPortNo = IBranchControllerExMethods.JudgeIcPortNumber(bcBs, targetUnitAttrAsIC);
            if ( icPortNo == 2 )
            {
                return baseXamlName + name + (string)ffj();
            }
            else
            {
                return baseXamlName + name + (string)ffk();
            }
        }

        #region フォルダパス取得

        /// <summary>
        /// 冷媒回路図のパスを取得
        /// </summary>
        public static string getRcContentPath(string fileName)
        {
            // The path is `RcDataDirectory`, then the subfolder from `ffa()`, then `fileName`
            // placed into the `ffb()` format string. The format decides the extension or wrapping
            // around the name.
            return Path.Combine(RcDataDirectory, Path.Combine((string)ffa(), string.Format((string)ffb(), fileName)));
        }

        #endregion
    }
}
