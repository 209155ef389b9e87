namespace Selvaro.Framework
{
    using System;
    /// <summary>
    /// ユニット属性情報のインターフェース定義です
    /// </summary>
    public interface IUnitAttributeBase
    {
        /// <summary>
        /// ユニットアドレスを提供します
        /// </summary>
        int Address { get; }

        /// <summary>
        /// 機種番号を提供します
        /// </summary>
        int Model { get; }

        /// <summary>
        /// ユニット属性コードを提供します
        /// </summary>
        int AttributeCode { get; }

        /// <summary>
        /// 機種部コードを提供します
        /// </summary>
        int KisyuCode { get; }

        /// <summary>
        /// ユニットの型式区分コードを提供します
        /// </summary>
        int TypeCode { get; }

        /// <summary>
        /// 生産工場コードを提供します
        /// </summary>
        int FactoryPlaceCode { get; }

        /// <summary>
        /// ソフトウェア番号を提供します
        /// </summary>
        string SoftwareVersion { get; }

        /// <summary>
        /// 改訂記号を提供します
        /// </summary>
        string SubSoftwareVersion { get; }

        /// <summary>
        /// リアルタイムモニタのユニット接続情報を提供します
        /// </summary>
        ConnectInfo ConnectInfo { get; }
    }
}
