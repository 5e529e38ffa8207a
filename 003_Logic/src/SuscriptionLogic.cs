/*
 * Subscription logic that inherits every BaseLogic operation except Get. Its Get logs the call
 * and, on failure, logs the exception and rethrows it. Both constructors only choose where the
 * unit of work comes from.
 */
using log4net;
using Logic.Abstraction;
using Logic.Interfaces;
using System;
using System.Collections.Generic;
using System.Reflection;
using Entities;

using Utilities;
using ViewModels.ViewModels;
using Mapper = Utilities.Mapper;

namespace Logic
{
    public class SuscriptionLogic : BaseLogic<Subscription, SuscriptionViewModel>, ISuscriptionLogic
    {
        public SuscriptionLogic()
        {

        }
        public SuscriptionLogic(Data.Interfaces.IUnitOfWork<Subscription> unitOfWork)
            : base(unitOfWork)
        {

        }
        /// <summary>
        /// Declared after the constructors, but because it is static it is set before any instance
        /// method can use it.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public override IEnumerable<SuscriptionViewModel> Get()
        {
            IEnumerable<Subscription> result;
            try
            {
                using (unitOfWork)
                {
                    result = unitOfWork.Repository.Get();
                    Log.Info("Get suscription");
                }
            }
            catch (Exception ex)
            {

                Log.Error("get suscription", ex);
                throw;
            }
            return Mapper.Map<Subscription, SuscriptionViewModel>(result);
        }

    }


}
