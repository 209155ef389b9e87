namespace Selvaro.Framework.CommunicationEngine.G50Xml
{
	/// <summary>
	/// Base G50 Factory for G50 Version 規格
	/// </summary>
	public abstract class G50BaseFactory
	{
		/// <summary>
		/// 創造 BaseG50 物件
		/// </summary>
		/// <param name="xmlCommManager">Xml Comm Manager</param>
		/// <param name="g50Version">g50 version</param>
		/// <returns>BaseG50</returns>
		public abstract G50Base CreateG50BaseInstance(IXmlCommManager xmlCommManager, float g50Version);

		/// <summary>
		/// 創建 AG 建構
		/// </summary>
		/// <returns>AG150Factory</returns>
		public static G50BaseFactory CreateAGFactory()
		{
			// The concrete factory decides which model subclass is built and which support lists
			// it receives.
			return new AG150Factory();
		}

		/// <summary>
		/// 創建 G50 建構
		/// </summary>
		/// <returns>G50Factory</returns>
		public static G50BaseFactory CreateG50Factory()
		{
			return new G50Factory();
		}
	}
}
