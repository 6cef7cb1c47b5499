// Stand-in for the host's image service: files under a folder the host names, and the picture's
// metadata read from its bytes with SkiaSharp.
using System.IO;
using Solribex.Capacidade.Dominio.Escritorio.CasosDeUso;
using SkiaSharp;

namespace Hospedeiro
{
    public sealed class ServicoImagemArquivos : ServicoImagem
    {
        private readonly string pasta;

        public ServicoImagemArquivos(string pasta)
        {
            this.pasta = pasta;
        }

        public void SalvarImagem(string caminho, byte[] data)
        {
            var arquivo = Path.Combine(pasta, caminho);
            Directory.CreateDirectory(Path.GetDirectoryName(arquivo));
            File.WriteAllBytes(arquivo, data);
        }

        /// <summary>Removing a picture that was never saved, even before its folder exists, does nothing.</summary>
        public void RemoverImagem(string caminho)
        {
            var arquivo = Path.Combine(pasta, caminho);
            if (File.Exists(arquivo))
                File.Delete(arquivo);
        }

        /// <summary>Bytes that are no picture give width and height 0 and an unknown format.</summary>
        public MetadadosImagem ObterMetadados(byte[] data)
        {
            using (var codec = SKCodec.Create(new MemoryStream(data)))
            {
                if (codec == null)
                    return new MetadadosImagem(0, 0, data.Length, FormatoImagem.Desconhecido);
                return new MetadadosImagem(codec.Info.Width, codec.Info.Height, data.Length, Formato(codec.EncodedFormat));
            }
        }

        private static FormatoImagem Formato(SKEncodedImageFormat formato)
        {
            switch (formato)
            {
                case SKEncodedImageFormat.Bmp: return FormatoImagem.Bmp;
                case SKEncodedImageFormat.Gif: return FormatoImagem.Gif;
                case SKEncodedImageFormat.Ico: return FormatoImagem.Icon;
                case SKEncodedImageFormat.Jpeg: return FormatoImagem.Jpeg;
                case SKEncodedImageFormat.Png: return FormatoImagem.Png;
                default: return FormatoImagem.Desconhecido;
            }
        }
    }
}
