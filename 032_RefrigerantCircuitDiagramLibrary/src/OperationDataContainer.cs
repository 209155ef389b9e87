/*
 * Carries one unit's operation data, together with its address, attribute code, model, unit key
 * and the containers of related units. Assigning RelationUnitDatas recomputes ConnectBcBsAddress
 * from this unit's Address and the related units. For that reason the constructor sets the list
 * last, after Address. Changing Address or the related units' fields later does not update
 * ConnectBcBsAddress until the list is assigned again.
 */
using System.Collections.Generic;
using System.Linq;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary;

namespace RefrigerantCircuitDiagramLibrary
{
    public class OperationDataContainer
    {
        /// <summary>
        /// 構成品の室内機アドレス
        /// </summary>
        private int address_write;

        public int Address
        {
            get { return address_write; }
            set { address_write = value; }
        }

        /// <summary>
        /// 機種特定のための型番
        /// </summary>
        private string attributeCode;

        public string AttributeCode
        {
            get { return attributeCode; }
            set { attributeCode = value; }
        }
        /// <summary>
        /// システム・チャートのモデル
        /// </summary>
        private string model;

        public string Model
        {
            get { return model; }
            set { model = value; }
        }
        private string unitKey;

        public string UnitKey
        {
            get { return unitKey; }
            set { unitKey = value; }
        }

        /// <summary>
        /// 分岐室内機の場合のみ分離HBC有無を設定
        /// </summary>
        public bool IsSeparateHBC;


        private OperationDataDictionary operationDataDictionary;

        public OperationDataDictionary OperationDataDictionary
        {
            get { return operationDataDictionary; }
            set { operationDataDictionary = value; }
        }

        /// <summary>
        /// The constructor replaces this empty default and may pass null, in which case
        /// GetConnectedBcBsAddress returns null.
        /// </summary>
        private IEnumerable<OperationDataContainer> relationUnitDatas = new List<OperationDataContainer>();

        public IEnumerable<OperationDataContainer> RelationUnitDatas
        {
            get { return relationUnitDatas; }
            set { relationUnitDatas = value;

            ConnectBcBsAddress = GetConnectedBcBsAddress();
            // A result of 0 is stored as null, so callers see null both when there is no
            // connection and when the lookup gives 0.
            if(ConnectBcBsAddress == 0)
            {
                ConnectBcBsAddress = null;
            }
            }
        }

        /// <summary>
        /// 構成品の室内機アドレスt2がBcBsアドレスt1と接続てれていたらt1を返す
        /// </summary>
        /// <returns></returns>
        public int? ConnectBcBsAddress { get; private set; }

        public OperationDataContainer(int a, string attr, string m, string unitKey, bool isSeparateHBC, 
                                      OperationDataDictionary d, IEnumerable<OperationDataContainer> r)
        {
            this.Address = a;
            this.AttributeCode = attr;
            this.Model = m;
            this.UnitKey = unitKey;
            this.IsSeparateHBC = isSeparateHBC;
            this.OperationDataDictionary = d;
            this.RelationUnitDatas = r;
        }

        /// <summary>
        /// 分岐室内機に対し、接続する設定を探し出す
        /// </summary>
        /// <returns></returns>
        public int? GetConnectedBcBsAddress()
        {
            if (RelationUnitDatas == null)
            {
                return null;
            }

            // Only addresses up to 50 are looked up. For example, Address 60 returns null at once,
            // while Address 10 goes on to the branch search.
            if (!(Address <= 50))
            {
                return null;
            }

            // The candidates are related units whose attribute code marks a branch unit and whose
            // IsSeparateHBC is false; their addresses are passed to Util.GetConnectedBcBsAddress.
            var branchAddressList = RelationUnitDatas.Where(a => IsBranchUnit(a.AttributeCode) && !a.IsSeparateHBC).Select(a => a.Address).ToList();

            return Util.GetConnectedBcBsAddress(Address, branchAddressList);
        }

        /// <summary>
        /// Returns true only for the four Prm.Frm codes listed; null or any other code gives false.
        /// </summary>
        public static bool IsBranchUnit(string attr)
        {
            switch (attr)
            {
                case Prm.Frm_032:
                case Prm.Frm_034:
                case Prm.Frm_031:
                case Prm.Frm_033:
                    return true;
            }
            return false;
        }
    }
}
