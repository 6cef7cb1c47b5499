/*
 * Lets one or two commands be handed to Sincronizador.Inicializar directly by wrapping them in a
 * sequence that keeps the order given.
 */
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Collections;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso
{
    /// <summary>
    /// Hidden from editor completion lists, though still callable as extension methods.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal static class SincronizadorExtensions
    {
        public static Task<SessaoSincronizacao> Inicializar(this Sincronizador sincronizador, Command command, CancellationToken cancellationToken)
        {
            return sincronizador.Inicializar(EnumerableFactory.Create(command), cancellationToken);
        }

        public static Task<SessaoSincronizacao> Inicializar(this Sincronizador sincronizador, Command command1, Command command2, CancellationToken cancellationToken)
        {
            return sincronizador.Inicializar(EnumerableFactory.Create(command1, command2), cancellationToken);
        }
    }
}
