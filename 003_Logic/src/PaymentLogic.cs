/*
 * Records and reads payments through the unit of work. Add stamps the payment with the current
 * time before saving. The reads return all payments, one payment by Id, or the payments of one
 * professional with Subscription and Professional loaded. Add, GetById and GetByProfessional log a
 * failure and return null instead of rethrowing, while Get rethrows.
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
    public class PaymentLogic : BaseLogic<Payment, PaymentViewModel>, IPaymentLogic
    {
        /// <summary>
        /// This is an instance field, unlike the static loggers in the other logic classes, and it
        /// is protected, so derived classes can log through it.
        /// </summary>
        protected readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Builders
        public PaymentLogic() { }

        public PaymentLogic(IUnitOfWork<Payment> unitOfWork)
            : base(unitOfWork)
        { }
        #endregion

        public override PaymentViewModel Add(PaymentViewModel viewModel)
        {
            try
            {
                using (this.unitOfWork)
                {
                    var entity = Utilities.Mapper.Map<PaymentViewModel, Payment>(viewModel);

                    // The date comes from the server's local clock at insert time and replaces
                    // whatever the view model carried.
                    entity.Date = DateTime.Now;

                    entity = unitOfWork.Repository.Add(entity);
                    unitOfWork.Save();

                    Log.Info("Se registro el pago del profesional: "+ entity.idProfessional );

                    return Utilities.Mapper.Map<Payment, PaymentViewModel>(entity);

                }
            }
            catch (Exception e)
            {
                Log.Error("Error al registrar pago", e);
                // Because this returns null instead of rethrowing, callers must test the result to
                // detect a failed insert.
                return null;
            }
        }



        public override IEnumerable<ViewModels.ViewModels.PaymentViewModel> Get()
        {
            IEnumerable<Payment> entities;

            try
            {
                using (this.unitOfWork)
                {
                    entities = unitOfWork.Repository.Get();
                }

                Log.Debug("Recupero profesional: ");
            }
            catch (Exception e)
            {
                Log.Error("Error al Recuperar profesional", e);
                throw;
            }
            return Utilities.Mapper.Map<Payment, PaymentViewModel>(entities);
        }


        public override PaymentViewModel GetById(int id)
        {
            Payment entity;

            try
            {
                using (this.unitOfWork)
                {
                    // FirstOrDefault gives null for an unknown Id, and that null is passed to the
                    // mapper.
                    entity = unitOfWork.Repository.Get().FirstOrDefault(x => x.Id == id);
                }
                Log.Debug("Recupero Payment: " + id);
            }
            catch (Exception e)
            {
                Log.Error("Error al GetById Payment", e);
                return null;
            }
            return Utilities.Mapper.Map<Payment, PaymentViewModel>(entity);
        }



        public IEnumerable<PaymentViewModel> GetByProfessional(int id)
        {
            IEnumerable<Payment> entities;

            try
            {
                using (this.unitOfWork)
                {
                    // The include string loads each payment's Subscription and Professional so the
                    // mapped view models can carry them. The Where then keeps only payments whose
                    // idProfessional equals id.
                    entities = unitOfWork.Repository.Get(null,null,"Subscription, Professional")
                        .Where(x => x.idProfessional == id);
                }
                Log.Debug("Recupero payments GetByProfessional: " + id);
            }
            catch (Exception e)
            {
                Log.Error("Error al Recupero payments GetByProfessional: " + id, e);
                return null;
            }
            return Utilities.Mapper.Map<Payment, PaymentViewModel>(entities);
        }
    }
}
