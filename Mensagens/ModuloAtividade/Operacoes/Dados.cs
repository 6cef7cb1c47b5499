/*
 * Holds the total reference count for an operation; Total is a long, so counts beyond the int
 * range fit.
 */
namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Operacoes.Dados
{
    public sealed class SomaReferenciasOperacao
    {
        public SomaReferenciasOperacao(long total)
        {
            Total = total;
        }

        public long Total { get; }
    }
}
