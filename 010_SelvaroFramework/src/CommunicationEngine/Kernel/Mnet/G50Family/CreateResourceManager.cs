namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet.G50Family
{
	/// <summary>
	/// Hidden-string accessor of G50Factory: its messages and the assembly and type names it loads by reflection (missing from the checkout).
	/// The byte table behind these accessors is not in the checkout: the text is left out, so each
	/// returns null and a job that needs one of these strings stops there.
	/// </summary>
	internal sealed class CreateResourceManager
	{
		internal static readonly string Sentence001;
		internal static readonly string Sentence002;
		internal static readonly string Sentence003;
		internal static readonly string Sentence004;
		internal static readonly string Sentence005;
		internal static readonly string Sentence006;
		internal static readonly string Sentence007;
		internal static readonly string Sentence008;
		internal static readonly string Sentence009;
		internal static readonly string Sentence010;
	}
}
