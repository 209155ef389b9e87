/*
 * Finds which units can hold a function-setting backup and orders uploads or downloads of those
 * settings. CheckIsEnableBackup polls a unit's attribute monitor and tests one bit of the reply.
 * GetBackupTargetUnits and GetIcToBackupOc run that check over units listed in the stored
 * connection information, and each check costs one polling request. The SendSetting overloads send
 * the upload/download request and succeed only when the reply's result field equals the protocol's
 * OK value.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Properties;
using System;
using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// 機能設定バックアップの通信処理クラス
    /// </summary>
    public class FunctionBackup
    {
        /// <summary>
        /// MainteToolNetLib参照オブジェクト
        /// </summary>
        private MainteToolNetLibrary _mtNetPack;

        #region Public Method
        /// <summary>
        /// constructor
        /// </summary>
        public FunctionBackup(MainteToolNetLibrary mtNetPack)
        {
            _mtNetPack = mtNetPack;
        }

        /// <summary>
        /// 指定したユニットが、機能設定バックアップを取得できるかのチェック処理
        /// </summary>
        /// <param name="addr">対象ユニットのアドレス</param>
        /// <returns>取得可能ならtrue</returns>
        public bool CheckIsEnableBackup(int addr)
        {
            bool enable = false;
            // A fresh attribute request is sent on every call; no result is cached.
            SessionInfo msg = MnetCommandsGenerator.UnitAtrMonReq(addr);
            MnetCommand rspMessage = new MnetCommand(_mtNetPack.MonManager.Polling(msg.RequestCommand, addr));
            // OP[7] is prefixed with a resource string and converted by Conversion.Val, and the
            // unit is capable when bit 0x10 of the number is set. Example: a result of 0x30 gives
            // 0x30 & 0x10 = 0x10, so true, while 0x20 gives 0.
            if (rspMessage.OP.Count >= 7 &&
                 ((int)Microsoft.VisualBasic.Conversion.Val(Resources.EnvMcFunctionBackup_BinaryStr + rspMessage.OP[7]) & 0x10) != 0)
            {
                enable = true;
            }

            return enable;
        }

        /// <summary>
        /// 対象ユニットのタイプから接続しているユニット一覧を返す関数
        /// </summary>
        /// <param name="addr">対象ユニットのアドレス</param>
        /// <returns>取得対象のアドレスのリスト</returns>
        public List<int> GetBackupTargetUnits(int addr)
        {
            List<int> list = new List<int>();

            // Walks the connection list stored for addr, in its order; no new connection query is
            // made here.
            foreach (Units unit in _mtNetPack.UnitAttributeInfo[addr].ConnectInfo.UnitList)
            {
                // The Contains test runs first, so a repeated address is skipped without a second
                // polling request.
                if (list.Contains(unit.Address) == false &&
                    CheckIsEnableBackup(unit.Address))
                {
                    list.Add(unit.Address);
                }
            }

            return list;
        }

        /// <summary>
        /// 機能設定のアップロードダウンロード指示
        /// </summary>
        /// <param name="sendAddr">送信先アドレス</param>
        /// <param name="backupUnitAddr">バックアップを取りたいアドレス</param>
        /// <param name="isUpload">アップロードの場合true</param>
        /// <returns></returns>
        public bool SendSetting(int sendAddr, int backupUnitAddr, bool isUpload)
        {
            bool rtn = false;

            // This overload names an explicit backup unit: the first argument is false, and both
            // units carry the attribute code stored for their address.
            SessionInfo msg = MnetCommandsGenerator.FunctionSettingUlDlReq(
                false,
                new Units(sendAddr, _mtNetPack.UnitAttributeInfo[sendAddr].AttributeCode),
                new Units(backupUnitAddr, _mtNetPack.UnitAttributeInfo[backupUnitAddr].AttributeCode),
                isUpload);

            MnetCommand rspMessage = new MnetCommand(_mtNetPack.MonManager.Polling(msg.RequestCommand, sendAddr));

            // Only the result field decides success; the rest of the reply is not examined.
            if (rspMessage.OP[1] == MnetProtocol.Result_OK)
            {
                rtn = true;
            }

            return rtn;
        }

        /// <summary>
        /// 機能設定のアップロードダウンロード指示
        /// </summary>
        /// <param name="sendAddr">送信先アドレス</param>
        /// <param name="isUpload">アップロードの場合true</param>
        /// <returns></returns>
        public bool SendSetting(int sendAddr, bool isUpload)
        {
            bool rtn = false;

            // This overload has no backup unit: the first argument is true and the second unit is
            // null.
            SessionInfo msg = MnetCommandsGenerator.FunctionSettingUlDlReq(
                true,
                new Units(sendAddr, _mtNetPack.UnitAttributeInfo[sendAddr].AttributeCode),
                null,
                isUpload);

            MnetCommand rspMessage = new MnetCommand(_mtNetPack.MonManager.Polling(msg.RequestCommand, sendAddr));

            if (rspMessage.OP[1] == MnetProtocol.Result_OK)
            {
                rtn = true;
            }

            return rtn;
        }

        /// <summary>
        /// 対象汎用接点アドレスから有効な室外ユニットのアドレスを取得する関数
        /// </summary>
        /// <param name="icAddr">対象汎用接点のアドレス</param>
        /// <returns>有効な室外ユニットのアドレス</returns>
        public int? GetIcToBackupOc(int icAddr)
        {
            int? backupBaseAddr = null;

            // 汎用接点のみ
            if (_mtNetPack.UnitAttributeInfo[icAddr].AttributeCode == 128)
            {
                int? ocAddr = null;

                // 汎用接点に接続した室外側のベースユニットのアドレス取得
                foreach (Units unit in _mtNetPack.UnitAttributeInfo[icAddr].ConnectInfo.UnitList)
                {
                    // The first connected unit with attribute code 131 is used, and later ones are
                    // ignored.
                    if (unit.AttributeCode == 131)
                    {
                        // 室外ベースユニットが見つかったら、次の処理に進む
                        ocAddr = unit.Address;
                        break;
                    }
                }

                // 室外側が見つかっているか
                if (ocAddr.HasValue)
                {
                    // 対象のOCが未検索だったら検索を実行する
                    if (!_mtNetPack.UnitAttributeInfo[(int)ocAddr].IsSearchCompeleted)
                    {
                        // 未検索の場合は、OCの機種検索を毎回実施
                        if (_mtNetPack.UnitAttributeInfo[(int)ocAddr].AttributeCode == 999)
                        {
                            // ユニットが1台もいない場合はベースを作る
                            _mtNetPack.UnitInfoManager.CreateUnit((int)ocAddr);
                        }
                        // Runs the individual monitor on the unsearched unit so its connection
                        // list is available to the scan below. This repeats on later calls for as
                        // long as IsSearchCompeleted stays false, so one call may send several
                        // requests.
                        _mtNetPack.UnitAttributeInfo[(int)ocAddr].IndividualMonitor(IndividualMonitorMode.Normal);
                    }

                    // 室外ベースユニットに接続しているユニット群を調査し、"EN"タグが有効なベースユニットのアドレス取得
                    foreach (Units unit in _mtNetPack.UnitAttributeInfo[(int)ocAddr].ConnectInfo.UnitList)
                    {
                        int tempAddr = unit.Address;
                        // Among the connected code-128 units that pass the backup check, the
                        // smallest address wins: capable units found at 12 and then 5 give 5.
                        if (unit.AttributeCode == 128
                            && CheckIsEnableBackup(tempAddr))
                        {
                            // 接続確認で取得したユニット順に読んで、小さい番号を機能設定のバックアップを取得する
                            // バックアップアドレスが登録済みならば、より最小値を格納する
                            backupBaseAddr = (backupBaseAddr.HasValue)
                                                    ? Math.Min(backupBaseAddr.Value, tempAddr)
                                                    : tempAddr;
                        }
                    }
                }
            }
            // Null when icAddr is not code 128, when no code-131 unit is connected, or when no
            // capable code-128 unit is found.
            return backupBaseAddr;
        }
        #endregion
    }
}
