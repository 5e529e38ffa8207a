/*
 * Concrete context that connects using the connection string held in GlobalValues.
 */
namespace Data
{
    using Utilities;


    public class VosPodesContext : VosPodesContextBase
    {
        public VosPodesContext() : base(GlobalValues.VosPodesConnectionString)
        {
        }
    }
}
