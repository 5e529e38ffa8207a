/*
 * Logs a user in against a remote servlet and builds the applications and profiles the user holds
 * in a given system. GetUser first loads the servlet address and service credentials for a project
 * from appSettings. It then sends an authenticateUser request, followed by a getUserRoles request
 * whose result lines each become an application plus a profile resolved by its own getRole
 * request. Every request is an Execute serialized to XML, sent through ServletHelper, with the
 * reply parsed into an XDocument. The loaded settings live in instance fields read by later calls,
 * so InitFields must run first.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Altavia.Utility.Fwk.Common.Security.UserRoleHelper.Entities;
using Altavia.Utility.Fwk.Common.Security.UserRoleHelper.Entities.ServiceAgent;

namespace Altavia.Utility.Fwk.Common.Security.UserRoleHelper
{
	public class Login
	{
		#region Varibles

		/// <summary>
		/// Suffixes of the appSettings keys; InitFields prefixes them with the project name and a
		/// dot.
		/// </summary>
		private string KEY_AUTHUSER = "AuthUserServlet";
		private string KEY_AUTHPASS = "AuthPassServlet";
		private string KEY_URLSERVLET = "UrlServlet";

		private string PARAMETER_TVALUE = "tvalue";

		private string CLASS_NAME = "UserController";

		/// <summary>
		/// Servlet method names placed in Execute.MethodName, all under the UserController class
		/// name.
		/// </summary>
		private string METHOD_NAME_AUTHENTICATE = "authenticateUser";
		private string METHOD_NAME_ROLE = "getRole";
		private string METHOD_NAME_USER_ROLE = "getUserRoles";

		/// <summary>
		/// Sent as the second getUserRoles parameter, between the user name and the system name.
		/// </summary>
		private string COMODIN_APLICACION = "*";

		/// <summary>
		/// Element names expected in the servlet's XML replies.
		/// </summary>
		private string TAG_NAME_LIST = "list";
		private string TAG_NAME_STRING = "string";
		private string TAG_NAME_MAP = "map";
		private string TAG_NAME_ENTRY = "entry";
		private string TAG_NAME_BOOLEAN = "boolean";
		private string TAG_NAME_EXCEPTION = "exception";

		/// <summary>
		/// SPACE and UNDERSCORE normalize application names; DOT joins the project name to a
		/// settings key.
		/// </summary>
		private const char SPACE = ' ';
		private const char UNDERSCORE = '_';
		private const char DOT = '.';

		/// <summary>
		/// Set by InitFields on every GetUser call. GetExecute reads authUser and authPass, and
		/// GetValidateXml reads urlServlet.
		/// </summary>
		private string authUser;
		private string authPass;
		private string urlServlet;

		#endregion

		#region  Métodos Públicos

		/// <summary>
		/// Obtiene una entidad usuario el cual contiene los datos del usuario que se desea validar
		/// </summary>
		/// <param name="sistema">Nombre del sistema a validar</param>
		/// <param name="usuario">Datos de validación</param>
		/// <param name="proyecto">Nombre del proyecto</param>
		/// <returns>Entidad usuario</returns>
		public User GetUser(string sistema, User usuario, string proyecto)
		{
			// Must come first, because every request below depends on the fields it loads.
			InitFields(proyecto);

			// A false reply rejects the login. Transport errors or unexpected replies surface as
			// exceptions from the calls inside.
			if (!Autenticar(usuario))
			{
				throw new Exception("Algunos de los datos ingresados es incorrecto.");
			}

			usuario.Sistema = GetSistema(usuario, sistema);

			// A user who authenticates but holds no application in the system is rejected as well.
			if (usuario.Sistema.Applications.Count == 0)
			{
				throw new Exception("No posee permisos para el ingreso a nuestro sistema.");
			}

			// Replaces the password with an empty read-only SecureString before the user is
			// returned.
			usuario.Pass = Encrip.ToSecureString(string.Empty);

			return usuario;
		}

		#endregion

		#region Metodos Privados

		/// <summary>
		/// Realiza una llamada al servlet que da la lista de sistemas que el usuario tiene permisos
		/// </summary>
		/// <param name="usuario">Usuario</param>
		/// <param name="sistema">Sistema</param>
		/// <returns>Entidad sistema</returns>
		private Sistema GetSistema(User usuario, string sistema)
		{
			// Starts with an empty application list, so a reply with no string elements leaves
			// Count at 0, which GetUser rejects.
			Sistema sistemaDatos = new Sistema { Name = sistema, Applications = new List<Application>() };
			Entities.ServiceAgent.Execute exec = GetExecute(METHOD_NAME_USER_ROLE, new List<string> { usuario.UserName, COMODIN_APLICACION, sistema.ToString() });

			string aplicacion = "";
			string perfil = "";

			XDocument datos = GetValidateXml(exec);
			ValidarDatos(datos);

			// Each string element is one role line. The part after the first comma is split on '='
			// and its second piece is the application name. For example, "a=R1,b=App One" gives
			// "b=App One" and then "App One". A line without those separators throws
			// IndexOutOfRangeException.
			foreach (var element in datos.Element(TAG_NAME_LIST).Elements(TAG_NAME_STRING))
			{
				string parteDeAplicacion = element.Value.Split(',')[1];
				aplicacion = parteDeAplicacion.Split('=')[1];
				// The whole line, not just the application part, is what getRole receives to
				// resolve the profile.
				perfil = element.Value;

				AddAplication(aplicacion, sistemaDatos, perfil);
			}

			return sistemaDatos;
		}

		/// <summary>
		/// Reads the exception element if the reply has one. Anything thrown while doing so,
		/// including when the element is absent, is caught here, so the method returns normally for
		/// every reply.
		/// </summary>
		private void ValidarDatos(XDocument datos)
		{
			try
			{
				string exception = datos.Element(TAG_NAME_EXCEPTION).ToString();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Obtiene la entidad requerida Execute
		/// </summary>
		/// <param name="methodName">Nombre del método del servlet a llamar</param>
		/// <param name="parameters">Los datos de entrada con los que se va realizar la búsqueda</param>
		/// <returns>Entiad Execute</returns>
		private Entities.ServiceAgent.Execute GetExecute(string methodName, List<string> parameters)
		{
			return new Entities.ServiceAgent.Execute
			{
				AuthUser = authUser,
				AuthPass = authPass,
				ClassName = CLASS_NAME,
				MethodName = methodName,
				Parameters = parameters
			};
		}

		/// <summary>
		/// Agrega los perfiles y aplicaciones 
		/// </summary>
		/// <param name="aplicacion">Aplicación</param>
		/// <param name="sistema">Sistema</param>
		/// <param name="perfil">Perfil</param>
		private void AddAplication(string aplicacion, Sistema sistema, string perfil)
		{
			// Creates the application only when no entry with the same normalized name exists.
			// Repeated lines for one application therefore share a single Application and only add
			// profiles.
			if (sistema.Applications.Count == 0 || GetAplication(aplicacion, sistema) == null)
			{
				AddAplication(aplicacion, sistema);
			}

			AddProfile(aplicacion, sistema, perfil);
		}

		/// <summary>
		/// Agrega el perfil al sistema de acuerdo a la aplicación seleccionada
		/// </summary>
		/// <param name="aplicacion">Aplicación</param>
		/// <param name="sistema">Sistema</param>
		/// <param name="perfil">Perfil</param>
		private void AddProfile(string aplicacion, Sistema sistema, string perfil)
		{
			// Lookup always succeeds here, because AddAplication has just ensured an entry under
			// the same normalized name. Each call adds a profile, even one already present.
			Application aplication = GetAplication(aplicacion, sistema);
			aplication.Profiles.Add(GetProfileByCn(perfil));
		}

		/// <summary>
		/// Obtiene la entidad perfil de acuerdo al perfil seleccionada
		/// </summary>
		/// <param name="perfil">Perfil seleccionado</param>
		/// <returns>Entidad perfil</returns>
		private Profile GetProfileByCn(string perfil)
		{
			// One getRole request per role line, with "tvalue" as the second parameter. A user
			// with N role lines causes N extra servlet calls.
			Entities.ServiceAgent.Execute exec = GetExecute(METHOD_NAME_ROLE, new List<string> { perfil, PARAMETER_TVALUE });

			XDocument datos = GetValidateXml(exec);
			ValidarDatos(datos);

			// Takes the first string under map/entry/list and uppercases it, so ExistRole compares
			// uppercase names. A missing element anywhere on that path throws
			// NullReferenceException.
			return new Profile
			{
				Nombre = datos.Element(TAG_NAME_MAP).Element(TAG_NAME_ENTRY).Element(TAG_NAME_LIST).Element(TAG_NAME_STRING).Value.ToUpper()
			};
		}

		/// <summary>
		/// Obtiene un XDocument de acuerdo a la respuesta de la invocación al servlet.
		/// </summary>
		/// <param name="exec">Objeto de entrada con los datos de invocación</param>
		/// <returns>Respuesta del servlet</returns>
		private XDocument GetValidateXml(Entities.ServiceAgent.Execute exec)
		{
			// Serializes the request, sends it to the configured URL and reads the reply text.
			StringReader sr = new StringReader(ServletHelper.SendRequest(urlServlet, Serializer<Entities.ServiceAgent.Execute>.Serialize(exec)));
			// DTD processing is prohibited and no resolver is set, so a reply with a DOCTYPE
			// throws XmlException instead of loading.
			XmlReaderSettings xmlReaderSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
			XmlReader xmlReader = XmlReader.Create(sr, xmlReaderSettings);
			return XDocument.Load(xmlReader);
		}

		/// <summary>
		/// Obtiene la entidad Aplicación de acuerdo al nombre seleccionado
		/// </summary>
		/// <param name="aplicacion">Nombre de Aplicación</param>
		/// <param name="sistema">Sistema</param>
		/// <returns>Entidad Aplicación</returns>
		private Application GetAplication(string aplicacion, Sistema sistema)
		{
			// Normalizes the requested name the same way AddAplication does before comparing. For
			// example, "App One" matches a stored "APP_ONE". Returns null when none matches.
			return sistema.Applications.Where(app => app.Name.ToString() == aplicacion.Replace(SPACE, UNDERSCORE).ToUpper()).FirstOrDefault();
		}

		/// <summary>
		/// Agrega una aplicación a la entidad sistema
		/// </summary>
		/// <param name="aplicacion">Nombre de la aplicación</param>
		/// <param name="sistema">Entidad Sistema</param>
		private void AddAplication(string aplicacion, Sistema sistema)
		{
			// Stored names are uppercased with spaces turned into underscores, for example "App
			// One" becomes "APP_ONE", and each entry starts with an empty profile list.
			sistema.Applications.Add(new Application { Name = aplicacion.Replace(SPACE, UNDERSCORE).ToUpper(), Profiles = new List<Profile>() });
		}

		/// <summary>
		/// Metodo atentica un usuario dependiendo el sistema
		/// </summary>
		/// <param name="usuario">Usuario</param>
		/// <returns>Retorna con un bool si el usuario y contraseña es correcto</returns>
		private bool Autenticar(User usuario)
		{
			// Sends the user name and the password as plain text as the two parameters.
			Entities.ServiceAgent.Execute exec = GetExecute(METHOD_NAME_AUTHENTICATE, new List<string> { usuario.UserName, Encrip.ToInsecureString(usuario.Pass) });

			XDocument datos = GetValidateXml(exec);
			ValidarDatos(datos);

			// Expects a boolean root element holding true or false. Convert.ToBoolean throws
			// FormatException on any other text, and a missing element throws
			// NullReferenceException.
			return Convert.ToBoolean(datos.Element(TAG_NAME_BOOLEAN).Value);
		}

		/// <summary>
		/// Método que obtiene los datos desde el configSettings de acuerdo al proyecto.
		/// </summary>
		/// <param name="proyecto">Nombre del proyecto</param>
		private void InitFields(string proyecto)
		{
			// Keys are the project name, a dot and the suffix, for example "P.AuthUserServlet". A
			// missing key makes the indexer return null, and ToString then throws.
			authUser = ConfigurationManager.AppSettings[proyecto + DOT + KEY_AUTHUSER].ToString();
			// The configured service password is stored encrypted and decrypted with Encrip. If
			// decryption fails, DecryptKeyConfig returns an empty value, so authPass becomes an
			// empty string rather than an error.
			authPass = Encrip.ToInsecureString(Encrip.DecryptKeyConfig(ConfigurationManager.AppSettings[proyecto + DOT + KEY_AUTHPASS].ToString()));
			urlServlet = ConfigurationManager.AppSettings[proyecto + DOT + KEY_URLSERVLET].ToString();
		}

		#endregion
	}
}
