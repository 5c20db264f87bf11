namespace SiProven.Droid.FrameWork
{
    /// <summary>
    /// The two repeating alarms; each keeps its last run in its own configuracion row.
    /// </summary>
    public enum EnumTipoAlarma
    {
        Monitoreo,
        Sincronizacion
    }
}
