/*
 * Abstract base for models identified by UnitKey, SWVer1 and SWVer2. Equality compares those three
 * strings ordinally, and the hash XORs their hashes. Equals(object) also requires the same runtime
 * type, but the IEquatable form does not check the type. Clone makes a shallow memberwise copy.
 */
using System;

namespace Selvaro.Framework.MaintenanceTool.Database
{
    public abstract class LumpDbModel : ICloneable, IEquatable<LumpDbModel>
    {
        #region ICloneable メンバ

        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion

        #region IEquatable<LumpDbModel> メンバ

        bool IEquatable<LumpDbModel>.Equals(LumpDbModel model)
        {
            if (model == null) { return false; }
            return (this.UnitKey == model.UnitKey && this.SWVer1 == model.SWVer1 && this.SWVer2 == model.SWVer2);
        }

        #endregion

        #region オーバーライド
        public override bool Equals(object obj)
        {
            if(obj == null || this.GetType() != obj.GetType()) { return false; }

            return ((IEquatable<LumpDbModel>)this).Equals((LumpDbModel)obj);
        }

        public override int GetHashCode()
        {
            // A null field hashes like an empty string even though the two are unequal, which only
            // adds a hash collision.
            return (this.UnitKey ?? String.Empty).GetHashCode()
                            ^ (this.SWVer1 ?? String.Empty).GetHashCode()
                            ^ (this.SWVer2 ?? String.Empty).GetHashCode();
        }
        #endregion

        public string UnitKey;
        public string SWVer1;
        public string SWVer2;
    }
}
