/*
 * Groups the application's user-type and status enumerations. Every member is numbered from 1, so
 * the default value 0 matches no named member.
 */
namespace Utilities
{
    public class Enums
    {
        public enum TipoUsuario
        {
            Administrator = 1,
            Professional = 2,
            Client = 3
        }

        public enum EstadoContacto
        {
            Enviado = 1,
            Aceptado = 2,
            Rechazado = 3,
        }

        public enum EstadoPagoProfesional
        {
            OK = 1,
            PorVencer = 2,
            Vencido = 3,
            NoPago = 4,
            Cliente = 5
        }

    }
}
