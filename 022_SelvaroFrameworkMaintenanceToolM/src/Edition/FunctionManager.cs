/*
 * Keeps one FunctionBehavior for the whole process. Behavior is null until Initialize runs, and
 * each further call replaces it after repeating edition detection.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Edition
{
    /// <summary>
    /// エディションごとの機能の管理
    /// </summary>
    public static class FunctionManager
    {
        public static void Initialize(bool isEnglish)
        {
            Behavior = new FunctionBehavior.FunctionBehaviorFactory(isEnglish).CreateFunctionBehavior();
        }

        public static FunctionBehavior.FunctionBehavior Behavior { get; private set; }
    }
}
