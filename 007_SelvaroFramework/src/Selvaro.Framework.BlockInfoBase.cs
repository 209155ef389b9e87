namespace Selvaro.Framework
{
    /// <summary>
    /// ブロック情報を提供する基底クラスです。
    /// </summary>
	public class BlockInfoBase
	{
        /// <summary>
        /// new
        /// </summary>
	    public BlockInfoBase()
	    {
	    }
	}
}
