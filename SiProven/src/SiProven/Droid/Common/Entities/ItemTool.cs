namespace SiProven.Droid.Common.Entities
{
    /// <summary>
    /// One tile of the tools screen. Id is the view id that names the tool; a disabled tile
    /// ignores taps.
    /// </summary>
    public class ItemTool
    {
        public string Title { get; private set; }

        public int Icon { get; private set; }

        public int Id { get; private set; }

        public bool Enable { get; set; }

        public ItemTool(string title, int icon, int id, bool enable)
        {
            Title = title;
            Icon = icon;
            Id = id;
            Enable = enable;
        }
    }
}
