/*
 * Unpacks one zip archive into one directory, both named by IntelligentMonitoringConstant, with
 * RemoveRoot on so that ZipFileExtractor.Extract rewrites each entry name before unpacking it.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    public class RefCircuitFilesExtractor : ZipFileExtractor
    {
        private const string dirPath = "./Refrigerant_circuit/";

        private const string fileName = "Rc_data.zip";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RefCircuitFilesExtractor()
            : base((string)IntelligentMonitoringConstant.gxg(), new string[] {(string)IntelligentMonitoringConstant.gxh()})
        {
            RemoveRoot = true;
        }
    }
}
