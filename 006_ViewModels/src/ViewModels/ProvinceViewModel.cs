/*
 * Province with a Localities collection that starts null; ToString calls Name.ToString(), so Name
 * must be set.
 */
using System.Collections.Generic;

namespace ViewModels.ViewModels
{
    public class ProvinceViewModel : BaseViewModel
    {
        public string Name { get; set; }
        public ICollection<LocalityViewModel> Localities { get; set; }

        public override string ToString()
        {
            return Name.ToString();
        }
    }
}
