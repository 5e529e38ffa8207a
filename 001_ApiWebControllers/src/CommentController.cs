/*
 * Exposes comments over HTTP by passing each request to an ICommentLogic, with log4net recording
 * each call. Every action needs an authenticated caller, and no role or ownership check is made
 * here. Get by id turns a failure into null and Post turns one into false. The list, Put and
 * Delete log the exception and rethrow it.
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
    public class CommentController : ApiController
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set by whichever constructor built the controller: a new CommentLogic by default, or the
        /// ICommentLogic that was passed in.
        /// </summary>
        private readonly ICommentLogic CommentLogic;

        public CommentController()
        {
            CommentLogic = new CommentLogic();
        }
        public CommentController(ICommentLogic logic)
        {
            CommentLogic = logic;
        }
        public IEnumerable<CommentViewModel> Get()
        {
            try
            {
                var _commentViewModels = CommentLogic.Get();
                Log.Debug("Paso ok Get Comment");
                return _commentViewModels;
            }
            catch (Exception e)
            {
                Log.Error(e);
                throw;
            }

        }

        // GET: api/CommentViewModels/5
        public CommentViewModel Get(int id)
        {
            try
            {
                // Returns null when the lookup throws, after logging the exception.
                return CommentLogic.GetById(id);
            }
            catch (Exception e)
            {
                Log.Error(e);
                return null;
            }
        }

        // POST: api/CommentViewModels
        public bool Post([FromBody]CommentViewModel value)
        {
            try
            {
                CommentLogic.Add(value);
                Log.Info("Se registro el cliente: " + value.Id);
                return true;
            }
            catch (Exception e)
            {
                Log.Error(e);
                return false;
            }
        }

        // PUT: api/CommentViewModels/5
        public void Put(int id, [FromBody]CommentViewModel value)
        {
            try
            {
                CommentLogic.Update(value);
            }
            catch (Exception e)
            {
                Log.Error(e);
                throw e;
            }

        }

        // DELETE: api/CommentViewModels/5
        public bool Delete(int id)
        {
            try
            {
                CommentLogic.Delete(id);
                // True only when Delete returned without throwing; a failure is rethrown below, so
                // this action never returns false.
                return true;
            }
            catch (Exception e)
            {
                Log.Error(e);
                throw e;
            }


        }
    }
}
