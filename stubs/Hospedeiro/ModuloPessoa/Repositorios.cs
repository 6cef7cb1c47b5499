// Stand-in for the host's repositories of the Pessoa module, kept in the in-memory store.
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoPessoa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;

namespace Hospedeiro.ModuloPessoa
{
    public sealed class RepositorioPessoaMemoria : RepositorioMemoria<Pessoa, IdentidadePessoa>, RepositorioPessoa
    {
        public RepositorioPessoaMemoria(ArmazemMemoria armazem) : base(armazem) { }
    }
}
