namespace SiProVen.Shared.Application.Component
{
    /// <summary>Parts of a screen BaseActivity/BaseDialog bind and show.</summary>
    public enum View
    {
        RecyclerView,
        Refresher,
        Progress,
        Content
    }

    /// <summary>Kind of an empty-state message.</summary>
    public enum Alert
    {
        Info,
        Error
    }

    public static class Font
    {
        /// <summary>Font file kind (asset extension).</summary>
        public enum Type
        {
            OTF,
            TTF
        }
    }
}
