/*
 * Result of ObterSomaReferenciasAtividade; the long Total allows a sum beyond the int range.
 */
namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Atividades.Dados
{
    public sealed class SomaReferenciasAtividade
    {
        public SomaReferenciasAtividade(long total)
        {
            Total = total;
        }

        public long Total { get; }
    }
}
