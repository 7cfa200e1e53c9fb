namespace BRIVATIX
{
    /// <summary>
    /// Names of the columns of the 7207 spread-order group list (Global.dsGroup7207) and of a
    /// group's commodity lines (Global.dsCommodx7207), as the web service returns them.
    /// </summary>
    public static class HSpreadOrder
    {
        public static class Variable
        {
            public const string Sn = "Sn";
            public const string GroupSn = "GroupSn";
            public const string GroupId = "GroupId";
            public const string GroupName = "GroupName";
            public const string CommoditySn = "CommoditySn";
            public const string CommodityId = "CommodityId";
            public const string Commodx = "Commodx";
            public const string FullAccount = "FullAccount";
            public const string IsOption = "IsOption";
            public const string SideEnum = "SideEnum";
            public const string LimitEnum = "LimitEnum";
            public const string TmInForceEnum = "TmInForceEnum";
            public const string Price = "Price";
            public const string Lot = "Lot";
        }
    }
}
