/*
 * Result of ObterSomaReferenciasImplemento; Total is a long, which allows sums past the int range.
 */
namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Implementos.Dados
{
    public sealed class SomaReferenciasImplemento
    {
        public SomaReferenciasImplemento(long total)
        {
            Total = total;
        }

        public long Total { get; }
    }
}
