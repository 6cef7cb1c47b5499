/*
 * FrotaAtividade is only its composite Identidade; with no other state, nothing about it changes
 * after construction.
 */
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoFrotaAtividade
{
    public sealed class FrotaAtividade
    {
        public FrotaAtividade(IdentidadeFrotaAtividade identidade)
        {
            Identidade = identidade;
        }

        public IdentidadeFrotaAtividade Identidade { get; }
    }
}
