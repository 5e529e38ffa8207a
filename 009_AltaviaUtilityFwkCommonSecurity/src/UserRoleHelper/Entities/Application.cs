/*
 * Holds one application name together with the profiles a user has in it.
 */
using System;
using System.Collections.Generic;

namespace Altavia.Utility.Fwk.Common.Security.UserRoleHelper.Entities
{
	public class Application
	{
		#region Propiedades

		public String Name { get; set; }
		public IList<Profile> Profiles { get; set; }

		#endregion
	}
}
