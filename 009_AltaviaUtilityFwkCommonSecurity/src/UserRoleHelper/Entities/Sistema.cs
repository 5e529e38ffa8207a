/*
 * Holds a system name and the applications a user may use in it.
 */
using System;
using System.Collections.Generic;

namespace Altavia.Utility.Fwk.Common.Security.UserRoleHelper.Entities
{
	public class Sistema
	{
		#region Propiedades
		public String Name { get; set; }
		public IList<Application> Applications { get; set; }
		#endregion
	}
}
