using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoOperacao
{
    /// <summary>
    /// An operation of an activity.
    /// </summary>
    public sealed class Operacao
    {
        public Operacao(IdentidadeOperacao identidade, IdentidadeAtividade atividade, NomeEntidade nome)
        {
            Identidade = identidade;
            Atividade = atividade;
            Nome = nome;
        }

        public IdentidadeOperacao Identidade { get; }

        /// <summary>The activity the operation belongs to.</summary>
        public IdentidadeAtividade Atividade { get; }

        public NomeEntidade Nome { get; private set; }
    }
}
