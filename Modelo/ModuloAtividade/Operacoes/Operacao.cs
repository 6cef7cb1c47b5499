using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoOperacao
{
    /// <summary>
    /// An operation of an activity.
    /// </summary>
    public sealed class Operacao
    {
        public Operacao(IdentidadeOperacao identidade, NomeEntidade nome)
        {
            Identidade = identidade;
            Nome = nome;
        }

        public IdentidadeOperacao Identidade { get; }

        public NomeEntidade Nome { get; private set; }
    }
}
