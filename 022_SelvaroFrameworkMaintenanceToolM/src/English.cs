using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    static class English
    {
        /// <summary>
        /// Process-wide flag shared by all callers. It stays false, meaning Japanese, until
        /// SetIsEnglish is called.
        /// </summary>
        private static bool _isEnglish = false;
        /// <summary>
        /// 設定値による英語モードの判定。
        /// </summary>
        internal static bool IsEnglish { get { return _isEnglish; } }

        /// <summary>
        /// 設定値により英語モードを代入する。
        /// </summary>
        /// <param name="english">Trueで英語処理を行う。Falseで日本語を行う。</param>
        internal static void SetIsEnglish(bool english) { _isEnglish = english;}
    }
}
