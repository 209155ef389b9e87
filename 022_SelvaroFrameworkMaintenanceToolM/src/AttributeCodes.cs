namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// ユニット属性コード
    /// </summary>
    /// <remarks>
    /// Callers cast UnitAttribute.AttributeCode to and from this enum. The codes are those
    /// UnitAttributeFactory creates each unit class for. Codes the checkout does not tell
    /// (VA, VS, OP, EC, PAC, HOC, BCS, IC_AIR_FLOW, ACCRa, ACCBu, NOT_CONNECT, UNKNOWN) are chosen
    /// apart from the factory's; NONE_UNIT is 999, the code a unit holds until it answers
    /// (Consts.CodeInit).
    /// </remarks>
    public enum AttributeCodes
    {
        NOT_CONNECT = 0,
        TR = 17,
        RC = 18,
        SC = 127,
        IC = 128,
        LC = 129,
        OC = 131,
        BC = 132,
        VA = 134,
        VS = 135,
        CC = 136,
        FU = 137,
        OP = 139,
        EC = 141,
        PAC = 142,
        HOC = 143,
        BCS = 144,
        IC_AIR_FLOW = 150,
        IU = 152,
        VD = 154,
        OS = 155,
        TU = 156,
        CS = 157,
        ACCRa = 158,
        ACCBu = 159,
        BS = 166,
        HB = 167,
        HS = 168,
        HU = 169,
        CH = 176,
        CE = 177,
        CL = 178,
        WH = 192,
        BU = 193,
        UNKNOWN = 998,
        NONE_UNIT = 999,
    }
}
