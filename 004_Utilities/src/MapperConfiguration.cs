/*
 * Registers every entity and view-model pair with AutoMapper's static mapper, which Mapper then
 * uses for all conversions. Initialize must run once at startup before any Map call. Each pair is
 * registered in both directions so data can flow from entities to view models and back. Members
 * are matched by name, so a property renamed on one side stops being copied unless it is mapped
 * explicitly.
 */
using AutoMapper; 
using ViewModels.ViewModels;
using Entities;

namespace Utilities
{
    public static class MapperConfiguration
    {
        /// <summary>
        /// The callback receives the configuration expression, and all maps must be added inside
        /// it, since the static configuration is built from this one call.
        /// </summary>
        public static void Initialize() => AutoMapper.Mapper.Initialize(GetMapperConfiguration);

        private static void GetMapperConfiguration(IMapperConfigurationExpression cfg)
        {
            #region client

            cfg.CreateMap<ClientViewModel, Client>();
            cfg.CreateMap<Client, ClientViewModel>();
            #endregion

            #region Rubric
            cfg.CreateMap<RubricViewModel, Rubric>();
            cfg.CreateMap<Rubric, RubricViewModel>();
            #endregion

            #region SubRubric
            cfg.CreateMap<SubRubricViewModel, SubRubric>();
            cfg.CreateMap<SubRubric, SubRubricViewModel>();
            #endregion

            #region Province

            cfg.CreateMap<Province, ProvinceViewModel>();
            cfg.CreateMap<ProvinceViewModel, Province>();
            #endregion

            #region Locality

            cfg.CreateMap<Locality, LocalityViewModel>();
            cfg.CreateMap<LocalityViewModel, Locality>();
            #endregion

            #region CategoryIVA
            cfg.CreateMap<CategoryIVAViewModel, CategoryIVA>();
            cfg.CreateMap<CategoryIVA, CategoryIVAViewModel>();
            #endregion

            #region Professional
            // The view model's member is NroWhastapp and the entity's is NroWhatsapp. Because the
            // names differ, convention would leave the value unset, so ForMember pairs them
            // explicitly in this map and the reverse one.
            cfg.CreateMap<Professional, ProfessionalViewModel>().ForMember(d => d.NroWhastapp, o => o.MapFrom(s => s.NroWhatsapp));
            cfg.CreateMap<ProfessionalViewModel, Professional>().ForMember(d => d.NroWhatsapp, o => o.MapFrom(s => s.NroWhastapp));
            #endregion

            #region Role
            cfg.CreateMap<Role, RoleViewModel>();
            cfg.CreateMap<RoleViewModel, Role>();
            #endregion

            #region RegisterImage
            cfg.CreateMap<RegisterImageViewModel, RegisterImage>();
            cfg.CreateMap<RegisterImage, RegisterImageViewModel>();
            #endregion

            #region Comment
            // Type names may differ, as with Comentario and CommentViewModel; only member names
            // must line up.
            cfg.CreateMap<Comentario, CommentViewModel>();
            cfg.CreateMap<CommentViewModel, Comentario>();
            #endregion
            #region RegisterClientImage
            cfg.CreateMap<RegisterClientImageViewModel, RegisterClientImage>();
            cfg.CreateMap<RegisterClientImage, RegisterClientImageViewModel>();
            #endregion

            #region Payment
            cfg.CreateMap<PaymentViewModel, Payment>();
            cfg.CreateMap<Payment, PaymentViewModel>();
            #endregion

            #region Suscription
            cfg.CreateMap<SuscriptionViewModel, Subscription>();
            cfg.CreateMap<Subscription, SuscriptionViewModel>();
            #endregion

            #region Publish
            cfg.CreateMap<Publish, PublishViewModel>();
            cfg.CreateMap<PublishViewModel, Publish>();
            #endregion

            #region Contact
            cfg.CreateMap<Contact, ContactViewModel>();
            cfg.CreateMap<ContactViewModel, Contact>();
            #endregion
        }

    }
}
