/*
 * Turns an M-NET address, or a set of attribute, kisyu and factory place codes, into a
 * UnitAttribute already wired with its monitor and enables helpers. The query path starts at
 * CreateUnitAttribute(adr, isVirtual). It stores the virtual flag and, unless the address is the
 * tool's own in G50 mode, queries the unit's info. It then sets the answer timeout, builds the
 * object from the code table and copies type-specific extras onto it. The code overloads skip the
 * query and build straight from the table. Codes missing from the table yield an UNKNOWN unit with
 * operations disabled.
 */
using System.Collections.Generic;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	/// <summary>
	/// Builds the unit object for one address, attaching to each unit an individual monitor (SetIndividualMonitor)
	/// and an allowed-operations helper (SetUnitEnables). The concrete type is chosen by the attribute code
	/// through the static table at the end of the class.
	/// </summary>
	internal class UnitAttributeFactory
	{
		/// <summary>
		/// Answer timeout handed to MonManager.SetTimeoutTime for each queried unit whose attribute
		/// code is not 179; the factory passes the number through without converting it.
		/// </summary>
		private const int ANS_TIMEOUT = 3000;
		/// <summary>
		/// Longer answer timeout, used only when SetAnswerTimeout sees attribute code 179, the same
		/// key that maps to CreateAHC in the table, so such a unit is given 10000 instead of 3000.
		/// </summary>
		private const int ANS_TIMEOUT_AHC = 10000;

		/// <summary>
		/// Package shared by every unit this factory creates. It supplies the operating mode, the
		/// tool's own address, G50 system data, the attribute queries and the monitor manager whose
		/// timeouts are set per address.
		/// </summary>
		private MainteToolNetLibrary _mtNetPackage;

		/// <summary>
		/// Set only by CreateUnitAttribute(adr, isVirtual) and read later by TryGetUnitAtrInfo and
		/// the code 154 check. It keeps its last value between calls, and the code-based overloads
		/// neither set nor read it.
		/// </summary>
		private bool _isVirtual;

		/// <summary>
		/// Signature every table entry must match, so each Create* method takes all three codes and
		/// the package even where it ignores them. Adding a unit type means writing a method of
		/// this shape and registering it under its attribute code.
		/// </summary>
		delegate UnitAttribute InitializeUnitAttributeInstanceProc(
			int adr,
			int attributeCode,
			int kisyuCode,
			int factoryPlaceCode,
			MainteToolNetLibrary _mtNetPackage);

		/// <summary>
		/// Only stores the package; nothing is queried until a CreateUnitAttribute overload runs.
		/// </summary>
		internal UnitAttributeFactory(MainteToolNetLibrary mtNetPackage)
		{
			_mtNetPackage = mtNetPackage;
		}

		/// <summary>
		/// The flag must be stored before the private overload runs, because both the choice of
		/// query and the handling of code 154 read the field, not a parameter.
		/// </summary>
		internal UnitAttribute CreateUnitAttribute(int adr, bool isVirtual)
		{
			_isVirtual = isVirtual;
			return this.CreateUnitAttribute(adr);
		}

		/// <summary>
		/// For callers that already hold the codes: no query and no timeout change. Unlike the text
		/// overload, the codes are not written into the unit, so it keeps the values its
		/// constructor set, such as ArmType.ERR_DATA in UnitAttributeFC.
		/// </summary>
		internal UnitAttribute CreateUnitAttribute(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode)
		{
			return this.CreateUnitAttribute(adr, attributeCode, kisyuCode, factoryPlaceCode, _mtNetPackage);
		}

		internal UnitAttribute CreateUnitAttribute(int adr, string attributeCodeText, string kisyuCodeText, string factoryPlaceCodeText)
		{
			// Each text is read as hexadecimal digits without a 0x prefix, so "80" gives 128 and
			// selects CreateIC, while "A9" gives 169, the reflection-built entry. Malformed text
			// throws here, before any unit is built.
			int attributeCode = int.Parse(attributeCodeText, System.Globalization.NumberStyles.AllowHexSpecifier);
			int kisyuCode = int.Parse(kisyuCodeText, System.Globalization.NumberStyles.AllowHexSpecifier);
			int factoryPlaceCode = int.Parse(factoryPlaceCodeText, System.Globalization.NumberStyles.AllowHexSpecifier);
			UnitAttribute unit = this.CreateUnitAttribute(adr, attributeCode, kisyuCode, factoryPlaceCode, _mtNetPackage);
			// The parsed codes are written into the unit only now, after the table builder and
			// SetSearchCompletedStatus have already run.
			unit.SetUnitAttributeCode(adr, attributeCode, kisyuCode, factoryPlaceCode);
			return unit;
		}

		private UnitAttribute CreateUnitAttribute(int adr)
		{
			// In G50 connect mode the address equal to the package's own M-NET address is never
			// queried; it becomes an SC or TR unit chosen from G50 system data, with no timeout
			// and no codes set.
			if ((_mtNetPackage.OpeMode.ConnectDevice == OperateMode.ConnectDeviceType.G50
				&& _mtNetPackage.GetSelfMnetAddress() == adr)) {
					return CreateSelfUnitAttribute(adr);
			}

            UnitAtrInfo info;
            // When the query fails the unit is treated as not connected; the info values are
            // passed along, but CreateNone does not use them.
            if ((!this.TryGetUnitAtrInfo(adr, out info))) {
                return CreateNone(adr, info.AttributeCode, info.KisyuCode, info.FactoryPlaceCode, _mtNetPackage);
            }

            // A real unit reporting attribute code 154 is also returned as not connected; only in
            // virtual mode does 154 reach CreateVD through the table.
            if ((!_isVirtual && (info.AttributeCode == 154)))
            {
                return CreateNone(adr, info.AttributeCode, info.KisyuCode, info.FactoryPlaceCode, _mtNetPackage);
            }

            // The timeout is registered for the address before the object exists, so it applies to
            // whatever the table builds, including an UNKNOWN unit.
            this.SetAnswerTimeout(adr, info.AttributeCode);
            // Calls the table directly instead of the five-parameter CreateUnitAttribute, so
            // SetSearchCompletedStatus is not called for a queried unit here.
            UnitAttribute obj = GetUnitAttributeInstance(adr, info.AttributeCode, info.KisyuCode, info.FactoryPlaceCode, _mtNetPackage);
            obj.SetUnitAttributeCode(adr, info.AttributeCode, info.KisyuCode, info.FactoryPlaceCode);
            // On the virtual path info was filled with the three codes only, so UnitAtrRes here is
            // whatever the UnitAtrInfo constructor left.
            obj.SetUnitAttrRes(info.UnitAtrRes);

            // The casts assume BC and BS implement IBranchController and MC and DC implement
            // IMCDC; a class outside these branches gets only the MVersion below.
            if ((obj is UnitAttributeBC) || (obj is UnitAttributeBS))
            {
                (obj as IBranchController).SetBcVersion(info.BCVer);
            }
            else if ((obj is UnitAttributeMC) || (obj is UnitAttributeDC))
            {
                // Only new-type MC or DC units receive unit information at this point, built from
                // the queried software version, with the fixed 999 values and empty strings passed
                // as they stand.
                if (((obj as IMCDC).IsNewType))
                {
                    obj.SetUnitInformation(999, 999, info.SWVer, "", "", "");
                }
            }
            else if (obj is UnitAttributeLC)
            {
                (obj as UnitAttributeLC).SetVentilationUnitStatus(info.CanVentilationUnitFunctionMonitor, info.HasDamperFunction, info.HasAutoDamper, info.HasHumidifierFunction);
            }
            else if (obj is UnitAttributeAHC)
            {
                (obj as UnitAttributeAHC).SetSpecVer(info.SpecVer);
            }

            // Applied to every unit built from the table, after the type-specific step above.
            obj.SetMVersion(info.MVersion);
            return obj;
		}

		/// <summary>
		/// Model MODEL_CMSRMDJ gives an SC unit and any other model a TR unit; unlike the table
		/// builders, neither attribute codes nor a timeout are set for this self unit.
		/// </summary>
		private  UnitAttribute CreateSelfUnitAttribute(int adr)
		{
			UnitAttribute obj = null;
			if (_mtNetPackage.G50SystemData.Model
				== UnitAttributeSC.MODEL_CMSRMDJ) {
					obj = new UnitAttributeSC(adr, _mtNetPackage);
					obj.SetIndividualMonitor(new IndividualMonitorSC(obj));
					obj.SetUnitEnables(new IUnitEnablesSC(obj));
			} else {
					obj = new UnitAttributeTR(adr, _mtNetPackage);
					obj.SetIndividualMonitor(new IndividualMonitorTR(obj));
					obj.SetUnitEnables(new IUnitEnablesTR(obj));
			}
			return obj;
		}

		private bool TryGetUnitAtrInfo(int adr, out UnitAtrInfo info)
		{
			// Assigned first so the out parameter is set on both paths; on the virtual path only
			// the three codes below are filled and every other field keeps its default.
			info = new UnitAtrInfo();
			if (!_isVirtual) {
					// Real units get the full info structure in one call, including the versions
					// and flags that CreateUnitAttribute copies onto the unit.
					return _mtNetPackage.GetUnitAttribute(adr, out info);
			}

			// For Virtual
			System.Threading.Thread.Sleep(100);

			int attributeCode, kisyuCode, factoryPlaceCode;
			// The virtual path uses the three-code query, so versions, UnitAtrRes and the LC, AHC
			// and branch extras applied later all come from defaults.
			bool result = _mtNetPackage.GetUnitAttribute(adr, out attributeCode, out kisyuCode, out factoryPlaceCode);
			info.AttributeCode = attributeCode;
			info.KisyuCode = kisyuCode;
			info.FactoryPlaceCode = factoryPlaceCode;

			// Together with the pause before the query, each virtual lookup blocks the calling
			// thread for at least 200 ms.
			System.Threading.Thread.Sleep(100);

			return result;
		}

		private  void SetAnswerTimeout(int adr, int attributeCode)
		{
			// Exact match on 179; every other code, including unknown ones, gets ANS_TIMEOUT.
			if (attributeCode == 179) {
					_mtNetPackage.MonManager.SetTimeoutTime(adr, ANS_TIMEOUT_AHC);
			} else {
					_mtNetPackage.MonManager.SetTimeoutTime(adr, ANS_TIMEOUT);
			}
		}

		/// <summary>
		/// Used by the overloads that are given codes. The unit is also marked as searched in Normal mode,
		/// which the query path never does.
		/// </summary>
		private  UnitAttribute CreateUnitAttribute(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			// For the text overload, SetSearchCompletedStatus runs before the codes are written,
			// so the unit is marked Normal while still holding its constructor's code values.
			UnitAttribute unit = GetUnitAttributeInstance(adr, attributeCode, kisyuCode, factoryPlaceCode, mtNetPackage);
			unit.SetSearchCompletedStatus(IndividualMonitorMode.Normal);
			return unit;
		}

		// Creates the instance registered for the attribute code.
		private  UnitAttribute GetUnitAttributeInstance(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttribute unit = null;
			// Codes absent from the table, such as 0 or a negative value parsed from hex text,
			// fall to an UNKNOWN unit. The table is a static initializer, so adding a duplicate
			// key would throw on first use of this class, and then no unit of any type could be
			// created.
			if (_getUnitAttributeInstanceProcTable.ContainsKey(attributeCode)) {
					unit = _getUnitAttributeInstanceProcTable[attributeCode](adr, attributeCode, kisyuCode, factoryPlaceCode, mtNetPackage);
			} else {
					unit = new UnitAttributeUNKNOWN(adr, mtNetPackage);
					unit.SetIndividualMonitor(new IndividualMonitorUNKNOWN(unit));
					unit.SetUnitEnables(new IUnitEnablesAllDisabled(unit));
			}
			return unit;
		}

		// Creates the instance for a unit that is not connected.
		private static UnitAttribute CreateNone(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			// The NONE unit holds only the address: no package and no codes, and its monitor gets
			// no reference to the unit; every operation is disabled.
			UnitAttribute unit = new UnitAttributeNONE(adr);
			unit.SetIndividualMonitor(new IndividualMonitorNONE());
			unit.SetUnitEnables(new IUnitEnablesAllDisabled(unit));

			return unit;
		}

		// インスタンスの作成処理 -------
		private static UnitAttribute CreateIC(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttribute unit = null;
			// The slim check comes first, chosen by OnOffModeInfo: when it is 0
			// IsSlim_By2184KisyuCode decides, otherwise IsSlim_ByDBKisyuCode. Only if it fails do
			// kisyu 27 (FCU) and 30 (IMB) apply, so a kisyu 27 accepted by the slim check becomes
			// AIC; any other kisyu gives a plain IC.
			if ((UnitAttribute.IsSlim_By2184KisyuCode(kisyuCode) && mtNetPackage.OpeMode.OnOffModeInfo == 0)
				|| (UnitAttribute.IsSlim_ByDBKisyuCode(kisyuCode) && mtNetPackage.OpeMode.OnOffModeInfo != 0)) {
					unit = new UnitAttributeAIC(adr, mtNetPackage);
					unit.SetIndividualMonitor(new IndividualMonitorAIC(unit));
					unit.SetUnitEnables(new IUnitEnablesAIC(unit));
			} else if (kisyuCode == 27) {
					unit = new UnitAttributeFCU(adr, mtNetPackage);
					unit.SetIndividualMonitor(new IndividualMonitorFCU(unit));
					unit.SetUnitEnables(new IUnitEnablesFCU(unit));
			} else if (kisyuCode == 30) {
					unit = new UnitAttributeIMB(adr, mtNetPackage);
					unit.SetIndividualMonitor(new IndividualMonitorIMB(unit));
					unit.SetUnitEnables(new IUnitEnablesIMB(unit));
			} else {
					unit = new UnitAttributeIC(adr, mtNetPackage);
					unit.SetIndividualMonitor(new IndividualMonitorIC(unit));
					unit.SetUnitEnables(new IUnitEnablesIC(unit));
			}
			return unit;
		}

		private static UnitAttribute CreateOC(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeOC unit = new UnitAttributeOC(adr, mtNetPackage);
			unit.SetIndividualMonitor(new IndividualMonitorOC(unit));
			unit.SetUnitEnables(new IUnitEnablesOC(unit));
			return unit;
		}

		private static UnitAttribute CreateOS(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeOS unit = new UnitAttributeOS(adr, mtNetPackage);
			unit.SetIndividualMonitor(new IndividualMonitorOS(unit));
			unit.SetUnitEnables(new IUnitEnablesOS(unit));
			return unit;
		}

		private static UnitAttribute CreateBC(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeBC unit = new UnitAttributeBC(adr, mtNetPackage);
			unit.SetIndividualMonitor(new IndividualMonitorBC(unit));
			unit.SetUnitEnables(new IUnitEnablesBC(unit));
			return unit;
		}

		private static UnitAttribute CreateBS(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeBS unit = new UnitAttributeBS(adr, mtNetPackage);
			// BS gets BC's monitor and enables, so BS and BC differ only in the unit class, which
			// is also why the query path handles both through IBranchController.
			unit.SetIndividualMonitor(new IndividualMonitorBC(unit));
			unit.SetUnitEnables(new IUnitEnablesBC(unit));
			return unit;
		}

		private static UnitAttribute CreateRC(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeRC unit = new UnitAttributeRC(adr, mtNetPackage);
			unit.SetIndividualMonitor(new IndividualMonitorRC(unit));
			unit.SetUnitEnables(new IUnitEnablesRC(unit));
			return unit;
		}

		private static UnitAttribute CreateSCOrRMD(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttribute unit;
			// IsRmd receives both codes; when it returns false the unit is SC, wired the same way
			// as the G50 self unit for the CMSRMDJ model.
			if (UnitAttribute.IsRmd(attributeCode, kisyuCode)) {
					unit = new UnitAttributeRMD(adr, mtNetPackage);
					unit.SetIndividualMonitor(new IndividualMonitorRMD(unit));
					unit.SetUnitEnables(new IUnitEnablesRMD(unit));
			} else {
					unit = new UnitAttributeSC(adr, mtNetPackage);
					unit.SetIndividualMonitor(new IndividualMonitorSC(unit));
					unit.SetUnitEnables(new IUnitEnablesSC(unit));
			}
			return unit;
		}

		private static UnitAttribute CreateTR(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeTR unit = new UnitAttributeTR(adr, mtNetPackage);
			unit.SetIndividualMonitor(new IndividualMonitorTR(unit));
			unit.SetUnitEnables(new IUnitEnablesTR(unit));
			return unit;
		}

		private static UnitAttribute CreateCG(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeCG unit = new UnitAttributeCG(adr, mtNetPackage);
			// CG and the FC, IR, VR, MB, MA, MD, KA, AN, AM, GR, AR and FR builders below all pair
			// their own unit class with IndividualMonitorRC and IUnitEnablesSC.
			unit.SetIndividualMonitor(new IndividualMonitorRC(unit));
			unit.SetUnitEnables(new IUnitEnablesSC(unit));
			return unit;
		}
		
		private static UnitAttribute CreateFC(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeFC unit = new UnitAttributeFC(adr, mtNetPackage);
			unit.SetIndividualMonitor(new IndividualMonitorRC(unit));
			unit.SetUnitEnables(new IUnitEnablesSC(unit));
			return unit;
		}

		private static UnitAttribute CreateIR(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeIR unit = new UnitAttributeIR(adr, mtNetPackage);
			unit.SetIndividualMonitor(new IndividualMonitorRC(unit));
			unit.SetUnitEnables(new IUnitEnablesSC(unit));
			return unit;
		}

		private static UnitAttribute CreateVR(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeVR unit = new UnitAttributeVR(adr, mtNetPackage);
			unit.SetIndividualMonitor(new IndividualMonitorRC(unit));
			unit.SetUnitEnables(new IUnitEnablesSC(unit));
			return unit;
		}

		private static UnitAttribute CreateMB(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeMB unit = new UnitAttributeMB(adr, mtNetPackage);
			unit.SetIndividualMonitor(new IndividualMonitorRC(unit));
			unit.SetUnitEnables(new IUnitEnablesSC(unit));
			return unit;
		}

		private static UnitAttribute CreateMA(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeMA unit = new UnitAttributeMA(adr, mtNetPackage);
			unit.SetIndividualMonitor(new IndividualMonitorRC(unit));
			unit.SetUnitEnables(new IUnitEnablesSC(unit));
			return unit;
		}

		private static UnitAttribute CreateMD(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeMD unit = new UnitAttributeMD(adr, mtNetPackage);
			unit.SetIndividualMonitor(new IndividualMonitorRC(unit));
			unit.SetUnitEnables(new IUnitEnablesSC(unit));
			return unit;
		}

		private static UnitAttribute CreateKA(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeKA unit = new UnitAttributeKA(adr, mtNetPackage);
			unit.SetIndividualMonitor(new IndividualMonitorRC(unit));
			unit.SetUnitEnables(new IUnitEnablesSC(unit));
			return unit;
		}

		private static UnitAttribute CreateAN(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeAN unit = new UnitAttributeAN(adr, mtNetPackage);
			unit.SetIndividualMonitor(new IndividualMonitorRC(unit));
			unit.SetUnitEnables(new IUnitEnablesSC(unit));
			return unit;
		}

		private static UnitAttribute CreateAM(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeAM unit = new UnitAttributeAM(adr, mtNetPackage);
			unit.SetIndividualMonitor(new IndividualMonitorRC(unit));
			unit.SetUnitEnables(new IUnitEnablesSC(unit));
			return unit;
		}

		private static UnitAttribute CreateGR(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeGR unit = new UnitAttributeGR(adr, mtNetPackage);
			unit.SetIndividualMonitor(new IndividualMonitorRC(unit));
			unit.SetUnitEnables(new IUnitEnablesSC(unit));
			return unit;
		}

		private static UnitAttribute CreateAR(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeAR unit = new UnitAttributeAR(adr, mtNetPackage);
			unit.SetIndividualMonitor(new IndividualMonitorRC(unit));
			unit.SetUnitEnables(new IUnitEnablesSC(unit));
			return unit;
		}

		private static UnitAttribute CreateFR(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeFR unit = new UnitAttributeFR(adr, mtNetPackage);
			unit.SetIndividualMonitor(new IndividualMonitorRC(unit));
			unit.SetUnitEnables(new IUnitEnablesSC(unit));
			return unit;
		}

		private static UnitAttribute CreateFU(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeFU unit = new UnitAttributeFU(adr, mtNetPackage);
			unit.SetIndividualMonitor(new IndividualMonitorFU(unit));
			unit.SetUnitEnables(new IUnitEnablesFU(unit));
			return unit;
		}

		private static UnitAttribute CreateLC(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeLC unit = new UnitAttributeLC(adr, mtNetPackage);
			unit.SetIndividualMonitor(new IndividualMonitorLC(unit));
			unit.SetUnitEnables(new IUnitEnablesLC(unit));
			return unit;
		}

		private static UnitAttribute CreateWH(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeWH unit = new UnitAttributeWH(adr, mtNetPackage);
			// WH borrows BU's monitor but keeps its own enables class.
			unit.SetIndividualMonitor(new IndividualMonitorBU(unit));
			unit.SetUnitEnables(new IUnitEnablesWH(unit));
			return unit;
		}

		private static UnitAttribute CreateBU(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeBU unit = new UnitAttributeBU(adr, mtNetPackage);
			unit.SetIndividualMonitor(new IndividualMonitorBU(unit));
			unit.SetUnitEnables(new IUnitEnablesBU(unit));
			return unit;
		}

		private static UnitAttribute CreateCC(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeCC unit = new UnitAttributeCC(adr, mtNetPackage);
			unit.SetIndividualMonitor(new IndividualMonitorCC(unit));
			unit.SetUnitEnables(new IUnitEnablesCC(unit));
			return unit;
		}

		private static UnitAttribute CreateCS(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeCS unit = new UnitAttributeCS(adr, mtNetPackage);
			unit.SetIndividualMonitor(new IndividualMonitorCS(unit));
			unit.SetUnitEnables(new IUnitEnablesCS(unit));
			return unit;
		}

		private static UnitAttribute CreateSO(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeSO unit = new UnitAttributeSO(adr, mtNetPackage);
			unit.SetIndividualMonitor(new IndividualMonitorSO(unit));
			unit.SetUnitEnables(new IUnitEnablesSO(unit));
			return unit;
		}

		private static UnitAttribute CreateCH(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeCH unit = new UnitAttributeCH(adr, mtNetPackage);
			unit.SetIndividualMonitor(new IndividualMonitorCH(unit));
			unit.SetUnitEnables(new IUnitEnablesCH(unit));
			return unit;
		}

		private static UnitAttribute CreateCE(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeCE unit = new UnitAttributeCE(adr, mtNetPackage);
			unit.SetIndividualMonitor(new IndividualMonitorCE(unit));
			unit.SetUnitEnables(new IUnitEnablesCE(unit));
			return unit;
		}

		private static UnitAttribute CreateCL(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeCL unit = new UnitAttributeCL(adr, mtNetPackage);
			// CL borrows CE's monitor with its own enables class.
			unit.SetIndividualMonitor(new IndividualMonitorCE(unit));
			unit.SetUnitEnables(new IUnitEnablesCL(unit));
			return unit;
		}

		private static UnitAttribute CreateVC(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeVC unit = new UnitAttributeVC(adr, mtNetPackage);
			unit.SetIndividualMonitor(new IndividualMonitorVC(unit));
			unit.SetUnitEnables(new IUnitEnablesVC(unit));
			return unit;
		}

		private static UnitAttribute CreateSE(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeSE unit = new UnitAttributeSE(adr, mtNetPackage);
			unit.SetIndividualMonitor(new IndividualMonitorSE(unit));
			unit.SetUnitEnables(new IUnitEnablesSE(unit));
			return unit;
		}

		private static UnitAttribute CreateDC(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeDC unit = new UnitAttributeDC(adr, mtNetPackage);
			unit.SetIndividualMonitor(new IndividualMonitorDC(unit));
			unit.SetUnitEnables(new IUnitEnablesDC(unit));
			return unit;
		}

		private static UnitAttribute CreateAH(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttribute unit = null;
			// Here 131 is compared with the kisyu code, not the attribute code, so it is unrelated
			// to the table key 131 for OC; attribute 145 with kisyu 131 gives MFCU, any other
			// kisyu AH.
			if (kisyuCode == 131) {
					unit = new UnitAttributeMFCU(adr, mtNetPackage);
					unit.SetIndividualMonitor(new IndividualMonitorMFCU(unit));
					unit.SetUnitEnables(new IUnitEnablesMFCU(unit));
			} else {
					unit = new UnitAttributeAH(adr, mtNetPackage);
					unit.SetIndividualMonitor(new IndividualMonitorAH(unit));
					unit.SetUnitEnables(new IUnitEnablesAH(unit));
			}
			return unit;
		}

		private static UnitAttribute CreateFL(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeFL unit = new UnitAttributeFL(adr, mtNetPackage);
			unit.SetIndividualMonitor(new IndividualMonitorFL(unit));
			unit.SetUnitEnables(new IUnitEnablesFL(unit));
			return unit;
		}

		private static UnitAttribute CreateFA(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeFA unit = new UnitAttributeFA(adr, mtNetPackage);
			unit.SetIndividualMonitor(new IndividualMonitorFA(unit));
			unit.SetUnitEnables(new IUnitEnablesFA(unit));
			return unit;
		}

		private static UnitAttribute CreateCA(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeCA unit = new UnitAttributeCA(adr, mtNetPackage);
			unit.SetIndividualMonitor(new IndividualMonitorCA(unit));
			unit.SetUnitEnables(new IUnitEnablesCA(unit));
			return unit;
		}

		private static UnitAttribute CreateMC(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeMC unit = new UnitAttributeMC(adr, mtNetPackage);
			unit.SetIndividualMonitor(new IndividualMonitorMC(unit));
			unit.SetUnitEnables(new IUnitEnablesMC(unit));
			return unit;
		}

		private static UnitAttribute CreateIU(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeIU unit = new UnitAttributeIU(adr, mtNetPackage);
			unit.SetIndividualMonitor(new IndividualMonitorIU(unit));
			unit.SetUnitEnables(new IUnitEnablesIU(unit));
			return unit;
		}

		private static UnitAttribute CreateCD(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeCD unit = new UnitAttributeCD(adr, mtNetPackage);
			unit.SetIndividualMonitor(new IndividualMonitorCD(unit));
			unit.SetUnitEnables(new IUnitEnablesCD(unit));
			return unit;
		}

		private static UnitAttribute CreateVD(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeVD unit = new UnitAttributeVD(adr, mtNetPackage);
			unit.SetIndividualMonitor(new IndividualMonitorVD(unit));
			unit.SetUnitEnables(new IUnitEnablesVD(unit));
			return unit;
		}

		private static UnitAttribute CreateTU(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeTU unit = new UnitAttributeTU(adr, mtNetPackage);
			unit.SetIndividualMonitor(new IndividualMonitorTU(unit));
			unit.SetUnitEnables(new IUnitEnablesTU(unit));
			return unit;
		}

		private static UnitAttribute CreateHB(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeHB unit = new UnitAttributeHB(adr, mtNetPackage);
			unit.SetIndividualMonitor(new IndividualMonitorHB(unit));
			unit.SetUnitEnables(new IUnitEnablesHB(unit));
			return unit;
		}

		private static UnitAttribute CreateHS(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeHS unit = new UnitAttributeHS(adr, mtNetPackage);
			// HS borrows HB's monitor with its own enables class.
			unit.SetIndividualMonitor(new IndividualMonitorHB(unit));
			unit.SetUnitEnables(new IUnitEnablesHS(unit));
			return unit;
		}

		private static UnitAttribute CreateAHC(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			// On the query path a unit built here has already been given ANS_TIMEOUT_AHC for its
			// address.
			UnitAttributeAHC unit = new UnitAttributeAHC(adr, mtNetPackage);
			unit.SetIndividualMonitor(new IndividualMonitorAHC(unit));
			unit.SetUnitEnables(new IUnitEnablesAHC(unit));
			return unit;
		}

		private static UnitAttribute CreateDU(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeDU unit = new UnitAttributeDU(adr, mtNetPackage);
			unit.SetIndividualMonitor(new IndividualMonitorDU(unit));
			unit.SetUnitEnables(new IUnitEnablesDU(unit));
			return unit;
		}

		private static UnitAttribute CreateDIF(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeDIF unit = new UnitAttributeDIF(adr, mtNetPackage);
			unit.SetIndividualMonitor(new IndividualMonitorDIF(unit));
			unit.SetUnitEnables(new IUnitEnablesDIF(unit));
			return unit;
		}

		// Common
		private static UnitAttribute CreateCommon<Tunit, Tmonitor, Tenables>(
			int adr,
			int attributeCode,
			int kisyuCode,
			int factoryPlaceCode,
			MainteToolNetLibrary mtNetPackage)
			where Tunit : UnitAttribute
			where Tmonitor : IIndividualMonitor
			where Tenables : IUnitEnables
		{
			// Reflection-based form of the builders above, registered only for code 169. Tunit
			// needs a public constructor taking (int, MainteToolNetLibrary); if none exists
			// GetConstructor returns null and the failure appears as NullReferenceException when a
			// unit with that code is created, not when the table is built.
			System.Reflection.ConstructorInfo ctor = typeof(Tunit).GetConstructor(new[] { typeof(int), typeof(MainteToolNetLibrary) });
			UnitAttribute unit = (UnitAttribute)ctor.Invoke(new object[] { adr, mtNetPackage });

			// Only non-public instance constructors taking a UnitAttribute are searched, so a
			// monitor or enables class whose matching constructor is public would not be found;
			// the internal constructor of IUnitEnablesFC is the form this lookup finds.
			ctor = typeof(Tmonitor).GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, new[] { typeof(UnitAttribute) }, null);
			unit.SetIndividualMonitor((IIndividualMonitor)ctor.Invoke(new object[] { unit }));

			ctor = typeof(Tenables).GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, new[] { typeof(UnitAttribute) }, null);
			// An exception thrown inside any of these constructors reaches the caller wrapped in
			// TargetInvocationException.
			unit.SetUnitEnables((IUnitEnables)ctor.Invoke(new object[] { unit }));

			return unit;
		}

		// Unknown
		private static UnitAttribute CreateUnknown(int adr, int attributeCode, int kisyuCode, int factoryPlaceCode, MainteToolNetLibrary mtNetPackage)
		{
			UnitAttributeUNKNOWN unit = new UnitAttributeUNKNOWN(adr, mtNetPackage);
			unit.SetIndividualMonitor(new IndividualMonitorUNKNOWN(unit));
			unit.SetUnitEnables(new IUnitEnablesAllDisabled(unit));
			return unit;
		}
		// -------******

		private static Dictionary<int, InitializeUnitAttributeInstanceProc> _getUnitAttributeInstanceProcTable = new Dictionary<int, InitializeUnitAttributeInstanceProc>
		{
			{ 128, CreateIC },
			{ 131, CreateOC },
			{ 155, CreateOS },
			{ 132, CreateBC },
			{ 166, CreateBS },
			{ 18, CreateRC },
			{ 127, CreateSCOrRMD },
			{ 17, CreateTR },
			{ 3, CreateCG },
			{ 16, CreateFC },
			{ 19, CreateIR },
			{ 20, CreateVR },
			{ 21, CreateMB },
			{ 22, CreateMA },
			{ 23, CreateMD },
			{ 24, CreateKA },
			{ 25, CreateAN },
			{ 32, CreateAM },
			{ 33, CreateGR },
			{ 34, CreateAR },
			{ 35, CreateFR },
			{ 137, CreateFU },
			{ 129, CreateLC },
			{ 192, CreateWH },
			{ 193, CreateBU },
			{ 136, CreateCC },
			{ 157, CreateCS },
			{ 140, CreateSO },
			{ 176, CreateCH },
			{ 177, CreateCE },
			{ 178, CreateCL },
			{ 130, CreateVC },
			{ 133, CreateSE },
			{ 138, CreateDC },
			{ 145, CreateAH },
			{ 146, CreateFL },
			{ 147, CreateFA },
			{ 148, CreateCA },
			{ 149, CreateMC },
			{ 152, CreateIU },
			{ 153, CreateCD },
			{ 154, CreateVD },
			{ 156, CreateTU },
			{ 167, CreateHB },
			{ 168, CreateHS },
			{ 179, CreateAHC },
			{ 180, CreateDU },
			{ 253, CreateDIF },
			{ 169, CreateCommon<UnitAttributeHU, IndividualMonitorHU, IUnitEnablesHU> },
		};

	}
}
