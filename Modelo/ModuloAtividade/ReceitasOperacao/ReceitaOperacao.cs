/*
 * A link entity whose whole state is its composite identity; it has no mutators, so once created
 * it never changes.
 */
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoReceitaOperacao
{
    public sealed class ReceitaOperacao
    {
        public ReceitaOperacao(IdentidadeReceitaOperacao identidade)
        {
            Identidade = identidade;
        }

        public IdentidadeReceitaOperacao Identidade { get; }
    }
}
