/*
 * Base for the download classes; it holds the shared library instance and gives them one check for
 * whether an output file came out empty.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Download
{
    using System.IO;

    public abstract class Downloader
    {
        #region メンバ変数

        /// <summary>
        /// MtNetLibrary本体
        /// </summary>
        protected MainteToolNetLibrary m_mtLib;

        #endregion

        #region コンストラクタ

        public Downloader(MainteToolNetLibrary mtLib)
        {
            m_mtLib = mtLib;
        }

        #endregion
        
        #region protectedメソッド

        /// <summary>
        /// ファイルが空かチェック。
        /// 0KB、もしくは存在しない場合はtrue
        /// </summary>
        protected bool IsFileEmpty(
            string filePath)
        {
            try
            {
                // Any exception, such as a missing file or a null or malformed path, counts as
                // empty, so callers get FileEmpty instead of an exception.
                return (new FileInfo(filePath)).Length == 0;
            }
            catch
            {
                return true;
            }
        }

        #endregion
    }
}
