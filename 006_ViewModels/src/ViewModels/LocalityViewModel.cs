/*
 * Locality with its IdProvince key and a nested Province; ToString calls Name.ToString(), so Name
 * must be non-null.
 */
namespace ViewModels.ViewModels
{
    public class LocalityViewModel : BaseViewModel
    {
        public string Name { get; set; }
        public int IdProvince { get; set; }
        public ProvinceViewModel Province { get; set; }

        public override string ToString()
        {
            return Name.ToString();
        }

    }
}
