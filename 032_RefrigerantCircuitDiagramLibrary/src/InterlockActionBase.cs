/*
 * Holds one interlock action as three strings: the ID of the target component, a property name,
 * and a value in text form. A subclass picks the components in Apply and calls applyProperty on
 * each one. applyProperty finds the named editable property by reflection, converts Value with
 * that property's EditablePropertyBaseAttribute, and assigns the result. Property lookups are
 * cached by component type and property name in a static dictionary that every action shares.
 */
using RefrigerantCircuitDiagramLibrary.Components;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace RefrigerantCircuitDiagramLibrary
{
    public abstract class InterlockActionBase:ICloneable
    {
        public abstract void Apply(IEnumerable<ComponentBase> components);


        private string id;

        public string ID
        {
            get { return id; }
            set { id = value; }
        }

        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        private string value;

        public string Value
        {
            get { return this.value; }
            set { this.value = value; }
        }

        /// <summary>
        /// EditableProperty属性を持つのことをチェックして各PropertyをSetする
        /// </summary>
        protected void applyProperty(ComponentBase c)
        {
            // accessProperties returns a two-element array, with the PropertyInfo at index 0 and
            // its attribute at index 1. It returns null when the component's type has no editable
            // property with that name, and then the action does nothing.
            object[] properies = accessProperties(c, Name);

            if (properies != null)
            {
                PropertyInfo activeProperty = properies[0] as PropertyInfo;
                EditablePropertyBaseAttribute propAttr = properies[1] as EditablePropertyBaseAttribute;

                try
                {                    
                    activeProperty.SetValue(c, propAttr.Parse(Value), null);
                    
                }
                catch { /* 型が合わない場合の例外は例外キャッチのみとする*/ }
            }
        }

        /// <summary>
        /// プロパティ情報（PropertyInfo[]）を保持するListのKeyはclassの型。
        /// </summary>
        private static Dictionary<Type, Dictionary<string, object[]>> accDic = new Dictionary<Type, Dictionary<string, object[]>>();

        /// <summary>
        /// The cache stores only successful lookups. A name that is not found returns null without
        /// adding an entry, so the reflection search runs again each time that name is asked for.
        /// </summary>
        private object[] accessProperties(ComponentBase c, string propertyName)
        {
            // ComponentBase を継承したcの型
            Type c_Type = c.GetType();

            // Prepare container...
            if (!accDic.ContainsKey(c_Type))
            {
                accDic[c_Type] = new Dictionary<string, object[]>();
            }

            // 検索の高速化のためにDictionaryにStock
            if (!accDic[c_Type].ContainsKey(propertyName))
            {


                // Reflectionで操作したいProperty情報取得 EditableProperty属性だけを対象とする。
                // （refCir側で取得できるプロパティの選別はEditablePropertyで判定あとは基本的にリフレクションと既存コードで処理）
                PropertyInfo c_PropInfo = Util.GetEditableProperties(c).FirstOrDefault(a => a.Name == propertyName);

                // 属性が存在する場合のみ
                if (c_PropInfo != null)
                {
                    // Attributes are read with inheritance included, and the first one found is
                    // the one whose Parse applyProperty later uses to convert Value.
                    object[] members = c_PropInfo.GetCustomAttributes(typeof(EditablePropertyBaseAttribute), true);

                    // Set to Dictionary
                    accDic[c_Type][propertyName] = new object[] { c_PropInfo, members.First() as EditablePropertyBaseAttribute };
                }
                else { return null; }
            }

            return accDic[c_Type][propertyName];
        }


        public object Clone()
        {
            // This creates an instance of the runtime subclass, so that subclass needs a public
            // parameterless constructor; only ID, Name and Value are copied.
            var clone = Activator.CreateInstance(this.GetType()) as InterlockActionBase;
            clone.ID = this.ID;
            clone.Name = this.Name;
            clone.Value = this.Value;
            return clone;
        }

        public override bool Equals(object obj)
        {
            InterlockActionBase i = obj as InterlockActionBase;

            if (i == null)
            {
                return false;
            }

            return this.ID == i.ID
                && this.Name == i.Name
                && this.Value == i.Value;
        }

        /// <summary>
        /// A constant hash stays consistent with the field-based Equals, because equal actions
        /// always get the same value.
        /// </summary>
        public override int GetHashCode()
        {
            return 0;
        }

        protected InterlockActionBase()
        {

        }
    }
}
