namespace SiProVen.Shared.Entities
{
    /// <summary>Yes/no flag as stored in int columns.</summary>
    public enum SiNo
    {
        No = 0,
        Si = 1
    }

    /// <summary>Value of the status column of an active catalogue/activity row.</summary>
    public enum Status
    {
        Inactivo = 0,
        Activo = 1
    }

    /// <summary>Values of actividad.autorizada; 4 = forced acceptance (checked out).</summary>
    public enum Finalizada
    {
        FORZADA = 4
    }

    /// <summary>Values of the sync columns.</summary>
    public enum Sincronizado
    {
        NO = 0,
        SI = 1
    }
}
