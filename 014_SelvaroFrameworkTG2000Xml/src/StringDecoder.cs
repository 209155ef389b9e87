namespace Selvaro.Framework.TG_2000.Xml
{
	/// <summary>
	/// Hidden-string accessor of the alarm-list messages (missing from the checkout).
	/// The byte table behind these accessors is not in the checkout: the text is left out, so each
	/// returns null and a job that needs one of these strings stops there.
	/// </summary>
	internal sealed class StringDecoder
	{
		internal static string GetSegment0_22() { return null; }
		internal static string GetSegment22_18() { return null; }
		internal static string GetSegment40_48() { return null; }
		internal static string GetSegment88_10() { return null; }
		internal static string GetSegment98_20() { return null; }
		internal static string GetSegment118_28() { return null; }
		internal static string GetSegment146_12() { return null; }
		internal static string GetSegment158_24() { return null; }
		internal static string з() { return null; }
	}
}
