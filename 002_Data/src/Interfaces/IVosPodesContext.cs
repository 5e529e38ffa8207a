namespace Data.Interfaces
{
    /// <summary>
    /// The VosPodes context as repositories and units of work see it.
    /// </summary>
    public interface IVosPodesContext : IDbContext
    {
    }
}
