// Stand-in for the maker's application library: the results of a handler and the contract of a
// repository that creates its own structure.
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Dominio.Aplicacao
{
    public static class Resultado
    {
        public static IEnumerable<EventMessage> NenhumEvento => new EventMessage[0];

        public static IEnumerable<EventMessage> Evento(EventMessage evento)
        {
            return new[] { evento };
        }
    }
}

namespace Solribex.Dominio.Aplicacao.Versionamento
{
    public interface RepositorioInicializavel
    {
        Task CriarEstrutura(CancellationToken cancellationToken);
    }
}
