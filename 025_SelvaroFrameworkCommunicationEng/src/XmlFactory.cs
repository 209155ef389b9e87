/*
 * Maps XmlType enum members to classes in this namespace through a cache built once, and creates
 * those classes by reflection. AnalizeXmlType lets XmlBase identify incoming XML and turns the
 * detected class back into an enum value by its cache position. Each public CreateXml overload
 * looks up the class by enum value and passes it to an internal overload. That overload invokes a
 * non-public constructor, installs any non-null delegate filters, runs CreateKernelCommand, and,
 * when text is given, loads it with CreateXmlFromString.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet.G50Family
{
	/// <summary>
	/// Xmlを作成するクラス群をまとめたクラスです。
	/// </summary>
	public sealed class XmlFactory
	{
		public static string xmlAtr_Ec = "ec";
		/// <summary>
		/// Index i holds the class for the i-th XmlType name that comes before XmlNone; an entry is
		/// null where Type.GetType finds no class.
		/// </summary>
		private static List<Type> cache;


		public enum SCType
		{
			AG,
			EC1,
			EC2,
			EC3,
            G50
		}


		/// <summary>
		/// XMLを判別します。
		/// </summary>
		/// <param name="xmlString"></param>
		/// <returns></returns>
		public static XmlType AnalizeXmlType( String xmlString )
		{
			Type type = XmlBase.AnalizeXmlType( xmlString );

			Int32 index;
			// The detected class is turned back into an enum value by its cache position, so a
			// match at index 1 returns (XmlType)1. Unrecognized text, or a class not in the cache,
			// yields XmlNone.
			if( ( index = cache.FindIndex(
				delegate( Type curType )
				{
					if( curType == type )
					{
						return true;
					}
					return false;
				} ) ) == -1 )
			{
				return XmlType.XmlNone;
			}
			// The cast assumes that the members before XmlNone have the values 0, 1, 2 and so on
			// in order, matching the cache order.
			return (XmlType)index;
		}

		/// <summary>
		/// Xmlを生成するクラスを生成します。
		/// </summary>
		/// <param name="createXmlType">生成するXml種類</param>
		/// <param name="isEnabled">属性が有効かどうかのデリゲートのポインタ</param>
		/// <param name="isValueEnabled">属性の値が有効かどうかのデリゲートのポインタ</param>
		/// <returns>XmlBaseのインスタンスを返します。</returns>
		public static XmlBase CreateXml( XmlType createXmlType,
		    IsAttributeEnabled isEnabled, IsAttributeValueEnabled isValueEnabled )
		{
			// The enum value indexes cache directly. A value with no entry throws
			// ArgumentOutOfRangeException here, outside the try block of the called overload, so
			// the exception reaches the caller.
			return CreateXml( cache[ (int)createXmlType ],
				isEnabled, isValueEnabled );
		}

		/// <summary>
		/// Xmlを生成するクラスを生成します。
		/// </summary>
		/// <param name="createXmlType">生成するXml種類</param>
		/// <param name="xmlString">入力するXmlString</param>
		/// <param name="isEnabled">属性が有効かどうかのデリゲートのポインタ</param>
		/// <param name="isValueEnabled">属性の値が有効かどうかのデリゲートのポインタ</param>
		/// <returns>XmlBaseのインスタンスを返します。</returns>
		public static XmlBase CreateXml( XmlType createXmlType, string xmlString,
		    IsAttributeEnabled isEnabled, IsAttributeValueEnabled isValueEnabled )
		{
		    return CreateXml( cache[ (int)createXmlType ], xmlString,
			    isEnabled, isValueEnabled );
		}

		/// <summary>
		/// Xmlを生成するクラスを生成します。
		/// </summary>
		/// <param name="createXmlType">生成するXml種類</param>
		/// <param name="scType"></param>
		/// <param name="isEnabled">属性が有効かどうかのデリゲートのポインタ</param>
		/// <param name="isValueEnabled">属性の値が有効かどうかのデリゲートのポインタ</param>
		/// <returns>XmlBaseのインスタンスを返します。</returns>
		public static XmlBase CreateXml( XmlType createXmlType, SCType scType,
		    IsAttributeEnabled isEnabled, IsAttributeValueEnabled isValueEnabled )
		{
			return CreateXml( cache[ (int)createXmlType ], scType,
				isEnabled, isValueEnabled );
		}

		/// <summary>
		/// Xmlを生成するクラスを生成します。
		/// </summary>
		/// <param name="createXmlType">生成するXml種類</param>
		/// <param name="xmlString">入力するXmlString</param>
		/// <param name="scType"></param>
		/// <param name="isEnabled">属性が有効かどうかのデリゲートのポインタ</param>
		/// <param name="isValueEnabled">属性の値が有効かどうかのデリゲートのポインタ</param>
		/// <returns>XmlBaseのインスタンスを返します。</returns>
		public static XmlBase CreateXml( XmlType createXmlType, String xmlString, SCType scType,
		    IsAttributeEnabled isEnabled, IsAttributeValueEnabled isValueEnabled )
		{
		    return CreateXml( cache[ (int)createXmlType ], xmlString, scType,
			    isEnabled, isValueEnabled );
		}

		/// <summary>
		/// Xmlを生成するクラスを生成します。
		/// </summary>
		/// <param name="targetType">Xml型</param>
		/// <param name="isEnabled">属性が有効かどうかのデリゲートのポインタ</param>
		/// <param name="isValueEnabled">属性の値が有効かどうかのデリゲートのポインタ</param>
		/// <returns>XmlBaseのインスタンスを返します。</returns>
		internal static XmlBase CreateXml( Type targetType,
		    IsAttributeEnabled isEnabled, IsAttributeValueEnabled isValueEnabled )
		{
			Type[] argTypes = null;
			XmlBase xmlBase = null;
			BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;

			try
			{
				argTypes = new Type[ 0 ];
				Object[] arg = new Object[ 0 ];
				// Needs a non-public parameterless instance constructor. If there is none,
				// GetConstructor returns null, the call throws, and the catch turns this into a
				// null result.
				xmlBase = (XmlBase)targetType.GetConstructor( flags, null, argTypes, null ).Invoke( arg );
				// A null argument keeps the instance's own delegate instead of overwriting it.
				if( isEnabled != null )
				{
					xmlBase.IsEnabled = isEnabled;
				}
				if( isValueEnabled != null )
				{
					xmlBase.IsValueEnabled = isValueEnabled;
				}

				// Runs after the delegates are set, so CreateDataXml sees the caller's filters.
				xmlBase.CreateKernelCommand();
			}
			catch( Exception ) { }

			return xmlBase;
		}

		/// <summary>
		/// Xmlを生成するクラスを生成します。
		/// </summary>
		/// <param name="targetType">Xml型</param>
		/// <param name="xmlString">入力するXmlString</param>
		/// <param name="isEnabled">属性が有効かどうかのデリゲートのポインタ</param>
		/// <param name="isValueEnabled">属性の値が有効かどうかのデリゲートのポインタ</param>
		/// <returns>XmlBaseのインスタンスを返します。</returns>
		internal static XmlBase CreateXml( Type targetType, string xmlString,
		    IsAttributeEnabled isEnabled, IsAttributeValueEnabled isValueEnabled )
		{
			Type[] argTypes = null;
			XmlBase xmlBase = null;
		    BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;

			try
			{
				argTypes = new Type[ 0 ];
				Object[] arg = new Object[ 0 ];
				xmlBase = (XmlBase)targetType.GetConstructor( flags, null, argTypes, null ).Invoke( arg );
				if( isEnabled != null )
				{
					xmlBase.IsEnabled = isEnabled;
				}
				if( isValueEnabled != null )
				{
					xmlBase.IsValueEnabled = isValueEnabled;
				}

				xmlBase.CreateKernelCommand();
				// Parsing comes last, after the data hook has filled the document.
				xmlBase.CreateXmlFromString( xmlString );
			}
			catch( Exception ) { }

			return xmlBase;
		}

		/// <summary>
		/// Xmlを生成するクラスを生成します。
		/// </summary>
		/// <param name="targetType">Xml型</param>
		/// <param name="scType"></param>
		/// <param name="isEnabled">属性が有効かどうかのデリゲートのポインタ</param>
		/// <param name="isValueEnabled">属性の値が有効かどうかのデリゲートのポインタ</param>
		/// <returns>XmlBaseのインスタンスを返します。</returns>
		internal static XmlBase CreateXml( Type targetType, SCType scType,
		    IsAttributeEnabled isEnabled, IsAttributeValueEnabled isValueEnabled )
		{
			Type[] argTypes = null;
			XmlBase xmlBase = null;
		    BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;

			try
			{
				// Needs a non-public constructor taking exactly one SCType; XmlBase's
				// three-argument constructor does not match this signature.
				argTypes = new Type[] { typeof( SCType ) };
				Object[] arg = new Object[] { scType };
				xmlBase = (XmlBase)targetType.GetConstructor( flags, null, argTypes, null ).Invoke( arg );
				if( isEnabled != null )
				{
					xmlBase.IsEnabled = isEnabled;
				}
				if( isValueEnabled != null )
				{
					xmlBase.IsValueEnabled = isValueEnabled;
				}

				xmlBase.CreateKernelCommand();
			}
			catch( Exception ) { }

			return xmlBase;
		}

		/// <summary>
		/// Xmlを生成するクラスを生成します。
		/// </summary>
		/// <param name="targetType">Xml型</param>
		/// <param name="xmlString">入力するXmlString</param>
		/// <param name="scType"></param>
		/// <param name="isEnabled">属性が有効かどうかのデリゲートのポインタ</param>
		/// <param name="isValueEnabled">属性の値が有効かどうかのデリゲートのポインタ</param>
		/// <returns>XmlBaseのインスタンスを返します。</returns>
		internal static XmlBase CreateXml( Type targetType, String xmlString, SCType scType,
		    IsAttributeEnabled isEnabled, IsAttributeValueEnabled isValueEnabled )
		{
			Type[] argTypes = null;
			XmlBase xmlBase = null;
		    BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;

			try
			{
				argTypes = new Type[] { typeof( SCType ) };
				Object[] arg = new Object[] { scType };
				xmlBase = (XmlBase)targetType.GetConstructor( flags, null, argTypes, null ).Invoke( arg );
				if( isEnabled != null )
				{
					xmlBase.IsEnabled = isEnabled;
				}
				if( isValueEnabled != null )
				{
					xmlBase.IsValueEnabled = isValueEnabled;
				}

				xmlBase.CreateKernelCommand();
				xmlBase.CreateXmlFromString( xmlString );
			}
			catch( Exception ) { }

			return xmlBase;
		}


		/// <summary>
		/// クラスXmlFactoryの静的イニシャライザです。
		/// </summary>
		static XmlFactory()
		{
			// Enum.GetNames orders names by value. The loop stops at XmlNone, so names after it
			// get no cache entry.
			String[] typeName = Enum.GetNames( typeof( XmlType ) );
			cache = new List<Type>();
			foreach( String curTypeName in typeName )
			{
				if( curTypeName == "XmlNone" )
				{
					break;
				}
				// Each name gets the namespace plus an Xml prefix, so a member MnetMonitorList
				// would map to XmlMnetMonitorList. A name given without an assembly is searched
				// only in the calling assembly and the core library.
				Type type = Type.GetType( "Selvaro.Framework.CommunicationEngine.Kernel.Mnet.G50Family.Xml" + curTypeName );
				cache.Add( type );
			}
		}
	}
}
