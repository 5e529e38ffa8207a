/*
 * Exposes payments over HTTP for authenticated callers, handing each call to an IPaymentLogic and
 * logging through log4net. The list rethrows on failure, while the per-professional read and Post
 * turn a failure into null or false.
 */
using log4net;
using Logic;
using Logic.Interfaces;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Reflection;
using System.Web.Http;
using ViewModels.ViewModels;

namespace Api_Web.Controllers
{
    [Authorize]
    public class PaymentsController : ApiController
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Assigned by the constructor that was used: a new PaymentLogic, or the IPaymentLogic
        /// passed in.
        /// </summary>
        private readonly IPaymentLogic PaymentLogic;

        public PaymentsController()
        {
            PaymentLogic = new PaymentLogic();
        }
        public PaymentsController(IPaymentLogic logic)
        {
            PaymentLogic = logic;
        }
        public IEnumerable<PaymentViewModel> Get()
        {
            try
            {
                var pays= PaymentLogic.Get();
                Log.Debug("Get _payments");
                return pays;

            }
            catch (Exception ex)
            {
                Log.Error("Error al get profes", ex);
                throw;
            }
        }
        // GET: api/Payments/5
        public IEnumerable<PaymentViewModel> Get(int id)
        {
            try
            {
                Log.Debug("GetById pro");
                // The id is treated as a professional's id, so this returns every payment for that
                // professional, not a single payment.
                var pays =  PaymentLogic.GetByProfessional(id);
                Log.Debug("Get _payments");
                return pays;

            }
            catch (Exception ex)
            {
                Log.Error("Error al get PaymentViewModel", ex);
                return null;
            }
        }



        // POST: api/Payments
        public bool Post([FromBody]PaymentViewModel value)
        {
            try
            {
                PaymentLogic.Add(value);
                Log.Info("Se registro el pago: " + value.Id);
                return true;
            }
            catch (Exception ex)
            {
                // value?.Id avoids a second exception inside the catch when the body was null.
                Log.Error("Error al  registro el pago: " + value?.Id,ex);
                return false;
            }
        }
    }
}
