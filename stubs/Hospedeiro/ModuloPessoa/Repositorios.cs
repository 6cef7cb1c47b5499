// Stand-in for the host's repositories of ModuloPessoa: people and roles kept in the in-memory store.
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoCargo;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoPessoa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;

namespace Hospedeiro
{
    public sealed class RepositorioPessoaMemoria : RepositorioMemoria<Pessoa, IdentidadePessoa>, RepositorioPessoa
    {
        public RepositorioPessoaMemoria(ArmazemMemoria armazem) : base(armazem) { }

        /// <summary>Whether any stored person signs in with this login, compared as stored.</summary>
        public Task<bool> LoginExiste(LoginUsuario login, CancellationToken cancellationToken)
        {
            return Task.FromResult(Todos().Any(pessoa => Equals(pessoa.Credencial?.Login, login)));
        }
    }

    public sealed class RepositorioCargoMemoria : RepositorioMemoria<Cargo, IdentidadeCargo>, RepositorioCargo
    {
        public RepositorioCargoMemoria(ArmazemMemoria armazem) : base(armazem) { }
    }
}
