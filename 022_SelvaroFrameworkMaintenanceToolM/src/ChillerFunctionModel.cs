/*
 * Holds one capability flag that the constructor sets to false and only the public setter changes.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    public class ChillerFunctionModel
    {
        /// <summary>
        /// 最低限のRemoCon機能を満たしているか
        /// </summary>
        public bool MainteToolOnOffOperation { get; set; }

        public ChillerFunctionModel()
        {
            MainteToolOnOffOperation = false;
        }
    }
}
