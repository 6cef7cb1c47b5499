/*
 * Holds the width, height, size and format of an image as read-only values set once through the
 * constructor; nothing here checks their ranges.
 */
namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso
{
    public sealed class MetadadosImagem
    {
        public MetadadosImagem(int largura, int altura, int tamanho, FormatoImagem formato)
        {
            Largura = largura;
            Altura = altura;
            Tamanho = tamanho;
            Formato = formato;
        }

        public int Largura { get; }

        public int Altura { get; }

        public int Tamanho { get; }

        public FormatoImagem Formato { get; }
    }
}
