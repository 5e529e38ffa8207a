/*
 * Holds one profile name; Login stores it in upper case.
 */
using System;
namespace Altavia.Utility.Fwk.Common.Security.UserRoleHelper.Entities
{
	public class Profile
	{
		#region Propiedades
		public String Nombre { get; set; }
		#endregion
	}
}
