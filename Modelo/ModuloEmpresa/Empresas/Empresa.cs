using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoEmpresa
{
    public sealed class Empresa
    {
        public Empresa(IdentidadeEmpresa identidade, NomeEntidade nome)
        {
            Identidade = identidade;
            Nome = nome;
        }

        public IdentidadeEmpresa Identidade { get; }

        public NomeEntidade Nome { get; }
    }
}
