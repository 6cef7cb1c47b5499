/*
 * Renames an operational contract. The contract is restored by service order and operation, the
 * request name is wrapped as a name entity, and the aggregate decides whether anything changed. A
 * real change to a non-null name is then checked for uniqueness through the repository. After
 * that, the contract and its synchronization commands are saved together in one unit of work and a
 * name-changed event is returned.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosOperacionais;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosOperacionais.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloContrato.AgregadoContratoOperacional;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloContrato;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Infrastructure.DependencyInversion;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloContrato.ContratosOperacionais
{
    [Transient]
    internal sealed class CasoUsoAlterarNomeContratoOperacional : CommandHandler<AlterarNomeContratoOperacional>
    {
        private readonly RepositorioContratoOperacional repositorioContratoOperacional;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoContratoOperacional comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNomeContratoOperacional(
            RepositorioContratoOperacional repositorioContratoOperacional,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoContratoOperacional comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioContratoOperacional = repositorioContratoOperacional;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarNomeContratoOperacional request,
            CancellationToken cancellationToken)
        {
            var contratoOperacional = await repositorioContratoOperacional.Restaurar(
                new IdentidadeContratoOperacional(
                    new IdentidadeOrdemServico(request.IdentidadeOrdemServico),
                    new IdentidadeOperacao(request.IdentidadeOperacao)),
                cancellationToken).NoSync();

            if (contratoOperacional == null)
            {
                return Resultado.Evento(
                    new ContratoOperacionalNaoEncontrado(
                        request.IdentidadeOrdemServico,
                        request.IdentidadeOperacao));
            }

            // A null name is passed to the aggregate as null rather than wrapped, and the
            // uniqueness check below is skipped for it.
            var novoNome = request.NovoNome == null ? null : new NomeEntidade(request.NovoNome);

            var eventos = contratoOperacional.AlterarNome(novoNome);

            // Because this check comes before the uniqueness lookup, a request the aggregate
            // reports as unchanged never reaches NomeExiste.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // Returning here happens before any save, so the outcome of AlterarNome is not
            // persisted. NomeExiste receives only the name and not this contract's identity.
            if((novoNome != null) && await repositorioContratoOperacional.NomeExiste(novoNome, cancellationToken).NoSync())
                return Resultado.Evento(
                    new NomeContratoOperacionalJaExiste(novoNome.Valor));

            // Initialized only after both checks pass, and outside the unit of work.
            var sincronizacao = await sincronizador.Inicializar(
                comandosSincronizacao.CriarComandos(request),
                cancellationToken).NoSync();

            using var unitOfWork = unitOfWorkFactory.Create(cancellationToken);

            await unitOfWork.Begin().NoSync();

            // Contract and synchronization share one context, and Commit follows both saves. A
            // throw in either save leaves Commit unreached when the unit of work is disposed.
            await repositorioContratoOperacional.Salvar(contratoOperacional, unitOfWork.Context).NoSync();

            await sincronizacao.Salvar(unitOfWork.Context).NoSync();

            unitOfWork.Commit();

            // The event carries the raw request string, which may be null.
            return Resultado.Evento(
                new NomeContratoOperacionalAlterado(
                    request.IdentidadeOrdemServico,
                    request.IdentidadeOperacao,
                    request.NovoNome));
        }
    }
}
