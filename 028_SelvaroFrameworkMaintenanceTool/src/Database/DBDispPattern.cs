namespace Selvaro.Framework.MaintenanceTool.Database
{
	/// <summary>
	/// Each member names how a stored value is displayed; the explicit numbers are the stored
	/// codes, so existing values must stay unchanged.
	/// </summary>
	public enum DBDispPattern
	{
		/// <summary>
		/// 通常の数値
		/// </summary>
		Number = 1000,
		/// <summary>
		/// 温度（℃）
		/// </summary>
		Temperature = 1100,
		/// <summary>
		/// 温度（差）（℃）
		/// </summary>
		Temperature_Diff = 1110,
		/// <summary>
		/// 圧力（kgf/cm2）
		/// </summary>
		Pressure_kgf = 1200,
		/// <summary>
		/// 圧力（MPa）
		/// </summary>
		Pressure_MPa = 1201,
	}
}
