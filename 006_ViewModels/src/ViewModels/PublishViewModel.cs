/*
 * Published entry with DateCreate, Title and Descripcion, linked to a professional, a subrubric
 * and a locality through nested view models and through integer keys that are set independently.
 */
using System;

namespace ViewModels.ViewModels
{
    public class PublishViewModel : BaseViewModel
    {
        public DateTime DateCreate { get; set; }
        public string Title { get; set; }
        public string Descripcion { get; set; }
        public ProfessionalViewModel Professional { get; set; }
        public SubRubricViewModel SubRubric { get; set; }
        public LocalityViewModel Locality { get; set; }

        public int idSubRubric { get; set; }
        public int idLocality { get; set; }
        public int idProfessional { get; set; }
    }
}
