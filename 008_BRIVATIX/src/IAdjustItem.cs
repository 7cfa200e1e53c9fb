namespace BRIVATIX
{
    /// <summary>
    /// Marks an editor of a list of items shown in a grid (BRIVATIX73151Control moves, adds and
    /// deletes the products of a combined list). Nothing calls through it, so it names no member.
    /// </summary>
    public interface IAdjustItem
    {
    }
}
