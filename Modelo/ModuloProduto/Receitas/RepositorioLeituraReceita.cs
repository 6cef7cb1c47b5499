using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto;
using Solribex.Dominio.Aplicacao.Versionamento;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoReceita
{
    /// <summary>Reads the stored recipes, for the records that refer to them.</summary>
    public interface RepositorioLeituraReceita : RepositorioInicializavel
    {
        Task<bool> Existe(IdentidadeReceita identidade, CancellationToken cancellationToken);
    }
}
