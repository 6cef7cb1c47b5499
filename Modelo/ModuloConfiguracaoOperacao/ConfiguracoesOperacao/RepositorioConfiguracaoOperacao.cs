/*
 * Persistence contract for ConfiguracaoOperacao, which is also a RepositorioInicializavel.
 * CriarNovaIdentidade supplies the key the ConfiguracaoOperacao constructor needs, Existe and
 * NomeExiste look up by key and by name, and Restaurar loads one. Unlike the checklist
 * repositories, it has no separate read interface. Reads take a CancellationToken, while
 * Adicionar, Salvar and Remover take a WorkContext.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao.Versionamento;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoConfiguracaoOperacao
{
    public interface RepositorioConfiguracaoOperacao : RepositorioInicializavel
    {
        Task<IdentidadeConfiguracaoOperacao> CriarNovaIdentidade(CancellationToken cancellationToken);

        Task<bool> Existe(IdentidadeConfiguracaoOperacao identidade, CancellationToken cancellationToken);

        Task<ConfiguracaoOperacao> Restaurar(IdentidadeConfiguracaoOperacao identidade, CancellationToken cancellationToken);

        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        Task Adicionar(ConfiguracaoOperacao configuracaoOperacao, WorkContext context);

        Task Salvar(ConfiguracaoOperacao configuracaoOperacao, WorkContext context);

        Task Remover(ConfiguracaoOperacao configuracaoOperacao, WorkContext context);
    }
}
