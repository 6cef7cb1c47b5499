/*
 * Removes a person only after confirming that the person exists and that a reference count
 * obtained through the bus is zero. Either failure returns one event and writes nothing.
 * Synchronization commands are prepared before the unit of work opens. The removal and the
 * synchronization are saved in the same context and committed together.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Dados;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoPessoa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPessoa.Pessoas
{
    internal sealed class CasoUsoDescadastrarPessoa : CommandHandler<DescadastrarPessoa>
    {
        private readonly Bus bus;
        private readonly RepositorioPessoa repositorioPessoa;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoPessoa comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarPessoa(
            Bus bus,
            RepositorioPessoa repositorioPessoa,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoPessoa comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.bus = bus;
            this.repositorioPessoa = repositorioPessoa;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(DescadastrarPessoa request, CancellationToken cancellationToken)
        {
            var identidade = new IdentidadePessoa(request.Identidade);

            // Restaurar yields null for an unknown identity, which is answered with
            // PessoaNaoEncontrada before any count is requested.
            Pessoa pessoa = await repositorioPessoa.Restaurar(identidade, cancellationToken).NoSync();

            if (pessoa == null) return Resultado.Evento(new PessoaNaoEncontrada(request.Identidade));

            SomaReferenciasPessoa referenciasPessoa = await CalcularReferenciasPessoa(identidade, cancellationToken).NoSync();

            // Any positive total blocks removal. For example, a total of 1 returns
            // NaoPermitidoDescadastrarPessoaComSubordinados and the person stays stored.
            if (referenciasPessoa.Total > 0)
            {
                return Resultado.Evento(new NaoPermitidoDescadastrarPessoaComSubordinados(identidade.Valor));
            }

            var sincronizacao = await sincronizador.Inicializar(
                comandosSincronizacao.CriarComandos(request), cancellationToken
            ).NoSync();

            // Remover and sincronizacao.Salvar use the same context. If either throws, Commit is
            // not reached.
            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                await repositorioPessoa.Remover(pessoa, unitOfWork.Context).NoSync();

                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            return Resultado.Evento(new PessoaDescadastrada(request.Identidade));
        }

        /// <summary>
        /// Sends ObterSomaReferenciasPessoa on the bus and hands its task straight back without
        /// awaiting; the caller awaits it.
        /// </summary>
        private Task<SomaReferenciasPessoa> CalcularReferenciasPessoa(IdentidadePessoa identidade, CancellationToken cancellationToken)
        {
            return bus.Send(new ObterSomaReferenciasPessoa(identidade.Valor), cancellationToken);
        }
    }
}
