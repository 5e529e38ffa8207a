/*
 * Records a payment for the logged-in professional and marks that professional as paid. On every
 * load, postbacks included, it reads the professional by the login's Email, reads the subscription
 * list, and picks one entry according to Session["PagoAbono"]. It then POSTs a PaymentViewModel,
 * and on a true answer PUTs the professional back with estadoPago set to OK. All calls share one
 * RestClient and the login's bearer token, and nothing runs when no login is in Session.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using static Utilities.Enums;
using ViewModels;
using ViewModels.ViewModels;

namespace Vos_Podes.Pages
{
    public partial class PagoRealizado : System.Web.UI.Page
    {
        private string UrlApi = System.Web.Configuration.WebConfigurationManager.AppSettings["UrlApi"].ToString();
        protected void Page_Load(object sender, EventArgs e)
        {
           LoginViewModel _LoginViewModel = (LoginViewModel)Session["LoginViewModel"];

            if (_LoginViewModel != null)
            {
                //Consultar estado de pago professional
                var VarClientApi = new RestClient(UrlApi);
                var requestProfessional = new RestRequest("Professional", Method.GET);
                requestProfessional.AddHeader("Authorization", "Bearer " + _LoginViewModel.Token);



                // The professional is looked up by the login's Email as a query parameter, and the
                // body is read as a single professional.
                requestProfessional.AddParameter("Email", _LoginViewModel.Email);

                requestProfessional.RequestFormat = RestSharp.DataFormat.Json;
                var responseProfessional = VarClientApi.Execute(requestProfessional);
                var Professional = GetContent<ProfessionalViewModel>(responseProfessional);

                //Guardar estado del Pago
                if (Professional != null && responseProfessional.IsSuccessful)
                {

                    var requestSuscription = new RestRequest("Suscription", Method.GET);
                    requestSuscription.AddHeader("Authorization", "Bearer " + _LoginViewModel.Token);
                    requestSuscription.RequestFormat = RestSharp.DataFormat.Json;
                    var responseSuscription = VarClientApi.Execute(requestSuscription);
                    var ResultSuscription = GetContent<List<SuscriptionViewModel>>(responseSuscription);

                    // Needs a non-empty subscription list and a successful status; otherwise no
                    // payment is recorded.
                    if (ResultSuscription.Count > 0 && responseSuscription.IsSuccessful)
                    {                      

                        // PagoAbono must already be in Session when this request arrives. If it is
                        // missing, ToString is called on null and throws.
                        var PagoAbono = Session["PagoAbono"].ToString();

                        PaymentViewModel _PaymentViewModel = new PaymentViewModel();

                        // The plan maps to a position in the list as the API returns it:
                        // PagoMensual takes entry 0, PagoSemestral entry 1 and PagoAnual entry 2.
                        // The list order therefore decides which Id and Price are billed, and any
                        // other value leaves both at their defaults.
                        if (PagoAbono == "PagoMensual")
                        {
                            _PaymentViewModel.idSuscription = ResultSuscription[0].Id;
                            _PaymentViewModel.Price = ResultSuscription[0].Price;
                        }
                        else if (PagoAbono == "PagoSemestral")
                        {
                            _PaymentViewModel.idSuscription = ResultSuscription[1].Id;
                            _PaymentViewModel.Price = ResultSuscription[1].Price;
                        }
                        else if (PagoAbono == "PagoAnual")
                        {
                            _PaymentViewModel.idSuscription = ResultSuscription[2].Id;
                            _PaymentViewModel.Price = ResultSuscription[2].Price;
                        }

                        // The payment ties the chosen subscription to the professional's Id.
                        _PaymentViewModel.idProfessional = Professional.Id;

                        //Guardar estado del pago
                        string _PaymentViewModelResult = Newtonsoft.Json.JsonConvert.SerializeObject(_PaymentViewModel);

                        var requestPayment = new RestRequest("Payments", Method.POST);
                        requestPayment.AddHeader("Authorization", "Bearer " + _LoginViewModel.Token);
                        requestPayment.AddParameter("application/json; charset=utf-8",
                                                    _PaymentViewModelResult, ParameterType.RequestBody);
                        requestPayment.RequestFormat = RestSharp.DataFormat.Json;
                        var responsePayment = VarClientApi.Execute(requestPayment);
                        var ResultPayment = GetContent<bool>(responsePayment);

                        // The subscription response is already known to be successful here, so
                        // this test depends only on the payment answer. False stops here, while
                        // true goes on to mark the professional as paid.
                        if (!ResultPayment && responseSuscription.IsSuccessful)
                        {

                        }
                        else
                        {                            
                            // The whole professional as read above is sent back, with only
                            // estadoPago changed to the int value of EstadoPagoProfesional.OK.
                            Professional.estadoPago = Convert.ToInt32(EstadoPagoProfesional.OK);

                            string _ProfessionalViewModel = Newtonsoft.Json.JsonConvert.SerializeObject(Professional);

                            var requesProfessional = new RestRequest("Professional", Method.PUT);
                            requesProfessional.AddHeader("Authorization", "Bearer " + _LoginViewModel.Token);
                            requesProfessional.AddParameter("application/json; charset=utf-8",
                                                            _ProfessionalViewModel, ParameterType.RequestBody);
                            requesProfessional.RequestFormat = RestSharp.DataFormat.Json;
                            var responseProfessionalResult = VarClientApi.Execute(requesProfessional);
                            var Content = GetContent<bool>(responseProfessionalResult);

                            if (responseProfessionalResult.IsSuccessful & Content)
                            {
                            }
                        }
                    }

                }
            }

        }
        #region Configurations Client Api Rest
        /// <summary>
        /// Deserializes the raw body with Json.NET and ignores the status, so each caller checks
        /// IsSuccessful itself.
        /// </summary>
        private static T GetContent<T>(IRestResponse response)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(response.Content);
        }
        #endregion
    }
}
