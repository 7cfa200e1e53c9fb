// Stand-in for C1.Win.C1FlexGrid.Util.BaseControls of the third-party grid control
// C1.Win.C1FlexGrid: the one type of that namespace that the callers use, the type of
// C1FlexGrid.BorderStyle (the frame drawn around the whole grid).
namespace C1.Win.C1FlexGrid.Util.BaseControls
{
    public enum BorderStyleEnum
    {
        None,
        FixedSingle,
        Fixed3D,
        Light3D,
    }
}
