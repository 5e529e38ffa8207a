/*
 * Business rules for professionals, built on a unit of work whose Repository runs the queries and
 * whose Save writes the changes. Each method opens unitOfWork in a using block, queries or changes
 * it, and maps entities to view models through Utilities.Mapper. Failures are logged and rethrown
 * unchanged, including the BusinessException raised for a duplicate email on Add or an unknown id
 * on Update. Edits go through the protected Update, which copies a fixed set of fields onto the
 * stored row.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Data.Interfaces;
using Entities;
using Logic.Abstraction;
using Logic.Interfaces;
using Utilities;
using ViewModels.ViewModels;

namespace Logic
{
    /// <summary>
    /// Professionals are soft-deleted: Delete clears IsActive, and Get and GetByFilter hide those
    /// rows, while GetByEmail (login) and GetById still see them.
    /// </summary>
    public class ProfessionalLogic : BaseLogic<Professional, ProfessionalViewModel>, IProfessionalLogic
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Comma-separated related entities loaded with each professional. They are passed to
        /// Repository.Get and GetFilter, but not to Repository.GetById or to the bare lookups in
        /// ChangePass and Add.
        /// </summary>
        private const string Includes = "Locality, SubRubric, CategoryIVA, Role";

        #region Builders
        /// <summary>
        /// BaseLogic's parameterless constructor runs implicitly here.
        /// </summary>
        public ProfessionalLogic()
        {
        }
        /// <summary>
        /// Lets a caller supply the IUnitOfWork&lt;Professional&gt; that every method works
        /// through.
        /// </summary>
        public ProfessionalLogic(IUnitOfWork<Professional> unitOfWork)
            : base(unitOfWork)
        { }
        #endregion

        /// <summary>
        /// Only professionals whose IsActive is true are returned.
        /// </summary>
        public override IEnumerable<ProfessionalViewModel> Get()
        {
            IEnumerable<Professional> entities;

            try
            {
                // The using block disposes the unit of work when it ends, even when the query
                // throws; the catch then logs the exception and rethrows it.
                using (this.unitOfWork)
                {
                    entities = this.unitOfWork.Repository.Get(x => x.IsActive, null, Includes);
                }
            }
            catch (Exception e)
            {
                Log.Error(e);
                throw;
            }
            return Utilities.Mapper.Map<Professional, ProfessionalViewModel>(entities);
        }

        public override ProfessionalViewModel GetById(int id)
        {
            Professional entity;

            try
            {
                using (this.unitOfWork)
                {
                    // This goes through Repository.Get with Includes rather than
                    // Repository.GetById, so the related rows come along. FirstOrDefault gives
                    // null when no row has the id.
                    entity = unitOfWork.Repository.Get(x => x.Id == id, null, Includes).FirstOrDefault();
                }
                Log.Debug("Recupero profesional por id: " + id);
            }
            catch (Exception e)
            {
                Log.Error("Error al Recuperar profesional por id", e);
                throw;
            }
            return Utilities.Mapper.Map<Professional, ProfessionalViewModel>(entity);
        }

        /// <summary>
        /// Loads Locality, SubRubric, CategoryIVA and Role; null when no professional has that
        /// email (LoginController then looks among the clients).
        /// </summary>
        public ProfessionalViewModel GetByEmail(string email)
        {
            Professional entity;

            try
            {
                using (this.unitOfWork)
                {
                    entity = unitOfWork.Repository.Get(x => x.Email == email, null, Includes).FirstOrDefault();
                }
                Log.Debug("Recupero profesional por email: " + email);
            }
            catch (Exception e)
            {
                Log.Error("Error al Recuperar profesional por correo", e);
                throw;
            }
            return Utilities.Mapper.Map<Professional, ProfessionalViewModel>(entity);
        }

        /// <summary>
        /// category is looked for in the rubric's name, subcategory in the subrubric's name, and
        /// each dynamic pair in the professional field named by idDinamicaCat (Name, Address,
        /// WorkHour, Presentation, Service, References, License). An empty value adds no filter.
        /// </summary>
        public IEnumerable<ProfessionalViewModel> GetByFilter(string category, string subcategory, string idDinamicaCat, string idDinamicText, string idDinamicaCat2, string idDinamicText2, string idDinamicaCat3, string idDinamicText3)
        {
            IEnumerable<Professional> entities;

            try
            {
                using (this.unitOfWork)
                {
                    Expression<Func<Professional, bool>> byCategory = null;
                    Expression<Func<Professional, bool>> bySubcategory = null;
                    // Example: category "Salud" gives x =>
                    // x.SubRubric.Rubric.Name.Contains("Salud").
                    if (!string.IsNullOrEmpty(category))
                    {
                        byCategory = x => x.SubRubric.Rubric.Name.Contains(category);
                    }
                    if (!string.IsNullOrEmpty(subcategory))
                    {
                        bySubcategory = x => x.SubRubric.Name.Contains(subcategory);
                    }
                    // GetFilter receives five predicates: category, subcategory and the three
                    // dynamic pairs, each null when unused. They are followed by null and
                    // Includes. IsActive is applied to what comes back, and ToList runs the whole
                    // query before the using block disposes the unit of work. Example: category
                    // "Salud", an empty subcategory, the pair ("Name", "Ana") and two empty pairs
                    // give two predicates and three nulls.
                    entities = unitOfWork.Repository.GetFilter(byCategory, bySubcategory,
                                                               FieldContains(idDinamicaCat, idDinamicText),
                                                               FieldContains(idDinamicaCat2, idDinamicText2),
                                                               FieldContains(idDinamicaCat3, idDinamicText3),
                                                               null, Includes)
                                                    .Where(x => x.IsActive).ToList();
                }
                // Count is taken on the list already built, so no second query runs.
                Log.Debug("Recupero profesionales filtrados: " + entities.Count());
            }
            catch (Exception e)
            {
                Log.Error("Error al filtrar profesionales", e);
                throw;
            }
            return Utilities.Mapper.Map<Professional, ProfessionalViewModel>(entities);
        }

        /// <summary>
        /// x => x.[field] contains text; null when either value is empty.
        /// </summary>
        private static Expression<Func<Professional, bool>> FieldContains(string field, string text)
        {
            // Example: ("Address", "Centro") builds x => x.Address.Contains("Centro"), while
            // ("Address", "") returns null.
            if (string.IsNullOrEmpty(field) || string.IsNullOrEmpty(text))
            {
                return null;
            }
            var x = Expression.Parameter(typeof(Professional), "x");
            // Expression.Property throws ArgumentException when Professional has no property of
            // that name. Expression.Call throws when the property is not a string. GetByFilter
            // logs and rethrows either.
            var contains = Expression.Call(Expression.Property(x, field),
                                           typeof(string).GetMethod("Contains", new[] { typeof(string) }),
                                           Expression.Constant(text));
            return Expression.Lambda<Func<Professional, bool>>(contains, x);
        }

        /// <summary>
        /// Stores the new password (already encoded by the page) for that Email; false when no
        /// professional has it.
        /// </summary>
        public bool ChangePass(ChangePasswordViewModel viewModel)
        {
            try
            {
                using (this.unitOfWork)
                {
                    var profesional = unitOfWork.Repository.Get(x => x.Email == viewModel.Email).FirstOrDefault();
                    if (profesional == null)
                    {
                        Log.Debug("No se cambio la contraseña, no existe el profesional: " + viewModel.Email);
                        return false;
                    }
                    // Only Passowrd changes, and Save runs while the unit of work is still open.
                    profesional.Passowrd = viewModel.newPassword;
                    unitOfWork.Save();
                    return true;
                }
            }
            catch (Exception e)
            {
                Log.Error(e);
                throw;
            }
        }

        /// <summary>
        /// A new professional is always stored as active with the Professional role; an email
        /// already registered is refused.
        /// </summary>
        public override ProfessionalViewModel Add(ProfessionalViewModel viewModel)
        {
            try
            {
                using (this.unitOfWork)
                {
                    // This is set on the view model before mapping, so the entity is active
                    // whatever the caller sent; the caller's object is changed too.
                    viewModel.IsActive = true;
                    var entity = Utilities.Mapper.Map<ProfessionalViewModel, Professional>(viewModel);
                    // Every stored professional is read, active or not, so the email of a
                    // soft-deleted professional still counts as taken.
                    var profesionales = unitOfWork.Repository.Get();
                    if (!profesionales.Any(x => x.Email.ToUpper().Trim() == viewModel.Email.ToUpper().Trim()))
                    {
                        // idRole and Registereddate are set after mapping, so the caller cannot
                        // choose them. Registereddate takes the server's local time.
                        entity.idRole = (int)Enums.TipoUsuario.Professional;
                        entity.Registereddate = DateTime.Now;
                        entity = unitOfWork.Repository.Add(entity);
                        unitOfWork.Save();
                        return Utilities.Mapper.Map<Professional, ProfessionalViewModel>(entity);
                    }
                    Log.Debug("El profesional ya se encuentra en la Base de Datos!: Metodo Add " + viewModel.Email);
                    // This is thrown inside the try, so the catch logs it again at Error level and
                    // rethrows it unchanged.
                    throw new BusinessException("El profesional ya se encuentra en la Base de Datos!");
                }
            }
            catch (Exception e)
            {
                Log.Error(e);
                throw;
            }
        }

        public override ProfessionalViewModel Update(ProfessionalViewModel viewModel)
        {
            try
            {
                using (this.unitOfWork)
                {
                    // The row is loaded without Includes. Update copies only plain fields and
                    // foreign-key ids such as idSubRubric, never the related objects.
                    var entity = unitOfWork.Repository.GetById(viewModel.Id);
                    if (entity != null)
                    {
                        // The mapped Professional is used only as a source of values and is never
                        // added to the repository.
                        var newValues = Utilities.Mapper.Map<ProfessionalViewModel, Professional>(viewModel);
                        Update(entity, newValues);
                        unitOfWork.Save();
                        return Utilities.Mapper.Map<Professional, ProfessionalViewModel>(entity);
                    }
                    Log.Debug("El profesional no se encuentra en la Base de Datos!: Metodo update " + viewModel.Email);
                    throw new BusinessException("El profesional no se encuentra en la Base de Datos!");
                }
            }
            catch (Exception e)
            {
                Log.Error(e);
                throw;
            }
        }

        /// <summary>
        /// Copies the editable profile fields and estadoPago. Id, password, IsActive, role, photos
        /// and registration date keep their stored values.
        /// </summary>
        protected override void Update(Professional entity, Professional newValues)
        {
            // A field missing from this list keeps its stored value on every update, so any new
            // editable field must be added here.
            entity.Email = newValues.Email;
            entity.Name = newValues.Name;
            entity.DayOfBorn = newValues.DayOfBorn;
            entity.DNI = newValues.DNI;
            entity.Address = newValues.Address;
            entity.IsAddressPublic = newValues.IsAddressPublic;
            entity.WorkHour = newValues.WorkHour;
            entity.References = newValues.References;
            entity.idSubRubric = newValues.idSubRubric;
            entity.idCategoryIVA = newValues.idCategoryIVA;
            entity.idLocality = newValues.idLocality;
            entity.Presentation = newValues.Presentation;
            entity.Telephone = newValues.Telephone;
            entity.Instagram = newValues.Instagram;
            entity.Facebook = newValues.Facebook;
            entity.SecureLife = newValues.SecureLife;
            entity.License = newValues.License;
            entity.Service = newValues.Service;
            entity.NroWhatsapp = newValues.NroWhatsapp;
            entity.estadoPago = newValues.estadoPago;
        }

        /// <summary>
        /// Soft delete: the row stays and IsActive becomes false; false only for an unknown id.
        /// </summary>
        public override bool Delete(int id)
        {
            try
            {
                using (this.unitOfWork)
                {
                    var profesional = unitOfWork.Repository.GetById(id);
                    if (profesional == null)
                    {
                        Log.Debug("no se borro el profesional porque no estaba en bd, idprofesional: " + id);
                        return false;
                    }
                    // A second Delete of the same id finds the row again and also returns true.
                    profesional.IsActive = false;
                    unitOfWork.Save();
                }
                return true;
            }
            catch (Exception e)
            {
                Log.Error(e);
                throw;
            }
        }
    }
}
