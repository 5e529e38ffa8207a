using System;

namespace Entities
{
    /// <summary>
    /// Interface para implementar auditoria basica.
    /// </summary>
    public interface IAuditInfo
    {
        DateTime FechaAlta { get; set; }

        /// <summary>
        /// Nullable because a record that is still active has no removal date.
        /// </summary>
        DateTime? FechaBaja { get; set; }

        DateTime? LastChange { get; set; }
    }
}
