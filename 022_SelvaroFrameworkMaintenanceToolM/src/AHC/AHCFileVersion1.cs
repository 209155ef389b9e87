/*
 * Describes the fixed, non-flexible settings file format: IsValidFile accepts a file only when the
 * caller says it is not flexible. The header it writes carries the settings-file version and the
 * maintenance data format version.
 */
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;
using System.IO;
using System.Windows.Forms;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.AHC
{
	/// <summary>
	/// 機能構成ファイルを管理するクラス。
	/// </summary>
	public class AHCFileVersion1 : AHCFileManager
	{
		public override bool IsValidFile(bool isFlexible)
		{
			return !isFlexible;
		}

		protected override bool isFlexible()
		{
			return false;
		}

		protected override void writeFileVersion(StreamWriter writer)
		{
			writer.WriteLine(string.Format(FileOutputCode.ENVFILE_MARK_VERSIONNUMBER, AHCFileManager.SettingFileSection.FileVersion.ToString()));
			// The data format version is written as its integer value, not as an enum name.
			writer.WriteLine(string.Format(FileOutputCode.ENVFILE_MARK_MNDATAFORMATVERSION, (int)this.MTNetPack.OldFileManager.EnvDataFormat.EnvDataFormatVersion));
		}
	}
}
