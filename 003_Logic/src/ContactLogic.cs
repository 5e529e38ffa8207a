/*
 * Handles contacts, which are records linking a sender, identified by FromIdClient or
 * FromIdProfessional, to a professional in ToIdProfessional. Listing returns all contacts or those
 * from one sender, with the addressed Professional loaded in the second case. A separate count
 * reports contacts to a professional that are still in the Enviado state. Adding refuses an
 * identical sender and recipient triple and emails the professional, while updating changes only
 * EstadoContacto. Errors are logged and rethrown everywhere except in the notification count,
 * which falls back to zero.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Data.Interfaces;
using Entities;
using Logic.Abstraction;
using Logic.Interfaces;
using ViewModels.ViewModels;



namespace Logic
{
    public class ContactLogic : BaseLogic<Contact, ContactViewModel>, IContactLogic
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Builders
        public ContactLogic() { }
        public ContactLogic(IUnitOfWork<Contact> unitOfWork)
            : base(unitOfWork)
        { }
        #endregion

        /// <summary>
        /// Returns every contact, without naming Professional as a property to load, unlike
        /// GetByIdUsuario.
        /// </summary>
        public override IEnumerable<ViewModels.ViewModels.ContactViewModel> Get()
        {
            IEnumerable<Contact> entities;

            try
            {
                using (this.unitOfWork)
                {
                    Log.Info("get contact");
                    entities = unitOfWork.Repository.Get();
                }
                
            }
            catch (Exception e)
            {
                Log.Error("GetContactApi", e);
                throw;
            }   
            return Utilities.Mapper.Map<Contact, ContactViewModel>(entities);
        }

        /// <summary>
        /// Filters by sender. A non-null FromidCliente takes precedence, and FromidProfessional is
        /// then ignored. An id of zero or less, or both arguments null, leaves entities null, and
        /// that null is what reaches the mapper.
        /// </summary>
        public IEnumerable<ViewModels.ViewModels.ContactViewModel> GetByIdUsuario(int? FromidCliente, int? FromidProfessional)
        {
            IEnumerable<Contact> entities = null;

            try
            {
                using (this.unitOfWork)
                {
                    Log.Info("get contact");
                    if (FromidCliente != null)
                    {
                        if (FromidCliente > 0)
                        {
                            Log.Info("Obteniendo Contact por 'FromidCliente': " + FromidCliente);
                            // Loads the addressed Professional with the contacts (Contact has no
                            // client navigation) so the mapper can fill in its name and email.
                            entities = unitOfWork.Repository.Get(x=> x.FromIdClient ==FromidCliente,null, "Professional");
                            // Count() enumerates the result inside the using block, so the logged
                            // total is the number of contacts sent by this client.
                            Log.Info("Cantidad de contac envidas por el cliente: " + FromidCliente +", son "+ entities.Count());
                        }
                    }
                    else if (FromidProfessional != null)
                    {
                        if (FromidProfessional > 0)
                        {
                            Log.Info("Obteniendo Contact por 'FromidCliente': " + FromidProfessional);
                            // Same query keyed on FromIdProfessional, again loading the addressed
                            // Professional.
                            entities = unitOfWork.Repository.Get(x => x.FromIdProfessional == FromidProfessional , null, "Professional");
                            Log.Info("Cantidad de contac envidas por el cliente: " + FromidProfessional + ", son " + entities.Count());
                        }
                    }
                }

            }
            catch (Exception e)
            {
                Log.Error("GetContactApi", e);
                throw;
            }
            return Utilities.Mapper.Map<Contact, ContactViewModel>(entities);
        }

        /// <summary>
        /// Counts contacts addressed to the professional with EstadoContacto Enviado. Any
        /// failure yields 0 rather than an exception, so an error looks the same as having no
        /// notifications.
        /// </summary>
        public int GetCountNotification(int IdProfessional)
        {
            int count;
            try
            {
                var contacts = unitOfWork.Repository.Get(x => x.ToIdProfessional == IdProfessional);
                // Only contacts whose EstadoContacto equals the Enviado enum value are counted.
                // For example, five contacts to the professional, two of them Enviado and three in
                // other states, give 2.
                count = contacts.Where(x => x.EstadoContacto == (int)Utilities.Enums.EstadoContacto.Enviado).Count();
            }
            catch (Exception e)
            {
                Log.Info("Error al regcuperar cantidad de notificaciones para el profesional: " + IdProfessional);
                Log.Info(e.Message + e.StackTrace);
                count = 0;
            }
            return count;
        }

        public override ContactViewModel Add(ContactViewModel viewModel)
        {
            try   
            {   
                using (this.unitOfWork)
                {   
                    var entity = Utilities.Mapper.Map<ContactViewModel, Contact>(viewModel);
                    var contacts = unitOfWork.Repository.Get();
                    // A contact is a duplicate only when all three ids match an existing row. The
                    // same client writing to a different professional is allowed, and so is the
                    // same pair of professionals in reverse order.
                    if (!contacts.Any(x => x.FromIdClient == viewModel.FromIdClient && x.FromIdProfessional == viewModel.FromIdProfessional && x.ToIdProfessional == viewModel.ToIdProfessional))
                    {
                        entity = unitOfWork.Repository.Add(entity);
                        unitOfWork.Save();
                        // The notification email uses the professional's address and the client's
                        // name from the saved entity, and it is sent only after Save.
                        Utilities.EmailSender.SendEmailNuevoContacto(entity.EmailProfessional, entity.NombreCliente);
                        return Utilities.Mapper.Map<Contact, ContactViewModel>(entity);
                    }
                    Log.Debug("El Contacto ya se encuentra en la Base de Datos!: Metodo Add ");
                    throw new Utilities.BusinessException("El Contacto ya se encuentra en la Base de Datos!");
                }
            }
            catch (Exception e)
            {
                Log.Error(e);
                throw;
            }
        }

        public override ContactViewModel Update(ContactViewModel viewModel)
        {
            try
            {
                using (this.unitOfWork)
                {
                    var contacts = unitOfWork.Repository.Get();
                    // Existence is checked by Id before GetById. An unknown Id ends in
                    // BusinessException, which is logged and rethrown.
                    if (contacts.Any(x => x.Id == viewModel.Id))
                    {
                        var entity = unitOfWork.Repository.GetById(viewModel.Id);
                        var newValues = Utilities.Mapper.Map<ContactViewModel, Contact>(viewModel);
                        // Only EstadoContacto is copied, so an update can change the contact's
                        // state but none of its ids or other fields.
                        entity.EstadoContacto = newValues.EstadoContacto;
                        unitOfWork.Save();
                        return Utilities.Mapper.Map<Contact, ContactViewModel>(entity);
                    }
                    Log.Debug("El Contacto no se encuentra en la Base de Datos!: Metodo update ");
                    throw new Utilities.BusinessException("El Contacte no se encuentra en la Base de Datos!");
                }
            }
            catch (Exception e)
            {
                Log.Error(e);
                throw;
            }
        }
    }
}
