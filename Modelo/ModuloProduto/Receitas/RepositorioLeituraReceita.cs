/*
 * A read-only view of recipes with a single existence check; unlike RepositorioReceita, it does
 * not extend RepositorioInicializavel.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao.Versionamento;
using Solribex.Dominio.Modelo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoReceita
{
    /// <summary>Reads stored recipes.</summary>
    public interface RepositorioLeituraReceita
    {
        Task<bool> Existe(IdentidadeReceita identidade, CancellationToken cancellationToken);
    }
}
