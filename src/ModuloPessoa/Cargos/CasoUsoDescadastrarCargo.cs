/*
 * Removes a Cargo only when nothing still refers to it. The handler restores the entity, sends a
 * query over the bus for the summed reference count of its identity, and refuses removal while
 * that total is above zero. When removal is allowed, synchronization is initialized from the
 * request. The entity removal and the synchronization save then run in one unit of work and are
 * committed together.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Cargos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Cargos.Dados;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Cargos.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoCargo;
using Solribex.Dominio.Aplicacao;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPessoa.Cargos
{
    internal sealed class CasoUsoDescadastrarCargo
       : CommandHandler<DescadastrarCargo>
    {
        /// <summary>
        /// This field is used only to send the reference-count query.
        /// </summary>
        private readonly Bus bus;
        private readonly RepositorioCargo repositorioCargo;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoCargo comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarCargo(Bus bus,
                                        RepositorioCargo repositorioCargo,
                                        Sincronizador sincronizador,
                                        ProvedorComandosSincronizacaoCargo comandosSincronizacao,
                                        UnitOfWorkFactory unitOfWorkFactory)
        {
            this.bus = bus;
            this.repositorioCargo = repositorioCargo;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(DescadastrarCargo request, CancellationToken cancellationToken)
        {
            var identidade = new IdentidadeCargo(request.Identidade);

            var cargo = await repositorioCargo.Restaurar(identidade, cancellationToken).NoSync();

            // A missing Cargo is reported before the bus query is sent.
            if (cargo is null)
                return Resultado.Evento(new CargoNaoEncontrado(request.Identidade));

            var referenciasCargo = await CalcularReferenciasCargo(identidade, cancellationToken).NoSync();

            // Any positive total blocks removal. For example, a Total of 3 returns
            // NaoPermitidoDescadastrarCargoComSubordinados, while 0 continues. The event carries
            // the identity value, not the count.
            if (referenciasCargo.Total > 0)
                return Resultado.Evento(new NaoPermitidoDescadastrarCargoComSubordinados(identidade.Valor));

            // Synchronization is initialized only after both checks pass, and outside the
            // transaction.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                // The removal and the synchronization save share unitOfWork.Context, so Commit
                // applies both at once.
                await repositorioCargo.Remover(cargo, unitOfWork.Context).NoSync();

                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The event echoes the raw identity from the request.
            return Resultado.Evento(new CargoDescadastrado(request.Identidade));
        }

        /// <summary>
        /// The bus task is returned without awaiting it here. The caller's await receives the
        /// SomaReferenciasCargo answer.
        /// </summary>
        private Task<SomaReferenciasCargo> CalcularReferenciasCargo(IdentidadeCargo identidade, CancellationToken cancellationToken)
        {
            return bus.Send(new ObterSomaReferenciasCargo(identidade.Valor), cancellationToken);
        }
    }
}
