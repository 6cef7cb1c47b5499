// Stand-in for the host's repositories of ModuloPessoa: one in-memory repository per repository interface.
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoPessoa;

namespace Hospedeiro
{
    public sealed class RepositorioPessoaMemoria : RepositorioMemoria<Pessoa, IdentidadePessoa>, RepositorioPessoa
    {
        public RepositorioPessoaMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }
    }
}
