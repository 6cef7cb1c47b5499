using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoFrenteTrabalho
{
    public sealed class FrenteTrabalho
    {
        public FrenteTrabalho(IdentidadeFrenteTrabalho identidade, NomeEntidade nome)
        {
            Identidade = identidade;
            Nome = nome;
        }

        public IdentidadeFrenteTrabalho Identidade { get; }

        public NomeEntidade Nome { get; }
    }
}
