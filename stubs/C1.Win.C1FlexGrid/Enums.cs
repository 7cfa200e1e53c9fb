// Stand-in for the enumerations of the third-party grid control C1.Win.C1FlexGrid
// (ComponentOne FlexGrid for WinForms): only the enumerations and members that
// 005_FIXOMS and 008_BRIVATIX name, plus the default value each property starts from.
using System;

namespace C1.Win.C1FlexGrid
{
    /// <summary>Aggregate computed by <see cref="C1FlexGridBase.Subtotal"/>.</summary>
    public enum AggregateEnum
    {
        None,
        Clear,
        Sum,
    }

    public enum AllowDraggingEnum
    {
        None,
        Columns,
    }

    public enum AllowMergingEnum
    {
        None,
        Spill,
        FixedOnly,
    }

    public enum AllowResizingEnum
    {
        None,
        Columns,
    }

    public enum AllowSortingEnum
    {
        None,
        SingleColumn,
    }

    /// <summary>Kind of line drawn around a cell (<see cref="CellBorder.Style"/>).</summary>
    public enum BorderStyleEnum
    {
        None,
        Flat,
        Single,
        Double,
        Groove,
    }

    /// <summary>Built-in styles of a <see cref="CellStyleCollection"/>.</summary>
    public enum CellStyleEnum
    {
        Normal,
        Alternate,
        Fixed,
        Highlight,
        Focus,
        Editor,
        Search,
        Frozen,
        NewRow,
        EmptyArea,
        GrandTotal,
        Subtotal0,
        Subtotal1,
        Subtotal2,
        Subtotal3,
        Subtotal4,
        Subtotal5,
    }

    [Flags]
    public enum ClearFlags
    {
        Content = 1,
        Style = 2,
        UserData = 4,
        All = Content | Style | UserData,
    }

    /// <summary>What a cell shows: with TextOnly a Boolean cell shows its text instead of a check box.</summary>
    public enum DisplayEnum
    {
        Stretch,
        TextOnly,
    }

    public enum DrawModeEnum
    {
        Normal,
        OwnerDraw,
    }

    public enum DropModeEnum
    {
        None,
        Manual,
    }

    public enum FocusRectEnum
    {
        None,
        Light,
    }

    public enum GridChangedTypeEnum
    {
        None,
        RowCount,
        RowAdded,
        RowRemoved,
        ColCount,
        CellChanged,
    }

    public enum HighLightEnum
    {
        Never,
        Always,
        WithFocus,
    }

    public enum SelectionModeEnum
    {
        Default,
        Cell,
        Row,
        ListBox,
    }

    /// <summary>Elements of a <see cref="CellStyle"/> (for <see cref="CellStyle.Clear(StyleElementFlags)"/>).</summary>
    [Flags]
    public enum StyleElementFlags
    {
        None = 0,
        Font = 1,
        BackColor = 2,
        ForeColor = 4,
        TextAlign = 8,
        Border = 16,
        DataType = 32,
        Format = 64,
        ComboList = 128,
        Display = 256,
        All = 511,
    }

    public enum SubtotalPositionEnum
    {
        AboveData,
        BelowData,
    }

    public enum TextAlignEnum
    {
        LeftTop,
        LeftCenter,
        LeftBottom,
        CenterTop,
        CenterCenter,
        CenterBottom,
        RightTop,
        RightCenter,
        RightBottom,
        GeneralTop,
        GeneralCenter,
        GeneralBottom,
    }

    /// <summary>Colour scheme of the fixed cells and the selection.</summary>
    public enum VisualStyle
    {
        Custom,
        Office2010Blue,
    }
}
