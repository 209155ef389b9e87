/*
 * Subclass of FavoriteManager with only an empty public constructor.
 */
namespace DataAnalysisSupport.Managers
{
    /// <summary>
    /// お気に入り設定ファイルのバージョン1を読み込む
    /// </summary>
    class FavoriteFileVersion1: FavoriteManager
    {
        public FavoriteFileVersion1(){}
    }
}
