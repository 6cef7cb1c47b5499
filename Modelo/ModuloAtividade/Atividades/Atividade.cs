using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoAtividade
{
    /// <summary>
    /// An activity of an activity type.
    /// </summary>
    public sealed class Atividade
    {
        public Atividade(IdentidadeAtividade identidade, IdentidadeTipoAtividade tipoAtividade, NomeEntidade nome)
        {
            Identidade = identidade;
            TipoAtividade = tipoAtividade;
            Nome = nome;
        }

        public IdentidadeAtividade Identidade { get; }

        /// <summary>The type of the activity.</summary>
        public IdentidadeTipoAtividade TipoAtividade { get; }

        public NomeEntidade Nome { get; private set; }
    }
}
