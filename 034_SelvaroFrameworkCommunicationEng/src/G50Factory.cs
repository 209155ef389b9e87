/*
 * Builds a G_50 object for a given G50 version and registers the XML attributes it supports.
 * CreateG50BaseInstance creates the object and then calls the three private helpers in a fixed
 * order. Each helper walks one of the readonly arrays and passes every entry to AddSupportList.
 * Only the system-data helper reads the version: it adds the extended entry, MnetAdrs, when the
 * version is 2.7 or higher. The M-NET list and M-NET item helpers register the same entries for
 * every version.
 */
using System;
using Selvaro.Framework.TG_2000.Xml;
namespace Selvaro.Framework.CommunicationEngine.G50Xml
{
	/// <summary>
	/// G50コントローラインスタンスを作成する工場クラスであるG50Factoryクラスを提供します。
	/// </summary>
	/// <remarks>
	/// 一つのG50Factory製造メソッドを持つクラスです。生成したインスタンスにG50形式で使用するXML属性を追加します。
	/// </remarks>
	public sealed class G50Factory : G50BaseFactory
	{
		/// <summary>
		/// 形式及び基板状態XMLコマンドを保持した配列
		/// </summary>
		private readonly SystemDataAttr[] systemDataAttrs = {
				  SystemDataAttr.Model
				, SystemDataAttr.Version
				, SystemDataAttr.Number
		};

		/// <summary>
		/// 拡張1基板状態XMLコマンドを保持した配列
		/// </summary>
		private readonly SystemDataAttr[] extendedSystemDataAttrs = {
				  SystemDataAttr.MnetAdrs
		};

		/// <summary>
		/// MNET状態一覧XMLコマンドを保持した配列
		/// </summary>
		private readonly MnetListAttr[] mnetListAttrs = {
				  MnetListAttr.Addr00
				, MnetListAttr.Addr01
				, MnetListAttr.Addr02
				, MnetListAttr.Addr03
				, MnetListAttr.Addr04
				, MnetListAttr.Addr05
				, MnetListAttr.Addr06
				, MnetListAttr.Addr07
				, MnetListAttr.Addr08
				, MnetListAttr.Addr09
				, MnetListAttr.Addr10
				, MnetListAttr.Addr11
				, MnetListAttr.Addr12
				, MnetListAttr.Addr13
				, MnetListAttr.Addr14
				, MnetListAttr.Addr15
				, MnetListAttr.Addr16
				, MnetListAttr.Addr17
				, MnetListAttr.Addr18
				, MnetListAttr.Addr19
				, MnetListAttr.Addr20
				, MnetListAttr.Addr21
				, MnetListAttr.Addr22
				, MnetListAttr.Addr23
				, MnetListAttr.Addr24
				, MnetListAttr.Addr25
				, MnetListAttr.Addr26
				, MnetListAttr.Addr27
				, MnetListAttr.Addr28
				, MnetListAttr.Addr29
				, MnetListAttr.Addr30
				, MnetListAttr.Addr31
		};

		/// <summary>
		/// M-NET制御項目XMLコマンドを保持した配列
		/// </summary>
		private readonly MnetAttr[] mnetAttrs = {
				  MnetAttr.Mode
				, MnetAttr.Addr
				, MnetAttr.Model
				, MnetAttr.ModelCode
				, MnetAttr.LocationCode
				, MnetAttr.AttributeCode
				, MnetAttr.AlarmCode
				, MnetAttr.Reserve
				, MnetAttr.Result
				, MnetAttr.Error
				, MnetAttr.Missing
				, MnetAttr.EmergencyStop
				, MnetAttr.Trouble
				, MnetAttr.Abnormality
				, MnetAttr.Interlock
				, MnetAttr.Late
				, MnetAttr.Start
				, MnetAttr.OnOff
				, MnetAttr.Operating
				, MnetAttr.Stop
				, MnetAttr.Off
				, MnetAttr.Trial
		};

		/// <summary>
		/// G50インスタンスを新規に作成し、インスタンスを初期化します。
		/// </summary>
		/// <param name="xmlCommManager">初期化したいXmlCommManagerクラスのインスタンスです。</param>
		/// <param name="g50Version">G50規格のVersionです。</param>
		/// <returns>初期化されたG50インスタンスです。</returns>
		/// <remarks>初期化されたG50インスタンスを返します。</remarks>
		public override G50Base CreateG50BaseInstance(IXmlCommManager xmlCommManager, float g50Version)
		{
			// Construction comes first because every later step registers attributes on this
			// object. The version is also handed to the constructor.
			var g50 = new G_50(xmlCommManager, g50Version);

			// 生成したインスタンスにコマンド定義を追加します。
			this.AddG50Command(g50, g50Version);
			// The M-NET status list goes second. What it registers does not depend on the version.
			this.AddG50Command2(g50, g50Version);
			// The M-NET control items go third. After this call the object holds all of its
			// registrations.
			this.AddG50Command3(g50, g50Version);
			// The caller receives the object only once all three registration steps have finished.
			return g50;
		}

		/// <summary>
		/// G50への形式及び基板状態XMLコマンドを追加します。
		/// </summary>
		/// <param name="g50">G50</param>
		/// <param name="g50Version">G50Version</param>
		private void AddG50Command(G_50 g50, float g50Version)
		{
			// Model, Version and Number are registered for every version, including those below
			// 2.7.
			Array.ForEach(systemDataAttrs, t => { g50.AddSupportList(t); });

			// Versions below 2.7 stop here. For example, 2.6 gets only the three base entries,
			// while 2.7 or 3.0 also gets MnetAdrs.
			if (g50Version < 2.7f) { return; }

			// MnetAdrs is reached only when the version is 2.7 or higher.
			Array.ForEach(extendedSystemDataAttrs, t => { g50.AddSupportList(t); });
		}

		/// <summary>
		/// G50へのMNET状態一覧XMLコマンドを追加します。
		/// </summary>
		/// <param name="g50">G50</param>
		/// <param name="g50Version">G50Version</param>
		private void AddG50Command2(G_50 g50, float g50Version)
		{
			// Registers all 32 address entries, Addr00 through Addr31, in array order.
			Array.ForEach(mnetListAttrs, t => { g50.AddSupportList(t); });
		}

		/// <summary>
		/// G50へのM-NET制御項目XMLコマンドを追加します。
		/// </summary>
		/// <param name="g50">G50</param>
		/// <param name="g50Version">G50Version</param>
		private void AddG50Command3(G_50 g50, float g50Version)
		{
			// Registers the 22 control-item entries, from Mode through Trial, in array order.
			Array.ForEach(mnetAttrs, t => { g50.AddSupportList(t); });
		}
	}
}
