/*
 * Replaces the application map of an operational contract. The contract is restored by service
 * order and operation, and a not-found event is returned if it is absent. The new map is then
 * handed to the aggregate, and a no-change result ends the call with no events and nothing saved.
 * On a real change, synchronization commands derived from the request are initialized, the
 * contract and synchronization are saved in one unit of work and committed, and an event with the
 * requested map is returned.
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
    internal sealed class CasoUsoAlterarMapaAplicacaoContratoOperacional : CommandHandler<AlterarMapaAplicacaoContratoOperacional>
    {
        private readonly RepositorioContratoOperacional repositorioContratoOperacional;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoContratoOperacional comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarMapaAplicacaoContratoOperacional(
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

        public async Task<IEnumerable<EventMessage>> Handle(AlterarMapaAplicacaoContratoOperacional request,
            CancellationToken cancellationToken)
        {
            var contratoOperacional = await repositorioContratoOperacional.Restaurar(
                new IdentidadeContratoOperacional(
                    new IdentidadeOrdemServico(request.IdentidadeOrdemServico),
                    new IdentidadeOperacao(request.IdentidadeOperacao)),
                cancellationToken).NoSync();

            // A null restore result means no contract has that identity pair, and nothing is
            // saved.
            if (contratoOperacional == null)
            {
                return Resultado.Evento(
                    new ContratoOperacionalNaoEncontrado(
                        request.IdentidadeOrdemServico,
                        request.IdentidadeOperacao));
            }

            // The map is passed to the aggregate as received, without any check here.
            var mapaAplicacao = request.NovoMapaAplicacao;

            var eventos = contratoOperacional.AlterarMapaAplicacao(mapaAplicacao);

            // Any no-change event in the returned list is enough to skip saving, even if other
            // events are present.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // Initialized before the unit of work opens; only its Salvar call below runs in the
            // transaction context.
            var sincronizacao = await sincronizador.Inicializar(
                comandosSincronizacao.CriarComandos(request),
                cancellationToken).NoSync();

            using var unitOfWork = unitOfWorkFactory.Create(cancellationToken);

            await unitOfWork.Begin().NoSync();

            // The contract is written before the synchronization data, both on the same context.
            // Commit is reached only if both saves finish without throwing.
            await repositorioContratoOperacional.Salvar(contratoOperacional, unitOfWork.Context).NoSync();

            await sincronizacao.Salvar(unitOfWork.Context).NoSync();

            unitOfWork.Commit();

            // The event echoes the request's map rather than reading it back from the contract.
            return Resultado.Evento(
                new MapaAplicacaoContratoOperacionalAlterado(
                    request.IdentidadeOrdemServico,
                    request.IdentidadeOperacao,
                    request.NovoMapaAplicacao));
        }
    }
}
