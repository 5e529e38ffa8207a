/*
 * Exposes contacts between clients and professionals over HTTP, forwarding each call to an
 * IContactLogic and logging with log4net. One read returns the contacts sent by a given client id
 * or professional id, and another returns a professional's notification count. Posting a contact
 * is open to anonymous callers, and the other actions need authentication. Errors are logged and
 * mostly turned into null, false or 0, though Put rethrows.
 */
using log4net;
using Logic;
using Logic.Interfaces;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;
using ViewModels.ViewModels;
using System.Reflection;

namespace Api_Web.Controllers
{
    [Authorize]
    public class ContactController : ApiController
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly IContactLogic ContactLogic;

        public ContactController()
        {
            ContactLogic = new ContactLogic();
        }
        public ContactController(IContactLogic logic)
        {
            ContactLogic = logic;
        }
        public IEnumerable<ContactViewModel> Get()
        {
            try
            {
                var _contactViewModels = ContactLogic.Get();
                Log.Debug("Get Contact");
                return _contactViewModels;
            }
            catch (Exception e)
            {
                Log.Error("Error al get contact", e);
                return null;
            }

        }

        // GET: api/ContactViewModels?key=value
        public IEnumerable<ContactViewModel> Get(int? FromidCliente, int? FromidProfessional)
        {
            try
            {
                // Stays null unless one of the branches below runs, so the caller gets null when
                // neither id is usable.
                IEnumerable<ContactViewModel> ListaNotificaciones = null;

                //Recupero un contacto de un cliente
                if (FromidCliente.HasValue)
                {
                    // Reached whenever FromidCliente has a value, so the professional id is then
                    // ignored: with FromidCliente=0 and FromidProfessional=5 nothing is fetched
                    // and null is returned.
                    if (FromidCliente > 0)
                    {
                        Log.Debug("Recuperando notificaciones para el usuario id: " + FromidCliente);
                        ListaNotificaciones = ContactLogic.GetByIdUsuario(FromidCliente, null);
                    }
                }//Recupero un contacto de un profesional
                else if (FromidProfessional.HasValue)
                {
                    if (FromidProfessional > 0)
                    {
                        Log.Info("Obteniendo Contact por 'FromidCliente': " + FromidProfessional);
                        ListaNotificaciones = ContactLogic.GetByIdUsuario(null, FromidProfessional);
                    }
                }
                return ListaNotificaciones;
            }
            catch (Exception ex)
            {
                Log.Error("Error al get contact", ex);
                return null;
            }
        }

        /// <summary>
        /// Overload for a single IdProfessional parameter that returns the notification count; it
        /// gives 0 both for an id of zero or below and when the lookup throws.
        /// </summary>
        public int Get(int IdProfessional)
        {
            try
            {
                Log.Info("Recuperando notificaciones para id: " + IdProfessional);
                if (IdProfessional > 0)
                {
                    Log.Debug("Recuperando cantidad de notificaciones para el profesional id: " + IdProfessional);  
                    return ContactLogic.GetCountNotification(IdProfessional);
                }
                return 0;
            }
            catch (Exception ex)
            {
                Log.Error("Error al obtener cantidad de notificaciones",ex);
                return 0;
            }
        }

        // POST: api/ContactViewModels
        [AllowAnonymous]
        public bool Post([FromBody]ContactViewModel value)
        {
            try
            {
                ContactLogic.Add(value);
                Log.Info("Se registro el contacto: " + value.Id);
                return true;
            }
            catch (Exception ex)
            {
                // Uses ?. because a null body can land here, and reading value.FromIdClient
                // directly would throw again inside the catch.
                Log.Error("Error al agregar el contacto: FromCliente:" + value?.FromIdClient + 
                    " - FromProfesional: "+ value?.FromIdProfessional + " - ToProfesional: " + value?.ToIdProfessional
                    , ex);
                return false;
            }
        }

        // PUT: api/ContactViewModels
        public void Put([FromBody]ContactViewModel  value)
        {
            try
            {
                ContactLogic.Update(value);
                Log.Info("Se actualizo el contacto: " + value.Id);
            }
            catch (Exception ex)
            {
                Log.Error("Error al actualizar el contacto: " + value?.Id,ex);
                // Rethrows after logging, unlike the other writes, so a failed update reaches the
                // caller as an error response.
                throw;
            }
        }

        // DELETE: api/ContactViewModels/5
        public bool Delete(int id)
        {
            try
            {
                ContactLogic.Delete(id);
                Log.Info("Se Eliminó el contacto: " + id);
                return true;
            }
            catch (Exception ex)
            {
                Log.Error("Error al eliminar el contacto: id:" + id, ex);
                // A failed delete is reported as false rather than as an error status.
                return false;
            }
        }
    }
}
