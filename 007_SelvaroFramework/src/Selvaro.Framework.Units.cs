/*
 * Holds one unit's address and attribute code, both set only in the constructor, and defines
 * equality as both values matching on objects of exactly the same type.
 */
namespace Selvaro.Framework
{
    /// <summary>
    /// ユニットアドレス情報を提供します。
    /// </summary>
    public class Units
    {
        private int address;
        private int attributeCode;
        /// <summary>
        /// ユニットアドレスを提供します。
        /// </summary>
        public int Address
        {
            get { return this.address; }
        }
        /// <summary>
        /// ユニット属性コードを取得します。
        /// </summary>
        public int AttributeCode
        {
            get { return this.attributeCode; }
        }
        /// <summary>
        /// new
        /// </summary>
        /// <param name="adr">ユニットアドレス</param>
        /// <param name="atr">ユニット属性</param>
        public Units(int adr, int atr)
        {
            this.address = adr;
            this.attributeCode = atr;
        }

        /// <summary>
        /// For example, new Units(3, 5) equals new Units(3, 5) but not new Units(3, 6). The GetType
        /// comparison also makes a derived-class instance unequal to a plain Units with the same
        /// values.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool ret = false;
            if (obj == null || this.GetType() != obj.GetType())
            {
                return false;
            }
            Units ua = (Units)obj;
            // Member value check
            if (this.address == ua.Address &&
                this.attributeCode == ua.AttributeCode)
            {
                ret = true;
            }
            return ret;
        }
    }
}
