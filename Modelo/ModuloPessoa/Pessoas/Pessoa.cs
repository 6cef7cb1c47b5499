using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoPessoa
{
    public sealed class Pessoa
    {
        public Pessoa(IdentidadePessoa identidade, NomeEntidade nome)
        {
            Identidade = identidade;
            Nome = nome;
        }

        public IdentidadePessoa Identidade { get; }

        public NomeEntidade Nome { get; }
    }
}
