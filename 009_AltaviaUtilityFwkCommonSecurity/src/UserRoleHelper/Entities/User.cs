/*
 * Carries a user's login data and, after Login.GetUser, the Sistema whose applications and
 * profiles the two checks below search.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;

namespace Altavia.Utility.Fwk.Common.Security.UserRoleHelper.Entities
{
	public class User
	{
		#region Propiedades
		public string UserName { get; set; }
		public SecureString Pass { get; set; }
		public Sistema Sistema { get; set; }
		#endregion

		#region Metodos
		/// <summary>
		/// Valida si el usuario tiene permisos en alguna de las aplicaciones
		/// </summary>
		/// <param name="applications">Aplicaciones a validar</param>
		/// <returns>confirmación si tiene permisos</returns>
		public bool ExistApplication(IList<string> applications)
		{
			// Stored application names are uppercased with spaces replaced by underscores, but the
			// requested names are only uppercased. A requested name containing spaces must
			// therefore be given with underscores to match. Sistema must be set first.
			return (from aplicacion in this.Sistema.Applications
					join app in applications on aplicacion.Name equals app.ToUpper()
					select aplicacion).Any();
		}

		/// <summary>
		/// Valida si el usuario tiene permisos en algún perfil
		/// </summary>
		/// <param name="perfil">Perfil a validar</param>
		/// <returns>confirmación si tiene permisos</returns>
		public bool ExistRole(string perfil)
		{
			// Searches every profile of every application for the uppercased name, so a match in
			// any application counts.
			return (from aplicacion in this.Sistema.Applications
					from p in aplicacion.Profiles
					where p.Nombre == perfil.ToUpper()
					select p).Count() > 0;
		}
		#endregion
	}
}
