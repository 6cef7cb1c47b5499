using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoTipoAtividade
{
    /// <summary>
    /// An activity type.
    /// </summary>
    public sealed class TipoAtividade
    {
        public TipoAtividade(IdentidadeTipoAtividade identidade, NomeEntidade nome)
        {
            Identidade = identidade;
            Nome = nome;
        }

        public IdentidadeTipoAtividade Identidade { get; }

        public NomeEntidade Nome { get; private set; }
    }
}
