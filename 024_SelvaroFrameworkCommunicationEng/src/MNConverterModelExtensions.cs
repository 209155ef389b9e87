/*
 * Converts MNConverterModel values to display strings: ToModelName turns the underscores in the
 * enum member name into hyphens, and ToProductName uses that name except for PAC_M_313AD and
 * PAC_USCMS_MN_1 when isEnglish is false, which take their text from the resource file instead.
 */
using System;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet
{
	public static class MNConverterModelExtensions
	{
		/// <summary>
		/// MNコンバータのモデル名に変換する
		/// </summary>
		/// <returns>変換後の文字列</returns>
		public static string ToModelName(this MNConverterModel model)
		{
			// For example, PAC_M_313AD gives PAC-M-313AD.
			return model.ToString().Replace('_', '-');
		}

		/// <summary>
		/// MNコンバータの型名に変換する
		/// </summary>
		/// <param name="isEnglish">英語表記の場合はtrue、日本語表記の場合はfalseを指定。</param>
		/// <returns>変換後の文字列</returns>
		public static string ToProductName(this MNConverterModel model, bool isEnglish)
		{
			string modelName = ToModelName(model);

			if (!isEnglish && model == MNConverterModel.PAC_M_313AD)
			{
				modelName = Selvaro.Framework.CommunicationEngine.Kernel.Mnet.Properties.Resources.PAC_M_313AD;
			}
			else if (!isEnglish && model == MNConverterModel.PAC_USCMS_MN_1)
			{
				modelName = Selvaro.Framework.CommunicationEngine.Kernel.Mnet.Properties.Resources.PAC_USCMS_MN_1;
			}

			return modelName;
		}
	}
}
