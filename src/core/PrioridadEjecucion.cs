/*
 * Execution priority levels numbered from 1, so default(PrioridadEjecucion), which is 0, matches
 * no member.
 */
namespace Correctoras.src.core
{
    public enum PrioridadEjecucion { Normal = 1, Alta = 2 }
}
