/*
 * Keeps process-wide feature switches as static flags: three are set by callers through their
 * setters, and two getters return fixed values. The settable flags are false until their setter
 * runs, so any read before that gives false.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// オプション情報。
    /// </summary>
    static class Options
    {
        /// <summary>
        /// メーカー識別ファイル(exe.config)に記載のメーカー識別IDから開発機能の表示／非表示を設定する。
        /// </summary>
        internal static bool IsDevelop { get; private set; }

        /// <summary>
        /// メーカー識別ファイル(exe.config)に記載のメーカー識別IDから米国向け画面仕様の切り替えを行う。
        /// </summary>
        internal static bool IsUS { get; private set; }

        /// <summary>
        /// 点検モードの詳細表示設定
        /// </summary>
        internal static bool IsAnalysisToolAuth { get; private set; }

        /// <summary>
        /// DU閲覧機能の使用可否
        /// </summary>
        internal static bool IsDUEnable
        {
            // Always true; no setter exists, so it cannot be switched off.
            get
            {
                // 新規追加機能は基本的にフリーライセンス機能として開放する
                return true;
            }
        }

        /// <summary>
        /// PELTETIX-OEM版対応機能を有効化する。
        /// </summary>
        internal static bool IsPeltetixOemEdition
        {
            // Always false; no setter exists, so it cannot be switched on.
            get
            {
                // 現時点でOEM版は販売していないので、常にfalse。
                return false;
            }
        }

        /// <summary>
        /// メーカー識別ファイル(exe.config)に記載のメーカー識別IDから開発機能の有効／無効を設定する。
        /// </summary>
        internal static void SetIsDevelop(bool isDevelop) { IsDevelop = isDevelop;}

        /// <summary>
        /// Plain assignment with no check, so the last call wins for the whole process.
        /// </summary>
        internal static void SetIsUS(bool isUS) { IsUS = isUS;}

        internal static void SetIsAnalysisToolAuth(bool isAnalysisToolAuth) { IsAnalysisToolAuth = isAnalysisToolAuth;}
    }
}
