/*
 * Suscription with Period and Price; ToString calls Period.ToString(), so Period must be non-null.
 */
namespace ViewModels.ViewModels
{
    public class SuscriptionViewModel : BaseViewModel
    {
        public string Period { get; set; }
        public decimal Price { get; set; }

        public override string ToString()
        {
            return Period.ToString();
        }
    }
}
