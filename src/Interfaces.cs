/*
 * Contracts for saving and removing image bytes at a path, reading metadata from image bytes, and
 * synchronizing commands. Sincronizador.Inicializar turns a command sequence into a
 * SessaoSincronizacao, and Salvar is then called on that returned session with a WorkContext, so
 * Inicializar must come first.
 */
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;

using Solribex.Domain.Model;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso
{
    /// <summary>
    /// No member has an explicit value, so Desconhecido is 0 and is what a default-initialized
    /// FormatoImagem holds.
    /// </summary>
    public enum FormatoImagem
    {
        Desconhecido,
        Bmp,
        Emf,
        Exif,
        Gif,
        Icon,
        Jpeg,
        Png,
        Tiff,
        Wmf,
    }

    public interface ServicoImagem
    {
        void SalvarImagem(string caminho, byte[] data);
        void RemoverImagem(string caminho);
        MetadadosImagem ObterMetadados(byte[] data);
    }

    public interface Sincronizador
    {
        Task<SessaoSincronizacao> Inicializar(IEnumerable<Command> commands, CancellationToken cancellationToken);
    }

    public interface SessaoSincronizacao
    {
        Task Salvar(WorkContext context);
    }
}
