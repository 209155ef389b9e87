/*
 * Gives enum values display labels and maps between values and labels by reflection.
 * EnumStringAttribute is placed on an enum member and holds its label; its GetString returns that
 * label, or the member name when the attribute is absent. EnumKeyValueCrossReferAttribute is
 * placed on the enum type and, when the runtime creates it, builds one dictionary from value to
 * label and one from label to value. Its static GetString and GetKey find that attribute on a type
 * and return an empty string or null when the attribute or the entry is missing.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Enum文字列用Attributeクラス
    /// </summary>
    /// <remarks>
    /// EnumStringAttribute
    /// [Type] Attribute
    /// [usage] 文字列型ラベル設定
    /// </remarks>
     [System.AttributeUsage(System.AttributeTargets.Enum)]
    public class EnumKeyValueCrossReferAttribute : System.Attribute
    {
        private System.Collections.Generic.Dictionary<System.Enum, string> _key2Str;
        private System.Collections.Generic.Dictionary<String, System.Enum> _str2Key;

        public EnumKeyValueCrossReferAttribute(Type enumType)
        {
            this._key2Str = new System.Collections.Generic.Dictionary<System.Enum, string>();
            foreach (System.Enum value in System.Enum.GetValues(enumType))
            {
                this._key2Str.Add(value, EnumStringAttribute.GetString(value));
            }

            // Dictionary.Add throws on a repeated key, so labels must be unique within the enum,
            // and so must the values in the first loop. Such an exception appears when
            // GetCustomAttributes creates the attribute.
            this._str2Key = new System.Collections.Generic.Dictionary<String, System.Enum>();
            foreach (System.Enum key in System.Enum.GetValues(enumType))
            {
                this._str2Key.Add(EnumStringAttribute.GetString(key), key);
            }
        }

        public static string GetString(System.Type enumType, System.Enum key)
        {
            // GetCustomAttributes creates a new attribute instance on each call, so both
            // dictionaries are rebuilt on every lookup.
            EnumKeyValueCrossReferAttribute[] attributes = (EnumKeyValueCrossReferAttribute[])enumType.GetCustomAttributes(typeof(EnumKeyValueCrossReferAttribute), false);
            String ret = "";
            if (attributes.Length > 0)
            {
                if (attributes[0]._key2Str.ContainsKey(key))
                {
                    ret = attributes[0]._key2Str[key];
                }
            }

            return ret;
        }
        public static System.Enum GetKey(System.Type enumType, String value)
        {
            EnumKeyValueCrossReferAttribute[] attributes = (EnumKeyValueCrossReferAttribute[])enumType.GetCustomAttributes(typeof(EnumKeyValueCrossReferAttribute), false);
            System.Enum ret = null;
            if (attributes.Length > 0)
            {
                if (attributes[0]._str2Key.ContainsKey(value))
                {
                    ret = attributes[0]._str2Key[value];
                }
            }

            return ret;
        }
    }

    /// <summary>
    /// Enum型の文字列ラベル用Attribute.
    /// </summary>
    /// <remarks>
    /// [Type] Attribute
    /// [usage] 文字列型ラベル設定
    /// </remarks>
    [System.AttributeUsage(
        System.AttributeTargets.Field,
        AllowMultiple = false,
        Inherited = false)]
    public class EnumStringAttribute : System.Attribute
    {
        private string _label;

        public EnumStringAttribute(string label)
        {
            this._label = label;
        }

        public static string GetString(System.Enum value)
        {
            System.Type valueType = value.GetType();
            // A value with no named member, such as a cast number outside the enum, gives a null
            // name, and GetField then throws.
            string name = System.Enum.GetName(valueType, value);
            System.Reflection.FieldInfo field = valueType.GetField(name);
            EnumStringAttribute[] attributes = (EnumStringAttribute[])field.GetCustomAttributes(typeof(EnumStringAttribute), false);
            String ret = "";
            if (attributes.Length > 0)
            {
                ret = attributes[0]._label;
            }
            else
            {
                ret = value.ToString();
            }

            return ret;
        }
    }
}
