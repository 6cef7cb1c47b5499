/*
 * Deletes a block only when it exists and nothing else refers to it. The reference count is
 * obtained by sending a query over the bus, and any positive total rejects the request with an
 * event instead of deleting. When both checks pass, synchronization commands are prepared. One
 * unit of work then removes the block and saves the synchronization, committing them together, and
 * a BlocoDescadastrado event is returned.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Blocos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Blocos.Dados;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Blocos.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloLocal.AgregadoBloco;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloLocal;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloLocal.Blocos
{
    internal sealed class CasoUsoDescadastrarBloco
        : CommandHandler<DescadastrarBloco>
    {
        private readonly Bus bus;
        private readonly RepositorioBloco repositorioBloco;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoBloco comandosSincronizacao;
        private readonly Domain.Application.UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarBloco(Bus bus, RepositorioBloco repositorioBloco,
            Sincronizador sincronizador, ProvedorComandosSincronizacaoBloco comandosSincronizacao, Domain.Application.UnitOfWorkFactory unitOfWorkFactory)
        {
            this.bus = bus;
            this.repositorioBloco = repositorioBloco;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(DescadastrarBloco request, CancellationToken cancellationToken)
        {
            var identidade = new IdentidadeBloco(request.Identidade);

            var bloco = await repositorioBloco.Restaurar(identidade, cancellationToken).NoSync();
            if (bloco == null)
                return Resultado.Evento(new BlocoNaoEncontrado(request.Identidade));

            // Any positive Total blocks removal, and only a total of exactly zero lets the
            // deletion proceed.
            var referenciasBloco = await CalcularReferenciasBloco(identidade, cancellationToken).NoSync();
            if (referenciasBloco.Total > 0)
                return Resultado.Evento(new NaoPermitidoDescadastrarBlocoComSubordinados(identidade.Valor));

            // Initialization happens only after both checks pass, so rejected requests never
            // prepare synchronization commands.
            var sincronizacao = await sincronizador
                                        .Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (Domain.Application.UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                // Removal and the synchronization save share the unit of work's context, so the
                // commit that follows covers both.
                await repositorioBloco.Remover(bloco, unitOfWork.Context).NoSync();

                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }
            return Resultado.Evento(new BlocoDescadastrado(request.Identidade));
        }

        /// <summary>
        /// The sum is answered by whatever handles ObterSomaReferenciasBloco on the bus, which
        /// keeps this handler unaware of the modules that hold the references.
        /// </summary>
        private Task<SomaReferenciasBloco> CalcularReferenciasBloco(IdentidadeBloco identidade, CancellationToken cancellationToken)
        {
            return bus.Send(new ObterSomaReferenciasBloco(identidade.Valor), cancellationToken);
        }
    }
}
