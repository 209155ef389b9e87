namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Fixed texts of the facade: the key prefixes it hands to the database and connection
    /// managers, and the controller model names GetControllerNo maps to a controller number.
    /// Neither is in the checkout (the prefixes are secret-key material, the model names the
    /// controllers report): each entry holds its own name, so no key is made and no reported
    /// model name matches.
    /// </summary>
    internal static class CommonDefineData
    {
        internal const string BralefenLockKey = nameof(BralefenLockKey);
        internal const string G50LockKey = nameof(G50LockKey);
        internal const string MNConvertLockKey = nameof(MNConvertLockKey);
        internal const string USBLockKey = nameof(USBLockKey);

        internal const string AE200 = nameof(AE200);
        internal const string AE200China = nameof(AE200China);
        internal const string AE200JA = nameof(AE200JA);
        internal const string AE200US = nameof(AE200US);
        internal const string EW50ChinaJA = nameof(EW50ChinaJA);
        internal const string EW50JA = nameof(EW50JA);
        internal const string EW50USJA = nameof(EW50USJA);
        internal const string G50 = nameof(G50);
        internal const string G50China = nameof(G50China);
        internal const string G50EXBM = nameof(G50EXBM);
        internal const string G50EXBMChina = nameof(G50EXBMChina);
        internal const string G50EXC1 = nameof(G50EXC1);
        internal const string G50EXC1China = nameof(G50EXC1China);
        internal const string G50EXC1ChinaUS = nameof(G50EXC1ChinaUS);
        internal const string G50EXC1Single = nameof(G50EXC1Single);
        internal const string G50EXC1SingleChina = nameof(G50EXC1SingleChina);
        internal const string G50EXC1SingleChina2 = nameof(G50EXC1SingleChina2);
        internal const string G50EXTE100ChinaJA = nameof(G50EXTE100ChinaJA);
        internal const string G50EXTE100JA = nameof(G50EXTE100JA);
        internal const string G50EXTE100US = nameof(G50EXTE100US);
        internal const string G50Philippines = nameof(G50Philippines);
        internal const string G50Taiwan = nameof(G50Taiwan);
        internal const string GB24A = nameof(GB24A);
        internal const string GB24E = nameof(GB24E);
        internal const string GB24J = nameof(GB24J);
        internal const string PremiumChina = nameof(PremiumChina);
        internal const string PremiumJA = nameof(PremiumJA);
        internal const string PremiumUS = nameof(PremiumUS);
        internal const string TC50SelChinaJA = nameof(TC50SelChinaJA);
        internal const string TC50SelJA = nameof(TC50SelJA);
        internal const string TC50SelUSJA = nameof(TC50SelUSJA);
        internal const string TE200 = nameof(TE200);
        internal const string TE200AA = nameof(TE200AA);
        internal const string TE200JA = nameof(TE200JA);
    }

    /// <summary>Edition codes the host passes in (the texts are not in the checkout; each holds its own name).</summary>
    internal static class FunctionCodes
    {
        internal const string EtherMnetBM系 = nameof(EtherMnetBM系);
    }

    /// <summary>
    /// M-NET frame texts the interlock reader joins to a reply field. Not in the checkout; the
    /// prefix is empty, so the field's digits are read as they stand, one choice consistent with
    /// the only caller.
    /// </summary>
    internal static class MNetDefinition
    {
        internal const string ACCESSOR_MULTI = "";
    }
}
