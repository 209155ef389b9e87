/*
 * Builds MELSEC request XML and recognizes incoming XML by the content of its data element. Each
 * instance owns one XmlDocument whose root, use and data elements are created once in the
 * constructor. GetRequestXml and SetRequestXml clear and refill use with GET or SET and data with
 * the elements a subclass supplies, then return the whole document text. A subclass supplies those
 * elements through a single-command hook or a list hook, and can consult two replaceable delegates
 * that filter attributes. The static AnalizeXmlType pulls out the data content and asks a fixed,
 * ordered list of subclass instances to claim it by tag name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet.G50Family
{
	/// <summary>
	/// XMLクラスの基本クラスです。
	/// </summary>
	public abstract class XmlBase : IXmlType
	{
		/// <summary>
		/// Names that shape every document: the root MELSEC, then use holding GET or SET, then data
		/// holding the command elements.
		/// </summary>
		private static readonly string xmlAtr_Document = "MELSEC";
		private static readonly string xmlAtr_Use = "use";
		private static readonly string strValue_Get = "GET";
		private static readonly string strValue_Set = "SET";
		private static readonly string xmlAtr_Data = "data";

		/// <summary>
		/// The document and its three elements are created once and reused; each request call
		/// rebuilds use and data in place, so ToString reflects only the most recent request.
		/// </summary>
		private XmlDocument xmlDocument = null;
		private XmlElement xmlElement_Item = null;
		private XmlElement xmlElement_Use = null;
		private XmlElement xmlElement_Data = null;
		/// <summary>
		/// Shared by all subclasses; filled once by the static constructor and searched in order by
		/// AnalizeXmlType.
		/// </summary>
		private static List<IXmlType> xmlTypePriorityList = null;


		/// <summary>
		/// データ要求用XMLを作成する機能をサポートしているかどうかを取得します。
		/// </summary>
		public bool IsSupportedGetRequest
		{
			get
			{
				System.Type thisType = this.GetType();
				Type[] types = new Type[] { typeof( XmlDocument ) };
				// Reports support only when a subclass overrides CreateGetCommand non-abstractly.
				// The lookup includes non-public instance methods, since CreateGetCommand is protected.
				return !thisType.GetMethod( "CreateGetCommand",
					BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
					null, types, null ).IsAbstract;
			}
		}

		/// <summary>
		/// 設定要求用XMLを作成する機能をサポートしているかどうかを取得します。
		/// </summary>
		public bool IsSupportedSetRequest { get { return true; } }

		/// <summary>
		/// 自身に入力されているデータからデータ要求用のXMLを作成します。
		/// </summary>
		/// <returns></returns>
		public String GetRequestXml()
		{
			CreateGetXml();
			return ToString();
		}

		/// <summary>
		/// 自身に入力されているデータから設定要求用のXMLを作成します。
		/// </summary>
		/// <returns></returns>
		public String SetRequestXml()
		{
			CreateSetXml();
			return ToString();
		}

		/// <summary>
		/// XMLを文字列形式で取得します。
		/// </summary>
		/// <returns></returns>
		public override String ToString()
		{
			// Returns the whole document with its declaration; before any request call it is <?xml
			// version="1.0" encoding="UTF-8"?><MELSEC>NL<use />NL<data />NL</MELSEC>, with NL
			// standing for Environment.NewLine.
			return xmlDocument.InnerXml;
		}



		/// <summary>
		/// XMLの<MELSEC>タグから</MELSEC>タグの間にある<data>～</data>を作成します。
		/// </summary>
		/// <param name="doc"></param>
		protected virtual void CreateDataXml( XmlDocument doc ) {}

		/// <summary>
		/// XmlFactory calls this after CreateKernelCommand whenever it is given XML text.
		/// </summary>
		public abstract void CreateXmlFromString( string xmlString );
		
		/// <summary>
		/// XMLを判別します。
		/// </summary>
		/// <param name="xmlString"></param>
		/// <returns></returns>
		public static Type AnalizeXmlType( string xmlString )
		{
			bool isXmlDeclaration = false;
			bool isTarget = false;
			Type retType = null;
			string str = string.Empty;

			XmlTextReader structureReader = null;
			try
			{
				structureReader = new XmlTextReader( new StringReader( xmlString ) );
				structureReader.XmlResolver = null;
				// An element counts only after an XML declaration has been read, so a string
				// without one never matches. The first data element found has its inner XML
				// captured, and the loop then ends.
				while( structureReader.Read() )
				{
					switch( structureReader.NodeType )
					{
						case XmlNodeType.Element:
							if( isXmlDeclaration )
							{
								if( xmlAtr_Data == structureReader.Name )
								{
									isTarget = true;
									str = structureReader.ReadInnerXml();
								}
							}
							break;

						case XmlNodeType.XmlDeclaration:
							isXmlDeclaration = true;
							break;
					}

					if( isTarget )
					{
						break;
					}
				}
			}
			catch( Exception ) { }

			if( !isTarget )
			{
				return null;
			}


			// Only the data content is given to each checker, in priority order, and Find stops at
			// the first non-null type. If no checker claims it, retType keeps the last checker's
			// null, so null is returned.
			xmlTypePriorityList.Find(
				delegate( IXmlType checkClass )
				{
					retType = checkClass.GetXmlType( str );
					if( retType != null )
					{
						return true;
					}
					return false;
				} );
			return retType;
		}

		/// <summary>
		/// XMLを判別し、XMLTypeインスタンスを作成します。
		/// </summary>
		/// <param name="xmlString"></param>
		/// <returns></returns>
		public virtual Type GetXmlType( string xmlString )
		{
			XmlTextReader structureReader = null;
			try
			{
				structureReader = new XmlTextReader( new StringReader( xmlString ) );
				structureReader.XmlResolver = null;
				// Any element anywhere in the fragment whose name equals this subclass's tag name
				// claims it. The result is the runtime type of this instance, not XmlBase; no
				// match or a parse error gives null.
				while( structureReader.Read() )
				{
					if( ( structureReader.NodeType == XmlNodeType.Element ) &&
						( structureReader.Name == GetTargetTagName() ) )
					{
						return GetType();
					}
				}
			}
			catch( Exception ) { }

			return null;
		}

		/// <summary>
		/// 属性データにセットするデータを指定します。
		/// </summary>
		/// <param name="type"></param>
		/// <param name="value"></param>
		public virtual void SetAttributeData( Enum type, String value )
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// 属性データにセットするデータを指定します。
		/// </summary>
		/// <param name="type"></param>
		/// <param name="value"></param>
		public virtual void SetAttributeData( Enum type, Int32 no, String value )
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// 属性データにセットするデータを指定します。
		/// </summary>
		/// <param name="type"></param>
		/// <param name="value"></param>
		public virtual void SetAttributeData( Enum type, Int32 no, Enum value )
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// PLCからデータを取得する場合に送信するXMLを作成する為の要素リスト返します。
		/// </summary>
		/// <param name="doc"></param>
		/// <returns>PLCからデータを取得する場合に送信するXMLを作成する為の要素リスト</returns>
		protected virtual IEnumerable<XmlElement> CreateGetCommandList( XmlDocument doc )
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// PLCからデータを取得する場合に送信するXMLを作成する為の要素を返します。
		/// </summary>
		/// <param name="doc"></param>
		/// <returns>PLCからデータを取得する場合に送信するXMLを作成する為の要素</returns>
		protected virtual XmlElement CreateGetCommand( XmlDocument doc )
		{
			return null;
		}

		/// <summary>
		/// PLCにデータを設定する場合に送信するXMLを作成する為の要素リスト返します。
		/// </summary>
		/// <param name="doc"></param>
		/// <returns>PLCにデータを設定する場合に送信するXMLを作成する為の要素リスト</returns>
		protected virtual IEnumerable<XmlElement> CreateSetCommandList( XmlDocument doc )
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// PLCにデータを設定する場合に送信するXMLを作成する為の要素返します。
		/// </summary>
		/// <param name="doc"></param>
		/// <returns>PLCにデータを設定する場合に送信するXMLを作成する為の要素</returns>
		protected virtual List<XmlElement> CreateSetCommand( XmlDocument doc )
		{
			return null;
		}

		/// <summary>
		/// Kept separate from the constructor so that XmlFactory can run the data hook after it has
		/// replaced the delegates.
		/// </summary>
		internal void CreateKernelCommand()
		{
			CreateDataXml( xmlDocument );
		}

		/// <summary>
		/// データ要求用のXMLを作成します。
		/// </summary>
		private void CreateGetXml()
		{
			// RemoveAll drops children and attributes, so repeated calls replace content instead
			// of adding to it; SetRequestXml after GetRequestXml leaves only SET and the set
			// elements.
			xmlElement_Use.RemoveAll();
			xmlElement_Use.AppendChild( xmlDocument.CreateTextNode( strValue_Get ) );

			xmlElement_Data.RemoveAll();

			XmlWhitespace ws;
			XmlWhitespace cr = xmlDocument.CreateWhitespace( Environment.NewLine );
			// Data always starts with a newline, and each element is followed by one, so a single
			// command gives NL<cmd/>NL inside data.
			xmlElement_Data.AppendChild( cr );

			XmlElement command = CreateGetCommand( xmlDocument );
			if( command != null )
			{
				xmlElement_Data.AppendChild( command );
				ws = xmlDocument.CreateWhitespace( Environment.NewLine );
				// Inserting after the element that was just appended puts the newline at the end,
				// exactly as appending it would.
				xmlElement_Data.InsertAfter( ws, command );
			}
			else
			{
				IEnumerable<XmlElement> spceCreateCommands = CreateGetCommandList( xmlDocument );
				foreach( XmlElement curCreateCommand in spceCreateCommands )
				{
					xmlElement_Data.AppendChild( curCreateCommand );
					ws = xmlDocument.CreateWhitespace( Environment.NewLine );
					xmlElement_Data.AppendChild( ws );
				}
			}
		}

		/// <summary>
		/// 設定要求用のXMLを作成します。
		/// </summary>
		private void CreateSetXml()
		{
			xmlElement_Use.RemoveAll();
			xmlElement_Use.AppendChild( xmlDocument.CreateTextNode( strValue_Set ) );

			xmlElement_Data.RemoveAll();

			XmlWhitespace ws;
			XmlWhitespace cr = xmlDocument.CreateWhitespace( Environment.NewLine );
			xmlElement_Data.AppendChild( cr );

			List<XmlElement> command = CreateSetCommand( xmlDocument );
			if( command != null )
			{
				foreach( XmlElement curCommand in command )
				{
					xmlElement_Data.AppendChild( curCommand );
					ws = xmlDocument.CreateWhitespace( Environment.NewLine );
					xmlElement_Data.InsertAfter( ws, curCommand );
				}
			}
			else
			{
				IEnumerable<XmlElement> spceCreateCommands = CreateSetCommandList( xmlDocument );
				foreach( XmlElement curCreateCommand in spceCreateCommands )
				{
					xmlElement_Data.AppendChild( curCreateCommand );
					ws = xmlDocument.CreateWhitespace( Environment.NewLine );
					xmlElement_Data.AppendChild( ws );
				}
			}
		}

		/// <summary>
		/// Newline nodes between MELSEC's children break its content onto separate lines; no
		/// whitespace is placed between the declaration and the root. Exceptions are swallowed.
		/// </summary>
		private void CreateBaseXml()
		{
			try
			{
				// generate "XmlDocument" node for xml document 
				xmlDocument = new XmlDocument();

				// xml version rule
				XmlDeclaration xmlDecl = xmlDocument.CreateXmlDeclaration(
					"1.0", "UTF-8", null );
				xmlDocument.AppendChild( xmlDecl );

				// generate "MELSEC" node for xml document 
				xmlElement_Item = xmlDocument.CreateElement( xmlAtr_Document );
				xmlDocument.AppendChild( xmlElement_Item );

				XmlWhitespace cr1 = xmlDocument.CreateWhitespace( Environment.NewLine );
				xmlElement_Item.AppendChild( cr1 );

				// attribute
				xmlElement_Use = xmlDocument.CreateElement( xmlAtr_Use );
				xmlElement_Item.AppendChild( xmlElement_Use );

				XmlWhitespace cr2 = xmlDocument.CreateWhitespace( Environment.NewLine );
				xmlElement_Item.AppendChild( cr2 );

				// generate "data" node for xml document 
				xmlElement_Data = xmlDocument.CreateElement( xmlAtr_Data );
				xmlElement_Item.AppendChild( xmlElement_Data );

				XmlWhitespace cr3 = xmlDocument.CreateWhitespace( Environment.NewLine );
				xmlElement_Item.AppendChild( cr3 );
			}
			catch( Exception ) { }
		}

		/// <summary>
		/// 属性が有効かどうかのデリゲートのポインタです。
		/// </summary>
		protected IsAttributeEnabled isAttributeEnabled;

		/// <summary>
		/// 属性の値が有効かどうかのデリゲートのポインタです。
		/// </summary>
		protected IsAttributeValueEnabled isAttributeValueEnabled;

		/// <summary>
		/// 属性が有効かどうかのデリゲートのプロパティです。
		/// </summary>
		internal IsAttributeEnabled IsEnabled
		{
			set { isAttributeEnabled = value; }
			get { return isAttributeEnabled; }
		}

		/// <summary>
		/// 属性の値が有効かどうかのデリゲートのプロパティです。
		/// </summary>
		internal IsAttributeValueEnabled IsValueEnabled
		{
			set { isAttributeValueEnabled = value; }
			get { return isAttributeValueEnabled; }
		}

		/// <summary>
		/// Xmlを生成するクラスを生成します。
		/// </summary>
		internal XmlBase()
		{
			// The default lets every attribute and value through until the factory sets this
			// instance's delegates.
			isAttributeEnabled = delegate( Enum type ) { return true; };
			isAttributeValueEnabled = delegate( Enum type, ref XmlValue value ) { return true; };

			CreateBaseXml();
		}

		/// <summary>
		/// Xmlを生成するクラスを生成します。
		/// </summary>
		/// <param name="scType"></param>
		/// <param name="enabled"></param>
		/// <param name="valueEnabled"></param>
		protected XmlBase( XmlFactory.SCType scType, IsAttributeEnabled enabled, IsAttributeValueEnabled valueEnabled )
		{
			this.scType = scType;
			isAttributeEnabled = enabled;
			isAttributeValueEnabled = valueEnabled;

			CreateBaseXml();
		}

		private XmlFactory.SCType scType;

		/// <summary>
		/// 属性に値が指定されていて、属性を設定出来る場合はTrueを返します。
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		internal bool IsAttributeEnabled( Enum type )
		{
			return isAttributeEnabled( type );
		}

		/// <summary>
		/// 属性にキャラクタを設定する際に有効かどうかを判定します。
		/// </summary>
		/// <param name="type"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		internal bool IsAttributeValueEnabled( Enum type, ref XmlValue value )
		{
			// Because value is passed by ref, the delegate may rewrite it and the caller receives
			// the changed value.
			return isAttributeValueEnabled( type, ref value );
		}

		/// <summary>
		/// XMLの種類毎に設定するTagを取得します。
		/// </summary>
		/// <returns></returns>
		protected abstract string GetTargetTagName();


		/// <summary>
		/// Detection priority follows list order: the monitor-list instance is asked before the
		/// router-list one. Both instances are built when XmlBase is first initialized.
		/// </summary>
		static XmlBase()
		{
			xmlTypePriorityList = null;
			xmlTypePriorityList = new List<IXmlType>()
			{
			    new XmlMnetMonitorList(),
			    new XmlMnetRouterList(),
			};
		}
	}
}
