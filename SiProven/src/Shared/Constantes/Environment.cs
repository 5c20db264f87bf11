namespace SiProVen.Shared.Constantes
{
    /// <summary>Target of the app's `using Environment = SiProVen.Shared.Constantes.Environment` alias; no member is used.</summary>
    public static class Environment
    {
    }
}
