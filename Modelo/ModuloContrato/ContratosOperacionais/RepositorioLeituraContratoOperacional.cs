using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloContrato;
using Solribex.Dominio.Aplicacao.Versionamento;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloContrato.AgregadoContratoOperacional
{
    /// <summary>Reads the stored operational contracts, for the modules that refer to them.</summary>
    public interface RepositorioLeituraContratoOperacional : RepositorioInicializavel
    {
        Task<bool> Existe(IdentidadeContratoOperacional identidade, CancellationToken cancellationToken);
    }
}
