namespace MelvoTra {
    /// <summary>
    /// Price-unit codes of a quote (YesClntSymL1.PrcUnit): code 1x means prices are carried as
    /// integers scaled by 10^x. UNIT_1E_4 is the plain 1E-4 unit; UNIT_1E_4_PlusDecimal_n is the
    /// unit of a contract quoted with n decimals.
    /// </summary>
    public enum EnumPriceUnit {
        UNIT_1E_4 = 14,
        UNIT_1E_4_PlusDecimal_3 = 13,
        UNIT_1E_4_PlusDecimal_4 = 14,
        UNIT_1E_4_PlusDecimal_5 = 15,
        UNIT_1E_4_PlusDecimal_6 = 16,
        UNIT_1E_4_PlusDecimal_7 = 17,
        UNIT_1E_4_PlusDecimal_8 = 18
    };
}
