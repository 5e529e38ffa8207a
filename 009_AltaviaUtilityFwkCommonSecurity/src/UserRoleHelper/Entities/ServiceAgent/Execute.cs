/*
 * Request sent to the servlet, serialized to XML. The service credentials go in authUser and
 * authPass attributes on an execute root. The className and methodName elements follow, then a
 * parameters list of parameter strings. The Order values fix that element order.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Altavia.Utility.Fwk.Common.Security.UserRoleHelper.Entities.ServiceAgent
{
	[Serializable]
	[XmlRoot("execute")]
	public class Execute
	{
		#region Propiedades
		[XmlAttribute("authUser")]
		public string AuthUser { get; set; }

		[XmlAttribute("authPass")]
		public string AuthPass { get; set; }

		[XmlElement("className", Order = 0)]
		public string ClassName { get; set; }

		[XmlElement("methodName", Order = 1)]
		public string MethodName { get; set; }

		[XmlArray("parameters", Order = 2)]
		[XmlArrayItem("parameter", typeof(string))]
		public List<string> Parameters { get; set; }
		#endregion
	}
}
