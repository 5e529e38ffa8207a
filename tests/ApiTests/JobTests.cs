/*
 * Exercises the web API end to end through the fixture that xUnit supplies for the "api"
 * collection. Each test registers its own clients or professionals and calls the resources over
 * HTTP, with or without a bearer token. It then asserts on decoded JSON, on raw response text or
 * on the status code. All tests share server state, so assertions hang on fresh ids, unique tags
 * or before/after counts rather than fixed totals. The Text helper serves the resources that
 * answer a bare "true" or "false" body instead of JSON.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using ViewModels.ViewModels;
using Xunit;

namespace ApiTests
{
    /// <summary>One test per API job (A1-A14 in ../shared/PLAN.md) plus the rules they rest on.</summary>
    [Collection("api")]
    public class JobTests
    {
        /// <summary>
        /// Supplied through the constructor by the collection; its Token is the credential these
        /// tests send whenever a call must be authorized.
        /// </summary>
        private readonly ApiFixture api;
        /// <summary>
        /// Short aliases so that calls read as Call(Get, ...) and the verb stands out.
        /// </summary>
        private static readonly HttpMethod Get = HttpMethod.Get, Post = HttpMethod.Post, Put = HttpMethod.Put, Delete = HttpMethod.Delete;

        public JobTests(ApiFixture api)
        {
            this.api = api;
        }

        /// <summary>
        /// Always sends api.Token and blocks on .Result to read the raw body. Callers compare that
        /// body against "true" or "false" text rather than deserializing it.
        /// </summary>
        private string Text(HttpMethod method, string url, object body = null) =>
            api.Call(method, url, body, api.Token).Content.ReadAsStringAsync().Result;

        [Fact]
        public void A1_Login_GivesTokenForRightPasswordAndMessageOtherwise()
        {
            var email = api.RegisterClient("Ana");
            // Login is also reachable by GET with query parameters; the password must be the one
            // RegisterClient registered the account with.
            var ok = api.Json<LoginViewModel>(Get, "Login?email=" + email + "&Password=secreto123");
            Assert.True(ok.Login);
            Assert.Equal("OK!", ok.Msg);
            Assert.Equal("Client", ok.rol.Name);
            // The expected Name keeps a leading space, so the test pins the exact string the login
            // response returns.
            Assert.Equal(" Ana", ok.Name);
            // The token from a successful login must itself authorize a protected read of the same
            // client.
            Assert.Equal(HttpStatusCode.OK, api.Call(Get, "Client?Email=" + email, null, ok.Token).StatusCode);
            // The same login by POST takes a JSON body in which the email travels as Username.
            var posted = api.Json<LoginViewModel>(Post, "Login", new { Username = email, Password = "secreto123" });
            Assert.True(posted.Login);
            Assert.NotNull(posted.Token);

            // A wrong password gives Login false, no token and its own message. An unknown email
            // gives a different message, so the caller can tell which part failed.
            var wrong = api.Json<LoginViewModel>(Get, "Login?email=" + email + "&Password=otra");
            Assert.False(wrong.Login);
            Assert.Null(wrong.Token);
            Assert.Equal("Contraseña erronea", wrong.Msg);
            Assert.Equal("Usuario Erroneo", api.Json<LoginViewModel>(Get, "Login?email=nadie@x.example&Password=x").Msg);

            // Professionals log in through the same endpoint with the password used by
            // RegisterProfessional. The returned role name and Id are what tell a professional
            // apart from a client.
            var pro = api.RegisterProfessional("Luis", "Plomero", "Villa Maria", "destapes");
            var proLogin = api.Json<LoginViewModel>(Get, "Login?email=" + pro.Email + "&Password=clave1234");
            Assert.True(proLogin.Login);
            Assert.Equal("Professional", proLogin.rol.Name);
            Assert.Equal(pro.Id, proLogin.Id);
        }

        [Fact]
        public void A2_EchoUser_ShowsTheTokenUser_AndProtectedResourcesAnswer401WithoutToken()
        {
            // The echoed text must report an authenticated identity for a call made through
            // api.Get.
            Assert.Contains("IsAuthenticated: True", api.Get<string>("Login?param=EchoUser"));
            // A missing token and a malformed one both give 401 rather than a server error.
            Assert.Equal(HttpStatusCode.Unauthorized, api.Call(Get, "Client").StatusCode);
            Assert.Equal(HttpStatusCode.Unauthorized, api.Call(Get, "Professional").StatusCode);
            Assert.Equal(HttpStatusCode.Unauthorized, api.Call(Get, "Client", null, "not.a.token").StatusCode);
        }

        [Fact]
        public void A3_RequestsToAdmin_AreMailed()
        {
            // Both known request names answer true; any other name answers false.
            Assert.True(api.Get<bool>("Login?name=SendLocalityToAdmin&from=pedido@x.example&message=Agregar%20Tandil"));
            Assert.True(api.Get<bool>("Login?name=SendSubRubricToAdmin&from=pedido@x.example&message=Agregar%20Herrero"));
            Assert.False(api.Get<bool>("Login?name=Otro&from=pedido@x.example&message=x"));
            // Single on each subject shows that each request produced exactly one mail to the
            // admin address.
            var mails = api.MailsTo("solicitudes@mail.example");
            var locality = mails.Single(m => m.Contains("Subject: Solicitud de nueva Localidad"));
            // The mail body starts after the first blank line (CRLF CRLF), and Trim drops the
            // leading CRLFs. It is base64 of UTF-8 text, so it is decoded before comparing.
            var body = Encoding.UTF8.GetString(Convert.FromBase64String(locality.Substring(locality.IndexOf("\r\n\r\n")).Trim()));
            // Pins the exact body format, including the "= " between the sender and the message.
            Assert.Equal("Nuevo solicituda de: pedido@x.example= Agregar Tandil", body);
            Assert.Single(mails, m => m.Contains("Subject: Solicitud de nuevo Sub Rubro"));
            // With mail delivery unavailable, the request reports false instead of failing the
            // call.
            api.WithoutSmtp(() => Assert.False(api.Get<bool>("Login?name=SendLocalityToAdmin&from=caido@x.example&message=x")));
        }

        [Fact]
        public void A4_Client_RegisterWithWelcomeMail_ReadUpdateSoftDelete()
        {
            var email = api.RegisterClient("Berta");
            // Registration sends exactly one welcome mail carrying a JPEG part; the header match
            // ignores case.
            Assert.Contains("Content-Type: image/jpeg", api.MailsTo(email).Single(), StringComparison.OrdinalIgnoreCase);

            // A newly registered client is active, has the Client role and gets a locality.
            var client = api.Get<ClientViewModel>("Client?Email=" + email);
            Assert.True(client.State);
            Assert.Equal("Client", client.Role.Name);
            Assert.NotNull(client.Locality);
            Assert.Equal(email, api.Get<ClientViewModel>("Client/" + client.Id).Email);
            Assert.Contains(api.Get<ClientViewModel[]>("Client"), x => x.Id == client.Id);

            client.Name = "Gomez, Berta Maria";
            // Update answers "true" for an existing client. For an unknown id such as 99999 it
            // answers "false" rather than an error status.
            Assert.Equal("true", Text(Put, "Client", client));
            Assert.Equal("Gomez, Berta Maria", api.Get<ClientViewModel>("Client/" + client.Id).Name);
            Assert.Equal("false", Text(Put, "Client", new ClientViewModel { Id = 99999, Email = "x@x.example" }));

            // another client reaches neither the list nor this client
            var other = api.ClientToken(api.RegisterClient("Otra"));
            Assert.Equal(HttpStatusCode.Unauthorized, api.Call(Get, "Client", null, other).StatusCode);
            Assert.Equal(HttpStatusCode.Unauthorized, api.Call(Get, "Client?Email=" + email, null, other).StatusCode);
            Assert.Equal(HttpStatusCode.Unauthorized, api.Call(Delete, "Client/" + client.Id, null, other).StatusCode);
            // The refused delete left the client active.
            Assert.True(api.Get<ClientViewModel>("Client/" + client.Id).State);

            // Delete is soft: the client leaves the list, yet a lookup by email still finds it
            // with State false.
            Assert.True(api.Call(Delete, "Client/" + client.Id, null, api.Token).IsSuccessStatusCode);
            Assert.DoesNotContain(api.Get<ClientViewModel[]>("Client"), x => x.Id == client.Id);
            Assert.False(api.Get<ClientViewModel>("Client?Email=" + email).State);
        }

        [Fact]
        public void A4_Client_DuplicateEmailRefused()
        {
            var email = api.RegisterClient("Carla");
            // The same email in upper case with a leading space must still count as taken, so the
            // add answers "false".
            var again = new ClientViewModel { Name = "Otra, Carla", Email = " " + email.ToUpper(), idLocality = 1, idRegisterPhoto = 1, Password = "x" };
            Assert.Equal("false", api.Call(Post, "Client", again).Content.ReadAsStringAsync().Result);
            // Exactly one listed client keeps that email after the refused add.
            Assert.Single(api.Get<ClientViewModel[]>("Client"), x => x.Email == email);
        }

        [Fact]
        public void A5_Professional_RegisterReadUpdateChangePasswordDelete()
        {
            // Registration resolves role, locality, subrubric and IVA category and returns them as
            // nested objects.
            var pro = api.RegisterProfessional("Dario", "Electricista", "Rio Cuarto", "instalaciones");
            Assert.True(pro.IsActive);
            Assert.Equal("Professional", pro.Role.Name);
            Assert.Equal("Rio Cuarto", pro.Locality.Name);
            Assert.Equal("Electricista", pro.SubRubric.Name);
            Assert.NotNull(pro.CategoryIVA.Name);
            Assert.Equal(pro.Email, api.Get<ProfessionalViewModel>("Professional/" + pro.Id).Email);
            Assert.Contains(api.Get<ProfessionalViewModel[]>("Professional"), x => x.Id == pro.Id);

            // estadoPago and Service can be changed. An update that carries back the stored
            // Passowrd leaves the password as it was.
            pro.estadoPago = 1;
            pro.Service = "tableros";
            Assert.Equal("true", Text(Put, "Professional", pro));
            var updated = api.Get<ProfessionalViewModel>("Professional/" + pro.Id);
            Assert.Equal(1, updated.estadoPago);
            Assert.Equal("tableros", updated.Service);
            Assert.Equal(pro.Passowrd, updated.Passowrd);

            // newPassword is sent already passed through ApiFixture.Encode, while the following
            // login uses the plain text. An unknown email answers "false".
            var change = new ChangePasswordViewModel { Email = pro.Email, newPassword = ApiFixture.Encode("nueva5678") };
            Assert.Equal("true", Text(Put, "Professional/ChangePassword", change));
            Assert.True(api.Json<LoginViewModel>(Get, "Login?email=" + pro.Email + "&Password=nueva5678").Login);
            Assert.Equal("false", Text(Put, "Professional/ChangePassword", new ChangePasswordViewModel { Email = "nadie@x.example", newPassword = "x" }));

            // A professional's delete is soft too: the record drops from the list but still reads
            // back, with IsActive false.
            Assert.Equal("true", Text(Delete, "Professional/" + pro.Id));
            Assert.DoesNotContain(api.Get<ProfessionalViewModel[]>("Professional"), x => x.Id == pro.Id);
            Assert.False(api.Get<ProfessionalViewModel>("Professional/" + pro.Id).IsActive);
        }

        [Fact]
        public void A5_Professional_FilterByRubricSubrubricAndDynamicFields()
        {
            // Eight hex characters of a new Guid make these names and services unique, so text
            // filters match only the two professionals made here.
            var tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            var plomero = api.RegisterProfessional("Ernesto " + tag, "Plomero", "Cordoba Capital", "griferia " + tag);
            var pintor = api.RegisterProfessional("Fabio " + tag, "Pintor", "Cordoba Capital", "fachadas " + tag);
            // Builds the filter query. An empty string leaves that criterion unused, and the third
            // dynamic pair is always blank. Ids are returned in response order.
            Func<string, string, string, string, string, string, int[]> filter = (cat, sub, c1, t1, c2, t2) =>
                api.Get<ProfessionalViewModel[]>("Professional?category=" + cat + "&subcategory=" + sub + "&dinamicCat=" + c1 + "&dinamicText=" + t1
                    + "&dinamicCat2=" + c2 + "&dinamicText2=" + t2 + "&dinamicCat3=&dinamicText3=").Select(x => x.Id).ToArray();

            var all = filter("", "", "", "", "", "");
            Assert.Contains(plomero.Id, all);
            Assert.Contains(pintor.Id, all);
            // Array equality is order-sensitive, so results are expected in registration order:
            // the plumber before the painter.
            Assert.Equal(new[] { plomero.Id, pintor.Id }, filter("", "", "Service", tag, "", ""));
            // The category filter works on the rubric. The expected results place Plomero under
            // Construccion and not under Hogar, which the empty result below also asserts.
            Assert.Equal(new[] { plomero.Id }, filter("Construccion", "", "Service", tag, "", ""));
            Assert.Equal(new[] { pintor.Id }, filter("", "Pintor", "Name", tag, "", ""));
            // Two dynamic pairs combine as AND: the name must contain "Fabio" and the service the
            // tag.
            Assert.Equal(new[] { pintor.Id }, filter("", "", "Name", "Fabio", "Service", tag));
            Assert.Empty(filter("Hogar", "Plomero", "Service", tag, "", ""));

            // After the soft delete, the professional no longer appears in filter results.
            Text(Delete, "Professional/" + pintor.Id);
            Assert.DoesNotContain(pintor.Id, filter("", "", "Service", tag, "", ""));
        }

        [Fact]
        public void A6_RegisterImages_AddReadUpdate()
        {
            // Both image resources follow one contract, so the same steps run for each; the
            // resource name is the assertion message.
            foreach (var resource in new[] { "RegisterImage", "RegisterClientImage" })
            {
                // Posted with no token; the response body carries the stored record, from which
                // the new Id is read.
                var added = api.Call(Post, resource, new RegisterImageViewModel { PhotoProfile = new byte[] { 5 }, PhotoDNI = new byte[] { 6 } });
                var id = Newtonsoft.Json.JsonConvert.DeserializeObject<RegisterImageViewModel>(added.Content.ReadAsStringAsync().Result).Id;
                Assert.True(id > 0, resource);
                Assert.Equal(new byte[] { 5 }, api.Get<RegisterImageViewModel>(resource + "/" + id).PhotoProfile);
                // Update takes the id in the URL; the read-back must return the new bytes.
                Assert.Equal("true", Text(Put, resource + "/" + id, new RegisterImageViewModel { Id = id, PhotoProfile = new byte[] { 7 }, PhotoDNI = new byte[] { 8 } }));
                Assert.Equal(new byte[] { 7 }, api.Get<RegisterImageViewModel>(resource + "/" + id).PhotoProfile);
                Assert.True(api.Call(Delete, resource + "/" + id, null, api.Token).IsSuccessStatusCode);
            }
        }

        [Fact]
        public void A7_Contact_AddMailsProfessional_ListCountUpdateDelete_SecondRequestRefused()
        {
            // RegisterClient yields only the email, so the client's id is looked up by it.
            var clientId = api.Get<ClientViewModel>("Client?Email=" + api.RegisterClient("Gabriela")).Id;
            var pro = api.RegisterProfessional("Hugo", "Cerrajero", "Villa Maria", "llaves");
            var contact = new ContactViewModel { FromIdClient = clientId, ToIdProfessional = pro.Id, EstadoContacto = 1, NombreCliente = "Gabriela", EmailProfessional = pro.Email };
            // The first contact answers "true" and mails the professional. The identical second
            // post answers "false".
            Assert.Equal("true", api.Call(Post, "Contact", contact).Content.ReadAsStringAsync().Result);
            Assert.Contains("Gabriela", api.MailsTo(pro.Email).Single());
            Assert.Equal("false", api.Call(Post, "Contact", contact).Content.ReadAsStringAsync().Result);

            // The empty FromidProfessional leaves only the client filter. Single shows that one
            // contact was stored despite the two posts.
            var sent = api.Get<ContactViewModel[]>("Contact?FromidCliente=" + clientId + "&FromidProfessional=").Single();
            Assert.Equal(pro.Email, sent.professional.Email);
            Assert.Contains(api.Get<ContactViewModel[]>("Contact"), x => x.Id == sent.Id);
            // The count for the professional follows EstadoContacto: 1 while the contact is in
            // state 1, and 0 once it is set to 2.
            Assert.Equal(1, api.Get<int>("Contact?IdProfessional=" + pro.Id));

            sent.EstadoContacto = 2;
            Assert.True(api.Call(Put, "Contact", sent, api.Token).IsSuccessStatusCode);
            // Updating an unknown id gives a non-success status.
            Assert.False(api.Call(Put, "Contact", new ContactViewModel { Id = 999999, EstadoContacto = 2 }, api.Token).IsSuccessStatusCode);
            Assert.Equal(0, api.Get<int>("Contact?IdProfessional=" + pro.Id));
            Assert.Equal("true", Text(Delete, "Contact/" + sent.Id));
            Assert.DoesNotContain(api.Get<ContactViewModel[]>("Contact"), x => x.Id == sent.Id);
        }

        [Fact]
        public void A8_Comment_AddReadDelete()
        {
            // Counts are taken before and after because other tests share the table. Last relies
            // on the list ending with the newest comment.
            var before = api.Get<CommentViewModel[]>("Comment").Length;
            // An empty CommentViewModel is accepted.
            Assert.Equal("true", Text(Post, "Comment", new CommentViewModel()));
            var comment = api.Get<CommentViewModel[]>("Comment").Last();
            Assert.Equal(before + 1, api.Get<CommentViewModel[]>("Comment").Length);
            Assert.Equal(comment.Id, api.Get<CommentViewModel>("Comment/" + comment.Id).Id);
            Assert.True(api.Call(Put, "Comment/" + comment.Id, comment, api.Token).IsSuccessStatusCode);
            Assert.Equal("true", Text(Delete, "Comment/" + comment.Id));
            Assert.Equal(before, api.Get<CommentViewModel[]>("Comment").Length);
        }

        [Fact]
        public void A9_A13_Payments_RecordThePlanAndListByProfessional()
        {
            // Exactly three subscription plans are expected to be seeded; the middle one is paid
            // for.
            var plans = api.Get<SuscriptionViewModel[]>("Suscription");
            Assert.Equal(3, plans.Length);
            var pro = api.RegisterProfessional("Ines", "Pintor", "Villa Maria", "interiores");
            Assert.Equal("true", Text(Post, "Payments", new PaymentViewModel { idProfessional = pro.Id, idSuscription = plans[1].Id, Price = plans[1].Price }));
            var paid = api.Get<PaymentViewModel[]>("Payments/" + pro.Id).Single();
            // The payment date is set by the server, and only the day part is compared against
            // today.
            Assert.Equal(DateTime.Now.Date, paid.Date.Date);
            // The payment returns its subscription nested, with the plan's Period.
            Assert.Equal(plans[1].Period, paid.Subscription.Period);
            Assert.Contains(api.Get<PaymentViewModel[]>("Payments"), x => x.Id == paid.Id);
        }

        [Fact]
        public void A10_Publishes_AddListFilterUpdateDelete()
        {
            var pro = api.RegisterProfessional("Juan", "Jardinero", "Villa Maria", "podas");
            // Publishes reference locality and subrubric by id, so both are looked up by name
            // first.
            var locality = api.LocalityId("Villa Maria");
            var subRubric = api.SubRubricId("Jardinero");
            var publish = new PublishViewModel { Title = "Podas", Descripcion = "de arboles", idProfessional = pro.Id, idLocality = locality, idSubRubric = subRubric };
            Assert.Equal("true", Text(Post, "Publishes", publish));
            Assert.Equal("true", Text(Post, "Publishes", new PublishViewModel { Title = "Otra", idProfessional = pro.Id, idLocality = api.LocalityId("Rio Cuarto"), idSubRubric = subRubric }));

            // 0 leaves the locality and subrubric filters unused, so both publishes of this
            // professional come back.
            var mine = api.Get<PublishViewModel[]>("Publishes?idProfessional=" + pro.Id + "&idLocality=0&idSubRubric=0");
            Assert.Equal(2, mine.Length);
            var first = mine.Single(x => x.Title == "Podas");
            Assert.Equal(DateTime.Now.Date, first.DateCreate.Date);
            Assert.Equal(pro.Name, first.Professional.Name);
            Assert.Equal("Villa Maria", first.Locality.Name);
            Assert.Equal("Jardinero", first.SubRubric.Name);
            // Adding the Villa Maria locality and the subrubric narrows the two publishes to one.
            Assert.Single(api.Get<PublishViewModel[]>("Publishes?idProfessional=" + pro.Id + "&idLocality=" + locality + "&idSubRubric=" + subRubric));
            Assert.Contains(api.Get<PublishViewModel[]>("Publishes?idLocality=" + locality + "&idSubRubric=0"), x => x.Id == first.Id);
            Assert.Contains(api.Get<PublishViewModel[]>("Publishes"), x => x.Id == first.Id);

            first.Title = "Podas y cortes";
            Assert.True(api.Call(Put, "Publishes", first, api.Token).IsSuccessStatusCode);
            Assert.Equal("Podas y cortes", api.Get<PublishViewModel>("Publishes/" + first.Id).Title);
            // Deleting needs a token: 401 without one, success with one, and one publish left
            // afterwards.
            Assert.Equal(HttpStatusCode.Unauthorized, api.Call(Delete, "Publishes/" + first.Id).StatusCode);
            Assert.True(api.Call(Delete, "Publishes/" + first.Id, null, api.Token).IsSuccessStatusCode);
            Assert.Single(api.Get<PublishViewModel[]>("Publishes?idProfessional=" + pro.Id + "&idLocality=0&idSubRubric=0"));
        }

        [Fact]
        public void A11_A12_RubricsAndSubrubrics_CrudWithTheirRules()
        {
            // A random suffix keeps the rubric name unique across runs.
            var name = "Rubro " + Guid.NewGuid().ToString("N").Substring(0, 6);
            // Adding a rubric needs a token.
            Assert.Equal(HttpStatusCode.Unauthorized, api.Call(Post, "Rubric", new RubricViewModel { Name = name }).StatusCode);
            Assert.True(api.Call(Post, "Rubric", new RubricViewModel { Name = name }, api.Token).IsSuccessStatusCode);
            // The same name in upper case with a trailing space counts as a duplicate and is
            // refused.
            Assert.False(api.Call(Post, "Rubric", new RubricViewModel { Name = name.ToUpper() + " " }, api.Token).IsSuccessStatusCode);
            // The lookup matches with the same upper-case and trim comparison.
            var rubric = api.Get<RubricViewModel[]>("Rubric").Single(x => x.Name.ToUpper().Trim() == name.ToUpper());
            Assert.Equal(name, api.Get<RubricViewModel>("Rubric/" + rubric.Id).Name);

            Assert.True(api.Call(Post, "SubRubric", new SubRubricViewModel { Name = "Sub " + name, IdRubric = rubric.Id }, api.Token).IsSuccessStatusCode);
            Assert.False(api.Call(Post, "SubRubric", new SubRubricViewModel { Name = "Sub " + name, IdRubric = rubric.Id }, api.Token).IsSuccessStatusCode);
            // The subrubrics of one rubric are listed through Rubric=Rubrics with the rubric id.
            var sub = api.Get<SubRubricViewModel[]>("SubRubric?Rubric=Rubrics&id=" + rubric.Id).Single();
            Assert.Equal("Sub " + name, api.Get<SubRubricViewModel>("SubRubric/" + sub.Id).Name);
            // A rubric that still has a subrubric cannot be deleted and answers "false".
            Assert.Equal("false", Text(Delete, "Rubric/" + rubric.Id));

            // The subrubric is moved to the seeded "Hogar" rubric, which empties the new rubric.
            var other = api.Get<RubricViewModel[]>("Rubric").First(x => x.Name == "Hogar");
            sub.IdRubric = other.Id;
            Assert.True(api.Call(Put, "SubRubric", sub, api.Token).IsSuccessStatusCode);
            Assert.Contains(api.Get<SubRubricViewModel[]>("SubRubric?Rubric=Rubrics&id=" + other.Id), x => x.Id == sub.Id);
            Assert.Equal(HttpStatusCode.Unauthorized, api.Call(Delete, "SubRubric/" + sub.Id).StatusCode);
            Assert.True(api.Call(Delete, "SubRubric/" + sub.Id, null, api.Token).IsSuccessStatusCode);
            Assert.DoesNotContain(api.Get<SubRubricViewModel[]>("SubRubric"), x => x.Id == sub.Id);
            // Deleting a subrubric that is already deleted reports failure.
            Assert.False(api.Call(Delete, "SubRubric/" + sub.Id, null, api.Token).IsSuccessStatusCode);

            rubric.Name = name + " bis";
            Assert.True(api.Call(Put, "Rubric", rubric, api.Token).IsSuccessStatusCode);
            Assert.Equal(name + " bis", api.Get<RubricViewModel>("Rubric/" + rubric.Id).Name);
            // Once it has no subrubrics, the rubric deletes.
            Assert.Equal("true", Text(Delete, "Rubric/" + rubric.Id));
            Assert.DoesNotContain(api.Get<RubricViewModel[]>("Rubric"), x => x.Id == rubric.Id);

            // the logic's list Add stores each rubric
            var added = new Logic.RubricLogic().Add(new[] { new RubricViewModel { Name = name + " lote" } }).Single();
            // The entity added by calling the logic directly is read back through the API by its
            // returned Id.
            Assert.Equal(name + " lote", api.Get<RubricViewModel>("Rubric/" + added.Id).Name);
        }

        [Fact]
        public void A14_ProvincesLocalitiesAndIvaCategories_Anonymous()
        {
            // These resources answer without any token.
            var provinces = api.Call(Get, "Province").Content.ReadAsAsync<ProvinceViewModel[]>().Result;
            var cordoba = provinces.Single(x => x.Name == "Cordoba");
            var localities = api.Call(Get, "Locality?Province=Province&id=" + cordoba.Id).Content.ReadAsAsync<LocalityViewModel[]>().Result;
            // Ordering before comparing makes the check independent of response order; exactly
            // these three localities are expected.
            Assert.Equal(new[] { "Cordoba Capital", "Rio Cuarto", "Villa Maria" }, localities.Select(x => x.Name).OrderBy(x => x));
            // A single locality is fetched by the id query and carries its province id.
            var one = api.Call(Get, "Locality?id=" + localities[0].Id).Content.ReadAsAsync<LocalityViewModel>().Result;
            Assert.Equal(localities[0].Name, one.Name);
            Assert.Equal(cordoba.Id, one.IdProvince);

            var categories = api.Call(Get, "CategoryIVA").Content.ReadAsAsync<CategoryIVAViewModel[]>().Result;
            Assert.Contains(categories, x => x.Name == "Monotributista");
            // A single IVA category is fetched by id and must match the listed one.
            Assert.Equal(categories[1].Name, api.Call(Get, "CategoryIVA?id=" + categories[1].Id).Content.ReadAsAsync<CategoryIVAViewModel>().Result.Name);
        }
    }
}
