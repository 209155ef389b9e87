namespace Selvaro.Framework
{
    /// <summary>
    /// ユニットグループ情報を提供する基底クラスです。
    /// </summary>
	public class GroupInfoBase
	{
        /// <summary>
        /// new
        /// </summary>
	    public GroupInfoBase()
	    {
	    }
	}
}
