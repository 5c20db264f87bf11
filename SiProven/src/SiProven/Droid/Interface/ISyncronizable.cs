namespace SiProven.Droid.Interface
{
    /// <summary>
    /// A screen that refreshes itself when a synchronisation ends (broadcast SIPROVEN_TickSync,
    /// delivered by SyncTickReceiver).
    /// </summary>
    public interface ISyncronizable
    {
        void OnSync();
    }
}
