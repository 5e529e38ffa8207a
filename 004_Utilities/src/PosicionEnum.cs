/*
 * Positions in a hierarchy, numbered from 1, so 0 names no member.
 */
using System.Security.Cryptography;

using log4net;

namespace Utilities
{
    public enum PosicionEnum
    {
        Director = 1,
        Gerente1 = 2,
        Gerente2 = 3,
        Responsable = 4,
        Supervisor = 5,
        Asesor = 6,
    }
}
