/*
 * Answer to ObterSomaReferenciasAplicativo; Total is a long, so the sum may exceed the int range.
 */
namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Aplicativos.Dados
{
    public sealed class SomaReferenciasAplicativo
    {
        public SomaReferenciasAplicativo(long total)
        {
            Total = total;
        }

        public long Total { get; }
    }
}
