/*
 * Removes a vehicle after checking that it exists and that nothing still refers to it, answering
 * each outcome with a single event. The reference count comes from a query sent over the bus. The
 * synchronization commands are derived straight from the incoming request. Removal and the
 * synchronization save happen together in one unit of work.
 */
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using Solribex.Dominio.Aplicacao;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Veiculos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Veiculos.Dados;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloVeiculo;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoVeiculo;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Veiculos.Eventos;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloVeiculo.Veiculos
{
    internal sealed class CasoUsoDescadastrarVeiculo : CommandHandler<DescadastrarVeiculo>
    {
        private readonly Bus bus;
        private readonly RepositorioVeiculo repositorioVeiculo;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoVeiculo comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarVeiculo(Bus bus, RepositorioVeiculo repositorioVeiculo, Sincronizador sincronizador, ProvedorComandosSincronizacaoVeiculo comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.bus = bus;
            this.repositorioVeiculo = repositorioVeiculo;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(DescadastrarVeiculo request, CancellationToken cancellationToken)
        {
            var identidade = new IdentidadeVeiculo(request.Identidade);
            var veiculo = await repositorioVeiculo.Restaurar(identidade, cancellationToken).NoSync();
            // A missing vehicle is reported as an event rather than an exception, echoing the raw
            // identity from the request.
            if (veiculo == null) return Resultado.Evento(new VeiculoNaoEncontrado(request.Identidade));

            var referenciasVeiculo = await CalcularReferenciasVeiculo(identidade, cancellationToken).NoSync();
            // Any positive total blocks removal. For example, one subordinate gives Total 1, and
            // the handler stops before preparing synchronization or touching storage.
            if (referenciasVeiculo.Total > 0) return Resultado.Evento(new NaoPermitidoDescadastrarVeiculoComSubordinados(identidade.Valor));

            var comandos = comandosSincronizacao.CriarComandos(request);
            var sincronizacao = await sincronizador.Inicializar(comandos, cancellationToken).NoSync();

            // Both reads happen before this point, so no write starts until every check has
            // passed. Remover and the synchronization save share the unit of work's context and
            // are committed only if both complete.
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioVeiculo.Remover(veiculo, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            return Resultado.Evento(new VeiculoDescadastrado(request.Identidade));
        }

        /// <summary>
        /// Delegates the count to whatever handles ObterSomaReferenciasVeiculo on the bus, passing
        /// the raw identity value rather than the wrapper.
        /// </summary>
        private Task<SomaReferenciasVeiculo> CalcularReferenciasVeiculo(IdentidadeVeiculo identidade, CancellationToken cancellationToken) => bus.Send(new ObterSomaReferenciasVeiculo(identidade.Valor), cancellationToken);
    }
}
