/*
 * Checks a key string against a fixed base string for each SKType, followed by the current local
 * date formatted as yyyyMMdd, so the valid key changes every day. The base strings are set once in
 * the constructor, and Validate only reads them.
 */
using System;
using System.Security.Cryptography;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    internal class SKManager
    {
        /// <summary>
        /// One base string for each SKType value that Validate handles. They are readonly and
        /// assigned only in the constructor.
        /// </summary>
        private readonly string _mtNetLibraryCreate;
        private readonly string _mnConverterConnect;
        private readonly string _g50Connect;
        private readonly string _dataStorageConnect;
        private readonly string _databaseAccess;

        //////////////////////////////////////////////////
        /// <summary>
        /// コンストラクタ
        /// </summary>
        internal SKManager()
        {
            _mtNetLibraryCreate = "T r i p l e A r r o w s i s the King";
            _mnConverterConnect = "T r i p l e A r r o w s i s the Queen";
            _g50Connect = "T r i p l e A r r o w s i s the Jack";
            _dataStorageConnect = "T r i p l e A r r o w s i s t h e T e n";
            _databaseAccess = "T r i p l e A r r o w s i s t h e f i f t y";
        }

        //////////////////////////////////////////////////
        /// <summary>
        /// 暗号キーチェック処理
        /// </summary>
        internal bool Validate(SKType stype, string SKStr)
        {
            bool retFlag = false;
            string password = "";

            switch(stype)
            {
            case SKType.MainteToolNetLibraryCreate:
                password = _mtNetLibraryCreate;
                break;
            case SKType.MnConverterConnect:
                password = _mnConverterConnect;
                break;
            case SKType.G50Connect:
                password = _g50Connect;
                break;
            case SKType.DataStorageConnect:
                password = _dataStorageConnect;
                break;
            case SKType.DatabaseAccess:
                password = _databaseAccess;
                break;
            default:
                break;
            }

            // DateTime.Now is local time, so a key built for one local date is rejected on any
            // other, including just after local midnight.
            string todayStr = DateTime.Now.ToString("yyyyMMdd");

            // The comparison is exact and case-sensitive. A null SKStr compares unequal and yields
            // false.
            if (SKStr == password + todayStr)
            {
                retFlag = true;
            }
            return retFlag;
        }
    }
}
