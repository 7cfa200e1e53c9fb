/*
 * Keeps column descriptors in a list box, shown by caption and looked up by column name. Adding by
 * name and caption builds a TListItem, marks StrikePrice as unhideable and unmovable and Name as
 * unhideable, then hands it to the item overload. A caption already present is not added again;
 * the new item is stored in the existing entry's FData, which GetItemByColName searches when
 * FindSub is true.
 */
using System;
using System.Windows.Forms;

namespace BRIVATIX
{
    public class TListItem
    {
        public string FColName = "";
        public object FData;
        public bool FCanNotHide = false;//不能隱藏
        public bool FCanNotMove = false;//不能位移
        public string FColCaption = "";

        public TListItem(string fColName, string fColCaption)
        {
            this.FColName = fColName;
            this.FColCaption = fColCaption;
        }
        /// <summary>
        /// The list box shows this text, so FindStringExact in the add methods matches on the
        /// caption, not the column name.
        /// </summary>
        public override string ToString()
        {
            return FColCaption;
        }
    }

    public class TListBox : ListBox
    {
        public TListBox()
        {
        }

        public void AddItem(string fColName, string fColCaption)
        {
            TListItem xItem = new TListItem(fColName, fColCaption);
            switch (fColName)
            {
                case "StrikePrice":
                    xItem.FCanNotHide = true;
                    xItem.FCanNotMove = true;
                    break;
                case "Name":
                    xItem.FCanNotHide = true;
                    break;
            }
            AddItem(xItem);
        }

        public void AddItem(TListItem fItem)
        {
            int xIndex;
            // Duplicates are keyed by caption: adding a second item captioned "Price" leaves one
            // entry whose FData is the newer item, replacing any earlier one.
            xIndex = FindStringExact(fItem.FColCaption);
            if (xIndex < 0)
                Items.Add(fItem);
            else
                ((TListItem)Items[xIndex]).FData = fItem;
        }

        public void AddHead(TListItem fItem)
        {
            int xIndex;
            xIndex = FindStringExact(fItem.FColCaption);
            // Same rule as AddItem, but a new caption goes to position 0 instead of the end.
            if (xIndex < 0)
                this.Items.Insert(0, fItem);
            else
                ((TListItem)Items[xIndex]).FData = fItem;
        }
        public TListItem GetItemByIndex(int fIndex)
        {
            if (fIndex < 0 || fIndex >= Items.Count)
                return null;
            return ((TListItem)Items[fIndex]);
        }

        public TListItem GetItemByColName(string fColName, bool FindSub)
        { // 用欄位找ItemData, T, 找不到返回null
            int xCount = Items.Count;
            TListItem xDataFild = null;
            TListItem xDataFildSub = null;
            for (int xI = 0; xI < xCount; xI++)
            {
                // Items are scanned in list order, so a FData match in an earlier entry wins over
                // a later entry's own name; within one entry its own name is checked first.
                xDataFild = (TListItem)Items[xI];
                if (xDataFild != null)
                {
                    if (xDataFild.FColName == fColName)
                        return xDataFild;
                    else if (FindSub)
                    {
                        xDataFildSub = (TListItem)xDataFild.FData;
                        if (xDataFildSub != null)
                            if (xDataFildSub.FColName == fColName)
                                return xDataFildSub;
                    }
                }
                xDataFild = null;
                xDataFildSub = null;
            }
            return null;
        }
    }
}
