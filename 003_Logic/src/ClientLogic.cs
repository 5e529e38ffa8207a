/*
 * Applies client rules on top of the generic logic base. Listing returns only clients whose State
 * is true. Adding rejects an email that is already stored, then sends an email to the new address.
 * Deleting clears State instead of removing the row. Each public method opens the unit of work in
 * a using block, then logs and rethrows any exception, so callers see repository failures as well
 * as BusinessException for rule violations. Update copies a fixed set of fields from the incoming
 * view model onto the tracked entity before saving.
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
    public class ClientLogic : BaseLogic<Client, ClientViewModel>, IClientLogic
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Builders
        public ClientLogic()
        {
        }
        public ClientLogic(IUnitOfWork<Client> unitOfWork)
            : base(unitOfWork)
        { }
        #endregion

        public override IEnumerable<ClientViewModel> Get()
        {
            IEnumerable<Client> clients;

            try
            {   
                using (this.unitOfWork)
                {
                    // State works as an active flag. Delete sets it to false, so deactivated
                    // clients drop out of this list while their rows remain in the table.
                    clients = this.unitOfWork.Repository.Get().Where(x => x.State);
                }   
            }   
            catch (Exception e) 
            {          
                Log.Error(e);
                throw;
            }   
            return Utilities.Mapper.Map<Client, ClientViewModel>(clients);
        }

        /// <summary>
        /// Eagerly loads Locality and Role so the mapped view model carries them. Returns null when
        /// no client matches; a failed lookup is logged and rethrown.
        /// </summary>
        public ViewModels.ViewModels.ClientViewModel GetByEmail(string email)
        {
            Client client;

            try
            {
                using (this.unitOfWork)
                {
                    // The third argument names the navigation properties to load. FirstOrDefault
                    // yields null when no stored Email equals the argument, and that null is what
                    // gets mapped.
                    client = unitOfWork.Repository.Get(null, null, "Locality, Role").FirstOrDefault(x => x.Email == email);
                }

                Log.Debug("Recupero Client por email: ");
            }
            catch (Exception e)
            {
                Log.Error("Error al Recuperar Cliente por correo", e);
                throw;
            }
            return Utilities.Mapper.Map<Client, ClientViewModel>(client);
        }

        public override ClientViewModel Add(ClientViewModel viewModel)
        {
            try
            {
                using (this.unitOfWork)
                {   
                    // State is forced to true before mapping, so every new client starts active
                    // and appears in Get.
                    viewModel.State = true;
                    var entity = Utilities.Mapper.Map<ClientViewModel, Client>(viewModel);          
                    var clients = unitOfWork.Repository.Get();
                    if (!clients.Any(x => x.Email.ToUpper().Trim() == viewModel.Email.ToUpper().Trim()))
                    {
                        // The role is set from the enum regardless of what the view model carried.
                        entity.idRole = (int)Enums.TipoUsuario.Client;
                        entity = unitOfWork.Repository.Add(entity);
                        unitOfWork.Save();
                        // The email goes out only after Save succeeds, so a failed insert sends
                        // nothing.
                        EmailSender.SendEmailWithImage(entity.Email);
                        return Utilities.Mapper.Map<Client, ClientViewModel>(entity);
                    }                
                    Log.Debug("El cliente ya se encuentra en la Base de Datos!: Metodo Add " + viewModel.Email);
                    throw new BusinessException("El cliente ya se encuentra en la Base de Datos!");
                }
            }
            catch (Exception e)
            {
                Log.Error(e);
                throw;
            }
        }

        public override ClientViewModel Update(ClientViewModel viewModel)
        {
            try
            {
                using (this.unitOfWork)
                {
                    var clients = unitOfWork.Repository.Get();
                    // Existence is checked by Id first. An unknown Id ends in BusinessException,
                    // which the catch below logs and rethrows.
                    if (clients.Any(x => x.Id == viewModel.Id))
                    {
                        var entity = unitOfWork.Repository.GetById(viewModel.Id);
                        var newValues = Utilities.Mapper.Map<ClientViewModel, Client>(viewModel);
                        Update(entity, newValues);
                        unitOfWork.Save();
                        return Utilities.Mapper.Map<Client, ClientViewModel>(entity);
                    }
                    Log.Debug("El cliente ya se encuentra en la Base de Datos!: Metodo update " + viewModel.Email);
                    throw new BusinessException("El cliente no se encuentra en la Base de Datos!");
                }
            }
            catch (Exception e)
            {
                Log.Error(e);
                throw;
            }
        }

        /// <summary>
        /// Only these seven fields are taken from the incoming values, so State and idRole keep
        /// their stored values.
        /// </summary>
        protected override void Update(Client entity, Client newValues)
        {
            entity.Address = newValues.Address;
            entity.DayOfBorn = newValues.DayOfBorn;
            entity.DNI = newValues.DNI;
            entity.Email = newValues.Email;
            entity.IsAddressPublic = newValues.IsAddressPublic;
            entity.Name = newValues.Name;
            entity.Telephone = newValues.Telephone;
        }

        public override bool Delete(int id)
        {
            try
            {
                using (this.unitOfWork)
                {
                    var client = unitOfWork.Repository.GetById(id);
                    // This is a soft delete: the row stays and only State changes. An Id that is
                    // already inactive still returns true, while an unknown Id returns false.
                    if (client != null)
                    {
                        client.State = false;
                        unitOfWork.Save();
                    }
                    else
                    {
                        Log.Debug("no se borro el cliente porque no estaba en bd, idcliente: " + id);
                        return false;
                    }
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
