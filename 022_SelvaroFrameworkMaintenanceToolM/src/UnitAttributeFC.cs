/*
 * Unit type that the factory registers under attribute code 16. Its constructor starts every code
 * field at ArmType.ERR_DATA, the generation at 0 and the type name empty, and keeps those values
 * until SetUnitAttributeCode overwrites the codes. Beside it sits an enables helper that permits
 * changing connect info.
 */
using Selvaro.Framework.CommunicationEngine.Mnet;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	public class UnitAttributeFC : UnitAttribute
	{
		public override string AttributeName
		{
			get { return ArmType.T_NAME_FC; }
		}

		public UnitAttributeFC(int adr, MainteToolNetLibrary mtNetPackage)
		{
			_address = adr;
			_attributeCode = ArmType.ERR_DATA;
			_kisyuCode = ArmType.ERR_DATA;
			_typeCode = ArmType.ERR_DATA;
			_factoryPlaceCode = ArmType.ERR_DATA;

			_connectInfo = new ConnectInfo();

			_monitorCommGeneration = 0;
			_mSpec = ArmType.ERR_DATA;

			_softwareVersion = (string)tv.dak();
			_subSoftwareVersion = (string)tv.dak();
			_unitType = (string)tv.dak();
			_unitTypeName = "";

			_mtNetPackage = mtNetPackage;
		}
	}

	internal sealed class IUnitEnablesFC : UnitEnablesBase
	{
		internal IUnitEnablesFC(UnitAttribute a) : base(a) { }

        /// <summary>
        /// Allows the connect info to be changed for whatever unit was passed in, with no check of
        /// that unit's state.
        /// </summary>
        public override bool CanChangeConnectInfo()
        {
            return true;
        }
}
}
