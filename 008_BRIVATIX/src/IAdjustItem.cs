namespace BRIVATIX
{
    /// <summary>
    /// Edits a list of items shown in a grid: move the selected item up or down, delete it, add
    /// one, clear the list and show it again.
    /// </summary>
    public interface IAdjustItem
    {
        void UpItem(int itemIndex);
        void DownItem(int itemIndex);
        void DeleteItem(int itemIndex);
        void AddItem(params string[] input);
        void DeleteAllItem();
        void ShowItem();
    }
}
